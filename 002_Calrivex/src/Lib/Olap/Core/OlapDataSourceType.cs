/*
 * Result kinds used by IConnectionData.ExecutionType, such as a cell set, an XMLA data source or a
 * data reader.
 */
using Calrivex.Meta;

namespace Calrivex.Lib.Olap.Core
{
    public enum OlapDataSourceType
    {
        Unknown,
        CellSet,
        XmlaDataSource,
        DataReader,
        ClassicAdomdDataSource
    }
}
