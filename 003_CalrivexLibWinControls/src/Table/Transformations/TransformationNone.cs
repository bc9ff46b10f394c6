/*
 * Resets an OlapTableControl to its untransformed display: Apply removes the extra rows and
 * columns the percent transformations add, calls Clear, reformats and redisplays the values, and
 * passes any exception to RENDARA.DispatchException.
 */
using System;


using Calrivex.Lib.Core;

namespace Calrivex.Lib.WinControls.Table.Transformations
{
    [Serializable]
    internal class TransformationNone : TransformationBase
    {
        internal TransformationNone()
        {
            affectsDisplayedData = TransformationEffectTypeEnum.None;
        }

        public override void Apply(object destination)
        {
            try
            {
                // A null destination only detaches the stored grid, and nothing is redrawn.
                if (destination == null)
                {
                    grid = null;
                    return;
                }

                grid = (OlapTableControl)destination;
                grid.RowsExtra = 0;
                grid.ColumnsExtra = 0;

                Clear();
                var res = grid.CalculatedValueFormating();
                grid.ShowValues();
            }
            catch (Exception ex)
            {
                RENDARA.DispatchException(ex, true);
            }
        }
    }
}
