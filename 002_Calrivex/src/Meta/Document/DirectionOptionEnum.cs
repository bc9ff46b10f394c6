using System;

namespace Calrivex.Meta.Document
{
    /// <summary>
    /// Defines the direction (function) of execution on Mdx query string
    /// </summary>
    public enum DirectionOptionEnum
    {
        /// <summary>
        /// Base state
        /// </summary>
        None,

        /// <summary>
        /// Mdx function Children
        /// </summary>
        Children,

        /// <summary>
        /// Mdx function Descendants
        /// </summary>
        Descendants,

        /// <summary>
        /// mdx filter
        /// </summary>
        Filter,

        /// <summary>
        /// Mdx function PrevMember
        /// </summary>
        PreviousMember,

        /// <summary>
        /// Mdx function NextMember
        /// </summary>
        NextMember,

        /// <summary>
        /// Mdx function LastPeriods
        /// </summary>
        LastPeriods,

        /// <summary>
        /// Mdx function FirstChild
        /// </summary>
        FirstChild,

        /// <summary>
        /// Mdx function FirstSibling
        /// </summary>
        FirstSibling,

        /// <summary>
        /// Mdx function LastChild
        /// </summary>
        LastChild,

        /// <summary>
        /// Mdx function LastSibling
        /// </summary>
        LastSibling,

        /// <summary>
        /// inner function (ItemN, BestIn%, BestInSum, etc.)
        /// </summary>
        InnerFunction,

        /// <summary>
        /// Mdx function Aggregate
        /// </summary>
        Aggregate,

        /// <summary>
        /// Mdx function PreviousY/M/D
        /// </summary>
        PreviousYMD,
        /// <summary>
        /// ServerMember has implicit value 14. All values in this enum are implicit, so inserting a
        /// member shifts every later number.
        /// </summary>
        ServerMember,

        /// <summary>
        /// Mdx function tuple
        /// </summary>
        Tuple,

        /// <summary>
        /// mdx function union
        /// </summary>
        Union,

        /// <summary>
        /// mdx set
        /// </summary>
        Set,

        /// <summary>
        /// Subtraction of two explicit members
        /// </summary>
        MathSubtract,

        /// <summary>
        /// Adding of two explicit members
        /// </summary>
        MathAdd,

        /// <summary>
        /// Division of two explicit members
        /// </summary>
        MathDivide,

        /// <summary>
        /// Multiplying of two explicit members
        /// </summary>
        MathMultiply,

        /// <summary>
        /// Level is 22. The entries from CPLevel on follow as 23 to 28.
        /// </summary>
        Level,

        /// <summary>
        /// Calculated/combined level
        /// </summary>
        CPLevel,

        /// <summary>
        /// Time calculated member/tuple
        /// </summary>
        TimeMember,

        /// <summary>
        /// Range calculated member/tuple
        /// </summary>
        RangeMember,

        /// <summary>
        /// Calculated/combined mdx set
        /// </summary>
        CPSet,

        /// <summary>
        /// Time-Calculated/combined member
        /// </summary>
        CPTimeMember,

        /// <summary>
        /// Range-Calculated/combined member
        /// </summary>
        CPRangeMember,

        /// <summary>
        /// AggregateNew is 29 and ParallelMember is last at 30. It is separate from Aggregate,
        /// which is 12.
        /// </summary>
        AggregateNew,

        /// <summary>
        /// Parallel time (YoY) member
        /// </summary>
        ParallelMember
    }
}
