/*
 * Rewrites the numeric cells of an OLAP grid as relative changes between consecutive rows of each
 * measure (measures on rows) or consecutive columns (measures on columns), and fills one extra
 * column or row with a "Difference" header and the change in the row or column totals. Apply binds
 * the grid, calls the inherited Clear, reserves the extra row or column and then runs
 * ShowForColumns, which sets number formats before walking the measure map. Reset brings back the
 * plain values through the grid's ShowValues.
 */
using Calrivex.Lib.Olap.Structure;
using System;
using System.Collections.Generic;

namespace Calrivex.Lib.WinControls.Table.Transformations
{
	[Serializable]
	class TransformationDifference: TransformationBase
	{
		public override void  Apply(object destination)
		{
			// A new totals cache is made before the null check, so unbinding with a null
			// destination also drops totals cached for the previous grid.
			this.measureTotals = new Dictionary<KeyValuePair<string, int>, CalculationResult>();
			if(destination == null)
			{
				this.grid = null;
				return;
			}
			this.grid = (OlapTableControl)destination;

			this.Clear();

			// Measures on rows get one extra column and no extra row; measures on columns get one
			// extra row and no extra column.
			this.grid.RowsExtra = (this.grid.Structure.MeasuresLocation == MeasureLocationEnum.RowDimension ? 0 : 1);
			this.grid.ColumnsExtra = (this.grid.Structure.MeasuresLocation == MeasureLocationEnum.RowDimension  ? 1 : 0);

			this.ShowForColumns();			

		}

