using System;
using Calrivex.Meta;

namespace Calrivex.Lib.Core
{
    /// <summary>
    /// Flags enum, so values combine bitwise; 1 is unused, so Unknown (0) differs from None (2).
    /// </summary>
    [Serializable, Flags()]
    public enum TransformationEffectTypeEnum
    {
        Unknown = 0,
        None = 2,
        Values = 4,
        DisplayedValues = 8,
        
        UseClientFormating = 16,
        
        /// <summary>
        /// Equals 24: DisplayedValues (8) plus UseClientFormating (16).
        /// </summary>
        ClientFormating = (DisplayedValues | UseClientFormating),
        Style = 32,
        /// <summary>
        /// Values shown as parts of a whole.
        /// </summary>
        Percent = 64,
        /// <summary>
        /// Rows or columns added to the table (totals, ranks).
        /// </summary>
        summaryGridSize = 128,
        /// <summary>
        /// Cells take another place (ranked, grouped).
        /// </summary>
        itemPosition = 256,
        ValuesRegroup = 512,
        ValuesTranspose = 4096,
        DataAndFormatting = (Values | Style),

        CellMerge = 1024,
        CellProperties = 2048,
    }
}
