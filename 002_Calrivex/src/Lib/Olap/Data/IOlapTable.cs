/*
 * Contract for a tabular OLAP result. It tells which rows and columns are headers, data or
 * calculated, and where measures lie, so callers can move between measure names and index lists.
 * On that basis it gives per-row, per-column and per-measure sums, averages, extremes and ranks,
 * and it derives new tables or table references from the result. Each member takes row and column
 * indexes or measure names.
 */
using System;
using System.Collections.Generic;
using Calrivex.Lib.Core;
using Calrivex.Lib.Olap.Data;

namespace Calrivex.Lib.Olap.Data
{
    /// <summary>
    /// 2014 radi pakiranja u izolirani OLAP paket ( select iz voluminoznog koda DeriveOlapTable)
    /// class DataSource
    /// <para>Zbog jednostavnijeg odnosa Table i ostalih komponenata, </para>
    /// </summary>
    public interface IOlapTable : IDataContainer
    {
        List<string> AllMeasureNames { get; }
        List<MeasureItem> AllMeasures { get; }

        List<int> CalculatedColumns { get; set; } /// po defaultu {0}
        List<int> CalculatedRows { get; set; }    /// po defaultu {0} ili prekomponenta??      

        /// <summary>
        /// Both overloads return the indexes of columns that hold one or several named measures;
        /// RowsForMeasure and RowsForMeasures mirror this for rows.
        /// </summary>
        List<int> ColumnsForMeasure(string measureName);
        List<int> ColumnsForMeasures(string[] measureNames);

        List<int> DataColumns { get; } /*readonly */   //default return {1}, first defined member
        List<int> DataRows { get; } /*readonly */      //default, returns all rows of result

        List<OlapDataItem> FilterItems { get; set; }

        MeasureItem GetCellMeasure(int rowIndex, int columnIndex);
        MeasureItem GetColumnMeasure(int columnIndex);
        MeasureItem GetRowMeasure(int rowIndex);

        String GetColumnMeasureCaption(int columnIndex);
        String GetColumnMeasureUName(int columnIndex);

        String GetColumnMember(int columnIndex);
        String[] GetColumnMembers(int columnIndex);

        /// <summary>
        /// Average and sum overloads cover either the whole row or column, or only the listed
        /// indexes on the other axis.
        /// </summary>
        OlapValue GetColumnAverage(int columnIndex, List<int> rowIndexes);
        OlapValue GetColumnAverage(int columnIndex);
        OlapValue GetRowAverage(int rowIndex, List<int> columnIndexes);
        OlapValue GetRowAverage(int rowIndex);

        double GetColumnMaxValue(int colIndex);
        double GetColumnMinValue(int colIndex);

        double GetRowMaxValue(int rowIndex);
        double GetRowMinValue(int rowIndex);

        double GetMaxValue(string measureName);
        double GetMaxValue();
        double GetMinValue(string measureName);

        /// <summary>
        /// Ranks come back as an int array for a column; GetRowRanks is the row counterpart.
        /// </summary>
        int[] GetColumnRanks(int colIndex);

        OlapValue GetColumnSum(int columnIndex);
        OlapValue GetColumnSum(int columnIndex, List<int> rowIndexes);

        /// <summary>
        /// Transformed sum variants sit beside the plain ones, with the same whole-axis and
        /// index-list overloads; HasTransformedData is the related flag.
        /// </summary>
        OlapValue GetColumnSumTransformed(int columnIndex);
        OlapValue GetColumnSumTransformed(int columnIndex, List<int> rowIndexes);

        OlapValue GetRowSum(int rowIndex);
        OlapValue GetRowSum(int rowIndex, List<int> columnIndexes);

        OlapValue GetRowSumTransformed(int rowIndex, List<int> columnIndexes);
        OlapValue GetRowSumTransformed(int rowIndex);

        OlapValue GetMeasureAverage(string measureName);
        OlapValue GetMeasureSum(string measureName);

        String GetRowMeasureCaption(int rowIndex);
        String GetRowMeasureUName(int rowIndex);

        String GetRowMember(int rowIndex);
        String[] GetRowMembers(int rowIndex);

        int[] GetRowRanks(int rowIndex);

        OlapValue GetValueAt(int rowIndex, int columnIndex);

        Boolean HasTransformedData { get; }

        int HeaderColumnCount { get; }
        int HeaderRowCount { get; }

        Boolean IsEmpty { get; }

        /// <summary>
        /// MeasureInColumn is read-only, while MeasureLocation is settable and also allows Filter.
        /// </summary>
        Boolean MeasureInColumn { get; }
        MeasureLocation MeasureLocation { get; set; }

        ResultDisplayModeEnum ResultDisplayMode { get; set; }

        List<int> RowsForMeasure(string measureName);
        List<int> RowsForMeasures(string[] measureNames);

        /// <summary>
        /// SwapAxes and TableForMeasure return concrete OlapTable objects rather than the
        /// interface.
        /// </summary>
        OlapTable SwapAxes();
        OlapTable TableForMeasure(string measureName);

        /// <summary>
        /// Table references are built for one measure, for several measures in columns, for grouped
        /// rows, and as column sums over an earlier grouped reference.
        /// </summary>
        TableReference TableReferenceForMeasure(string measureName);
        TableReference TableReferenceForMeasuresInColumn(string[] measureNames);
        TableReference TableReferenceGroupRows(string[] measureNames);
        TableReference TableReferenceSumColumns(TableReference groupedReference);
    }
}
