/*
 * Map shape data: a named MapEntity is a list of MapPolygon objects, each with a name, an ID and
 * an array of GMap.NET latitude/longitude points, while DoublePoint is a plain latitude/longitude
 * pair.
 */
using System.Collections.Generic;
using System;
using GMap.NET.WindowsForms;
using GMap.NET;

namespace Calrivex.Lib.Map
{
    public class MapEntity : System.Collections.Generic.List<MapPolygon>
    {
        private string name;

        public string Name { get => name; set => name = value; }
    }
}
namespace Calrivex.Lib.Map
{
    public class MapPolygon
    {
        private string name = "";
        public string Name { get => name; set => name = value; }

        private string id;
        public string ID { get => id; set => id = value; }

        public MapPolygon()
        {
            // Each polygon gets its own GUID string, and assigning ID later replaces it.
            ID = System.Guid.NewGuid().ToString();
        }


        private GMap.NET.PointLatLng[] points;
        public GMap.NET.PointLatLng[] Points { get => points; set => points = value; }

    }

    public class DoublePoint
    {
        public double Lat;
        public double Lng;
    }
}
