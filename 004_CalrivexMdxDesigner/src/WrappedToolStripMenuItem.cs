using System.Windows.Forms;
using Calrivex.Lib.Configuration;

namespace Calrivex.MdxDesigner
{
    /// <summary>
    /// Menu item of a mini-graph type: the chart type and the key stored as "cp_graph_type"
    /// (several keys share one chart type, e.g. "bar" and "bar_horizontal").
    /// </summary>
    public class WrappedToolStripMenuItem : ToolStripMenuItem
    {
        public WrappedToolStripMenuItem(MiniChartType chartType, string chartTypeText)
        {
            ChartType = chartType;
            ChartTypeText = chartTypeText;
        }

        public MiniChartType ChartType { get; private set; }

        public string ChartTypeText { get; private set; }
    }
}
