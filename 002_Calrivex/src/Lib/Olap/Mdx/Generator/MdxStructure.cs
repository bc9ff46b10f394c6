/*
 * Holds the parts of an MDX query design, each as its own collection of design elements: WITH, two
 * axes that each carry a function list and a hierarchy-function list, FROM, a WHERE list with the
 * same two function lists, and cell properties. The parameterless constructor calls Clear, which
 * gives every part a new empty MdxDesignCollection and tags both axes with a "name" and a
 * "select_non_empty" extended property. The full constructor stores the given collections as they
 * are and sets no extended properties. FindFirstMeasure searches the design for the first element
 * that targets a measure.
 */
using System;
using System.Linq;
using Calrivex.Lib.Olap.Mdx.Generator;
using Calrivex.Lib.Olap.Structure;

namespace Calrivex.Lib.Olap.MDX.Generator
{
  [Serializable]
  public class MdxStructure
  {

    private IMdxDesignCollection with;
    private IMdxDesignCollection axis0;
    private IMdxDesignCollection axis0Functions;
    private IMdxDesignCollection axis0HierarchyFunctions;

    private IMdxDesignCollection axis1;
    private IMdxDesignCollection axis1Functions;
    private IMdxDesignCollection axis1HierarchyFunctions;

    private IMdxDesignCollection from;
    private IMdxDesignCollection where;
    private IMdxDesignCollection whereFunctions;
    private IMdxDesignCollection whereHierarchyFunctions;

    private IMdxDesignCollection cellProperties;

    public MdxStructure()
    {
      this.Clear();
    }

    /// <summary>
    /// Keeps the given collections by reference and accepts null for any of them. Unlike Clear,
    /// this constructor does not set the "name" or "select_non_empty" properties on the axes, so
    /// callers who need them must set them.
    /// </summary>
    public MdxStructure(IMdxDesignCollection with,
      IMdxDesignCollection axis0, IMdxDesignCollection axis0Functions, IMdxDesignCollection axis0HierarchyFunctions,
      IMdxDesignCollection axis1, IMdxDesignCollection axis1Functions, IMdxDesignCollection axis1HierarchyFunctions,
      IMdxDesignCollection from, IMdxDesignCollection where, IMdxDesignCollection whereFunctions,
      IMdxDesignCollection whereHierarchyFunctions, IMdxDesignCollection cellProperties)
    {
      this.with = with;
      this.axis0 = axis0;
      this.axis0Functions = axis0Functions;
      this.axis0HierarchyFunctions = axis0HierarchyFunctions;
      this.axis1 = axis1;
      this.axis1Functions = axis1Functions;
      this.axis1HierarchyFunctions = axis1HierarchyFunctions;
      this.from = from;
      this.where = where;
      this.whereFunctions = whereFunctions;
      this.whereHierarchyFunctions = whereHierarchyFunctions;
      this.cellProperties = cellProperties;
    }

    public void Clear()
    {
      // Every part gets a fresh collection, so references taken earlier to the old collections no
      // longer point into this structure.
      this.With = new MdxDesignCollection();
      this.Axis0 = new MdxDesignCollection(); 
      this.Axis0Functions = new MdxDesignCollection(); 
      this.Axis0HierarchyFunctions = new MdxDesignCollection(); 
      this.Axis1 = new MdxDesignCollection(); 
      this.Axis1Functions = new MdxDesignCollection(); 
      this.Axis1HierarchyFunctions = new MdxDesignCollection();   
      this.From = new MdxDesignCollection();    
      this.Where = new MdxDesignCollection();
      this.WhereFunctions = new MdxDesignCollection();
      this.WhereHierarchyFunctions = new MdxDesignCollection();    
      this.CellProperties = new MdxDesignCollection();

      // The axis name is stored as the string "0" or "1", and select_non_empty as the boolean
      // true. Only the two axes are tagged; Clear sets no properties on the other collections.
      this.Axis0.ExtendedProperties.SetValue("name", "0");
      this.Axis0.ExtendedProperties.SetValue("select_non_empty", true);

      this.Axis1.ExtendedProperties.SetValue("name", "1");
      this.Axis1.ExtendedProperties.SetValue("select_non_empty", true);
    }

    public IMdxDesignCollection With
    {
      get { return with; }
      set { with = value; }
    }

    public IMdxDesignCollection Axis0
    {
      get { return axis0; }
      set { axis0 = value; }
    }

    public IMdxDesignCollection Axis0Functions
    {
      get { return axis0Functions; }
      set { axis0Functions = value; }
    }

    public IMdxDesignCollection Axis0HierarchyFunctions
    {
      get { return axis0HierarchyFunctions; }
      set { axis0HierarchyFunctions = value; }
    }

    public IMdxDesignCollection Axis1
    {
      get { return axis1; }
      set { axis1 = value; }
    }

    public IMdxDesignCollection Axis1Functions
    {
      get { return axis1Functions; }
      set { axis1Functions = value; }
    }

    public IMdxDesignCollection Axis1HierarchyFunctions
    {
      get { return axis1HierarchyFunctions; }
      set { axis1HierarchyFunctions = value; }
    }

    public IMdxDesignCollection From
    {
      get { return from; }
      set { from = value; }
    }

    public IMdxDesignCollection Where
    {
      get { return where; }
      set { where = value; }
    }

    public IMdxDesignCollection WhereFunctions
    {
      get { return whereFunctions; }
      set { whereFunctions = value; }
    }

    public IMdxDesignCollection WhereHierarchyFunctions
    {
      get { return whereHierarchyFunctions; }
      set { whereHierarchyFunctions = value; }
    }

    public IMdxDesignCollection CellProperties
    {
      get { return cellProperties; }
      set { cellProperties = value; }
    }

    /// <summary>
    /// Searches axis 0, then axis 1, then the WHERE list, each in collection order, and returns the
    /// first element's target that is a Measure and whose hierarchy unique name starts with
    /// "[MEASURES]". Returns null when no element matches. Every element reached must have a
    /// Hierarchy with a non-null UniqueName, because the test reads both.
    /// </summary>
    public Measure FindFirstMeasure()
    {
      MdxDesignElement Item;
      foreach (MdxDesignElement item in axis0)
      {
        Item = item;
        // Uppercasing makes the prefix test ignore case: "[Measures].[Sales]" becomes
        // "[MEASURES].[SALES]" and matches. An element whose hierarchy matches but whose target is
        // not a Measure is skipped.
        if (Item.Hierarchy.UniqueName.ToUpper().StartsWith("[MEASURES]") &&
          Item.Target is Measure)
          return (Measure)Item.Target;
      }
      foreach (MdxDesignElement item in axis1)
      {
        Item = item;
        if (Item.Hierarchy.UniqueName.ToUpper().StartsWith("[MEASURES]") &&
          Item.Target is Measure)
          return (Measure)Item.Target;
      }
      foreach (MdxDesignElement item in where)
      {
        Item = item;
        if (Item.Hierarchy.UniqueName.ToUpper().StartsWith("[MEASURES]") &&
          Item.Target is Measure)
          return (Measure)Item.Target;
      }

      return null;
    }
  }
}
