using System;

namespace Calrivex.Lib.Olap.Structure
{
    /// <summary>
    /// Type of KPI measures
    /// </summary>
    [Serializable]
    public enum IndicatorTypeEnum
    {
        //measures addons analysis
        /// <summary>
        /// Unknown type of KPI
        /// </summary>
        Unknown,

        /// <summary>
        /// Definition KPI type
        /// </summary>
        Definition,

        /// <summary>
        /// KPI measure which is a value
        /// </summary>
        MeasureValue,

        /// <summary>
        /// KPI measure which is a goal
        /// </summary>
        MeasureGoal,

        /// <summary>
        /// KPI measure indicating a trend
        /// </summary>
        MeasureTrend,

        /// <summary>
        /// KPY measure with a status set
        /// </summary>
        MeasureStatus,

        /// <summary>
        /// KPI defining weight (%)of a given set
        /// </summary>
        MeasureWeight
    }

    /// <summary>
    /// Location of measures on your Mdx query elements
    /// </summary>
    public enum MeasureLocationEnum
    {
        /// <summary>
        /// Unknown location
        /// </summary>
        Unknown,

        /// <summary>
        /// on columns axis
        /// </summary>
        Columns,

        /// <summary>
        /// on rows axis
        /// </summary>
        Rows,

        /// <summary>
        /// on filter/slicer axis
        /// </summary>
        Slicer,

        /// <summary>
        /// on both axes
        /// </summary>
        Both,

        /// <summary>
        /// Other names the callers use for the column and row locations.
        /// </summary>
        OnColumns = Columns,
        ColumnDimension = Columns,
        RowDimension = Rows
    }
}
