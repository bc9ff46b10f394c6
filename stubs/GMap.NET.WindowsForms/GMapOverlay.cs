// Stand-in for GMap.NET.WindowsForms GMapOverlay, GMapPolygon and GMapMarker: a named layer of
// polygons and markers that its map control paints with the map's projection.
using System;
using System.Collections.Generic;
using System.Drawing;
using GMap.NET.ObjectModel;
using GMap.NET.WindowsForms.ToolTips;

namespace GMap.NET.WindowsForms
{
    /// <summary>A layer of polygons and markers.</summary>
    public class GMapOverlay
    {
        private readonly ObservableCollectionThreadSafe<GMapPolygon> polygons = new ObservableCollectionThreadSafe<GMapPolygon>();
        private readonly ObservableCollectionThreadSafe<GMapMarker> markers = new ObservableCollectionThreadSafe<GMapMarker>();

        public GMapOverlay(string id)
        {
            Id = id;
            polygons.CollectionChanged += delegate { Invalidate(); };
            markers.CollectionChanged += delegate { Invalidate(); };
        }

        public string Id { get; set; }

        public ObservableCollectionThreadSafe<GMapPolygon> Polygons
        {
            get { return polygons; }
        }

        public ObservableCollectionThreadSafe<GMapMarker> Markers
        {
            get { return markers; }
        }

        /// <summary>The map showing this layer.</summary>
        internal GMapControl Control { get; set; }

        private void Invalidate()
        {
            if (Control != null && Control.IsHandleCreated)
                Control.Invalidate();
        }

        /// <summary>Paints the polygons, then the markers.</summary>
        internal void Render(Graphics g, GMapControl map)
        {
            if (map.PolygonsEnabled)
                foreach (GMapPolygon polygon in polygons)
                    polygon.Render(g, map);
            if (map.MarkersEnabled)
                foreach (GMapMarker marker in markers)
                    marker.Render(g, map);
        }
    }

    /// <summary>A closed shape of geographic points, outlined with Stroke and filled with Fill.</summary>
    public class GMapPolygon
    {
        public GMapPolygon(List<PointLatLng> points, string name)
        {
            Points = points;
            Name = name;
        }

        public List<PointLatLng> Points { get; private set; }

        public string Name { get; set; }

        public object Tag { get; set; }

        public Pen Stroke { get; set; } = new Pen(Color.FromArgb(155, Color.MidnightBlue), 5);

        public Brush Fill { get; set; } = new SolidBrush(Color.FromArgb(155, Color.AliceBlue));

        internal void Render(Graphics g, GMapControl map)
        {
            if (Points.Count < 2)
                return;
            PointF[] screen = Points.ConvertAll(p => (PointF)map.FromLatLngToLocal(p)).ToArray();
            if (Fill != null && screen.Length > 2)
                g.FillPolygon(Fill, screen);
            if (Stroke != null)
                g.DrawPolygon(Stroke, screen);
        }
    }

    /// <summary>A mark at a geographic point; Offset places its picture relative to the point.</summary>
    public abstract class GMapMarker
    {
        protected GMapMarker(PointLatLng position)
        {
            Position = position;
            ToolTip = new GMapToolTip(this);
        }

        public PointLatLng Position { get; set; }

        public object Tag { get; set; }

        public Size Size { get; set; }

        public Point Offset { get; set; }

        /// <summary>Shown beside the marker while the mouse is over it.</summary>
        public string ToolTipText { get; set; }

        public GMapToolTip ToolTip { get; set; }

        /// <summary>The marker's picture, in map control pixels.</summary>
        public Rectangle LocalArea { get; internal set; }

        internal void Render(Graphics g, GMapControl map)
        {
            Point at = map.FromLatLngToLocal(Position);
            LocalArea = new Rectangle(at.X + Offset.X, at.Y + Offset.Y, Size.Width, Size.Height);
            OnRender(g);
        }

        /// <summary>Paints the marker into LocalArea.</summary>
        public abstract void OnRender(Graphics g);
    }
}
