/*
 * Bit flags that can be combined to choose which element finder views are allowed, with each entry
 * a separate power of two from 1 to 512.
 */
using System;

namespace Calrivex.Lib.Olap.Mdx.Parameters
{
    [Flags]
    public enum ElementFinderAllowedViews
    {
        Unknown = 0,

        Members = 1,
        Levels = 2,
        Functions = 4,
        SingleMember = 8,
        SingleMemberLevel = 16,
        HideFunctions = 32,

        Hierarhies = 64,
        Dimensions = 128,
        Cube = 256,
        MultiSelectMember = 512,

        /// <summary>
        /// All is 3 and covers only Members and Levels, so it leaves out every other flag.
        /// </summary>
        All = Members + Levels,
    }
}
