/*
 * Adds a summary block below the data with column totals per measure, styled and captioned, with
 * no extra columns and no grand total. Apply starts a new totals dictionary, binds the grid and
 * runs Apply_SumsBottom.
 */
using System;
using System.Collections.Generic;
using Calrivex.Lib.Core;
using Calrivex.Lib.Olap.Structure;

namespace Calrivex.Lib.WinControls.Table.Transformations
{
    [Serializable()]
    class TransformationSumBottom: TransformationSum
    {
        #region Constructors
        internal TransformationSumBottom()

            : base() 
        {
            affectsDisplayedData = TransformationEffectTypeEnum.Style | TransformationEffectTypeEnum.DisplayedValues;
        }

        /// <summary>
        /// Binds the grid without applying anything, so Apply must still be called to add the sums.
        /// </summary>
        internal TransformationSumBottom(IOlapTableControl grid)
            : this()
        {
            this.grid = (OlapTableControl)grid;
        }

        #region Interface
        /// <summary>
        /// Applies current set of styles to the specified control.
        /// </summary>
        /// <param name="destination">The Olap-grid-control to apply styles.</param>
        public override void Apply(object destination)
        {

            measureTotals = new Dictionary<KeyValuePair<string, int>, CalculationResult>();

            if (destination == null)
                grid = null;
            else
            {
                grid = (OlapTableControl)destination;
                Apply_SumsBottom();
            }
        }
        #endregion  // Interface 
        #endregion  // Constructors

        internal void Apply_SumsBottom()
        {
            grid.ColumnsExtra = 0;
            // Measures in columns share a single extra row; otherwise each measure in the map gets
            // its own, so three row measures give three extra rows.
            grid.RowsExtra = grid.Structure.MeasuresLocation == MeasureLocationEnum.Columns ? 1 : grid.Structure.MeasureMap.Keys.Count;

            grid.ShowValues();

            SumColumns();

            SetStaylesAndCaptions();
        }
    }
}
