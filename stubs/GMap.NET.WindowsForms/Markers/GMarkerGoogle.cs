// Stand-in for GMap.NET.WindowsForms.Markers.GMarkerGoogle: a pin drawn in the colour its type
// names, its point at the pin's tip.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GMap.NET.WindowsForms.Markers
{
    public enum GMarkerGoogleType
    {
        blue
    }

    public class GMarkerGoogle : GMapMarker
    {
        private readonly GMarkerGoogleType type;

        public GMarkerGoogle(PointLatLng position, GMarkerGoogleType type)
            : base(position)
        {
            this.type = type;
            Size = new Size(20, 32);
            Offset = new Point(-10, -32);
        }

        public override void OnRender(Graphics g)
        {
            Rectangle r = LocalArea;
            Color color = type == GMarkerGoogleType.blue ? Color.RoyalBlue : Color.Red;
            using (GraphicsPath pin = new GraphicsPath())
            {
                pin.AddArc(r.X, r.Y, r.Width, r.Width, 150, 240);
                pin.AddLine(r.X + r.Width * 0.93f, r.Y + r.Width * 0.75f, r.X + r.Width / 2f, r.Bottom);
                pin.CloseFigure();
                SmoothingMode old = g.SmoothingMode;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                using (Brush fill = new SolidBrush(color))
                    g.FillPath(fill, pin);
                g.DrawPath(Pens.Black, pin);
                g.FillEllipse(Brushes.White, r.X + r.Width * 0.35f, r.Y + r.Width * 0.35f, r.Width * 0.3f, r.Width * 0.3f);
                g.SmoothingMode = old;
            }
        }
    }
}
