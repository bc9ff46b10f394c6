using System.Collections;
using System.Collections.Generic;

namespace Calrivex.Lib.Map
{
    /// <summary>
    /// The members of a geo query as the map's views share them, with the map's global state.
    /// Views lock it while they change the selection.
    /// </summary>
    public class Common : IEnumerable<GeoMember>
    {
        readonly GeoQuery query;

        public Common(GeoQuery query)
        {
            this.query = query;
            Global = new Global();
        }

        /// <summary>
        /// State of the whole map, e.g. the measures it shows.
        /// </summary>
        public Global Global { get; set; }

        public IEnumerator<GeoMember> GetEnumerator()
        {
            return query.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// State of a whole map rather than of one member.
    /// </summary>
    public class Global
    {
    }
}
