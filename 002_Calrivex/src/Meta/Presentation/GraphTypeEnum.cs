using System;
using System.Linq;

namespace Calrivex.Meta.Presentation
{
    /// <summary>
    /// Type of a graph to be implemented in current application
    /// (its values are the GraphType codes the reports store: 0 line, 1 pie, 2 bar, 3 area, 4 polar, 5 radar)
    /// </summary>
    public enum GraphTypeEnum
    {
        /// <summary>
        /// Bar graph type (proportional)
        /// </summary>
        Bar = 2,

        /// <summary>
        /// Stacked bar (combined of all axes series comparison)
        /// </summary>
        StackedBar = 6,

        /// <summary>
        /// Line graph (all axes ser combined into plot area)
        /// </summary>
        Line = 0,

        /// <summary>
        /// Pie chart (prponal to totals)
        /// </summary>
        Pie = 1,

        /// <summary>
        /// Area chart (from proportionals to totals)
        /// </summary>
        Area = 3,

        /// <summary>
        /// Two dimensional polar projection
        /// </summary>
        Polar = 4,

        /// <summary>
        /// Two dimensional radar projection
        /// </summary>
        Radar = 5
    }
}
