/*
 * Map view that keeps a display flag and a list of chart configurations, and writes that list into
 * a report's settings under the MiniChart key.
 */
using System.Collections.Generic;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.CP3;

namespace Calrivex.Lib.Map
{
    public class MapMiniGraphView : GeoView
    {
        bool display;
        List<C1ChartConfiguration> configurations;

        public MapMiniGraphView ()
        {
            // Starts as an empty list, so ApplyToReport stores an empty list rather than null
            // unless the setter replaces it.
            Configurations = new List<C1ChartConfiguration> ();
        }
        public bool Display
        {
            get { return display; }
            set { display = value; }
        }
        public List<C1ChartConfiguration> Configurations
        {
            get { return configurations; }
            set { configurations = value; }
        }       
        public void ApplyToReport(Report r)
        {

            // The settings write sits between BeginInit and EndInit on the report.
            r.BeginInit();
            r.Settings.SetValue("MiniChart", Configurations);
            r.EndInit();
        }
    }
}
