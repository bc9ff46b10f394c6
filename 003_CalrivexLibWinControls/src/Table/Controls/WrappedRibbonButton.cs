/*
 * Extends the ribbon button with a mini chart type and its text, which default to
 * MiniChartType.None and an empty string.
 */
using C1.Win.C1Ribbon;
using Calrivex.Lib.Configuration;

namespace Calrivex.Lib.WinControls.Table.Controls
{
    public class WrappedRibbonButton : RibbonButton
    {
        public WrappedRibbonButton()
        {
            ChartType = MiniChartType.None;
            ChartTypeText = string.Empty;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, then overwrites both defaults with the
        /// given values, so a null typeText is stored as it is.
        /// </summary>
        public WrappedRibbonButton(MiniChartType type, string typeText) : this()
        {
            ChartType = type;
            ChartTypeText = typeText;
        }

        private MiniChartType _chartType;
        public MiniChartType ChartType
        {
            get { return this._chartType; }
            set { this._chartType = value; }
        }

        private string _chartTypeText;
        public string ChartTypeText
        {
            get { return this._chartTypeText; }
            set { this._chartTypeText = value; }
        }
    }
}
