/*
 * How map data is shown: as pins, bubbles, a table or a mini graph.
 */
using Calrivex.Meta;

namespace Calrivex.Lib.Map
{    
    public enum GeoViewType
    {
        Pin = 0,
        Bubble = 1,
        Table = 2,
        MiniGraph = 3
    }
}
