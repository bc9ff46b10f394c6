/*
 * Holds the visual settings for a table item and turns them into an inline CSS declaration string.
 * It adds border, alignment, trimming and wrapping settings to the colors and font it reads from
 * ItemStyle. The default constructor sets a solid one-pixel black border in both directions,
 * centered text, no trimming and wrapping on. The copy constructor takes every property from
 * another instance. CSS reads the current values on each call, so a change made through a setter
 * shows up in the next string it builds.
 */
using System;
using System.Drawing;

namespace Calrivex.Lib.CP3
{
    /// <summary>
    /// Every field declared here is an enum, int, bool, Color or string, which lets the instance be
    /// serialized field by field.
    /// </summary>
    [Serializable()]
    public class TableStyle : ItemStyle
    {
        private ContentAlignment textAlign;
        private BorderStyle borderStyle;
        private int borderWidth;
        private System.Drawing.Color borderColor;
        private BorderDirection borderDirection;
        private StringTrimming trimming;
        private bool wordWrap;
        /// <summary>
        /// The default constructor leaves name unset, so it stays null until Name is assigned or
        /// copied from another style.
        /// </summary>
        private string name;

        /// <summary>
        /// Constructor. Sets default values for the class.
        /// </summary>
        public TableStyle()
        {
            // For an untouched instance, CSS gives "text-align: center; vertical-align: middle;"
            // and a solid 1px bottom and right border in black.
            this.textAlign = ContentAlignment.MiddleCenter;
            this.borderStyle = BorderStyle.Solid;
            this.borderWidth = 1;
            this.borderColor = System.Drawing.Color.Black;
            this.borderDirection = BorderDirection.Both;
            this.trimming = StringTrimming.None;
            this.wordWrap = true;
        }

        /// <summary>
        /// Values are copied through the public setters and the constructor does not chain to the
        /// default one, so every value here comes from tableStyle. Passing null throws a
        /// NullReferenceException at the first read.
        /// </summary>
        public TableStyle(TableStyle tableStyle)
        {
            this.BackColor = tableStyle.BackColor;
            this.BorderColor = tableStyle.BorderColor;
            this.BorderDirection = tableStyle.BorderDirection;
            this.BorderStyle = tableStyle.BorderStyle;
            this.BorderWidth = tableStyle.BorderWidth;
            this.Font = tableStyle.Font;
            this.ForeColor = tableStyle.ForeColor;
            this.Name = tableStyle.Name;
            this.TextAlign = tableStyle.TextAlign;
            this.Trimming = tableStyle.Trimming;
            this.WordWrap = tableStyle.WordWrap;
        }

