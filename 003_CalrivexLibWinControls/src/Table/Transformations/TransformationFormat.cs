using System;
using System.Collections.Generic;
using Calrivex.Lib.Core;
using DataTable = System.Data.DataTable;
using Calrivex.Lib.Olap.Structure;



namespace Calrivex.Lib.WinControls.Table.Transformations
{
    /// <summary>
    /// Formats are computed at each application and kept in MeasureFormats, so a serialized copy
    /// carries them while the grid and structure references are dropped.
    /// </summary>
    [Serializable]
    class TransformationFormat : ITransformation, IExecuteProvider
    {
        [NonSerialized]
        OlapTableControl grid;
        [NonSerialized]
        IOlapStructure structure;
        /// <summary>
        /// Keyed by measure unique name. Each ApplyFormats builds it anew for the formatting mode
        /// and measures in effect at that time, unless a transformation set its own list (percent,
        /// rank...), which is applied as it is.
        /// </summary>
        internal SortedList<string, string> MeasureFormats = null;
        /// <summary>The list ApplyFormats built last, told apart from one a transformation set.</summary>
        SortedList<string, string> builtFormats = null;
        
        public void Reset() { }

        #region ITransformation Members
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

        public TransformationEffectTypeEnum AffectsDisplayedData
        {
            get { throw new NotImplementedException(); }
        }

        int order = 2000;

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
        /// A null destination only detaches the grid and structure; formats already written to the
        /// grid are left as they are.
        /// </summary>
        public void Apply(object destination)
        {
            // This transformation can be activated only from OLAP analysis.
            if (destination == null)
            {
                structure = null;
                grid = null;
            }
            else
            {
                grid = (OlapTableControl)destination;
                structure = grid.Structure;
                ApplyFormats();
            }
        }
        #endregion

        #region Specific members
        private void ApplyFormats()
        {
            ValueFormatingEnum valueFormating = grid.CalculatedValueFormating();
            int i = 0;
            bool serverFormated = (valueFormating == ValueFormatingEnum.Server);
            
            // Unless a transformation set its own list, the list is built at every call, so a changed
            // mode or a new measure is followed. Adding a duplicate unique name would throw, so the
            // list relies on measure names being unique.
            if (MeasureFormats == null || MeasureFormats == builtFormats)
            {
                MeasureFormats = builtFormats = new SortedList<string, string>();
                Measure measure;

                switch (valueFormating)
                {
                    // In server mode and in cell-level client mode a null format is stored, which
                    // leaves per-cell values to supply their own formatting.
                    case ValueFormatingEnum.Server:
                    case ValueFormatingEnum.ClientFormatAtCellLevel:
                        foreach (var m in structure.Measures.Values)
                        {
                            measure = m;
                            MeasureFormats.Add(measure.UniqueName, null);
                        }
                        break;
                    case ValueFormatingEnum.ClientShort:
                        foreach (var m in structure.Measures.Values)
                        {
                            measure = m;
                            MeasureFormats.Add(measure.UniqueName, measure.ShortFormat);
                        }
                        break;
                    case ValueFormatingEnum.ClientShortWithDecimals:
                        foreach (var m in structure.Measures.Values)
                        {
                            measure = m;
                            MeasureFormats.Add(measure.UniqueName, measure.ShortFormatWithDecimals);
                        }
                        break;
                    default:
                        foreach (var m in structure.Measures.Values)
                        {
                            measure = m;
                            // Order of preference is CurrentFormat, then DefaultFormat, then the
                            // type default. A CurrentFormat that begins with "[MEASURES]."
                            // (checked case-insensitively) is treated as a reference to another
                            // measure rather than a format string, so the type default is used in
                            // its place.
                            MeasureFormats.Add(measure.UniqueName,
                                    string.IsNullOrEmpty(measure.CurrentFormat) ?
                                            (measure.DefaultFormat == null ?
                                            FormattedValue.GetDefaultFormatStringForType(measure.DataType) :
                                                measure.DefaultFormat):
                                            measure.CurrentFormat.ToUpper().StartsWith("[MEASURES].")?
                                                FormattedValue.GetDefaultFormatStringForType(measure.DataType):
                                                measure.CurrentFormat);
                        }
                        break;
                }
            }
            // With a single measure every column, fixed ones included, gets that measure's format.
            // This takes entry 0 of the sorted list, so MeasureFormats must hold at least one
            // entry.
            if (structure.Measures.Count==1)
            {
                // ---------------------------------
                // - A single measures applied to colums.
                string format = MeasureFormats.Values[0];
                foreach (C1.Win.C1FlexGrid.Column c in grid.Cols)
                    c.Format = format;
                // ---------------------------------
            }
            else if(structure.Measures.Count>1)
            {
                // ---------------------------------
                // - Two or more measures.
                Dictionary<string, MeasureMapRecord>.Enumerator mmEnumerator = structure.MeasureMap.GetEnumerator();
                // Indexing MeasureFormats by key throws if the measure map names a measure that
                // a transformation's own list lacks.
                if (structure.Measures.MeasuresLocation == MeasureLocationEnum.Rows)
                    while (mmEnumerator.MoveNext())
                    {
                        // ---------------------------------
                        // - A measures applied to rows.
                        string format = MeasureFormats[mmEnumerator.Current.Key];
                        foreach (int row in mmEnumerator.Current.Value.Keys)
                            grid.Rows[row].Format = format;
                        // When rows follow the data area, those rows after RowsDataLast get the
                        // formats in turn, one per measure in measure-map order, with i as the
                        // shared offset, as far as there are such rows (averages add only one).
                        if(grid.RowsDataLast + i < grid.RowsTotal)
                        {
                            grid.Rows[grid.RowsDataLast + i].Format=format;
                            i++;
                        }
                        // ---------------------------------
                    }
                else
                    while (mmEnumerator.MoveNext())
                    {
                        // ---------------------------------
                        // - A measures applied to columns.
                        string format = MeasureFormats[mmEnumerator.Current.Key];
                        // appliying format
                        foreach (string col in mmEnumerator.Current.Value.Values[0])
                            grid.Cols[col].Format = format;
                        // Trailing columns are formatted only when there are no fixed leading
                        // columns. Each measure takes the next column after ColumnsDataLast, as
                        // far as there are such columns (averages add only one).
                        if (grid.ColumnsDataLast + i < grid.ColumnsTotal && grid.ColumnsFirstFixed==0)
                        {
                            grid.Cols[grid.ColumnsDataLast + i].Format = format;
                            i++;
                        }
                        // ---------------------------------
                    }
                // ---------------------------------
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
        /// Re-applies to the grid already held; if no grid was ever set, the null path runs and
        /// nothing is formatted.
        /// </summary>
        public void Execute()
        {
            Apply(grid);
        }
        #endregion  
    }
}
