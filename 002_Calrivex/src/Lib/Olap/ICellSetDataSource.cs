/*
 * Data source backed by a read-only ADOMD.NET CellSet.
 */
using Microsoft.AnalysisServices.AdomdClient;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.Olap
{
    public interface ICellSetDataSource : IDataSource
    {
        CellSet CellSet { get; }
    }
}
