/*
 * Builds the text of an MDX SELECT query over one cube from a list of axis objects and a filter
 * axis, and defines a design-element collection whose text form lists its elements. MdxGenerator
 * only holds the cube, the options, the axes and the filter. GetMDX copies the options and cube
 * onto the first two axes and onto the filter before reading each one's Code, so those objects
 * take their settings from the generator when the query is built. Axes past the second are never
 * read, and a missing axis becomes the empty set "{}".
 */
using System;
using System.Collections.Generic;
using Calrivex.Lib.Olap.Structure;

namespace Calrivex.Lib.Olap.Mdx.Generator
{
  [Serializable]
  public class MdxDesignCollection : OlapCollection<MdxDesignElement>, IMdxDesignCollection
  {
    /// <summary>
    /// Joins each element's text with ", " and prefixes the count, so elements A and B give "2: {A,
    /// B}" and an empty collection gives "0: {}".
    /// </summary>
    public override string ToString()
    {
      string values = string.Empty;
      for (int i = 0; i < Count; i++)
        values += this[i].ToString() + ", ";
      // Drops the separator left after the last element; when the collection is empty there is
      // nothing to trim, so this step is skipped.
      if (values.Length > 0) values = values.Substring(0, values.Length - 2);
      return this.Count.ToString() + ": {" + values + "}";
    }

  }
  [Serializable]
  public class MdxGenerator
  {
    Cube cube;
    GeneratorOptions options;

    List<Axis_OLD> select;
    Axis_OLD filter;

    /// <summary>
    /// Leaves every field null, so GetMDX cannot run until Cube, Options, Select and Filter have
    /// all been set.
    /// </summary>
    public MdxGenerator()
    {

    }

    /// <summary>
    /// Runs the cube constructor first, then replaces the default options it created with the ones
    /// given.
    /// </summary>
    public MdxGenerator(Cube cube, GeneratorOptions options)
      : this(cube)
    {
      this.Options = options;
    }

    public MdxGenerator(Cube cube)
    {
      this.Cube = cube;
      this.Select = new List<Axis_OLD>();

      this.options = new GeneratorOptions();
      // Only the filter's elements are used later: when there are any, its Code becomes the WHERE
      // clause.
      this.filter = new Axis_OLD(-1);
    }

    public Cube Cube
    {
      get { return cube; }
      set { cube = value; }
    }

    public GeneratorOptions Options
    {
      get { return options; }
      set { options = value; }
    }

    public List<Axis_OLD> Select
    {
      get { return select; }
      set { select = value; }
    }

    public Axis_OLD Filter
    {
      get { return filter; }
      set { filter = value; }
    }

    public string GetMDX()
    {
      string mdx = "";
      string axis1 = "{}";
      string axis2 = "{}";


      // The options and cube are assigned just before Code is read, so an axis reflects the
      // generator's current settings each time the query is built.
      if (Select.Count > 0)
      {
        Select[0].Options = Options;
        Select[0].Cube = Cube;
        axis1 = Select[0].Code;
      }
      if (Select.Count > 1)
      {
        Select[1].Options = Options;
        Select[1].Cube = Cube;
        axis2 = Select[1].Code;
      }

      mdx += "SELECT";

      // NON EMPTY is written separately for the columns and the rows, following the two option
      // flags.
      if (Options.NonEmptyColumns)
      {
        mdx += "\n NON EMPTY ";
      }
      mdx += axis1;
      mdx += " \nON AXIS(0), \n ";

      if (Options.NonEmptyRows)
      {
        mdx += " NON EMPTY ";
      }
      mdx += axis2;
      mdx += " \nON AXIS(1)\n ";

      mdx += "FROM [" + Cube.UniqueName + "]";

      Filter.Options = Options;
      Filter.Cube = Cube;
      // The filter always receives the options and cube, but the WHERE clause is written only when
      // it has at least one element.
      if (Filter.Elements.Count > 0)
      {
        mdx += " \n WHERE(";
        mdx += this.Filter.Code;
        mdx += ")";
      }

      // Cell properties follow a fixed order, whatever order the flags were set in; with CPValue
      // and CPFontSize set, the clause is "VALUE,\n FONT_SIZE". If UseCellProperty is on but no
      // flag is set, no CELL PROPERTIES clause is written.
      if (Options.UseCellProperty)
      {
        List<string> cellProperties = new List<string>();
        if (Options.CPValue) {
          cellProperties.Add("VALUE");
        }
        if (Options.CPFormattedValue) {
          cellProperties.Add("FORMATTED_VALUE");
        }
        if (Options.CPCellOrdinal) {
          cellProperties.Add("CELL_ORDINAL");
        }
        if (Options.CPFormatString) {
          cellProperties.Add("FORMAT_STRING");
        }
        if (Options.CPBackColor) {
          cellProperties.Add("BACK_COLOR");
        }
        if (Options.CPForeColor) {
          cellProperties.Add("FORE_COLOR");
        }
        if (Options.CPFontSize) {
          cellProperties.Add("FONT_SIZE");
        }
        if (Options.CPFontFlags) {
          cellProperties.Add("FONT_FLAGS");
        }

        if (cellProperties.Count > 0)
        {
          mdx += " \n\n CELL PROPERTIES \n\n";
          for (int i = 0; i < cellProperties.Count; i++)
          {
            mdx += cellProperties[i];
            if (i < cellProperties.Count - 1)
            {
              mdx += ",\n ";
            }
          }
        }
      }
      return mdx;
    }
  }
}
