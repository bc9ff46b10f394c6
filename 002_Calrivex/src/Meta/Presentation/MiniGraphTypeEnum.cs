/*
 * Mini graph kinds Pin, Bar and Line, numbered 0 to 2.
 */
namespace Calrivex.Meta.Presentation {
    public enum MiniGraphTypeEnum
    {
        Pin = 0,
        Bar = 1,
        Line = 2
    }
}
