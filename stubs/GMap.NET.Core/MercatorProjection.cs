// Stand-in for GMap.NET.Projections: the spherical Mercator projection between degrees and the
// pixels of a map 256 * 2^zoom pixels wide.
using System;

namespace GMap.NET.Projections
{
    public class MercatorProjection
    {
        public static readonly MercatorProjection Instance = new MercatorProjection();

        private const double MaxLatitude = 85.05112878;
        private const int TileSize = 256;

        /// <summary>Width and height of the whole map in pixels at a zoom level.</summary>
        public long MapSize(int zoom)
        {
            return (long)TileSize << zoom;
        }

        public GPoint FromLatLngToPixel(PointLatLng p, int zoom)
        {
            double lat = Math.Max(-MaxLatitude, Math.Min(MaxLatitude, p.Lat));
            double x = (p.Lng + 180) / 360;
            double sinLat = Math.Sin(lat * Math.PI / 180);
            double y = 0.5 - Math.Log((1 + sinLat) / (1 - sinLat)) / (4 * Math.PI);
            long size = MapSize(zoom);
            return new GPoint((long)Math.Round(x * size), (long)Math.Round(y * size));
        }

        public PointLatLng FromPixelToLatLng(GPoint p, int zoom)
        {
            double size = MapSize(zoom);
            double x = p.X / size - 0.5;
            double y = 0.5 - p.Y / size;
            double lat = 90 - 360 * Math.Atan(Math.Exp(-y * 2 * Math.PI)) / Math.PI;
            return new PointLatLng(lat, 360 * x);
        }
    }
}
