/*
 * Adds summary columns to the right of the data that hold row totals, with no extra rows and no
 * grand total. Apply starts a new totals dictionary, binds the grid and runs Apply_SumsRight; a
 * null destination just unbinds it.
 */
using System;
using System.Collections.Generic;
using Calrivex.Lib.Olap.Structure;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.WinControls.Table.Transformations
{
    [Serializable()]
    class TransformationSumRight: TransformationSum
    {
        #region Constructors
        internal TransformationSumRight()
            : base() 
        {
            affectsDisplayedData = TransformationEffectTypeEnum.Style | TransformationEffectTypeEnum.DisplayedValues;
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
                Apply_SumsRight();
            }
        }
        #endregion  // Interface 
        #endregion  // Constructors

        internal void Apply_SumsRight()
        {
            grid.RowsExtra = 0;
            // There is one extra column per measure when measures are in columns, and a single one
            // otherwise; two column measures give ColumnsExtra 2, which SumRows fills from left to
            // right.
            grid.ColumnsExtra = grid.Structure.MeasuresLocation == Calrivex.Lib.Olap.Structure.MeasureLocationEnum.Columns ? grid.Structure.MeasureMap.Keys.Count : 1;

            grid.ShowValues();

            SumRows();

            SetStaylesAndCaptions();
        }
    }
}
