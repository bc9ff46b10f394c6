using System;

namespace Calrivex.Lib.Olap.Data
{
    /// <summary>
    /// Enum za repernu tačku površine AdomdCellSetResult-a
    /// </summary>    
    [Serializable]
    public enum CoordSurface
    {
        Unknown,
        /// <summary>
        /// KOd koordinate najčešče označuje da je lokacija "izvan naraznih površina"
        /// </summary>
        Mixed,

        /// <summary>
        /// Redovi s desne strane setcolumns(?)
        /// </summary>    
        Rows,

        /// <summary>
        /// Zaglavlje s kolonama setcolumns(?)
        /// </summary>    
        Columns,
        /// <summary>
        /// Sadržaj - sve ćelije
        /// </summary>
        Data,

        /// <summary>
        /// Slicer 
        /// </summary>
        Filter,

        /// <summary>
        /// Extra columns are kept apart from the axis and data surfaces.
        /// </summary>
        ExtraColumnsHeader,
        ExtraColumnsData,
        ExtraColumnsFooter,

        /// <summary>
        /// Top-left corner above the row headers and left of the column headers.
        /// </summary>
        LeftUpperArea
    }
}
