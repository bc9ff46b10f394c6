/*
 * Adds averages to an OLAP table by appending extra rows and columns and filling them with row
 * averages, column averages and a per-measure grand average in the corner. Apply sizes the extra
 * area from the measure count and from where the measures lie. It then redraws the values and runs
 * ShowForRow, ShowForColumns and ShowForMeasure in that order. Each step reads data cells through
 * the base class's totals, and grand totals are cached per measure in the base class.
 */
namespace Calrivex.Lib.WinControls.Table.Transformations
{
    using Olap;
    using Olap.Data;
    using Olap.Structure;
    using C1.Win.C1FlexGrid;
    using System;
    using System.Collections.Generic;
    /// <summary>
    /// Algoritmus pro provádění výpočtu meziřádkového průměru
    /// </summary>
    [Serializable]
    class TransformationAverage : TransformationBase
    {
        /// <summary>
        /// Provede výpočet meziřádkového průměru
        /// </summary>
        /// <param name="destination">Cílový objekt</param>
        public override void Apply(Object destination)
        {
            // Cached subtotals are discarded on every Apply, so results from a previous layout are
            // not reused.
            this.measureTotals = new Dictionary<KeyValuePair<string, int>, CalculationResult>();
            // A null destination detaches the transformation, so Reset and Execute then have no
            // grid to work on.
            if (destination == null) this.grid = null;
            else
            {
                this.grid = (OlapTableControl)destination;
                // With measures in columns, each measure gets its own average row and one average
                // column is added; with measures in rows it is the reverse. For example, three
                // measures in columns give 3 extra rows and 1 extra column.
                int rows = (this.grid.Structure.MeasuresLocation == MeasureLocationEnum.Columns) ? this.grid.Structure.MeasureMap.Keys.Count : 1;
                int cols = (this.grid.Structure.MeasuresLocation == MeasureLocationEnum.Rows) ? this.grid.Structure.MeasureMap.Keys.Count : 1;
                this.grid.RowsExtra = rows;
                this.grid.ColumnsExtra = cols;
                // The values are drawn again before any average is written, so the steps below
                // read and extend the freshly drawn table.
                this.grid.ShowValues();
                this.ShowForRow();
                this.ShowForColumns();
                this.ShowForMeasure();
            }
        }
        /// <summary>
        /// Volá se před provedením jakékoliv transformace - nastavuje vlastnosti transformace
        /// do počátečního stavu
        /// </summary>
        public override void Reset()
        {
            // With no attached grid there is nothing to redraw.
            if (this.grid != null)
            {
                this.grid.ShowValues();
            }
        }
        /// <summary>
        /// Zobrazí dolní část tabulky, která slouží pro zobrazení celkových amplitud pro daný level u metrik
        /// v případě, že jsou uspořádány v rádcích
        /// </summary>
        internal void ShowForMeasure()
        {
            CalculationResult cr;
            // This is the corner where the extra rows and the extra columns cross.
            CellRange area = this.grid.GetCellRange(this.grid.RowsDataLast, this.grid.ColumnsDataLast, this.grid.RowsTotal - 1, this.grid.ColumnsTotal - 1);
            area.Style = this.grid.Styles["AverageRightBottom"];
            int measureCounter = 0;
            decimal? c = 0;
            formater.Apply(this.grid);
            if (this.grid.Structure.MeasuresLocation == MeasureLocationEnum.Columns)
            {
                // With measures in columns, there is one corner cell per measure, down the last
                // column from the first extra row. Non-numeric measures still advance the row, so
                // each value stays beside its own label.
                measureCounter = this.grid.RowsDataLast;
                foreach (String measure in this.grid.Structure.MeasureMap.Keys)
                {
                    if (!grid.Structure.Measures[measure].IsNumeric)
                    {
                        measureCounter++;
                        continue;
                    }
                    // The divisor counts every data cell of the measure: 4 data columns and 3
                    // measure rows give 12. Null cells count in the divisor but add nothing to the
                    // sum.
                    c = (this.grid.ColumnsDataLast - this.grid.ColumnsDataFirst) * this.grid.Structure.MeasureMap[measure].Count;
                    cr = this.GetMeasureGrandTotal(measure);
                    // When every summed cell is null, the cell is left empty rather than shown as
                    // zero.
                    grid[measureCounter++, this.grid.ColumnsTotal - 1] = (cr.AllElementsAreNull) ? null : cr.Value / c;
                }
            }
            else
            {
                measureCounter = 0;
                string measure;
                // With measures in rows, each extra column takes the measure at the same position
                // in the structure's measure list.
                for (int i = this.grid.ColumnsDataLast; i < this.grid.ColumnsTotal; i++)
                {
                    measure = this.grid.Structure.Measures[measureCounter++].UniqueName;
                    if (!grid.Structure.Measures[measure].IsNumeric)
                    {
                        continue;
                    }
                    // The divisor is the size of the measure's first map entry times the data row
                    // count; for example, 2 and 5 give 10.
                    c = this.grid.Structure.MeasureMap[measure].Values[0].Count * (this.grid.RowsDataLast - this.grid.RowsDataFirst);
                    cr = this.GetMeasureGrandTotal(measure);
                    this.grid[this.grid.RowsTotal - 1, i] = (cr.AllElementsAreNull) ? null : cr.Value / c;
                }
            }
        }
        /// <summary>
        /// Zobrazí levou spodní roh tabulky, prostřední panel pro výpočet prumerů rádků a sloupců uspořádaných
        /// v sloupcích
        /// </summary>
        internal void ShowForRow()
        {
            decimal? c;
            int j = 0;
            CellRange area = this.grid.GetCellRange(0, this.grid.ColumnsDataLast, this.grid.RowsDataFirst - 1, this.grid.ColumnsTotal - 1);
            area.Style = this.grid.Styles["ExtraColumnHeader"];
            area = this.grid.GetCellRange(this.grid.RowsDataFirst, this.grid.ColumnsDataLast, this.grid.RowsDataLast - 1, this.grid.ColumnsTotal - 1);
            area.Style = this.grid.Styles["AverageRight"];
            CalculationResult cr;
            if (this.grid.Structure.MeasuresLocation == MeasureLocationEnum.Columns)
            {
                // With measures in columns, a row's sum over all data columns is divided by the
                // column count, so 2, 4, null and 6 across four columns give 12 / 4 = 3.
                c = this.grid.ColumnsDataLast - this.grid.ColumnsDataFirst;
                foreach (String m in this.grid.Structure.MeasureMap.Keys)
                {
                    string measure = m;
                    if (!grid.Structure.Measures[measure].IsNumeric)
                    {
                        continue;
                    }
                    // Only rows mapped to a numeric measure are averaged, and each result goes
                    // into the last column.
                    foreach (int row in this.grid.Structure.MeasureMap[measure].Keys)
                    {
                        int i = row;
                        cr = this.CalculateRowTotal(i);
                        this.grid[i, this.grid.ColumnsTotal - 1] = (cr.AllElementsAreNull) ? null : cr.Value / c;
                    }
                }
                area = this.grid.GetCellRange(0, this.grid.ColumnsTotal - 1, this.grid.RowsDataFirst - 1, this.grid.ColumnsTotal - 1);
                area.Data = "Average";
            }
            else
            {
                string measure;
                foreach (String m in this.grid.Structure.MeasureMap.Keys)
                {
                    measure = m;
                    if (grid.Structure.Measures[measure].IsNumeric)
                    {
                        for (int i = this.grid.RowsDataFirst; i < this.grid.RowsDataLast; i++)
                        {
                            // With measures in rows, each row is averaged only over the columns of
                            // the measure's first map entry, using that entry's size as the
                            // divisor.
                            cr = this.CalculateRowTotal(i, measure);
                            c = this.grid.Structure.MeasureMap[measure].Values[0].Count;
                            this.grid[i, this.grid.ColumnsDataLast + j] = (cr.AllElementsAreNull) ? null : cr.Value / c;
                        }
                    }
                    // j also advances for non-numeric measures, so each measure keeps the extra
                    // column that matches its position in the map.
                    j++;
                }
                j = this.grid.ColumnsDataLast;
                foreach (String m in this.grid.Structure.MeasureMap.Keys)
                {
                    measure = m;
                    // Merging lets the caption fill all header rows of its column.
                    this.grid.Cols[j].AllowMerging = true;
                    area = this.grid.GetCellRange(0, j, this.grid.RowsDataFirst - 1, j);
                    area.Data = this.grid.Structure.Measures[measure].Caption + "()";
                    area.StyleDisplay.TextAlign = TextAlignEnum.RightCenter;
                    j++;
                }
                this.grid.Rows[this.grid.RowsDataLast].AllowMerging = true;
                area = this.grid.GetCellRange(this.grid.RowsDataLast, 0, this.grid.RowsDataLast, this.grid.ColumnsDataFirst - 1);
                area.Data = "Average";
            }
        }
        /// <summary>
        /// Zobrazí pravou horní část tabulky, která slouží pro zobrazení celkových amplitud pro daný level u metrik
        /// v případě, že jsou uspořádány v rádcích
        /// </summary>
        internal void ShowForColumns()
        {
            CellRange area = this.grid.GetCellRange(this.grid.RowsDataLast, 0, this.grid.RowsTotal - 1, this.grid.ColumnsDataFirst - 1);
            area.Style = this.grid.Styles["ExtraRowHeader"];
            area = this.grid.GetCellRange(this.grid.RowsDataLast, this.grid.ColumnsDataFirst, this.grid.RowsTotal - 1, this.grid.ColumnsDataLast - 1);
            area.Style = this.grid.Styles["AverageBottom"];
            CalculationResult cr, crmeasure;
            decimal? c;
            int measureCounter = 0;
            if (this.grid.Structure.MeasuresLocation == MeasureLocationEnum.Columns)
            {
                measureCounter = 0;
                // There is one extra row per measure in map order, starting at the first extra
                // row.
                measureCounter = this.grid.RowsDataLast;
                foreach (string measure in this.grid.Structure.MeasureMap.Keys)
                {

                    if (grid.Structure.Measures[measure].IsNumeric)
                    {
                        crmeasure = this.GetMeasureGrandTotal(measure);
                        // Each data column's sum over the measure's own rows is divided by that
                        // row count; for example, rows holding 1, 2 and 3 give 2.
                        c = this.grid.Structure.MeasureMap[measure].Count;
                        for (int j = this.grid.ColumnsDataFirst; j < this.grid.ColumnsDataLast; j++)
                        {
                            cr = this.CalculateColumnTotal(j, measure);
                            this.grid[measureCounter, j] = (cr.AllElementsAreNull) ? null : cr.Value / c;
                        }
                    }
                    // The caption is written for every measure, numeric or not, so the labels line
                    // up with the rows counted above.
                    area = this.grid.GetCellRange(measureCounter, 0, measureCounter, this.grid.ColumnsDataFirst - 1);
                    area.Data = Olap.Data.MeasureItem.ExtractCaption(measure) + "()";
                    area.StyleDisplay.TextAlign = TextAlignEnum.RightCenter;
                    this.grid.Rows[measureCounter].AllowMerging = true;
                    measureCounter++;
                }
            }
            else
            {
                for (int i = this.grid.ColumnsDataFirst; i < this.grid.ColumnsDataLast; i++)
                {
                    // A column is skipped when the measure at its first data row is not numeric.
                    // Otherwise all data rows are summed and divided by their count into the
                    // bottom row.
                    if (!this.grid.GetMeasure(grid.RowsDataFirst, i).IsNumeric)
                    {
                        continue;
                    }
                    cr = this.CalculateColumnTotal(i);
                    c = this.grid.RowsDataLast - this.grid.RowsDataFirst;
                    this.grid[this.grid.RowsTotal - 1, i] = (cr.AllElementsAreNull) ? null : cr.Value / c;
                }
            }
        }
    }
}
