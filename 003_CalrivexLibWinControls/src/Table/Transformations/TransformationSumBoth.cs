/*
 * Adds summary cells on both sides of the grid: row totals to the right, column totals below, and
 * grand totals where they cross. Apply starts a new totals dictionary, binds the grid and runs
 * Apply_SumsBoth, which sizes the extras, shows values, sums and styles, in that order.
 */
using System;
using System.Collections.Generic;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.WinControls.Table.Transformations
{
    [Serializable()]
    class TransformationSumBoth: TransformationSum
    {
        #region Constructors
        internal TransformationSumBoth()

            : base() 
        {
            affectsDisplayedData = TransformationEffectTypeEnum.Style | TransformationEffectTypeEnum.DisplayedValues;
        }
        #endregion  // Constructors

        #region Interface
        /// <summary>
        /// Applies current set of styles to the specified control.
        /// </summary>
        /// <param name="destination">The Olap-grid-control to apply styles.</param>
        public override void Apply(object destination)
        {
            measureTotals = new Dictionary<KeyValuePair<string, int>, CalculationResult>();

            // A null destination only detaches the grid, and no cells are touched.
            if (destination == null)
                grid = null;
            else
            {
                grid = (OlapTableControl)destination;
                Apply_SumsBoth();
            }
        }

        /// <summary>
        /// Setting both extra counts to zero removes the summary layout; with no grid bound,
        /// nothing happens.
        /// </summary>
        public override void Reset()
        {
            if (grid != null)
            {
                grid.ColumnsExtra = 0;
                grid.RowsExtra = 0;
            }
        }
        #endregion  // Interface 

        internal void Apply_SumsBoth()
        {
            // Measures in rows give one extra row per measure and a single extra column, and
            // measures in columns give the reverse; four column measures give RowsExtra 1 and
            // ColumnsExtra 4.
            int rows = grid.Structure.MeasuresLocation == Calrivex.Lib.Olap.Structure.MeasureLocationEnum.Rows ? grid.Structure.MeasureMap.Keys.Count : 1;
            int columns = grid.Structure.MeasuresLocation == Calrivex.Lib.Olap.Structure.MeasureLocationEnum.Columns ? grid.Structure.MeasureMap.Keys.Count : 1;

            // Establish bottom and right extra-notches
            grid.RowsExtra = rows;
            grid.ColumnsExtra = columns;

            grid.ShowValues();

            SumRows();
            SumColumns();
            Total();

            SetStaylesAndCaptions();
        }

    }
}
