using Calrivex.Lib.Core;
using Microsoft.AnalysisServices.AdomdClient;

namespace Calrivex.Lib.Olap
{
    public interface IMDXConnection : IConnection
    {
        /// <summary>
        /// Executes the MDX and returns the resulting CellSet.
        /// </summary>
        /// <param name="mdx">IMDX</param>
        /// <returns>CellSet</returns>
        CellSet ExecuteCellSet(IMDX mdx);
        /// <summary>
        /// Returns an XMLA data source as an alternative to executing into a CellSet.
        /// </summary>
        XmlaDataSource GetDataSource(IQueryCommand mdx);
    }
}
