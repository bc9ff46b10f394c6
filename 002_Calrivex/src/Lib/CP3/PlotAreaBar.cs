/*
 * Holds the bar-chart settings of a plot area: its own GraphStyle plus an appearance code, cluster
 * overlap and width, and two flags. Values are stored exactly as set, with no range checks.
 */
using System;

namespace Calrivex.Lib.CP3
{
    [Serializable]
    public class PlotAreaBar
    {
        private GraphStyle style;
        private int appearance;
        private int clusterOverlap;
        private int clusterWidth;
        private bool multirow;
        private bool is100Percent;

        /// <summary>
        /// Starts with a fresh GraphStyle, ClusterWidth 50 and every other value zero or false. The
        /// class has no copy constructor, and PlotArea's copy constructor shares this object rather
        /// than duplicating it.
        /// </summary>
        public PlotAreaBar()
        {
            style = new GraphStyle();
            appearance = 0;
            clusterOverlap = 0;
            clusterWidth = 50;
            multirow = false;
            is100Percent = false;
        }

        public GraphStyle Style
        {
            get { return style; }
            set { style = value; }
        }

        public int Appearance
        {
            get { return appearance; }
            set { appearance = value; }
        }

        public int ClusterOverlap
        {
            get { return clusterOverlap; }
            set { clusterOverlap = value; }
        }

        public int ClusterWidth
        {
            get { return clusterWidth; }
            set { clusterWidth = value; }
        }

        public bool Multirow
        {
            get { return multirow; }
            set { multirow = value; }
        }

        public bool Is100Percent
        {
            get { return is100Percent; }
            set { is100Percent = value; }
        }
    }
}