        public string Name
        {
            get
            {
                return name;
            }
            set { name = value; }
        }
        /// <summary>
        /// Gets or sets the alignment of the text.
        /// </summary>
        public ContentAlignment TextAlign
        {
            get
            {
                return this.textAlign;
            }
            set
            {
                this.textAlign = value;
            }
        }
        /// <summary>
        /// Gets or sets the border style.
        /// </summary>
        public BorderStyle BorderStyle
        {
            get
            {
                return this.borderStyle;
            }
            set
            {
                this.borderStyle = value;
            }
        }
        /// <summary>
        /// Gets or sets the border width in pixels.
        /// </summary>
        public int BorderWidth
        {
            get
            {
                return this.borderWidth;
            }
            set
            {
                this.borderWidth = value;
            }
        }
        /// <summary>
        /// Gets or sets the border color.
        /// </summary>
        public System.Drawing.Color BorderColor
        {
            get
            {
                return this.borderColor;
            }
            set
            {
                this.borderColor = value;
            }
        }
        /// <summary>
        /// Gets or sets the direction of the borders.
        /// </summary>
        public BorderDirection BorderDirection
        {
            get
            {
                return this.borderDirection;
            }
            set
            {
                this.borderDirection = value;
            }
        }
        /// <summary>
        /// Gets or sets the trimming for strings that are too long for the space that they are allocated.
        /// </summary>
        public StringTrimming Trimming
        {
            get
            {
                return this.trimming;
            }
            set
            {
                this.trimming = value;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether a string that is too long for the straing rectangle should be wrapped
        /// to the next line.
        /// </summary>
        public bool WordWrap
        {
            get
            {
                return this.wordWrap;
            }
            set
            {
                this.wordWrap = value;
            }
        }
        /// <summary>
        /// Gets the styles as a CSS string.
        /// </summary>
        public string CSS
        {
            get
            {
                // Builds one inline style from the current values. Font must be set, because its
                // family, unit and size are all read.
                string css = "";

                css += "background-color: #" + ColorToHexString(BackColor) + "; ";
                css += "color: #" + ColorToHexString(ForeColor) + "; ";
                css += "font-family: " + Font.FontFamily.Name.ToString().ToLower() + "; ";

                // GraphicsUnit names are lowercased and two are shortened: Point becomes pt and
                // Pixel becomes px. Any other unit stays as its lowercased enum name.
                string fontUnits = Font.Unit.ToString().ToLower();

                fontUnits = fontUnits.Replace("point", "pt");
                fontUnits = fontUnits.Replace("pixel", "px");

                string fontSize = Font.Size.ToString();

                // Size.ToString uses the current culture, so a size of 10.5 under a decimal-comma
                // culture gives "10,5". Replacing the comma turns it into "10.5", the form CSS
                // expects.
                fontSize = fontSize.Replace(",", ".");
                css += "font-size: " + fontSize + fontUnits + "; ";

                // These three declarations have no trailing space, so they run straight into the
                // next one, as in "padding-left: 5px;padding-right: 5px;".
                css += "padding-left: 5px;";
                css += "padding-right: 5px;";
                css += "cursor: default;";

                // Only the bottom and right edges get a border: Both writes both, Horizontal
                // writes only the bottom and Vertical writes only the right. The style is the
                // lowercased enum name, so Solid with width 1 reads "border-bottom: solid 1px #"
                // followed by the hex color. Any other value adds no border.
                switch (this.BorderDirection)
                {
                    case BorderDirection.Both:
                        css += "border-bottom: " + this.BorderStyle.ToString().ToLower() + " " + this.BorderWidth.ToString() + "px #" + ColorToHexString(this.BorderColor) + "; ";
                        css += "border-right: " + this.BorderStyle.ToString().ToLower() + " " + this.BorderWidth.ToString() + "px #" + ColorToHexString(this.BorderColor) + "; ";
                        break;
                    case BorderDirection.Horizontal:
                        css += "border-bottom: " + this.BorderStyle.ToString().ToLower() + " " + this.BorderWidth.ToString() + "px #" + ColorToHexString(this.BorderColor) + "; ";
                        break;
                    case BorderDirection.Vertical:
                        css += "border-right: " + this.BorderStyle.ToString().ToLower() + " " + this.BorderWidth.ToString() + "px #" + ColorToHexString(this.BorderColor) + "; ";
                        break;
                }
                string KeyString = "text-align";

                // Each of the nine ContentAlignment values splits into a horizontal text-align and
                // a vertical-align, so TopLeft gives "text-align: left; vertical-align: top;". A
                // value that is not one of the nine adds no alignment at all.
                switch (this.TextAlign)
                {
                    case System.Drawing.ContentAlignment.BottomRight:
                        css += KeyString + ": right; vertical-align: bottom;";
                        break;
                    case System.Drawing.ContentAlignment.BottomLeft:
                        css += KeyString + ": left; vertical-align: bottom;";
                        break;
                    case System.Drawing.ContentAlignment.BottomCenter:
                        css += KeyString + ": center; vertical-align: bottom;";
                        break;
                    case System.Drawing.ContentAlignment.MiddleRight:
                        css += KeyString + ": right; vertical-align: middle;";
                        break;
                    case System.Drawing.ContentAlignment.MiddleLeft:
                        css += KeyString + ": left; vertical-align: middle;";
                        break;
                    case System.Drawing.ContentAlignment.MiddleCenter:
                        css += KeyString + ": center; vertical-align: middle;";
                        break;
                    case System.Drawing.ContentAlignment.TopRight:
                        css += KeyString + ": right; vertical-align: top;";
                        break;
                    case System.Drawing.ContentAlignment.TopLeft:
                        css += KeyString + ": left; vertical-align: top;";
                        break;
                    case System.Drawing.ContentAlignment.TopCenter:
                        css += KeyString + ": center; vertical-align: top;";
                        break;
                }
                // Nothing is cached, so the whole string is rebuilt on every read of CSS.
                return css;
            }
        }
    }
}
