/*
 * Replaces each numeric measure's cells with their deviation from that measure's mean cell value
 * and writes sums of these deviations into extra rows and columns labelled "Dissipation". Apply
 * binds the grid, sizes the extra area and runs ShowForRow, ShowForColumns and ShowForMeasure in
 * turn before applying the formatter. ShowForColumns does all the arithmetic; the mean is the
 * measure's grand total from GetMeasureGrandTotal divided by its number of data cells. Reset
 * brings back the plain values through ShowValues.
 */
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Structure;
using System;
using System.Collections.Generic;

namespace Calrivex.Lib.WinControls.Table.Transformations
{
	[Serializable]
	class TransformationDissipation:TransformationBase
	{
		public override void  Apply(object destination)
		{
			this.measureTotals = new Dictionary<KeyValuePair<string, int>, CalculationResult>();
			if(destination == null)
			{
				this.grid = null;
				return;
			}

			this.grid = (OlapTableControl)destination;

			// With three measures on rows, RowsExtra becomes 3 and ColumnsExtra 1; with measures
			// on columns it is the reverse.
			int extraRows = this.grid.Structure.MeasuresLocation == MeasureLocationEnum.RowDimension  ?
				this.grid.Structure.MeasureMap.Keys.Count : 1;

			int extraColumns = this.grid.Structure.MeasuresLocation == MeasureLocationEnum.ColumnDimension ?
				this.grid.Structure.MeasureMap.Keys.Count : 1;

			this.grid.RowsExtra = extraRows;
			this.grid.ColumnsExtra = extraColumns;

			this.ShowForRow();
			this.ShowForColumns();
			this.ShowForMeasure();		

			this.formater.Apply(this.grid);
		}

