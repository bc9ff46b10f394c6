/*
 * Holds the 3D view settings of a plot area: an on/off flag plus depth, elevation, rotation and
 * shading integers, all stored without range checks.
 */
using System;

namespace Calrivex.Lib.CP3
{
    [Serializable]
    public class PlotAreaView3D
    {
        private bool enabled;
        private int depth;
        private int elevation;
        private int rotation;
        private int shading;

        /// <summary>
        /// 3D starts disabled. Depth, elevation and rotation default to 10 and shading to 2, so
        /// these values are already in place when Enabled is turned on.
        /// </summary>
        public PlotAreaView3D()
        {
            enabled = false;
            depth = 10;
            elevation = 10;
            rotation = 10;
            shading = 2;
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        public int Depth
        {
            get { return depth; }
            set { depth = value; }
        }

        public int Elevation
        {
            get { return elevation; }
            set { elevation = value; }
        }

        public int Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public int Shading
        {
            get { return shading; }
            set { shading = value; }
        }
    }
}
