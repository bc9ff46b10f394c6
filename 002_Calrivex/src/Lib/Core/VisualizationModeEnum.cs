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
        /// <summary>
        /// The table laid out across, shown in the document viewer.
        /// </summary>
        HorizontalTable = 7,
        /// <summary>
        /// Shown formatted, with the first report selected.
        /// </summary>
        FormattedAndPrepare = 8,
        Designer = 9,
        Viewer = 10,
        Player = 11,
        Audit = 12,
        Bar = 13,
        Pie = 14,
        Document = 100
    }
}
