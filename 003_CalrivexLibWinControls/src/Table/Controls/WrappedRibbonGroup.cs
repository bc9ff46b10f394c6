/*
 * Extends the ribbon group with a reference measure and a chart configuration, and makes the
 * configuration's MeasureIdentity equal to that measure at construction.
 */
using C1.Win.C1Ribbon;
using Calrivex.Lib.Configuration;

namespace Calrivex.Lib.WinControls.Table.Controls
{
    public class WrappedRibbonGroup : RibbonGroup
    {
        public WrappedRibbonGroup(MeasureIdentity measureIdentity)
        {
            ReferenceMeasure = measureIdentity;                
            ChartConfiguration = new C1ChartConfiguration();
            ChartConfiguration.MeasureIdentity = measureIdentity;
        }
        /// <summary>
        /// Runs the one-argument constructor first, so a null config keeps the new default
        /// configuration. A supplied config replaces it, and its own MeasureIdentity is overwritten
        /// with measureIdentity.
        /// </summary>
        public WrappedRibbonGroup(MeasureIdentity measureIdentity, C1ChartConfiguration config) : this (measureIdentity)
        {
            if (config != null) ChartConfiguration = config;
            ChartConfiguration.MeasureIdentity = measureIdentity; 
        }
         
        private MeasureIdentity _reference;
        public MeasureIdentity ReferenceMeasure
        {
            get { return this._reference; }
            set { this._reference = value; }
        }

        private C1ChartConfiguration _config;
        public C1ChartConfiguration ChartConfiguration
        {
            get { return this._config; }
            set { this._config = value; }
        }
    }
}
