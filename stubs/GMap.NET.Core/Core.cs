// Stand-in for GMap.NET.Core: geographic and pixel points, the tile image type, and the
// enumeration and delegate the map control uses.
using System.Globalization;

namespace GMap.NET
{
    /// <summary>A point on the earth, in degrees.</summary>
    public struct PointLatLng
    {
        public PointLatLng(double lat, double lng)
        {
            Lat = lat;
            Lng = lng;
        }

        public double Lat { get; set; }

        public double Lng { get; set; }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{{Lat={0}, Lng={1}}}", Lat, Lng);
        }
    }

    /// <summary>A point in map pixels (or a tile position).</summary>
    public struct GPoint
    {
        public GPoint(long x, long y)
        {
            X = x;
            Y = y;
        }

        public long X { get; set; }

        public long Y { get; set; }
    }

    /// <summary>A map tile image, as a provider returns it (none can be fetched here).</summary>
    public abstract class PureImage
    {
    }

    /// <summary>Where the mouse wheel zooms to.</summary>
    public enum MouseWheelZoomType
    {
        MousePositionAndCenter,
        ViewCenter
    }

    /// <summary>Raised when the map's centre moves.</summary>
    public delegate void PositionChanged(PointLatLng point);
}
