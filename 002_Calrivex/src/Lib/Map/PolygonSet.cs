/*
 * A named, identified container for a list of MapEntity objects; unlike MapPolygon, its ID is not
 * generated, and Entities stays null until assigned.
 */
using System.Collections.Generic;


namespace Calrivex.Lib.Map
{
    public class PolygonSet
    {
        private string name;
        public string Name { get => name; set => name = value; }

        private string id;
        public string ID { get => id; set => id = value; }

        private List<MapEntity> entities;
        public List<MapEntity> Entities { get => entities; set => entities = value; }
    }
}
