/*
 * How map values are combined: summed or averaged.
 */
using Calrivex.Meta;

namespace Calrivex.Lib.Map
{    
    public enum CalculationType
    {
        Sum, 
        Avg
    }
}
