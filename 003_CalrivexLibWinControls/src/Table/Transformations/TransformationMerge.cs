/*
 * Sets up cell merging on the OlapTableControl it is applied to. If the active analysis has a
 * "table.merge" setting other than "auto", merging is turned off; otherwise free merging is
 * enabled, with header rows and columns and any extra trailing ones allowed to merge and the data
 * area kept unmerged. Apply stores the grid and runs this setup, and Execute reruns it on the
 * stored grid.
 */
using System;
using Calrivex.Lib.Core;
using DataTable = System.Data.DataTable;
using C1.Win.C1FlexGrid;
using Calrivex.Lib.Olap.Structure;


namespace Calrivex.Lib.WinControls.Table.Transformations
{
    [Serializable]
    class TransformationMerge : ITransformation, IExecuteProvider
    {
        /// <summary>
        /// Not serialized, so a deserialized copy has no grid until Apply is called or Target is
        /// set.
        /// </summary>
        [NonSerialized]
        OlapTableControl grid;

        #region ITransformation Members
        public void Reset() { }

        bool active = false;
        public bool Active
        {
            get
            {
                return this.active;
            }
            set
            {
                this.active=value;
            }
        }

        int order = 1000;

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
        
        public TransformationEffectTypeEnum AffectsDisplayedData
        {
            get { return TransformationEffectTypeEnum.CellMerge; }
        }

        public void Apply(object destination)
        {
            if (destination == null)
            {
                grid = null;
            }
            else
            {
                grid =(OlapTableControl)destination;
                ApplyMerge();
            }
        }
        #endregion
        #region Specific members
        private void ApplyMerge ()
        {
            // With no active analysis the setting is not read and free merging is used.
            if (grid.ActiveAnalysis != null && ((ISettingsProvider)grid.ActiveAnalysis).Settings.GetValue<string>("table.merge") != "auto")
                grid.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.None;
            else
            {
                grid.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Free;
                // First disable all non-data rows and columns
                for (int i = grid.RowsDataFirst; i < grid.RowsTotal; i++)
                {
                    grid.Rows[i].AllowMerging = false;
                }
                for (int i = grid.ColumnsDataFirst; i < grid.ColumnsTotal; i++)
                {
                    grid.Cols[i].AllowMerging = false;
                }
                // Second - enable header rows and columns
                for (int i = 0; i < grid.RowsDataFirst; i++)
                {
                    grid.Rows[i].AllowMerging = true;
                }
                for (int i = 0; i < grid.ColumnsDataFirst; i++)
                {
                    grid.Cols[i].AllowMerging = true;
                }
                // Example: RowsDataFirst 2, RowsDataLast 10, RowsTotal 12 and extra rows present
                // give mergeable rows 0–1 and 10–11, while rows 2–9 stay unmerged.
                if (grid.RowsExtra>0)
                    for (int i = grid.RowsDataLast; i < grid.RowsTotal; i++)
                        grid.Rows[i].AllowMerging=true;

                if (grid.ColumnsExtra>0)
                    for (int i = grid.ColumnsDataLast; i < grid.ColumnsTotal; i++)
                        grid.Cols[i].AllowMerging=true;
            }
        }
        #endregion

        #region IExecuteProvider Members

        public object Target
        {
            get
            {
                return grid;
            }
            set
            {
                Apply(value);
            }
        }

        /// <summary>
        /// With no stored grid this passes null, which only keeps the grid cleared.
        /// </summary>
        public void Execute()
        {
            Apply(grid);
        }
        #endregion  
    }
}
