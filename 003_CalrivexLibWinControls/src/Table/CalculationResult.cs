using System;

namespace Calrivex.Lib.WinControls.Table
{
    /// <summary>
    /// The total a transformation computes over a line of cells: the running sum, how many cells
    /// were read and how many of them were empty.
    /// </summary>
    [Serializable]
    public class CalculationResult
    {
        /// <summary>
        /// The running sum; stays null once a null start is given.
        /// </summary>
        public decimal? Result;

        /// <summary>
        /// Cells read.
        /// </summary>
        public int Elements;

        /// <summary>
        /// Empty cells among them.
        /// </summary>
        public int NullElements;

        /// <summary>
        /// Set by the caller when at least one cell was read and every one was empty.
        /// </summary>
        public bool AllElementsAreNull;

        public CalculationResult(decimal? start)
        {
            Result = start;
        }

        /// <summary>
        /// The sum as shown in the table.
        /// </summary>
        public decimal? Value
        {
            get { return Result; }
        }
    }
}
