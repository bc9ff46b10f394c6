/*
 * The single view an element finder shows, with plain sequential values that are not flags.
 */
namespace Calrivex.Lib.Olap.Mdx.Parameters
{
    public enum ElementFinderView
    {
        Unknown = 0,

        Members = 1,
        Levels = 2,
        Functions = 3,
        Dimensions = 4,
        Hierarchies = 5,
    }
}
