using System;

namespace Calrivex.Lib.CP3 {

    /// <summary>
    /// Serializable PlotAreaFillstyle class to store and serialize the Infragistics plot area fill style definition
    /// </summary>
    [Serializable]
    public class PlotAreaFillStyle {

        #region Variables and constructors

        private int alpha;
        private bool boxed;

        /// <summary>
        /// Basic constructor of the plot area fill style
        /// </summary>
        public PlotAreaFillStyle()
        {
            // The default alpha of 195 leaves the plot area fill partly see-through. The setter
            // stores any int unchecked, so keeping the value within 0 to 255 is up to the caller.
            this.alpha = 195;
            this.boxed = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Alpha property
        /// </summary>
        public int Alpha
        {
            get
            {
                return alpha;
            }
            set
            {
                alpha = value;
            }
        }
        /// <summary>
        /// Boxed property
        /// </summary>
        public bool Boxed
        {
            get { return boxed; }
            set
            {
                boxed = value;
            }
        }

        #endregion

    }

    /// <summary>
    /// Serializable PlotAreaPie class to store and serialize the Infragistics plot area pie style definition
    /// </summary>
    [Serializable]
    public class PlotAreaPie {

        #region Variables and constructors

        /// <summary>
        /// All three values default to zero, which gives a full pie (no hole) that starts at 12
        /// o'clock.
        /// </summary>
        private int innerRadius;
        private int offset;
        private int start;

        /// <summary>
        /// Creates the default plot area pie style class
        /// </summary>
        public PlotAreaPie()
        {
            this.innerRadius = 0;
            this.offset = 0;
            this.start = 0;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Sets the inner radius of a pie graph. Setting this to a none default value will turn the pie graph in to a donot graph
        /// </summary>
        public int InnerRadius
        {
            // Values are stored unchecked. Any value other than zero makes the pie draw as a
            // donut.
            get { return innerRadius; }
            set { innerRadius = value; }
        }

        /// <summary>
        /// Sets the starting sector offset of a pie chart. Normally the first sector starts at the top of the pie (12'oclock flow), 
        /// using this property you can move the first sector anywhere between 1 -12 hours. (Thus meaning: 0 = default 12 oclock, 1 = 1 oclock position etc)
        /// </summary>
        public int Offset
        {
            // Counted in clock hours, 0 to 12, with 0 meaning 12 o'clock. Start takes degrees
            // instead.
            get { return offset; }
            set { offset = value; }
        }
        /// <summary>
        /// Sets the angle at which a pie graph will begin drawing at. At default, a pie graph will be drawn clockwise starting from the top(north). 
        /// (Thus meaning: Angle 0 = start at 12 o'clock, Angle 180 = start at 6 o'clock). 
        /// </summary>
        /// <seealso cref="Offset"/>
        public int Start
        {
            // Counted in degrees, clockwise from north. For example, 90 starts at 3 o'clock.
            get { return start; }
            set { start = value; }
        }

        #endregion

    }
}
