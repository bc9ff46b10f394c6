/*
 * Sets out the contract for a mini-chart drawn in a FlexGrid cell. The chart holds settings for
 * content, border, cell background and image buffers, is configured by an IMiniChartConfiguration
 * or a string, and raises a change event when its settings change.
 */
using Calrivex.Lib.Configuration;
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace Calrivex.Lib.WinControls.Chart.Mini
{
    public interface IChartRenderer
    {

        event ChartSettingsChanged OnGraphSettingsChanged;
        bool ShowContent { get; set; }
        bool ShowBorder { get; set; }
        bool DrawCellBackground { get; set; }
        Image BackgroundImage { get; set; }
        Image BufferedImage { get; set; }
        IMiniChartConfiguration Configuration { get; set; }
        /// <summary>
        /// Draws into the supplied Graphics within cellBounds; GetGraphControl is the alternative
        /// that returns a Control for the same bounds.
        /// </summary>
        void Render(Graphics g, Rectangle cellBounds);
        Control GetGraphControl(Rectangle cellBounds);
        void LoadGraphFromString(String cfg);
        CellRange RelevantCellRange { get; set; }

    }
    public delegate void ChartSettingsChanged();
    public delegate void GraphConfigurationChangedDelegate(object sender, MinigraphEventArgs e);

}
