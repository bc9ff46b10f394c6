using Calrivex.Lib.Core;
using Microsoft.AnalysisServices.AdomdClient;

namespace Calrivex.Lib.Olap
{
    public interface IMDXConnection : IConnection
    {
        CellSet ExecuteCellSet(IMDX mdx);
        /// <summary>
        /// Returns an XMLA data source as an alternative to executing into a CellSet.
        /// </summary>
        XmlaDataSource GetDataSource(IQueryCommand mdx);
    }
}
