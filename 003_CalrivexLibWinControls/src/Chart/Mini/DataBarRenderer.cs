/*
 * Draws a mini data bar into a grid cell, and keeps a table of which renderer serves which grid
 * cell. DataBarRenderer colors out-of-range points in PrepareGraph. In Render it reserves a left
 * strip sized from a template string, lets the base chart render the bar to the right of that
 * strip, and paints the value text into the strip on one composite bitmap. RendererTable keeps
 * renderers in a list searched through each renderer's configured coordinates, plus a dictionary
 * of RowColumn keys that answers the per-row and per-column queries.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.WinControls.Viewers;
namespace Calrivex.Lib.WinControls.Chart.Mini {
	internal class DataBarRenderer : C1ChartRenderer {
		public DataBarRenderer() {
			// Keeps the first chart group's data so PrepareGraph can add point styles to it.
			chartData = c1Chart.ChartGroups[0].ChartData;
		}
		public DataBarRenderer(IMiniChartConfiguration configuration) : this() { this.Configuration = configuration; }
		internal override void PrepareGraph(Rectangle cellBounds) {
			base.PrepareGraph(cellBounds);
			// Points are recolored only when exceptions are both defined and switched on. A point
			// above the max value takes the max color; otherwise a point at or below the min value
			// takes the min color. With min 10 and max 50, the values 10, 50 and 60 get the min
			// color, no style and the max color.
			if (this.configuration.GetValue<bool>("exception_defined") && this.configuration.GetValue<bool>("exception_use")) {
				Color minColor = this.configuration.GetValue<Color>("exception_min_color");
				double minValue = this.configuration.GetValue<double>("exception_min_value");
				Color maxColor = this.configuration.GetValue<Color>("exception_max_color");
				double maxValue = this.configuration.GetValue<double>("exception_max_value");
				C1.Win.C1Chart.PointStyle style;
				int pointIndex = 0;
				foreach (PointF p in this.c1Chart.ChartGroups[0].ChartData[0].PointData) {
					style = null;
					if (p.Y > maxValue) {
						style = this.chartData.PointStylesList.AddNewPointStyle();
						style.FillStyle.Color1 = maxColor;
					}
					else {
						if (p.Y <= minValue) {
							style = this.chartData.PointStylesList.AddNewPointStyle();
							style.FillStyle.Color1 = minColor;
						}
					}
					if (style != null) {
						// Each style targets one point by series 0 and its position; pointIndex
						// counts every point, styled or not.
						style.Selection = C1.Win.C1Chart.PointStyleSelectionEnum.SeriesPointIndex;
						style.SeriesIndex = 0;
						style.PointIndex = pointIndex;
					}
					pointIndex++;
				}
			}
		}
		#region Properties
		private string SubType { get { return this.Configuration.GetValue<string>("cp_graph_type"); } }
		#endregion
		/// <summary>
		/// Builds the whole cell on an offscreen bitmap. percText is the text that gets drawn,
		/// while displayValue is only a template whose measured width sets the left strip; the
		/// chart goes to the right of that strip.
		/// </summary>
		public override void Render(Graphics g, Rectangle cellBounds) {
			Rectangle bounds = cellBounds;
			Bitmap bitmap = new Bitmap(bounds.Width, bounds.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			Graphics og = Graphics.FromImage(bitmap);

			double totalSum = this.configuration.GetValue<double>("total_sum");
			string numberFormat = this.configuration.GetValue<string>("number_format");
			string measureFormat = this.configuration.GetValue<string>("MeasureFormat");
			string measureFormatQueryMeasure = this.configuration.GetValue<string>("Query_Measure_Format_To_Use");
      string displayValue = string.Empty;
      string percText = string.Empty;

			switch (this.SubType) {
				case "data_bar_percent":
					// Share of the total for the first value; a zero total shows 0% instead of
					// dividing by zero. The fixed template keeps the strip width the same whatever
					// the share.
					percText = ((totalSum == 0) ? 0d : this.configuration.ValuesY[0, 0] / totalSum).ToString("#,#0.00%");
					displayValue = "000,00%";
					break;
				default:
					// Both limits are divided by 1.1, and max is raised to the size of a negative
					// min when that is larger. For example, max 110 and min -220 give 100 and
					// -200, so max becomes 200. Only this adjusted max picks the scale below.
					double max_value = this.configuration.GetValue<double>("max_value") / 1.1;
					double min_value = this.configuration.GetValue<double>("min_value") / 1.1;
					double defaultMinReserved = this.configuration.GetValue<double>("renderer_min_reserve");
					if (max_value < 0 && min_value < 0) {
						max_value = (min_value * -1);
					} else {
						if (max_value >= 0 && min_value < 0) {
							if (max_value < (min_value * -1)) {
								max_value = (min_value * -1);
							}
						}
					}
					// The strip width comes from the configured max_value, not from the adjusted
					// one used to pick the scale.
					displayValue = this.configuration.GetValue<double>("max_value").ToString(numberFormat);
          if (this.configuration.GetValue<bool>("use_databar_numeric_nkm")) {
            // A comma just before the decimal point scales by 1000, so 2500 under the K format
            // reads 2.50 K. An adjusted max of zero or below, or of exactly 1000, falls through to
            // the query measure format.
            if (max_value > 0 && max_value < 1000) {
              percText = this.configuration.ValuesY[0, 0].ToString(numberFormat);
            } else if (max_value > 1000 && max_value < 1000000) {
              percText = this.configuration.ValuesY[0, 0].ToString("#,#0,.00 K");
            } else if (max_value >= 1000000) {
              percText = this.configuration.ValuesY[0, 0].ToString("#,#0,,.00 M");
            } else { 
              percText = this.configuration.ValuesY[0, 0].ToString(measureFormatQueryMeasure);
            }
          } else {
            if (this.configuration.GetValue<bool>("use_databar_numeric_nkm_nodecimal")) {
              if (max_value > 0 && max_value < 1000) {
                percText = this.configuration.ValuesY[0, 0].ToString(numberFormat);
              } else if (max_value > 1000 && max_value < 1000000) {
                // Same bands without decimals, so 2400 shows as 2 K.
                percText = this.configuration.ValuesY[0, 0].ToString("#,#0, K");
              } else if (max_value >= 1000000) {
                percText = this.configuration.ValuesY[0, 0].ToString("#,#0,, M");
              } else {
                percText = this.configuration.ValuesY[0, 0].ToString(measureFormatQueryMeasure);
              }
            } else {
              // Both strings use the query measure format here, and the two trailing spaces pad
              // the text and the template alike.
              percText = this.configuration.ValuesY[0, 0].ToString(measureFormatQueryMeasure) + "  ";
              displayValue = this.configuration.GetValue<double>("max_value").ToString(measureFormatQueryMeasure) + "  ";
            }
          }
					// Jika options value and percentage true
					if (Configuration.GetValue<bool>("data_bar_value_and_percent")) {
						// Appends the share of the total in parentheses and widens the template to
						// fit it.
						string percentD = ((totalSum == 0) ? 0d : this.configuration.ValuesY[0, 0] / totalSum).ToString("#,#0.00%");
						percText = percText + " (" + percentD + ")";
						displayValue += "(1.000.00%)  ";
					}
					break;
			}
			Font f = this.c1Chart.Font;
      Brush b = Brushes.Black;
      // A configured cell style supplies the font and the text color; otherwise the chart font and
      // black are used.
      C1.Win.C1FlexGrid.CellStyle cs = this.configuration.GetValue<C1.Win.C1FlexGrid.CellStyle>("cell_style");
      if (cs != null) {
        if (cs.Font != null) f = cs.Font;
        b = new System.Drawing.SolidBrush(cs.ForeColor);
      }
			SizeF sSize = g.MeasureString(displayValue, f);
			// Strip width is the template width plus a 10 pixel gap.
			int left = (int)sSize.Width + 10; //plus spasi 10 pixel 
			StringFormat stringFormat = new StringFormat();
			// Far alignment puts the text at the strip's right edge, next to the bar, centered
			// vertically.
			stringFormat.Alignment = StringAlignment.Far;
			stringFormat.LineAlignment = StringAlignment.Center;
			bounds = new Rectangle(bounds.X + left, bounds.Y, bounds.Width - left, bounds.Height);
			base.Render(g, bounds);
      // Copies the image held in bufferedImage after the base render into the bitmap at x = left,
      // then whitens the strip before writing the text.
      og.DrawImage(this.bufferedImage, left, 0);
			RectangleF rectF1 = new RectangleF(0, 0, left, cellBounds.Height);
			og.FillRectangle(Brushes.White, rectF1);
			og.DrawString(percText, f, b, rectF1, stringFormat);
			og.Dispose();
			// The previous image is disposed and the composite bitmap takes its place in
			// bufferedImage.
			this.bufferedImage.Dispose();
			bufferedImage = bitmap;
			g.DrawImage(bitmap, cellBounds.X, cellBounds.Y);
		}
	}

	#region class RendererTable
	/// <summary>
	/// Two stores are kept in step. AllRenderers answers lookups by testing each renderer's
	/// configuration coordinates, while coordinates records the exact keys used when setting, for
	/// the row and column queries.
	/// </summary>
	public class RendererTable {
		internal List<IChartRenderer> AllRenderers = new List<IChartRenderer>();
		private Dictionary<RowColumn, IChartRenderer> coordinates = new Dictionary<RowColumn, IChartRenderer>();

		internal IChartRenderer this[int row, string colName] //INTERNAL
		{
			// Tries the exact row first, then row -1 for the same column as a column-wide
			// fallback; returns null when nothing matches.
			get {
				IChartRenderer res = null;
				int index = -1;
				if ((index = FindRendererIndex(new RowColumn(row, colName))) < 0) {
					if ((index = FindRendererIndex(new RowColumn(-1, colName))) < 0) {
						index = FindRendererIndex(new RowColumn(row, colName));
					}
				}
				if (index > -1) res = AllRenderers[index];
				return res;
			}
			// Assigning null removes the entry for that cell.
			set {
				RowColumn rc = new RowColumn(row, colName);
				if (value != null) AddOrSetRenderer(rc, value);
				else RemoveRenderer(rc);
			}
		}

		public void RemoveRenderer(RowColumn rc) {
			// Only the first renderer whose configuration covers rc leaves the list.
			int index = FindRendererIndex(rc);
			if (index > -1) { AllRenderers.RemoveAt(index); }
			if (coordinates.ContainsKey(rc)) coordinates.Remove(rc);
		}
		public void AddOrSetRenderer(RowColumn rc, IChartRenderer r) {
			int index = FindRendererIndex(rc);
			// Replaces the first renderer whose existing configuration covers rc, or appends r
			// when none does; the match never looks at r itself.
			if (index < 0) AllRenderers.Add(r); else AllRenderers[index] = r;
			if (coordinates.ContainsKey(rc)) coordinates[rc] = r; else coordinates.Add(rc, r);
		}

		public int FindRendererIndex(RowColumn rc) {
			return AllRenderers.FindIndex(
				r => {
					// A renderer matches when its own configuration lists the cell, so one
					// renderer can answer many cells.
					return r.Configuration.Coordinates.Contains(rc);
				}
			);
		}

		/// <summary>
		/// Returns null rather than an empty list when no key has this row; GetColumnRenderers does
		/// the same for columns.
		/// </summary>
		public IList<IChartRenderer> GetRowRenderers(int row) {
			List<IChartRenderer> res = new List<IChartRenderer>();
			foreach (RowColumn rc in coordinates.Keys) {
				if (rc.Row == row) res.Add(coordinates[rc]);
			}
			return res.Count > 0 ? res : null;
		}

		public IList<IChartRenderer> GetColumnRenderers(string colName) {
			List<IChartRenderer> res = new List<IChartRenderer>();
			foreach (RowColumn rc in coordinates.Keys) {
				if (rc.ColName == colName) res.Add(coordinates[rc]);
			}
			return res.Count > 0 ? res : null;
		}
	}
	#endregion 
}
