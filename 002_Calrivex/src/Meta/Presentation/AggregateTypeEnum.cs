using System.Linq;

namespace Calrivex.Meta.Presentation
{
    /// <summary>
    /// wants[x] = aggregateType when (locX)
    /// </summary>
    public enum AggregateTypeEnum
    {
        /// <summary>
        /// do not implement - it's already a matrix
       /// NOTE: this has to be first - leave this alone
       /// </summary>
        None,

        /// <summary>
        /// choosen element in this table location averages
        /// </summary>
        Average,

        /// <summary>
        /// choosen element in this table location shows difference
        /// </summary>
        Difference,

        /// <summary>
        /// choosen element in this table location shows the dissipation (what % is spent out from total)
        /// </summary>
        Dissipation,

        /// <summary>
        /// choosen element in this table location shows min/max elements on an axis only
        /// </summary>
        MinMax,

        /// <summary>
        /// choosen element in this table location shows % of what is spent on the axis
        /// </summary>
        PercentInSeries,

        /// <summary>
        /// choosen element in this table location shows % of what is spent in whole set
        /// </summary>
        PercentInSet,

        /// <summary>
        /// choosen element in this table location shows ranking for results on the whole set
        /// </summary>
        Rank,

        /// <summary>
        /// choosen element in this table location simply provides lower-dimension subtotal 
        /// </summary>
        SubTotals,

        /// <summary>
        /// choosen element in this table location summs both x-dim and y-dim axes results
        /// </summary>
        SumsBoth,

        /// <summary>
        /// choosen element in this table location summs y-dim axis results only (y - denotes axis)
        /// </summary>
        SumsBottom,

        /// <summary>
        /// choosen element in this table location summs x-dim axis results only (x - denotes axis)
        /// </summary>
        SumsRight
    }
}
