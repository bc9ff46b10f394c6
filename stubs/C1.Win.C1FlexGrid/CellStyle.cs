// Stand-in for ComponentOne C1.Win.C1FlexGrid: CellStyle, its border and the grid's style
// collection, with the plain "Key:value;" string form that the Calrivex style strings use
// (e.g. "Font:Tahoma,8.25pt,style=Bold;BackColor:255,255,255;TextAlign:CenterCenter;Border:Flat,1,236,233,216,Both;").
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace C1.Win.C1FlexGrid
{
    /// <summary>
    /// A named set of display properties. Properties left unset are taken from the styles below
    /// it when a cell is drawn (cell over row over column over Fixed/Normal).
    /// </summary>
    public class CellStyle
    {
        internal CellStyleCollection owner;
        string name;
        Color? backColor, foreColor;
        Font font;
        TextAlignEnum? textAlign;
        string format;
        bool formatSet;
        bool? wordWrap;
        StringTrimming? trimming;
        CellBorder border;

        internal CellStyle(string name)
        {
            this.name = name;
        }

        /// <summary>Name of the style ("Normal", "Fixed", or the name given to Styles.Add).</summary>
        public string Name
        {
            get { return name; }
        }

        public Color BackColor
        {
            get { return backColor ?? Parent.BackColor; }
            set { backColor = value; Changed(); }
        }

        public Color ForeColor
        {
            get { return foreColor ?? Parent.ForeColor; }
            set { foreColor = value; Changed(); }
        }

        public Font Font
        {
            get { return font ?? Parent.Font; }
            set { font = value; Changed(); }
        }

        public TextAlignEnum TextAlign
        {
            get { return textAlign ?? Parent.TextAlign; }
            set { textAlign = value; Changed(); }
        }

        /// <summary>.NET format string used to show IFormattable cell values ("#,##0.00", "0.00%").</summary>
        public string Format
        {
            get { return formatSet ? format : Parent.Format; }
            set { format = value; formatSet = true; Changed(); }
        }

        public bool WordWrap
        {
            get { return wordWrap ?? Parent.WordWrap; }
            set { wordWrap = value; Changed(); }
        }

        public StringTrimming Trimming
        {
            get { return trimming ?? Parent.Trimming; }
            set { trimming = value; Changed(); }
        }

        /// <summary>Lines drawn on the right and bottom edges of the cell.</summary>
        public CellBorder Border
        {
            get
            {
                if (border == null)
                    border = new CellBorder(this);
                return border;
            }
        }

        /// <summary>
        /// The style unset properties come from: Normal for every style but Normal itself, which
        /// holds the defaults.
        /// </summary>
        internal CellStyle ParentStyle
        {
            get { return Parent; }
        }

        CellStyle Parent
        {
            get
            {
                if (owner != null && !ReferenceEquals(this, owner.Normal))
                    return owner.Normal;
                return Defaults;
            }
        }

        static CellStyle defaults;

        /// <summary>Base values of a style that belongs to no grid.</summary>
        static CellStyle Defaults
        {
            get
            {
                if (defaults == null)
                {
                    CellStyle d = new CellStyle("Defaults");
                    d.backColor = SystemColors.Window;
                    d.foreColor = SystemColors.WindowText;
                    d.font = Control_DefaultFont;
                    d.textAlign = TextAlignEnum.GeneralCenter;
                    d.formatSet = true;
                    d.wordWrap = false;
                    d.trimming = StringTrimming.None;
                    d.border = new CellBorder(d) { style = CellBorderStyleEnum.Flat, width = 1, color = Color.FromArgb(192, 192, 192), direction = BorderDirEnum.Both };
                    defaults = d;
                }
                return defaults;
            }
        }

        static Font Control_DefaultFont
        {
            get { return System.Windows.Forms.Control.DefaultFont; }
        }

        internal void Changed()
        {
            if (owner != null)
                owner.OnChanged();
        }

        /// <summary>Takes every property set on <paramref name="other"/> into this style.</summary>
        internal void MergeWith(CellStyle other)
        {
            if (other == null)
                return;
            if (other.backColor.HasValue) backColor = other.backColor;
            if (other.foreColor.HasValue) foreColor = other.foreColor;
            if (other.font != null) font = other.font;
            if (other.textAlign.HasValue) textAlign = other.textAlign;
            if (other.formatSet) { format = other.format; formatSet = true; }
            if (other.wordWrap.HasValue) wordWrap = other.wordWrap;
            if (other.trimming.HasValue) trimming = other.trimming;
            if (other.border != null)
                Border.CopyFrom(other.border);
        }

        /// <summary>A style holding every property resolved, named like this one and owned by no grid.</summary>
        internal CellStyle Resolved(string asName)
        {
            CellStyle r = new CellStyle(asName);
            r.backColor = BackColor;
            r.foreColor = ForeColor;
            r.font = Font;
            r.textAlign = TextAlign;
            r.format = Format;
            r.formatSet = true;
            r.wordWrap = WordWrap;
            r.trimming = Trimming;
            CellBorder b = Border;
            r.border = new CellBorder(r) { style = b.Style, width = b.Width, color = b.Color, direction = b.Direction };
            return r;
        }

        /// <summary>
        /// Sets the properties named in a "Key:value;Key:value;" string. Unknown keys are skipped.
        /// </summary>
        public void ParseString(string str)
        {
            if (string.IsNullOrEmpty(str))
                return;
            foreach (string item in SplitItems(str))
            {
                int colon = item.IndexOf(':');
                if (colon < 0)
                    continue;
                string key = item.Substring(0, colon).Trim();
                string value = item.Substring(colon + 1).Trim();
                switch (key)
                {
                    case "BackColor":
                        backColor = ParseColor(value);
                        break;
                    case "ForeColor":
                        foreColor = ParseColor(value);
                        break;
                    case "Font":
                        font = ParseFont(value);
                        break;
                    case "TextAlign":
                        textAlign = (TextAlignEnum)Enum.Parse(typeof(TextAlignEnum), value, true);
                        break;
                    case "Format":
                        format = value.Length == 0 ? null : value;
                        formatSet = true;
                        break;
                    case "WordWrap":
                        wordWrap = string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
                        break;
                    case "Trimming":
                        trimming = (StringTrimming)Enum.Parse(typeof(StringTrimming), value, true);
                        break;
                    case "Border":
                        Border.Parse(value);
                        break;
                }
            }
            Changed();
        }

        /// <summary>The properties set on this style, in the form ParseString reads.</summary>
        public string BuildString()
        {
            StringBuilder sb = new StringBuilder();
            if (font != null)
                sb.Append("Font:").Append(font.OriginalFontName ?? font.FontFamily.Name).Append(',')
                    .Append(font.SizeInPoints.ToString(CultureInfo.InvariantCulture)).Append("pt,style=").Append(font.Style).Append(';');
            if (backColor.HasValue) sb.Append("BackColor:").Append(ColorString(backColor.Value)).Append(';');
            if (foreColor.HasValue) sb.Append("ForeColor:").Append(ColorString(foreColor.Value)).Append(';');
            if (textAlign.HasValue) sb.Append("TextAlign:").Append(textAlign.Value).Append(';');
            if (formatSet) sb.Append("Format:").Append((format ?? "").Replace(";", "\\;")).Append(';');
            if (trimming.HasValue) sb.Append("Trimming:").Append(trimming.Value).Append(';');
            if (wordWrap.HasValue) sb.Append("WordWrap:").Append(wordWrap.Value ? "True" : "False").Append(';');
            if (border != null && border.IsSet)
                sb.Append("Border:").Append(border.Style).Append(',').Append(border.Width).Append(',')
                    .Append(ColorString(border.Color)).Append(',').Append(border.Direction).Append(';');
            return sb.ToString();
        }

        public override string ToString()
        {
            return name;
        }

        /// <summary>Splits at ';' except where written as "\;" (inside a format string).</summary>
        static IEnumerable<string> SplitItems(string str)
        {
            StringBuilder cur = new StringBuilder();
            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] == '\\' && i + 1 < str.Length && str[i + 1] == ';')
                {
                    cur.Append(';');
                    i++;
                }
                else if (str[i] == ';')
                {
                    yield return cur.ToString();
                    cur.Length = 0;
                }
                else
                    cur.Append(str[i]);
            }
            if (cur.Length > 0)
                yield return cur.ToString();
        }

        internal static string ColorString(Color c)
        {
            if (c.A == 0)
                return "Transparent";
            if (c.A < 255)
                return c.A + "," + c.R + "," + c.G + "," + c.B;
            return c.R + "," + c.G + "," + c.B;
        }

        /// <summary>Reads "r,g,b", "a,r,g,b", an OLE colour number or a colour name.</summary>
        internal static Color ParseColor(string s)
        {
            string[] p = s.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            int n;
            if (p.Length == 3)
                return Color.FromArgb(int.Parse(p[0].Trim()), int.Parse(p[1].Trim()), int.Parse(p[2].Trim()));
            if (p.Length == 4)
                return Color.FromArgb(int.Parse(p[0].Trim()), int.Parse(p[1].Trim()), int.Parse(p[2].Trim()), int.Parse(p[3].Trim()));
            if (int.TryParse(s.Trim(), out n))
                return ColorTranslator.FromOle(n);
            return Color.FromName(s.Trim());
        }

        /// <summary>Reads "Family,size[pt|px|world][,style=Bold, Italic]".</summary>
        internal static Font ParseFont(string s)
        {
            string style = null;
            int st = s.IndexOf("style=", StringComparison.Ordinal);
            if (st >= 0)
            {
                style = s.Substring(st + 6).Trim();
                s = s.Substring(0, st);
            }
            string[] p = s.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            string family = p.Length > 0 ? p[0].Trim() : "Tahoma";
            float size = 8.25f;
            GraphicsUnit unit = GraphicsUnit.Point;
            if (p.Length > 1)
            {
                string sz = p[1].Trim();
                if (sz.EndsWith("pt")) sz = sz.Substring(0, sz.Length - 2);
                else if (sz.EndsWith("px")) { unit = GraphicsUnit.Pixel; sz = sz.Substring(0, sz.Length - 2); }
                else if (sz.EndsWith("world")) { unit = GraphicsUnit.World; sz = sz.Substring(0, sz.Length - 5); }
                float.TryParse(sz, NumberStyles.Float, CultureInfo.InvariantCulture, out size);
                if (size <= 0) size = 8.25f;
            }
            FontStyle fs = FontStyle.Regular;
            if (!string.IsNullOrEmpty(style))
                fs = (FontStyle)Enum.Parse(typeof(FontStyle), style, true);
            return new Font(family, size, fs, unit);
        }
    }

    /// <summary>Border lines of a cell style; each part left unset comes from the style below.</summary>
    public class CellBorder
    {
        readonly CellStyle owner;
        internal CellBorderStyleEnum? style;
        internal int? width;
        internal Color? color;
        internal BorderDirEnum? direction;

        internal CellBorder(CellStyle owner)
        {
            this.owner = owner;
        }

        internal bool IsSet
        {
            get { return style.HasValue || width.HasValue || color.HasValue || direction.HasValue; }
        }

        CellBorder Below
        {
            get { return owner.ParentStyle.Border; }
        }

        public CellBorderStyleEnum Style
        {
            get { return style ?? Below.Style; }
            set { style = value; owner.Changed(); }
        }

        public int Width
        {
            get { return width ?? Below.Width; }
            set { width = value; owner.Changed(); }
        }

        public Color Color
        {
            get { return color ?? Below.Color; }
            set { color = value; owner.Changed(); }
        }

        public BorderDirEnum Direction
        {
            get { return direction ?? Below.Direction; }
            set { direction = value; owner.Changed(); }
        }

        internal void CopyFrom(CellBorder other)
        {
            if (other.style.HasValue) style = other.style;
            if (other.width.HasValue) width = other.width;
            if (other.color.HasValue) color = other.color;
            if (other.direction.HasValue) direction = other.direction;
        }

        /// <summary>Reads "Style,width,r,g,b,Direction" (the colour may also be a name).</summary>
        internal void Parse(string s)
        {
            string[] p = s.Split(',');
            style = CellBorderStyleEnum.Flat;
            width = 1;
            color = Color.Black;
            direction = BorderDirEnum.Both;
            CellBorderStyleEnum bs;
            if (p.Length > 0 && Enum.TryParse(p[0].Trim(), true, out bs))
                style = bs;
            int w;
            if (p.Length > 1 && int.TryParse(p[1].Trim(), out w))
                width = w;
            int last = p.Length - 1;
            BorderDirEnum dir;
            string d = p[last].Trim();
            if (p.Length > 2 && d.Length > 0 && !char.IsDigit(d[0]) && Enum.TryParse(d, true, out dir))
                direction = dir;
            else
                last = p.Length;
            if (last > 2)
                color = CellStyle.ParseColor(string.Join(",", p, 2, last - 2));
        }
    }

    /// <summary>
    /// The grid's named styles. Built in: Normal, Alternate, Fixed, Highlight, Focus, EmptyArea,
    /// Frozen and Subtotal0 to Subtotal5.
    /// </summary>
    public class CellStyleCollection : IEnumerable
    {
        readonly C1FlexGrid grid;
        readonly Dictionary<string, CellStyle> styles = new Dictionary<string, CellStyle>(StringComparer.OrdinalIgnoreCase);
        readonly List<CellStyle> order = new List<CellStyle>();
        static readonly string[] builtIn = { "Normal", "Alternate", "Fixed", "Highlight", "Focus", "EmptyArea", "Frozen",
            "Subtotal0", "Subtotal1", "Subtotal2", "Subtotal3", "Subtotal4", "Subtotal5" };

        internal CellStyleCollection(C1FlexGrid grid)
        {
            this.grid = grid;
            foreach (string n in builtIn)
                Add(n);
            Fixed.BackColor = SystemColors.Control;
            Fixed.ForeColor = SystemColors.ControlText;
            Fixed.TextAlign = TextAlignEnum.LeftCenter;
            Fixed.Border.Color = SystemColors.ControlDark;
            Highlight.BackColor = SystemColors.Highlight;
            Highlight.ForeColor = SystemColors.HighlightText;
            this["EmptyArea"].BackColor = SystemColors.AppWorkspace;
            this["EmptyArea"].Border.Style = CellBorderStyleEnum.None;
            Color[] sub = { Color.FromArgb(64, 64, 64), Color.FromArgb(96, 96, 96), Color.FromArgb(128, 128, 128), Color.FromArgb(160, 160, 160), Color.FromArgb(192, 192, 192), Color.FromArgb(224, 224, 224) };
            for (int i = 0; i < sub.Length; i++)
            {
                CellStyle s = this["Subtotal" + i];
                s.BackColor = sub[i];
                s.ForeColor = i < 3 ? Color.White : Color.Black;
            }
        }

        public CellStyle this[string name]
        {
            get
            {
                CellStyle s;
                return name != null && styles.TryGetValue(name, out s) ? s : null;
            }
        }

        public int Count
        {
            get { return order.Count; }
        }

        public CellStyle Normal
        {
            get { return this["Normal"]; }
        }

        public CellStyle Fixed
        {
            get { return this["Fixed"]; }
        }

        public CellStyle Highlight
        {
            get { return this["Highlight"]; }
        }

        public bool Contains(string name)
        {
            return name != null && styles.ContainsKey(name);
        }

        /// <summary>Adds an empty style, or returns the one of that name already there.</summary>
        public CellStyle Add(string name)
        {
            CellStyle s = this[name];
            if (s != null)
                return s;
            s = new CellStyle(name) { owner = this };
            styles.Add(name, s);
            order.Add(s);
            OnChanged();
            return s;
        }

        /// <summary>Adds a style and sets it from a "Key:value;" string.</summary>
        public CellStyle Add(string name, string definition)
        {
            CellStyle s = Add(name);
            s.ParseString(definition);
            return s;
        }

        /// <summary>Removes a custom style; cells that used it fall back to the styles below.</summary>
        public void Remove(string name)
        {
            CellStyle s = this[name];
            if (s == null || Array.IndexOf(builtIn, s.Name) >= 0)
                return;
            styles.Remove(name);
            order.Remove(s);
            s.owner = null;
            grid.ForgetStyle(s);
            OnChanged();
        }

        public IEnumerator GetEnumerator()
        {
            return order.GetEnumerator();
        }

        internal void OnChanged()
        {
            grid.OnModelChanged(false);
        }

        /// <summary>Every style as "Name{Key:value;...}", one per line.</summary>
        internal string BuildString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (CellStyle s in order)
                sb.Append(s.Name).Append('{').Append(s.BuildString()).Append("}\n");
            return sb.ToString();
        }

        /// <summary>Reads what BuildString writes; styles not yet there are added.</summary>
        internal void ParseString(string info)
        {
            if (string.IsNullOrEmpty(info))
                return;
            int pos = 0;
            while (pos < info.Length)
            {
                int open = info.IndexOf('{', pos);
                if (open < 0)
                    break;
                int close = info.IndexOf('}', open);
                if (close < 0)
                    break;
                string name = info.Substring(pos, open - pos).Trim();
                if (name.Length > 0)
                    Add(name).ParseString(info.Substring(open + 1, close - open - 1));
                pos = close + 1;
            }
        }
    }
}
