using Calrivex.Meta;

namespace Calrivex.Lib.Core
{
    public enum TableViewEnum
    {
        /// Original / orginalni results
        Normal,

        /// sums of rows
        SumRows,

        /// sums of columns
        SumColumns,

        /// sums of columns and rows
        Sum,

        /// Average of series
        Average,

        /// Percents of series
        PercentInSeries,

        /// Percents in set
        PercentInSet,

        /// Max and Min of Rows, Columns
        MaxMin,

        /// Difference of two Measures
        Difference,

        /// Rank of series / Rank in set 
        Rank,

        /// Dissipation of series
        Dissipation,

        /// Subtotals for rows and cols
        SubTotals,

        /// <summary>
        /// Fixed at 99, apart from the ordinals, so new views can be added without moving it.
        /// </summary>
        None = 99
    }
}
