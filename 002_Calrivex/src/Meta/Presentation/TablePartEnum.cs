
/*
 * Names the regions of a table, from headers and data to subtotals, exception cells and special
 * rows or columns, numbered 0 to 19 with None as 0.
 */
namespace Calrivex.Meta.Presentation {
    public enum TablePartEnum
    {
        /// <summary>
        /// Zero is the default of an unset field of this type, so such a field reads as None.
        /// </summary>
        None = 0,
        Bottom = 1,
        ColumnHeader = 2,
        ColumnExtraHeader = 3,
        RowHeader = 4,
        RowExtraHeader = 5,
        EmptyArea = 6,
        Min = 7,
        Max = 8,
        Data = 9,
        Right = 10,
        RightBottom = 11,
        SubTotals = 12,
        Measure = 13,
        ExceptionOver = 14,
        ExceptionUnder = 15,
        Interval = 16,
        SpecialRow = 17,
        SpecialColumn = 18,
        Member = 19
    }
}
