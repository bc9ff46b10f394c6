/*
 * Groups the settings of a graph's plot area: a general style plus 3D view, bar, pie and
 * fill-style settings, each held as its own object behind a get/set property. The default
 * constructor creates a fresh instance of each, so none of the five is null unless a setter
 * assigns null.
 */
using System;

namespace Calrivex.Lib.CP3
{
    [Serializable]
    public class PlotArea
    {
        // Default graph settings
        private GraphStyle style;
        private PlotAreaView3D view3D;
        private PlotAreaBar areaBar;
        private PlotAreaPie areaPie;
        private PlotAreaFillStyle areaFillStyle;

        public PlotArea()
        {
            style = new GraphStyle();
            view3D = new PlotAreaView3D();
            areaBar = new PlotAreaBar();
            areaPie = new PlotAreaPie();
            areaFillStyle = new PlotAreaFillStyle();
        }

        /// <summary>
        /// Only Style gets a new object, built from the source's style. The other four are assigned
        /// directly, so View3D and AreaBar, which are classes, are the same instances in both plot
        /// areas, and a change made through one is seen through the other.
        /// </summary>
        public PlotArea(PlotArea plotArea)
        {
            Style = new GraphStyle(plotArea.Style);
            View3D = plotArea.View3D;
            AreaBar = plotArea.AreaBar;
            AreaPie = plotArea.AreaPie;
            AreaFillStyle = plotArea.AreaFillStyle;
        }

        public GraphStyle Style
        {
            get { return style; }
            set { style = value; }
        }

        public PlotAreaView3D View3D
        {
            get { return view3D; }
            set { view3D = value; }
        }

        public PlotAreaBar AreaBar
        {
            get { return areaBar; }
            set { areaBar = value; }
        }

        public PlotAreaPie AreaPie
        {
            get { return areaPie; }
            set { areaPie = value; }
        }

        public PlotAreaFillStyle AreaFillStyle
        {
            get { return areaFillStyle; }
            set { areaFillStyle = value; }
        }
    }
}
