/*
 * Whether map scaling is relative to all values or within measure groups.
 */
using Calrivex.Meta;

namespace Calrivex.Lib.Map
{
    public enum ScaleType
    {
        RelativeToAll,
        RelativeWithinMeasureGroups
    }
}
