// Stand-in for GMap.NET.WindowsForms.GMapControl: a map view that paints its overlays' polygons
// and markers over a plain background (no tiles can be fetched), with a spherical Mercator
// projection, dragging and mouse-wheel zoom.
using System;
using System.Drawing;
using System.Windows.Forms;
using GMap.NET.ObjectModel;
using GMap.NET.Projections;

namespace GMap.NET.WindowsForms
{
    public enum HelperLineOptions
    {
        DontShow,
        ShowAlways
    }

    public enum ScaleModes
    {
        Integer,
        Fractional
    }

    public class GMapControl : UserControl
    {
        private readonly ObservableCollectionThreadSafe<GMapOverlay> overlays = new ObservableCollectionThreadSafe<GMapOverlay>();
        private PointLatLng position;
        private double zoom;
        private int minZoom;
        private int maxZoom = 17;
        private Point? dragFrom;
        private Point mouse;
        private GMapMarker hovered;

        public event PositionChanged OnPositionChanged;

        public GMapControl()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            overlays.CollectionChanged += delegate
            {
                foreach (GMapOverlay overlay in overlays)
                    overlay.Control = this;
                Invalidate();
            };
        }

        public ObservableCollectionThreadSafe<GMapOverlay> Overlays
        {
            get { return overlays; }
        }

        /// <summary>The geographic point at the centre of the view.</summary>
        public PointLatLng Position
        {
            get { return position; }
            set
            {
                position = value;
                Invalidate();
                if (OnPositionChanged != null)
                    OnPositionChanged(position);
            }
        }

        /// <summary>The zoom level, kept between MinZoom and MaxZoom.</summary>
        public double Zoom
        {
            get { return zoom; }
            set
            {
                double z = Math.Max(minZoom, Math.Min(maxZoom, value));
                zoom = ScaleMode == ScaleModes.Integer ? Math.Round(z) : z;
                Invalidate();
            }
        }

        public int MinZoom
        {
            get { return minZoom; }
            set { minZoom = value; Zoom = zoom; }
        }

        public int MaxZoom
        {
            get { return maxZoom; }
            set { maxZoom = value; Zoom = zoom; }
        }

        public ScaleModes ScaleMode { get; set; }

        public bool CanDragMap { get; set; } = true;

        public bool MouseWheelZoomEnabled { get; set; } = true;

        public MouseWheelZoomType MouseWheelZoomType { get; set; }

        public bool MarkersEnabled { get; set; } = true;

        public bool PolygonsEnabled { get; set; } = true;

        public bool RoutesEnabled { get; set; } = true;

        /// <summary>The colour of the map where tiles would be; no tiles are loaded here.</summary>
        public Color EmptyTileColor { get; set; } = Color.Navy;

        public bool ShowTileGridLines { get; set; }

        public HelperLineOptions HelperLineOption { get; set; }

        public Color SelectedAreaFillColor { get; set; }

        // Tile settings: kept for the designer; there are no tiles to apply them to.
        public float Bearing { get; set; }

        public bool GrayScaleMode { get; set; }

        public bool NegativeMode { get; set; }

        public int LevelsKeepInMemmory { get; set; }

        public int RetryLoadTile { get; set; }

        private int ZoomLevel
        {
            get { return (int)Math.Round(zoom); }
        }

        /// <summary>Where a geographic point falls in the control.</summary>
        internal Point FromLatLngToLocal(PointLatLng point)
        {
            GPoint p = MercatorProjection.Instance.FromLatLngToPixel(point, ZoomLevel);
            GPoint c = MercatorProjection.Instance.FromLatLngToPixel(position, ZoomLevel);
            return new Point((int)(p.X - c.X) + Width / 2, (int)(p.Y - c.Y) + Height / 2);
        }

        /// <summary>The geographic point under a point of the control.</summary>
        internal PointLatLng FromLocalToLatLng(int x, int y)
        {
            GPoint c = MercatorProjection.Instance.FromLatLngToPixel(position, ZoomLevel);
            return MercatorProjection.Instance.FromPixelToLatLng(new GPoint(c.X + x - Width / 2, c.Y + y - Height / 2), ZoomLevel);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(EmptyTileColor);
            if (ShowTileGridLines)
            {
                Point origin = FromLatLngToLocal(new PointLatLng(85.05112878, -180));
                for (int x = origin.X % 256; x < Width; x += 256)
                    g.DrawLine(Pens.Gray, x, 0, x, Height);
                for (int y = origin.Y % 256; y < Height; y += 256)
                    g.DrawLine(Pens.Gray, 0, y, Width, y);
            }
            for (int i = overlays.Count - 1; i >= 0; i--)
                overlays[i].Render(g, this);
            if (HelperLineOption == HelperLineOptions.ShowAlways)
            {
                g.DrawLine(Pens.Blue, mouse.X, 0, mouse.X, Height);
                g.DrawLine(Pens.Blue, 0, mouse.Y, Width, mouse.Y);
            }
            if (hovered != null && hovered.ToolTip != null)
                hovered.ToolTip.OnRender(g);
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left && CanDragMap)
                dragFrom = e.Location;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragFrom = null;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            mouse = e.Location;
            if (dragFrom.HasValue)
            {
                Point from = dragFrom.Value;
                dragFrom = e.Location;
                Position = FromLocalToLatLng(Width / 2 - (e.X - from.X), Height / 2 - (e.Y - from.Y));
                return;
            }
            GMapMarker over = null;
            foreach (GMapOverlay overlay in overlays)
                foreach (GMapMarker marker in overlay.Markers)
                    if (marker.LocalArea.Contains(e.Location))
                        over = marker;
            if (over != hovered || HelperLineOption == HelperLineOptions.ShowAlways)
            {
                hovered = over;
                Invalidate();
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!MouseWheelZoomEnabled)
                return;
            if (MouseWheelZoomType == MouseWheelZoomType.MousePositionAndCenter)
                Position = FromLocalToLatLng(e.X, e.Y);
            Zoom = zoom + Math.Sign(e.Delta);
        }
    }
}
