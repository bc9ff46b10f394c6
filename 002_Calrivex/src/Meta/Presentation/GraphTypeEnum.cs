using System;
using System.Linq;

namespace Calrivex.Meta.Presentation
{
    /// <summary>
    /// Type of a graph to be implemented in current application
    /// </summary>
    public enum GraphTypeEnum
    {
        /// <summary>
        /// Bar graph type (proportional)
        /// </summary>
        Bar,

        /// <summary>
        /// Stacked bar (combined of all axes series comparison)
        /// </summary>
        StackedBar,

        /// <summary>
        /// Line graph (all axes ser combined into plot area)
        /// </summary>
        Line,

        /// <summary>
        /// Pie chart (prponal to totals)
        /// </summary>
        Pie,

        /// <summary>
        /// Area chart (from proportionals to totals)
        /// </summary>
        Area,

        /// <summary>
        /// Two dimensional polar projection
        /// </summary>
        Polar,

        /// <summary>
        /// Two dimensional radar projection
        /// </summary>
        Radar
    }
}
