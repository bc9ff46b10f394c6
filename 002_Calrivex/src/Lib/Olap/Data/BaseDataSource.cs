/*
 * Abstract base for data sources that holds an OlapTable and row and column counters for
 * subclasses. Data exposes the same table through the IDataContainer interface. FixedRows and
 * FixedColumns have no setter here, so only subclasses assign them.
 */
using System;
using System.Data;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.Olap.Data
{
  [Serializable]
  public abstract class BaseDataSource : IDataSource
  {
    protected int extraColumns = 0;
    protected int extraRows = 0;
    protected int columnOffset = 0;

    protected OlapTable dataTable;
    protected int fixedRows;
    protected int fixedColumns;

    protected BaseDataSource()
    {
    }
    public abstract void Dispose();

    public abstract object DataStructure
    {
      get;
      set;
    }
    public OlapTable DataTable 
    {
      get { return dataTable; }
      set { dataTable = value; }
    }
    public IDataContainer Data
    {
       get { return dataTable; }
       // The cast means assigning a container that is not an OlapTable throws
       // InvalidCastException, while null is stored as null.
       set { dataTable = (OlapTable)value; }
    }
    public int ExtraRows
    {
      get { return extraRows; }
      set { extraRows = value; }
    }
    public int ExtraColumns
    {
      get { return extraColumns; }
      set { extraColumns = value; }
    }
    public int ColumnOffset
    {
      get { return columnOffset; }
      set { columnOffset = value; }
    }

    public int FixedRows
    {
      get { return fixedRows; }
    }

    public int FixedColumns
    {
      get { return fixedColumns; }
    }
  }

}
