/*
 * How map polygons are colored: by points, by automatic ranges or by user ranges.
 */
using Calrivex.Meta;

namespace Calrivex.Lib.Map
{
    public enum MapViewPoligonsColorize
    {
        Points,
        AutomaticRanges,
        UserRanges
    }
}
