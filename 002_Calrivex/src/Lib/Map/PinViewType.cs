/*
 * How map pins are drawn: undefined, bubbles or bars.
 */
using Calrivex.Meta;

namespace Calrivex.Lib.Map
{
    public enum PinViewType
    {
        Undefined,
        Bubbles,
        Bars
    }
}
