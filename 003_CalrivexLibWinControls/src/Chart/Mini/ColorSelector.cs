using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Calrivex.Lib.WinControls.Chart.Mini
{
    /// <summary>
    /// A colour of the colour selectors, named as a known colour.
    /// </summary>
    public class DropDownItem
    {
        private string value;

        public DropDownItem(string value)
        {
            this.value = value;
        }

        /// <summary>
        /// The colour's name.
        /// </summary>
        public string Value
        {
            get { return value; }
        }

        public Color Color
        {
            get { return Color.FromName(value); }
        }

        public override string ToString()
        {
            return value;
        }

        /// <summary>
        /// One item per colour the selectors offer.
        /// </summary>
        public static object[] DropDownColorItems
        {
            get
            {
                List<object> items = new List<object>();
                foreach (string name in new[] { "Black", "Gray", "Silver", "White", "Red", "DarkRed", "Orange", "Gold",
                    "Yellow", "Olive", "Green", "LimeGreen", "Teal", "Cyan", "Blue", "Navy", "SteelBlue", "Purple", "Magenta", "Brown" })
                    items.Add(new DropDownItem(name));
                return items.ToArray();
            }
        }
    }

    /// <summary>
    /// A drop-down list of colours, each drawn as a swatch before its name.
    /// </summary>
    public class ColorSelector : ComboBox
    {
        public ColorSelector()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                object item = Items[e.Index];
                Color c = item is DropDownItem ? ((DropDownItem)item).Color : Color.FromName(item.ToString());
                Rectangle swatch = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 2, 20, e.Bounds.Height - 5);
                using (SolidBrush b = new SolidBrush(c))
                    e.Graphics.FillRectangle(b, swatch);
                e.Graphics.DrawRectangle(Pens.Black, swatch);
                using (SolidBrush t = new SolidBrush(e.ForeColor))
                    e.Graphics.DrawString(item.ToString(), e.Font, t, e.Bounds.X + 26, e.Bounds.Y + 1);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}
