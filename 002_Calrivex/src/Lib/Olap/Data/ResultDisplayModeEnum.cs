/*
 * How result values are presented: plain, averaged, as differences, dissipation, max and min,
 * percentages, ranks, subtotals, or sums at the bottom, the right or both.
 */
namespace Calrivex.Lib.Olap.Data
{
    public enum ResultDisplayModeEnum
    {
        Normal = 0,
        Average = 1,
        Difference = 2,
        DissipationInSet = 3,
        MaxMin = 4,
        PercentInSeries = 5,
        PercentInSet = 6,
        Rank = 7,
        NormalSubTotal = 8,
        SumsBoth = 9,
        SumsBottom = 10,
        SumsRight = 11,
    }
}
