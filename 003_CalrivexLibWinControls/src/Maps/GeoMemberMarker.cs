using System.Drawing;
using GMap.NET;
using GMap.NET.WindowsForms;
using Calrivex.Lib.Map;

namespace Calrivex.Lib.WinControls.Maps
{
    /// <summary>
    /// A member's mark in the GeoQuery's PinViewType: a bubble of the bubbles' diameter centred
    /// on the member's point, or a bar of that height standing on it.
    /// </summary>
    public class GeoMemberMarker : GMapMarker
    {
        public GeoMemberMarker(PointLatLng position, PinViewType viewType, int size)
            : base(position)
        {
            ViewType = viewType;
            // Without a diameter chosen the smallest of the Map tab's sizes (20) is taken.
            if (size < 0)
                size = 20;
            Size = viewType == PinViewType.Bars ? new Size(size / 3, size) : new Size(size, size);
            Offset = viewType == PinViewType.Bars ? new Point(-size / 6, -size) : new Point(-size / 2, -size / 2);
        }

        public PinViewType ViewType { get; private set; }

        public override void OnRender(Graphics g)
        {
            using (Brush fill = new SolidBrush(Color.FromArgb(180, Color.SteelBlue)))
            {
                if (ViewType == PinViewType.Bars)
                {
                    g.FillRectangle(fill, LocalArea);
                    g.DrawRectangle(Pens.MidnightBlue, LocalArea);
                }
                else
                {
                    g.FillEllipse(fill, LocalArea);
                    g.DrawEllipse(Pens.MidnightBlue, LocalArea);
                }
            }
        }
    }
}
