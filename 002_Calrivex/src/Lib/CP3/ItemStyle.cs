using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace Calrivex.Lib.CP3 {

    /// <summary>
    /// Serializable ItemStyle class to store and serialize the CSS (Data Tag) style definition.
    /// </summary>
    [Serializable, DataContract()]
    public class ItemStyle {

        #region Variables and constructors

        protected Font font;
        protected Color backColor;
        protected Color foreColor;

        /// <summary>
        /// Item style constructor
        /// </summary>
        public ItemStyle()
		{
            //Basic defaults
            this.backColor = Color.White;
            this.foreColor = Color.Black;
            //Default font
            this.font = new Font("Tahoma", 8);
		}

        #endregion

        #region Properties

        /// <summary>
        /// Font of the item style object
        /// </summary>
        [DataMember()]
        public Font Font
        {
            get { return font; }
            set { font = value; }
        }
        /// <summary>
        /// Background color of the item style object
        /// </summary>
        [DataMember()]
        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; }
        }
        /// <summary>
        /// Font color of the item style object
        /// </summary>
        [DataMember()]
        public Color ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; }
        }

        #endregion

        #region Static functions

        /// <summary>
        /// Drops the alpha channel and adds no leading '#', so callers add it. For example,
        /// Color.FromArgb(255, 128, 0) gives "ff8000". Each channel is always two lowercase hex
        /// digits.
        /// </summary>
        public static string ColorToHexString(Color c)
        {
            string r = "";
            r = c.R.ToString("x2") + c.G.ToString("x2") + c.B.ToString("x2");
            return r;
        }

        #endregion

    }

    
}
