using System;

namespace Calrivex.Meta.Document
{
    /// <summary>
    /// Type of member to provide on the axis elements of an analysis
    /// </summary>
    public enum AxisMemberType
    {
        /// <summary>
        /// no member type provided
        /// </summary>
        None,

        /// <summary>
        /// level
        /// </summary>
        Level,

        /// <summary>
        /// measure
        /// </summary>
        Measure,

        /// <summary>
        /// member
        /// </summary>
        Member,

        /// <summary>
        /// calculated member
        /// </summary>
        CPMember
    }
}
