/*
 * Which statistic a map bubble uses: minimum, maximum or average.
 */
using Calrivex.Meta;

namespace Calrivex.Lib.Map
{
    public enum BubbleValueType
    {
        Min = 0,
        Max = 1,
        Avg = 2
    }
}
