using System;
using System.Drawing;
using Calrivex.Lib.Configuration;

namespace Calrivex.Lib.WinControls.Chart.Mini
{
    /// <summary>
    /// What every mini chart renderer shares: the configuration of the chart (its type, merging
    /// and values), the image last drawn and the notice that the chart's settings changed.
    /// </summary>
    public abstract class MiniChartRendererBase
    {
        /// <summary>
        /// The chart's configuration, with the cell values in ValuesY.
        /// </summary>
        protected internal IMiniChartConfiguration configuration;

        /// <summary>
        /// The chart as last drawn; set to null to have the next Render draw it again.
        /// </summary>
        protected internal Image bufferedImage;

        private bool showContent = true;
        private bool showBorder;
        private bool drawCellBackground = true;
        private Image backgroundImage;

        public event ChartSettingsChanged OnGraphSettingsChanged;

        protected MiniChartRendererBase()
        {
        }

        protected MiniChartRendererBase(IMiniChartConfiguration configuration)
        {
            this.configuration = configuration;
        }

        public IMiniChartConfiguration Configuration
        {
            get { return configuration; }
            set
            {
                configuration = value;
                bufferedImage = null;
            }
        }

        public Image BufferedImage
        {
            get { return bufferedImage; }
            set { bufferedImage = value; }
        }

        public bool ShowContent
        {
            get { return showContent; }
            set { showContent = value; RaiseGraphSettingsChanged(); }
        }

        public bool ShowBorder
        {
            get { return showBorder; }
            set { showBorder = value; RaiseGraphSettingsChanged(); }
        }

        public bool DrawCellBackground
        {
            get { return drawCellBackground; }
            set { drawCellBackground = value; RaiseGraphSettingsChanged(); }
        }

        public Image BackgroundImage
        {
            get { return backgroundImage; }
            set { backgroundImage = value; RaiseGraphSettingsChanged(); }
        }

        /// <summary>
        /// Keeps a saved chart layout in the configuration; renderers that draw a chart load it.
        /// </summary>
        public virtual void LoadGraphFromString(string cfg)
        {
            if (configuration != null)
                configuration.SavedGraph = cfg;
            bufferedImage = null;
        }

        /// <summary>
        /// Drops the drawn image and tells the listeners that the chart's settings changed.
        /// </summary>
        protected internal void RaiseGraphSettingsChanged()
        {
            bufferedImage = null;
            if (OnGraphSettingsChanged != null)
                OnGraphSettingsChanged();
        }
    }
}
