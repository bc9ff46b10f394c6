// Stand-in for GMap.NET.WindowsForms.ToolTips.GMapToolTip: the box a map paints beside a marker
// with the marker's tooltip text.
using System.Drawing;

namespace GMap.NET.WindowsForms.ToolTips
{
    public class GMapToolTip
    {
        public GMapToolTip(GMapMarker marker)
        {
            Marker = marker;
        }

        public GMapMarker Marker { get; private set; }

        public Font Font { get; set; } = SystemFonts.DefaultFont;

        /// <summary>Paints the text in a box to the right of the marker.</summary>
        public virtual void OnRender(Graphics g)
        {
            string text = Marker.ToolTipText;
            if (string.IsNullOrEmpty(text))
                return;
            SizeF size = g.MeasureString(text, Font);
            RectangleF box = new RectangleF(Marker.LocalArea.Right + 4, Marker.LocalArea.Top, size.Width + 6, size.Height + 4);
            g.FillRectangle(Brushes.LightYellow, box);
            g.DrawRectangle(Pens.Gray, box.X, box.Y, box.Width, box.Height);
            g.DrawString(text, Font, Brushes.Black, box.X + 3, box.Y + 2);
        }
    }
}
