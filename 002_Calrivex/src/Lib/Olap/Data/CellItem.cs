/*
 * Pairs one ADOMD.NET Cell with lists of attribute and measure objects collected for it;
 * AddAttribute and AddMeasure append to those lists.
 */
using Microsoft.AnalysisServices.AdomdClient;
using System.Collections;

namespace Calrivex.Lib.Olap.Data
{
  public class CellItem
  {
    ArrayList measures;
    ArrayList attributes;
    Cell valueCell;
    public CellItem()
    {
      measures = new ArrayList();
      attributes = new ArrayList();
    }
    /// <summary>
    /// Keeps the given lists as they are, so a null list makes the matching Add method throw.
    /// </summary>
    public CellItem(ArrayList attributes, ArrayList measures, Cell valueCell)
    {
      this.attributes = attributes;
      this.measures = measures;
      this.valueCell = valueCell;
    }

    public ArrayList Attributes
    {
      get { return attributes; }
      set { attributes = value; }
    }
    public ArrayList Measures
    {
      get { return measures; }
      set { measures = value; }
    }
    public Cell ValueCell
    {
      get { return valueCell; }
      set { valueCell = value; }
    }

    public void AddAttribute(object o)
    {
      attributes.Add(o);
    }
    public void AddMeasure(object o)
    {
      measures.Add(o);
    }

    public CellItem Clone(bool deep)
    {
      if (deep)
      {
        // ArrayList.Clone copies each list shallowly, so the elements and the Cell are still
        // shared.
        CellItem result = new CellItem((ArrayList)Attributes.Clone(), (ArrayList)Measures.Clone(), ValueCell);
        return result;
      }
      else
      {
        // Shares the same list instances, so adding through either item changes both.
        return new CellItem(Attributes, Measures, ValueCell);
      }
    }
  }
}
