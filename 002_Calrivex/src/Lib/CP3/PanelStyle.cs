/*
 * Extends the base style with a second background colour and a gradient direction, and turns the
 * colours and font into an inline CSS declaration string. The base constructor runs first, so the
 * font starts as Tahoma 8 and the text colour as black.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

namespace Calrivex.Lib.CP3 {

    /// <summary>
    /// Serializable PanelStyle class to store and serialinze the CSS (Data tag) configuration for a panel section.
    /// </summary>
    [Serializable]
    public class PanelStyle : ItemStyle
    {
        #region Variables and constructors

        private Color backColor2;
        private LinearGradientMode gradientMode;

        /// <summary>
        /// Panel section basic constructor
        /// </summary>
        public PanelStyle()
        {
            //Basic defaults
            this.gradientMode = LinearGradientMode.Vertical;
            this.BackColor = Color.White;
            this.BackColor2 = Color.White;
        }

        /// <summary>
        /// Only the base parameterless constructor runs here, so backColor2 stays Color.Empty and
        /// gradientMode takes the enum's zero value; the serialization data is not read.
        /// </summary>
        public PanelStyle(SerializationInfo info, StreamingContext context)
        { 
        
        }

        #endregion

        #region Properties

        public Color BackColor2
        {
            get { return backColor2; }
            set { backColor2 = value; }
        }

        public System.Drawing.Drawing2D.LinearGradientMode GradientMode
        {
            get { return gradientMode; }
            set { gradientMode = value; }
        }

        /// <summary>
        /// Converts the PanelStyle object to a valid CSS style string
        /// </summary>
        public string CSS
        {
            get
            {
                string r = "";

                // Each colour becomes six lowercase hex digits with alpha dropped, so White gives
                // #ffffff.
                r += "background-color: #" + ColorToHexString(this.BackColor) + "; ";
                r += "color: #" + ColorToHexString(this.ForeColor) + "; ";

                string uD = "";
                // Units other than Point and Pixel leave the suffix empty, so the size is written
                // without a unit.
                switch (this.Font.Unit)
                {
                    case GraphicsUnit.Point:
                        uD = "pt";
                        break;
                    case GraphicsUnit.Pixel:
                        uD = "px";
                        break;
                }
                r += "font-family: '" + this.Font.FontFamily.Name.ToString().ToLower() + "'; ";
                // Invariant culture keeps a dot as the decimal separator. The default Tahoma 8
                // font, measured in points, gives "font-size: 8pt; ".
                r += "font-size: " + this.Font.Size.ToString(System.Globalization.CultureInfo.InvariantCulture) + uD + "; ";

                return r;
            }
        }

        #endregion

    }
}
