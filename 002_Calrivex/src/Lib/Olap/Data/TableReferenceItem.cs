
namespace Calrivex.Lib.Olap.Data
{
    /// <summary>
    /// Describes how a table or range in the current spreadsheet view references
    /// the lower-level data in the cube.  TableReference is a list of TableReferenceItem
    /// objects, each of which describes how a row of data is referenced to the table.
    /// </summary>
    public class TableReferenceItem
    {
        public TableReferenceItem(int sourceRowStart, int sourceColumnStart, int sourceRowEnd, int sourceColumnEnd, int destinationRow, int destinationColumn)
        {
            SourceRowStart = sourceRowStart;
            SourceColumnStart = sourceColumnStart;
            SourceRowEnd = sourceRowEnd;
            SourceColumnEnd = sourceColumnEnd;
            DestinationRow = destinationRow;
            DestinationColumn = destinationColumn;

            // A single-cell source is copied through, while any larger range is summed. Callers
            // can override this afterwards through ReferenceFunction.
            if (SourceColumnStart == SourceColumnEnd && SourceRowStart == SourceRowEnd)
            {
                this.ReferenceFunction = TableReferenceFunction.Copy;
            }
            else
            {
                this.ReferenceFunction = TableReferenceFunction.Sum;
            }
        }

        /// <summary>
        /// The function used in reference the cube data.
        /// </summary>
        public TableReferenceFunction ReferenceFunction { get; set; }

        /// <summary>
        /// If TableReferenceFunction is Insert, this property holds the value to
        /// insert in the spreadsheet.
        /// </summary>
        public string InsertItem { get; set; }

        /// <summary>
        /// Upper left horizontal coordinate of the item in cube space.
        /// </summary>
        public int SourceRowStart { get; set; }

        /// <summary>
        /// Upper left vertical coordinate of the item in cube space.
        /// </summary>
        public int SourceColumnStart { get; set; }

        public int SourceRowEnd { get; set; }

        public int SourceColumnEnd { get; set; }

        public int DestinationRow { get; set; }

        public int DestinationColumn { get; set; }
    }
}
