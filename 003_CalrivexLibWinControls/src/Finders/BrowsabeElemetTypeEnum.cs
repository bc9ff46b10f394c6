/*
 * Combinable bit flags choosing which OLAP element kinds a finder browses.
 */
using Calrivex.Lib.Olap.Mdx.Parameters;
using System;

namespace Calrivex.Lib.WinControls.Finders
{
    [Serializable]
    [Flags]
    public enum BrowsabeElemetTypeEnum
    {
        Unknown = 0,
        Cube = 2,
        Dimension = 4,
        Hierarchy = 8,
        Level = 0x10,
        Member = 0x20,
        MemberOnExpand = 0x40,
        Measure = 0x80,
        MemberSearch = 0x100,
        /// <summary>
        /// 0xbe is 0x80+0x20+0x10+0x08+0x04+0x02, so All covers Measure through Cube but leaves out
        /// MemberOnExpand and MemberSearch.
        /// </summary>
        All = 0xbe,
        /// <summary>
        /// Local (offline) cubes; not part of All.
        /// </summary>
        LocalCube = 0x200,
    }
}