		public override void  Reset()
		{
			if(this.grid != null)
				this.grid.ShowValues();
		}
		internal void ShowForColumns()
		{
			C1.Win.C1FlexGrid.CellRange range;

			IOlapStructure structure = this.grid.Structure;

			// This enumerator is used up by the format loops below, so the column branch takes a
			// new one before walking the map again.
			var measureWrapper = structure.MeasureMap.GetEnumerator();

			this.formater.MeasureFormats = new SortedList<string, string>();

			// Each numeric measure gets the standard percent format "p" because its cells will
			// hold ratios.
			foreach(Measure m in this.grid.Structure.Measures.Values)
			{
				if(m.IsNumeric)
					this.formater.MeasureFormats.Add(m.UniqueName, m.IsNumeric ? "p" : m.CurrentFormat);
			}


			this.formater.Apply(this.grid);
			string format;

			if(this.grid.Structure.MeasuresLocation == MeasureLocationEnum.RowDimension)
			{					
				while(measureWrapper.MoveNext())
				{
					format = structure.Measures[measureWrapper.Current.Key].CurrentFormat;
					// An empty format becomes null, and a format starting with "[MEASURES]." in
					// any letter case is replaced by the default format for the measure's data
					// type.
					format = string.IsNullOrEmpty(format) ? null :
						format.ToUpper().StartsWith("[MEASURES].") ? FormattedValue.GetDefaultFormatStringForType(structure.Measures[measureWrapper.Current.Key].DataType) : format;

					// The format is put on the first grid row the measure occupies.
					grid.Rows[measureWrapper.Current.Value.Keys[0]].Format = format;
				}
			}
			else
			{
				while(measureWrapper.MoveNext())
				{					
					format = structure.Measures[measureWrapper.Current.Key].CurrentFormat;
					format = string.IsNullOrEmpty(format) ? null :
						format.ToUpper().StartsWith("[MEASURES].") ? FormattedValue.GetDefaultFormatStringForType(structure.Measures[measureWrapper.Current.Key].DataType) : format;

					// The format is put on the first column listed for the measure.
					grid.Cols[measureWrapper.Current.Value.Values[0][0]].Format = format;
				}
			}

		
			MeasureMapRecord measure;
			int rnext;
			int r;
			decimal? val;
			decimal? currentVal;
			decimal? localDelta;
			CalculationResult total, prevTotal;
			decimal? relativeMeasureDelta;

			string measureName;
			int i;
			int c;
			CalculationResult prevColTotal, colTotal;

			if(this.grid.Structure.MeasuresLocation == MeasureLocationEnum.RowDimension)
			{

				range = this.grid.GetCellRange(0, this.grid.ColumnsDataLast, this.grid.RowsDataFirst - 1, this.grid.ColumnsTotal - 1);
				range.Style = this.grid.Styles["ExtraRowHeader"];
				range.Data = "Difference";


				range = this.grid.GetCellRange(this.grid.RowsDataFirst, this.grid.ColumnsDataLast, this.grid.RowsTotal - 1, this.grid.ColumnsTotal - 1);
				range.Style = this.grid.Styles["DifferenceBottom"];

				rnext = -1;
				prevTotal = null;
				// This array holds the previous kept row's cells and is indexed directly by grid
				// column, so it is sized to ColumnsDataLast and the slots before ColumnsDataFirst
				// stay unused.
				decimal?[] prevRowVals = new decimal?[this.grid.ColumnsDataLast];
				for(i = 0; i < this.grid.Structure.MeasureMap.Keys.Count; i++)
				{
					measureName = this.grid.Structure.Measures[i].UniqueName;

					if(!this.grid.Structure.Measures[measureName].IsNumeric)
						continue;

					measure = this.grid.Structure.MeasureMap[measureName];

					// Resetting per measure makes the first row of each measure a baseline instead
					// of comparing it with the last row of the previous measure.
					rnext = -1;
					foreach(int row in measure.Keys)
					{
						total = this.CalculateRowTotal(row);

						// Rows with a zero total are skipped entirely: they keep their values and
						// never become the baseline, so prevTotal is never zero when it is divided
						// by below.
						if(total.Value == 0)
							continue;

						if(rnext > -1)
						{
							for(c = this.grid.ColumnsDataFirst; c < this.grid.ColumnsDataLast; c++)
							{
								val = this.grid.GetDecimalValue(row, c);
								currentVal = prevRowVals[c];
								prevRowVals[c] = val;
								// Each cell becomes (current - previous) / previous. For example,
								// 50 then 60 gives 0.2. When the previous value is 0 the code
								// divides by 1, so 0 then 5 gives 5. A null on either side gives
								// null. The raw value is stored first, so the next row is compared
								// with raw data and not with this ratio.
								localDelta = (val - currentVal);
								localDelta = localDelta / (currentVal == 0 ? 1 : currentVal);

								this.grid[row, c] = localDelta;
							}


							// The extra column gets the relative change of the row totals. For
							// example, totals 200 then 150 give -0.25.
							relativeMeasureDelta = total.Value - prevTotal.Value;
							relativeMeasureDelta = relativeMeasureDelta / prevTotal.Value;

							this.grid[row, this.grid.ColumnsTotal - 1] = relativeMeasureDelta;
						}
						else
						{
							// The first kept row of a measure keeps its cells, seeds prevRowVals
							// and shows its absolute total in the extra column.
							for(c = this.grid.ColumnsDataFirst; c < this.grid.ColumnsDataLast; c++)
								prevRowVals[c] = this.grid.GetDecimalValue(row, c);
							this.grid[row, this.grid.ColumnsTotal - 1] = (decimal?)total.Value;
						}

						rnext = row;
						prevTotal = total;
					}
				}
			}
			else
			{

				measureWrapper = structure.MeasureMap.GetEnumerator();

				// The caption goes into the row-header cells on the left of the extra row.
				range = this.grid.GetCellRange(this.grid.RowsDataLast, 0, this.grid.RowsDataLast, this.grid.ColumnsDataFirst - 1);
				range.Style = this.grid.Styles["ExtraRowHeader"];
				range.Data = "Difference";
				// Merging is allowed on the extra row and turned off for every data column.
				this.grid.Rows[this.grid.RowsDataLast].AllowMerging = true;
				for(c = this.grid.ColumnsDataFirst; c < this.grid.ColumnsDataLast; c++)
					this.grid.Cols[c].AllowMerging = false;


				range = this.grid.GetCellRange(this.grid.RowsDataLast, this.grid.ColumnsDataFirst, this.grid.RowsTotal - 1, this.grid.ColumnsDataLast - 1);
				range.Style = this.grid.Styles["DifferenceBottom"];

				rnext = -1;
				prevColTotal = null;
				// This array holds the previous column's cells and is indexed directly by grid
				// row.
				decimal?[] prevColVals = new decimal?[this.grid.RowsDataLast];
				try
				{
					while(measureWrapper.MoveNext())
					{
						if(!this.grid.Structure.Measures[measureWrapper.Current.Key].IsNumeric)
							continue;

						measure = measureWrapper.Current.Value;

						rnext = -1;
						foreach(string column in measure.Values[0]) //--take all visible measures which have no children 
						{
							c = this.grid.Cols[column].Index;
							// Unlike the row branch, columns with a zero total are not skipped
							// here.
							colTotal = this.CalculateColumnTotal(c);

							if(rnext > -1)
							{
								for(r = this.grid.RowsDataFirst; r < this.grid.RowsDataLast; r++)
								{
									val = this.grid.GetDecimalValue(r, c);
									currentVal = prevColVals[r];
									prevColVals[r] = val;
									localDelta = (val - currentVal);
									localDelta = localDelta / (currentVal == 0 ? 1 : currentVal);

									this.grid[r, c] = localDelta;
								}

								relativeMeasureDelta = colTotal.Value - prevColTotal.Value;
								// Because zero totals are kept, a zero previous total is replaced
								// by 1 as the divisor, so totals 0 then 30 give 30.
								relativeMeasureDelta = relativeMeasureDelta / (prevColTotal.Value == 0 ? 1 : prevColTotal.Value);

								this.grid[this.grid.RowsTotal - 1, c] = relativeMeasureDelta;
							}
							else
							{
								for(r = this.grid.RowsDataFirst; r < this.grid.RowsDataLast; r++)
									prevColVals[r] = this.grid.GetDecimalValue(r, c);
								this.grid[this.grid.RowsTotal - 1, c] = (decimal?)colTotal.Value;
							}

							rnext = c;
							prevColTotal = colTotal;
						}
					}
				}
				catch(Exception x)
				{
					// Any exception is passed to Utility.E, and cells already rewritten keep their
					// new values.
					Utility.E(x, true);
				}
			}
		}
	}
}
