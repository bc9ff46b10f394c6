/*
 * Carries the chart configuration, measure identity and optional renderer that a minigraph event
 * hands to its handlers, with Type derived from the configuration rather than stored.
 */
using System;
using C1.Win.C1FlexGrid;
using Calrivex.Lib.Configuration;

namespace Calrivex.Lib.WinControls.Chart.Mini
{
    public class MinigraphEventArgs : EventArgs
    {        
        C1ChartConfiguration configuration = null;
        MeasureIdentity measureIdentity;

        public IChartRenderer renderer = null;

        public MinigraphEventArgs(C1ChartConfiguration config, MeasureIdentity measureIdentity, IChartRenderer renderer = null)
        {
            this.Configuration = config;            
            this.MeasureIdentity = measureIdentity;
            this.renderer = renderer;
        }

        public C1ChartConfiguration Configuration
        {
            get { return configuration; }
            set { configuration = value; }
        }

        /// <summary>
        /// Reads MiniGraphType from Configuration on every call, so it follows later Configuration
        /// changes and throws NullReferenceException while Configuration is null.
        /// </summary>
        public MiniChartType Type
        {
            get 
            {
                return Configuration.MiniGraphType;
            }
        }

        public MeasureIdentity MeasureIdentity
        {
            get { return measureIdentity; }
            set { measureIdentity = value; }
        }
    }
}
