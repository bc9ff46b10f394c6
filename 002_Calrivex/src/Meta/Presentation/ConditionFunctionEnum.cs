using System.Linq;

namespace Calrivex.Meta.Presentation
{
    /// <summary>
    /// Conditional fucntions for implementation when (cond) then {} statements
    /// Here, the condition is constructed from
    /// [Function] [(TablePart, Row/Column/Coord} when ({conditionals apply}) then { do itchanges }
    /// </summary>
    public enum ConditionFunctionEnum
    {
        /// <summary>
        /// leave them be - default
        /// </summary>
        Default = 0,

        /// <summary>
        /// Element 'starts with' given string
        /// </summary>
        StartsWith = 1,

        /// <summary>
        /// Element 'ends with' given string
        /// </summary>
        EndsWith = 2,

        /// <summary>
        /// Element 'contains' given string
        /// </summary>
        Contains = 3,

        /// <summary>
        /// Level Unique Name given
        /// </summary>
        LevelUniqueName = 4,

        /// <summary>
        /// Data row striping
        /// </summary>
        StripesDataRow = 5,

        /// <summary>
        /// Hierarchy striping
        /// </summary>
        StripesHierarchy = 6,

        /// <summary>
        /// Striping over data columns
        /// </summary>
        StripesDataColumn = 7,

        /// <summary>
        /// Coordinate of part of the 2D array (emptyarea, axisx, axisy)
        /// </summary>
        TablePart = 8,

        /// <summary>
        /// Coordinate of part of the chart space (x,y, legend, plotArea)
        /// </summary>
        ChartPart = 9,

        /// <summary>
        /// Aggregate on the element
        /// </summary>
        AggregateType = 10,

        /// <summary>
        /// MemberUniqueName
        /// </summary>
        MemberUniqueName = 11,

        /// <summary>
        /// HierarchyUniqueName
        /// </summary>
        HierarchyUniqueName = 12,

        /// <summary>
        /// IncomingCoord givenLow
        /// </summary>
        LowerEndpoint = 13,

        /// <summary>
        /// IncomingCoord givenHigh
        /// </summary>
        UpperEndpoint = 14,

        /// <summary>
        /// values to override
        /// </summary>
        MergeWithPreviousStyles = 15,


        /// <summary>
        /// (x,y) occurences
        /// </summary>
        Coordinate1 = 16,

        /// <summary>
        /// (x,y) occurences
        /// </summary>
        Coordinate2 = 17,

        /// <summary>
        /// When given coordinate is a part of header, we may chose to exclude it
        /// This bool value helps to indicate to include or exclude it from table parts
        /// Like xx
        /// </summary>
        IncludeHeader = 18,

        /// <summary>
        /// Gets a state when all changes apply
        /// </summary>
        Enabled = 19,

        RowUniqueName = 20,

        ColumnUniqueName = 21
    }
}