		public override void  Reset()
		{
			if(this.grid != null)
				this.grid.ShowValues();
		}
		/// <summary>
		/// This method only styles the corner block where the extra rows meet the extra columns and
		/// writes no values.
		/// </summary>
		internal void ShowForMeasure()
		{
			//--apply styles to the cells with calculations for measures--
			C1.Win.C1FlexGrid.CellRange range = this.grid.GetCellRange(this.grid.RowsDataLast, this.grid.ColumnsDataLast, this.grid.RowsTotal - 1, this.grid.ColumnsTotal - 1);
			range.Style = this.grid.Styles["SumsRightBottom"];
		}
		internal void ShowForRow()
		{
		}
		internal void ShowForColumns()
		{
			MeasureMapRecord measure;

			int mdims;
			decimal? val;

			// tmp is indexed by data row and totals by data column, both offset by the first data
			// row or column. They accumulate the deviations of the measure being processed.
			decimal[] tmp = new decimal[grid.RowsDataLast - grid.RowsDataFirst];
			decimal[] totals = new decimal[grid.ColumnsDataLast - grid.ColumnsDataFirst];

			//--apply styles to the cells with labels for totals --
			C1.Win.C1FlexGrid.CellRange range = this.grid.GetCellRange(this.grid.RowsDataLast,
						   0, this.grid.RowsTotal - 1,
						   this.grid.ColumnsDataFirst - 1);

			range.Style = this.grid.Styles["ExtraRowHeader"];


			//--apply styles to the cells with calculations on rows--
			range = this.grid.GetCellRange(this.grid.RowsDataLast,
						   this.grid.ColumnsDataFirst,
						   this.grid.RowsTotal - 1,
						   this.grid.ColumnsDataLast - 1);

			range.Style = this.grid.Styles["SumsBottom"];
			//--apply styles to the cells with labels for totals on columns

			range = this.grid.GetCellRange(0,
						   this.grid.ColumnsDataLast,
						   this.grid.RowsDataFirst - 1,
						   this.grid.ColumnsTotal - 1);
			range.Style = this.grid.Styles["ExtraColumnHeader"];

			//--apply styles to the cells with calculations on columns
			range = this.grid.GetCellRange(this.grid.RowsDataFirst,
						   this.grid.ColumnsDataLast,
						   this.grid.RowsDataLast,
						   this.grid.ColumnsTotal - 1);
			range.Style = this.grid.Styles["SumsRight"];

			// Merging is allowed on every extra column and extra row so that captions spanning
			// them can merge.
			for(int c = this.grid.ColumnsDataLast; c < this.grid.ColumnsTotal; c++)
				this.grid.Cols[c].AllowMerging = true;
			for(int r = this.grid.RowsDataLast; r < this.grid.RowsTotal; r++)
				this.grid.Rows[r].AllowMerging = true;


			string measureName;
			int k = 0;
			decimal divider;
			decimal? grandTotalValue;
			decimal? quotient;

			if(this.grid.Structure.MeasuresLocation == MeasureLocationEnum.RowDimension)
			{
				range = this.grid.GetCellRange(0,
					this.grid.ColumnsDataLast,
					this.grid.RowsDataFirst - 1,
					this.grid.ColumnsTotal - 1);
				range.Data = "Dissipation";

				this.grid.Rows[this.grid.RowsTotal - 1].AllowMerging = true;

				foreach(string key2 in this.grid.Structure.MeasureMap.Keys)
				{
					measureName = key2;

					// The caption range runs from this measure's extra row to the bottom, but each
					// later measure overwrites the rows below, so every extra row ends up with its
					// own measure's caption.
					range = this.grid.GetCellRange(this.grid.RowsDataLast + k,
							   0, this.grid.RowsTotal - 1,
							   this.grid.ColumnsDataFirst - 1);

					range.Data = MeasureItem.ExtractCaption(key2) + "()";
					range.StyleDisplay.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;

					// A non-numeric measure keeps its labelled row but gets no values, and k still
					// advances so later measures stay on their own extra rows.
					if(!this.grid.Structure.Measures[measureName].IsNumeric)
					{
						k++;
						continue;
					}

					measure = this.grid.Structure.MeasureMap[measureName];
					// The mean is the grand total over rows times data columns. For example, a
					// total of 120 over 2 rows and 3 columns gives mdims 6 and a divider of 20, so
					// a cell of 26 becomes 6.
					mdims = measure.Keys.Count * (this.grid.ColumnsDataLast - this.grid.ColumnsDataFirst);
					grandTotalValue = (decimal?)GetMeasureGrandTotal(measureName).Value;
					divider = grandTotalValue.Value / (decimal)mdims;
					// Column sums restart at zero for each measure.
					Array.Clear(totals, 0, totals.Length);

					foreach(var r in measure.Keys)
					{
						for(int c = this.grid.ColumnsDataFirst; c < this.grid.ColumnsDataLast; c++)
						{
							val = this.grid.GetDecimalValue(r, c);
							val = this.grid.GetDecimalValue((r), c);

							// Null cells are left as they are and add nothing to either sum.
							if(val.HasValue)
							{
								quotient = val - divider;
								if(quotient.HasValue)
									tmp[r - this.grid.RowsDataFirst] = tmp[r - this.grid.RowsDataFirst] + quotient.Value;

								if(quotient.HasValue)
									totals[c - this.grid.ColumnsDataFirst] = totals[c - this.grid.ColumnsDataFirst] + quotient.Value;

								this.grid[r, c] = quotient;
							}
						}


						// The row's sum of deviations goes into the last extra column.
						this.grid[r, this.grid.ColumnsTotal - 1] = tmp[r - this.grid.RowsDataFirst];
					}

					//--assign sums for column totals to columns
					for(int c = this.grid.ColumnsDataFirst; c < this.grid.ColumnsDataLast; c++)
						this.grid[this.grid.RowsDataLast + k, c] = totals[c - this.grid.ColumnsDataFirst];

					k++;
				}
			}
			else
			{
				int c = 0;
				range = this.grid.GetCellRange(this.grid.RowsDataLast,
					0, this.grid.RowsTotal - 1,
					this.grid.ColumnsDataFirst - 1);
				range.Data = "Dissipation";

				this.grid.Rows[this.grid.RowsTotal - 1].AllowMerging = true;

				k = 0;
				foreach(string key2 in this.grid.Structure.MeasureMap.Keys)
				{
					measureName = key2;
					// The caption is written over the whole block from this measure's extra column
					// rightwards; later measures overwrite the columns to the right, and the row
					// sums written below overwrite its data-row cells.
					range = this.grid.GetCellRange(0,
							   this.grid.ColumnsDataLast + k,
							   this.grid.RowsDataLast - 1,
							   this.grid.ColumnsTotal - 1);

					range.Data = MeasureItem.ExtractCaption(key2) + "()";
					range.StyleDisplay.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;

					if(!this.grid.Structure.Measures[measureName].IsNumeric)
					{
						k++;
						continue;
					}

					measure = this.grid.Structure.MeasureMap[measureName];
					// Here the cell count is the measure's columns times the data rows.
					mdims = measure.Values[0].Count * (this.grid.RowsDataLast - this.grid.RowsDataFirst);
					grandTotalValue = (decimal?)GetMeasureGrandTotal(measureName).Value;
					divider = grandTotalValue.Value / (decimal)mdims;
					Array.Clear(tmp, 0, tmp.Length);
					for(int r = this.grid.RowsDataFirst; r < this.grid.RowsDataLast; r++)
					{
						foreach(string column in measure.Values[0])//--take all visible measures which have no children 
						{
							c = this.grid.Cols[column].Index;
							val = this.grid.GetDecimalValue(r, c);
							// A null value gives a null quotient, which clears the cell and adds
							// nothing to the sums.
							quotient = val - divider;
							if(quotient.HasValue)
								tmp[r - this.grid.RowsDataFirst] = tmp[r - this.grid.RowsDataFirst] + quotient.Value;

							if(quotient.HasValue)
								totals[c - this.grid.ColumnsDataFirst] = totals[c - this.grid.ColumnsDataFirst] + quotient.Value;

							this.grid[r, c] = quotient;
						}


						// Each row's deviation sum goes into this measure's own extra column.
						this.grid[r, this.grid.ColumnsDataLast + k] = tmp[r - this.grid.RowsDataFirst];
					}
					//--assign sums for column totals to columns

					for(c = this.grid.ColumnsDataFirst; c < this.grid.ColumnsDataLast; c++)
						this.grid[this.grid.RowsTotal - 1, c] = totals[c - this.grid.ColumnsDataFirst];

					k++;
				}
			}
		}
	}
}
