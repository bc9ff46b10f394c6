using Calrivex.Meta;

namespace Calrivex.Lib.Core
{    
    public enum VisualizationModeEnum
    {
        Unknown,
        None,
        Table,
        Graph,        
        TableAndGraph,
        Dashboard,
        /// <summary>
        /// Map is pinned to 6 and Document to 100, so stored values stay the same if members move.
        /// </summary>
        Map = 6,
        Document = 100
    }
}
