using System;
using Calrivex.Meta;

namespace Calrivex.Lib.Olap.Data
{
    [Serializable]
    public enum CoordType
    {
        Unknown, 
        
        /// <summary>
        /// Prazan entitet Cube
        /// </summary>
        Cube,                   
        
        /// <summary>
        /// Root, Dimension, Hierarchy (No Hierarchy), KPPI, Measure
        /// </summary>
        Dimension,     
        
        /// <summary>
        /// Root, Dimension, Hierarchy (No Hierarchy), KPPI
        /// </summary>
        Hierarchy,

        Level,          // Root, Dimension, Hierarchy, Level
        Measure,        // Root, Dimension, Hierarchy, KPPI, Measure
        Member,         // Root, Dimension, Hierarchy, Level, Member
        /// <summary>
        /// Deepest coordinate type; its path ends at the member property.
        /// </summary>
        MemberProperty,  // Root, Dimension, Hierarchy, Level, Member, MemberProperty
        /// <summary>
        /// A level and a member put into the query by the map (not from the cube's axes).
        /// </summary>
        MdxInsertedLevel,
        MdxInsertedMember
    }   
}
