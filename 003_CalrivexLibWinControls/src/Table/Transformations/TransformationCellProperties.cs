/*
 * Colours grid cells from the fore and back colours stored in the grid's formatted values. Apply
 * walks each formatted value and builds a style name from the ARGB numbers of both colours, so
 * cells with the same colour pair share one named CellStyle. The grid reference is not serialized;
 * Execute and the Target setter both route through Apply, and any exception is handed to
 * Utility.E.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Calrivex.Lib.WinControls.Table.Transformations
{
    using Core;
    using Olap;
    using C1.Win.C1FlexGrid;
    /// <summary>
    /// Algoritmus zmeni vlastnosti buněk na základě vlastností FormattedValue
    /// </summary>
    [Serializable]
    class TransformationCellProperties : ITransformation, IExecuteProvider
    {
        /// <summary>
        /// Referencuje objekt pouze v de/serializačním kódu
        /// </summary>
        [NonSerialized]
        private OlapTableControl grid;

        public void Reset() { ;}

        /// <summary>
        /// This starts inactive, unlike TransformationBase, which starts active.
        /// </summary>
        private bool active = false;
        /// <summary>
        /// Vlastnost toggles this transformation on and off.
        /// </summary>
        public bool Active
        {
            get
            {
                return this.active;
            }
            set
            {
                this.active = value;
            }
        }

        /// <summary>
        /// A default order of 1 puts this before the base class default of 100.
        /// </summary>
        private int order = 1;
        /// <summary>
        /// Vlastnost takes the order value.
        /// </summary>
        public int Order
        {
            get
            {
                return this.order;
            }
            set
            {
                this.order = value;
            }
        }

        /// <summary>
        /// Určuje jaký efekt má transformace na upravovaná data.
        /// </summary>
        public TransformationEffectTypeEnum AffectsDisplayedData
        {
            get
            {
                return TransformationEffectTypeEnum.CellProperties;
            }
        }

        public void Execute()
        {
            // Execute re-applies to the grid remembered from the last Apply, or detaches if none
            // is held.
            this.Apply(this.grid);
        }

        public void Apply(object destination)
        {
            try
            {
                if (destination == null)
                {
                    this.grid = null;
                    return;
                }
                this.grid = (OlapTableControl)destination;
                // The whole pass is skipped when no formatted value carries any colour.
                if (this.grid.FormattedValues.HasBackColor || this.grid.FormattedValues.HasForeColor)
                {
                    foreach (KeyValuePair<Point,FormattedValue> kvp in this.grid.FormattedValues.Values)
                    {
                        FormattedValue fv = kvp.Value;
                        if (fv.ForeColor == null && fv.BackColor == null) continue;
                        // For example, black text with no background gives
                        // "CP_FG_-16777216_BG_NULL".
                        string style_name = "CP_FG_" + (fv.ForeColor != null ? fv.ForeColor.Value.ToArgb().ToString() : "NULL") + "_BG_" + (fv.BackColor != null ? fv.BackColor.Value.ToArgb().ToString() : "NULL");
                        CellStyle cs;
                        if (style_name != null)
                        {
                            // An existing style is reused, so repeated Apply calls add no
                            // duplicate styles.
                            if (this.grid.Styles.Contains(style_name))
                                cs = this.grid.Styles[style_name];
                            else
                            {
                                cs = this.grid.Styles.Add(style_name);
                                // Only the colours present are set; others keep the new style's
                                // defaults.
                                if (fv.BackColor != null) cs.BackColor = fv.BackColor.Value;
                                if (fv.ForeColor != null) cs.ForeColor = fv.ForeColor.Value;
                            }
                            // The point's X is passed as the row and Y as the column.
                            this.grid.SetCellStyle(kvp.Key.X, kvp.Key.Y, cs);

                        }
                    }

                }
            }
            catch (Exception rr)
            {
                Utility.E(rr, true);
            }
        }

        public object Target
        {
            get
            {
                return this.grid;
            }
            set
            {
                // Setting Target applies the colours at once.
                this.Apply(value);
            }
        }
    }
}
