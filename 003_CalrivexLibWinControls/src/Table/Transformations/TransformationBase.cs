using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calrivex.Lib.WinControls.Table.Transformations
{
    using Core;
    using Olap;
    using Olap.Data;
    using Olap.Structure;
    using C1.Win.C1FlexGrid;

    /// <summary>
    /// Třída je základem pro transformační algoritmy spojené s chováním obsahu tabulek
    /// </summary>    
    [Serializable]
    public abstract class TransformationBase : ITransformation, IExecuteProvider
    {
        /// <summary>
        /// Pořadí transformace
        /// </summary>        
        int order = 100;
        /// <summary>
        /// Cílový objekt
        /// </summary>        
        [NonSerialized]
        internal OlapTableControl grid;
        /// <summary>
        /// Formát celé tabulky nebo konkrétní oblasti
        /// </summary>
        [NonSerialized]
        internal TransformationFormat formater = new TransformationFormat();
        /// <summary>
        /// Aplikace transformace
        /// </summary>
        /// <param name="destination">Cílový kontejner</param>
        public abstract void Apply(Object destination);
        /// <summary>
        /// Uchovává velkou celkovou sumu pro příslušné metriky
        /// </summary>
        [NonSerialized]
        private SortedList<string, CalculationResult> measuresGrandTotal = new SortedList<string, CalculationResult>();
        /// <summary>
        /// Smaže obsah mřížky
        /// </summary>
        internal void Clear()
        {
            formater.Apply(grid);
            measuresGrandTotal.Clear();
        }
        /// <summary>
        /// Vypočítá hodnotu pro zadanou metriku v aktuålním niveli
        /// </summary>
        /// <param name="row">Aktuålní úroveň - řådek nebo sloupec</param>
        /// <param name="measure">Unikåtní název pro příslušnou metriku</param>
        /// <remarks>Pokud je metrika v řådku počítá se se sloupci a obrácně</remarks>
        /// <returns>Velikost v příslušném tipu</returns>
        internal CalculationResult CalculateRowTotal(int row, string measure)
        {
            // Starts from a zero result; each scanned cell adds one to Elements, and an empty cell
            // also adds one to NullElements.
            CalculationResult result = new CalculationResult(0);
            decimal? dc;
            MeasureMapRecord mr = this.grid.Structure.MeasureMap[measure];
            // With measures in columns, the whole data column span of the row is summed; otherwise
            // only the columns mapped to the first key of this measure's map are summed.
            if (this.grid.Structure.MeasuresLocation == MeasureLocationEnum.Columns)
            {
                for (int i = grid.ColumnsDataFirst; i < grid.ColumnsDataLast; i++)
                {
                    result.Elements++;
                    dc = grid.GetDecimalValue(row, i);
                    if (dc != null)
                    {
                        result.Result += dc;
                    }
                    else result.NullElements++;
                }
            }
            else
            {
                // Only mr.Keys[0] is read, so when measures lie in rows the sum covers the column
                // names listed under that first key.
                foreach (string s in mr[mr.Keys[0]])
                {
                    result.Elements++;
                    // Columns are looked up by name through grid.Cols[s], so every name in the map
                    // must exist as a grid column.
                    dc = grid.GetDecimalValue(row, grid.Cols[s].Index);
                    if (dc != null)
                    {
                        result.Result += dc;
                    }
                    else result.NullElements++;
                }
            }
            // A row with no scanned cells is not flagged all-null: callers show null only when at
            // least one cell was read and every one was empty.
            result.AllElementsAreNull = (result.NullElements == result.Elements) && result.Elements > 0;
            return result;
        }
        /// <summary>
        /// Vypočítá celkovou hodnotu pro radek[column] kromě metrik ve všech sloupcích/řådcích, na které se dåné metriky nevztahují
        /// </summary>
        /// <param name="row">Aktuålní úroveň - řådek nebo sloupec</param>
        /// <remarks>Pokud je metrika v řådku počítá se se sloupci a obrácně</remarks>
        /// <returns>Velikost v příslušném tipu</returns>
        internal CalculationResult CalculateRowTotal(int row)
        {
            CalculationResult result = new CalculationResult(0);
            decimal? dc;
            // ColumnsDataLast is exclusive, so columns 2 to 5 give four elements.
            for (int i = grid.ColumnsDataFirst; i < grid.ColumnsDataLast; i++)
            {
                result.Elements++;
                dc = grid.GetDecimalValue(row, i);
                if (dc != null)
                {
                    result.Result += dc;
                }
                else result.NullElements++;
            }
            result.AllElementsAreNull = (result.NullElements == result.Elements) && result.Elements > 0;
            return result;
        }
        /// <summary>
        /// Vypočítá celkovou hodnotu pro sloupec[column] kromě metrik ve všech sloupcích/řådcích, na které se dåné metriky nevztahují
        /// </summary>
        /// <param name="col">Aktuålní úroveň - řådek nebo sloupec</param>
        /// <remarks>Pokud je metrika v řådku počítá se se sloupci a obrácně</remarks>
        /// <returns>Velikost v příslušném tipu</returns>
        internal CalculationResult CalculateColumnTotal(int col)
        {
            CalculationResult result = new CalculationResult(0);
            decimal? dc;
            // RowsDataLast is exclusive here too, matching the row averages which divide by
            // RowsDataLast - RowsDataFirst.
            for (int i = grid.RowsDataFirst; i < grid.RowsDataLast; i++)
            {
                result.Elements++;
                dc = grid.GetDecimalValue(i, col);
                if (dc != null)
                {
                    result.Result += dc;
                }
                else result.NullElements++;
            }
            result.AllElementsAreNull = (result.NullElements == result.Elements) && result.Elements > 0;
            return result;
        }
        /// <summary>
        /// Vypočítá celkovou hodnotu pro sloupec[column] kromě metrik ve všech sloupcích/řådcích, na které se dåné metriky nevztahují
        /// </summary>
        /// <param name="col">Aktuålní úroveň - řådek nebo sloupec</param>
        /// <param name="rows">Řádky, které se sčítají</param>
        /// <remarks>Pokud je metrika v řådku počítá se se sloupci a obrácně</remarks>
        /// <returns>Velikost v příslušném tipu</returns>
        internal CalculationResult CalculateColumnTotal(int col, IList<int> rows)
        {
            CalculationResult result = new CalculationResult(0);
            decimal? dc;
            // Only the listed rows are summed; an empty list gives Elements 0, so the result is
            // zero and not flagged all-null.
            foreach (int i in rows)
            {
                result.Elements++;
                dc = grid.GetDecimalValue(i, col);
                if (dc != null)
                {
                    result.Result += dc;
                }
                else result.NullElements++;
            }
            result.AllElementsAreNull = (result.NullElements == result.Elements) && result.Elements > 0;
            return result;
        }
        /// <summary>
        /// Vypočítá velikost metriky approx v zadaném sloupci
        /// </summary>
        /// <param name="col">Zadaný sloupec</param>
        /// <param name="measure">Název metriky</param>
        /// <remarks>Pokud se jedná o transponovanou měřítko je použit jiný výpočet</remarks>
        /// <returns>Velikost v příslušném typu</returns>
        internal CalculationResult CalculateColumnTotal(int col, string measure)
        {
            // With measures not in columns the whole data column is summed; with measures in
            // columns only the rows mapped to this measure are summed, so other measures' rows
            // stay out.
            if (this.grid.Structure.MeasuresLocation != MeasureLocationEnum.Columns)
            {
                return CalculateColumnTotal(col);
            }
            else
            {
                return CalculateColumnTotal(col, this.grid.Structure.MeasureMap[measure].Keys);
            }
        }
        /// <summary>
        /// Vrací celkovou velikost zadané metriky
        /// </summary>
        /// <param name="measure">Unikátní název metriky</param>
        /// <returns>Velkost v odpovídajícím datovém typu</returns>
        internal CalculationResult GetMeasureGrandTotal(string measure)
        {
            string m;
            CalculationResult result = new CalculationResult(0);
            // One pass over all data cells fills the cache for every numeric measure at once, so
            // later calls for other measures read cached values.
            if (!measuresGrandTotal.ContainsKey(measure))
            {
                measuresGrandTotal.Clear();
                decimal? dc;
                for (int i = grid.RowsDataFirst; i < grid.RowsDataLast; i++)
                {
                    for (int j = grid.ColumnsDataFirst; j < grid.ColumnsDataLast; j++)
                    {
                        m = grid.GetMeasureUniqueName(i, j);
                        // Cells of non-numeric measures are skipped and get no cache entry, so
                        // asking for such a measure throws at the lookup below.
                        if (!grid.Structure.Measures[m].IsNumeric)
                        {
                            continue;
                        }
                        // The running result is re-fetched per cell because cells of different
                        // measures alternate within the scan.
                        if (!measuresGrandTotal.ContainsKey(m))
                        {
                            result = new CalculationResult(0);
                            measuresGrandTotal.Add(m, result);
                        }
                        else
                        {
                            result = measuresGrandTotal[m];
                        }
                        result.Elements++;
                        dc = grid.GetDecimalValue(i, j);
                        if (dc != null)
                        {
                            result.Result += dc;
                        }
                        else result.NullElements++;
                    }
                }
            }
            // If the scan found no cell of the requested measure, this lookup throws
            // KeyNotFoundException.
            result = measuresGrandTotal[measure];
            // The all-null flag is recomputed on every call, since the counts in the cache do not
            // set it.
            result.AllElementsAreNull = (result.NullElements == result.Elements) && result.Elements > 0;
            return measuresGrandTotal[measure];
        }
        /// <summary>
        /// Uchovává velikosti již vypočtených velikostí meziřádkového prùměru jednotlivých metrik
        /// </summary>
        [NonSerialized]
        public Dictionary<KeyValuePair<string, int>, CalculationResult> measureTotals;
        /// <summary>
        /// Vrací uchovanou velikost neb provádí výpočet meziřádkového prùměru
        /// </summary>
        /// <param name="row">Pozice řádku</param>
        /// <param name="col">Pozice sloupce</param>
        /// <returns>Mezisoučet v odpovídajícím datovém typu</returns>
        internal CalculationResult GetMeasureTotal(int row, int col)
        {
            CalculationResult result;
            string m = grid.GetMeasureUniqueName(row, col);
            // The cache key pairs the measure with the row index when measures are in columns, or
            // the column index otherwise, so each line's total is computed once.
            int c = grid.Structure.MeasuresLocation == MeasureLocationEnum.Columns ? row : col;
            KeyValuePair<string, int> key = new KeyValuePair<string,int>(m, c);
            // measureTotals must be created before this is called; the average transformation
            // recreates it on every Apply, dropping stale totals.
            if (measureTotals.ContainsKey(key))
            {
                return measureTotals[key];
            }
            else
            {
                if (grid.Structure.MeasuresLocation == MeasureLocationEnum.Columns)
                {
                    result = CalculateRowTotal(c, m);
                }
                else
                {
                    result = CalculateColumnTotal(c, m);
                }
                measureTotals.Add(key, result);
                return result;
            }
        }
        /// <summary>
        /// Nastavuje zpět obsah tabulky na její původní stav.
        /// </summary>
        public virtual void Reset()
        {
        }
        /// <summary>
        /// Atribut určuje jaký efekt má transformace na upravovaná data.
        /// </summary>
        internal TransformationEffectTypeEnum affectsDisplayedData = TransformationEffectTypeEnum.ValuesRegroup | TransformationEffectTypeEnum.ValuesTranspose;
        /// <summary>
        /// Atribut určuje jaký efekt má transformace na upravovaná data.
        /// </summary>
        public TransformationEffectTypeEnum AffectsDisplayedData { get { return affectsDisplayedData; } }
        /// <summary>
        /// Atribut nese informaci jestli je transformace prave aktivní.
        /// </summary>
        [NonSerialized]
        internal bool active = true;
        [OnDeserialized]
        private void RestoreNonSerializedState(StreamingContext context)
        {
            measuresGrandTotal = new SortedList<string, CalculationResult>();
            active = true;
        }
        /// <summary>
        /// Atribut definuje pořadí provádění transformací - čím menší tím provádění transformace bude spuštěno dříve.
        /// </summary>
        public Int32 Order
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
        /// Atribut nese informaci o kontejneru nad kterým se transformace provádí. Tento kontejner je nastavený na hodnotu {@link #grid}.
        /// </summary>
        public object Target
        {
            get
            {
                return this.grid;
            }
            set
            {
                // Setting Target runs the whole transformation on the new container at once rather
                // than only storing it.
                Apply(value);
            }
        }
        /// <summary>
        /// Atribut nese informaci jestli je transformace prave aktivní.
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
        /// Metoda provádí aplikaci transformace nad kontejnerem <code>grid</code>.
        /// </summary>
        public void Execute()
        {
            // Runs against the grid from the last Apply; if that was null, Apply gets null again.
            this.Apply(this.grid);
        }
    }
}
