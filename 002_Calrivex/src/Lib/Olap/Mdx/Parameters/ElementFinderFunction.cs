/*
 * Match modes for an element search, numbered from zero.
 */
namespace Calrivex.Lib.Olap.Mdx.Parameters
{
    public enum ElementFinderFunction
    {
        Unknown,

        All,

        Equal,
        Begins,
        Ends,
        Contains,
        Less,
        /// <summary>
        /// Greater is pinned at 8 after Less (6), so First, Last and Like become 9, 10 and 11.
        /// </summary>
        Greater = 8,

        First,
        Last,
        Like
    }
}
