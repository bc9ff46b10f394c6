namespace Calrivex.Lib.CP3 
{
    /// <summary>
    /// Defines a cart axis element which will hold all the properties 
    /// associated with an axis.
    /// </summary>
    [System.Serializable]
    public class ChartAxis
    {
        //---------------- HOLDS ALL THE MEMBERS ------------------------------
        #region MEMBERS
        int annotationRotation;
        int compass;
        bool gridMajor;
        bool gridMinor;
        bool reversed;
        bool visible;
        bool scrollbar;

        #endregion
        //----------------- CONSTRUCTORS --------------------------------------
        #region CONSTRUCTORS
        /// <summary>
        /// Create an instance of ChartAxis.
        /// </summary>
        public ChartAxis()
        {
            // The defaults leave the axis hidden with both major and minor gridlines on, and set
            // compass to 1.
            annotationRotation = 0;
            compass = 1;
            gridMajor = true;
            gridMinor = true;
            reversed = false;
            // A new axis starts hidden and must be made visible explicitly.
            visible = false;
            scrollbar = false;
        }

        /// <summary>
        /// Create an instance of ChartAxis.
        /// </summary>
        public ChartAxis(ChartAxis chartAxis)
        {
            AnnotationRotation = chartAxis.AnnotationRotation;
            Compass = chartAxis.Compass;
            GridMajor = chartAxis.GridMajor;
            GridMinor = chartAxis.GridMinor;
            Reversed = chartAxis.Reversed;
            Visible = chartAxis.Visible;
            Scrollbar = chartAxis.Scrollbar;
        }
        #endregion
        //----------------- PROPERTIES ----------------------------------------
        #region PROPERTIES
        /// <summary>
        /// Holds the current annotation rotation.
        /// </summary>
        public int AnnotationRotation
        {
            get { return annotationRotation; }
            set { annotationRotation = value; }
        }

        /// <summary>
        /// Holds the current axis compass.
        /// </summary>
        public int Compass
        {
            get { return compass; }
            set { compass = value; }
        }

        /// <summary>
        /// Holds the current axis grid major.
        /// </summary>
        public bool GridMajor
        {
            get { return gridMajor; }
            set { gridMajor = value; }
        }

        /// <summary>
        /// Holds the current axis grid minor.
        /// </summary>
        public bool GridMinor
        {
            get { return gridMinor; }
            set { gridMinor = value; }
        }

        /// <summary>
        /// Holds the current axis reversed value.
        /// </summary>
        public bool Reversed
        {
            get { return reversed; }
            set { reversed = value; }
        }

        /// <summary>
        /// Holds the current axis visible value.
        /// </summary>
        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        /// <summary>
        /// Holds the current axis scrollbar value.
        /// </summary>
        public bool Scrollbar
        {
            get { return scrollbar; }
            set { scrollbar = value; }
        }
        #endregion
    }
}
