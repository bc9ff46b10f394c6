using Calrivex.Lib.Core;
using Calrivex.Lib.Olap.Structure;

namespace Calrivex.Lib.WinControls.Table
{
    /// <summary>
    /// A table of an analysis result: its structure, the data area and the extra rows and columns
    /// the transformations add.
    /// </summary>
    public interface IOlapTableControl : IOlapStructureProvider
    {
        IAnalysis ActiveAnalysis { get; set; }
        int RowsDataFirst { get; set; }
        int RowsDataLast { get; }
        int ColumnsDataFirst { get; }
        int ColumnsDataLast { get; }
        int RowsExtra { get; set; }
        int ColumnsExtra { get; set; }
        void ShowValues();
    }
}
