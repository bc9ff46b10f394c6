using System;
using System.Collections.Generic;
using System.Linq;
using C1.Win.C1FlexGrid;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.WinControls.Chart.Mini;

namespace Calrivex.Lib.WinControls.Table.Transformations
{
    public partial class TransformationMiniGraph
    {
        /// <summary>
        /// Gives every renderer the values of its cell range (ValuesY by row and column, ValuesX
        /// the positions, the shown texts as labels, the column or row captions as legend) and
        /// the figures its chart is scaled by: its own minimum, maximum, average and sum, and the
        /// extremes of all charts of the same measure, so those charts share one scale.
        /// </summary>
        private void MiniGraph_DataLoad(List<IChartRenderer> renderers, int measureRow)
        {
            Dictionary<string, double> measureMax = new Dictionary<string, double>();
            Dictionary<string, double> measureMin = new Dictionary<string, double>();
            foreach (IChartRenderer r in renderers)
            {
                IMiniChartConfiguration cfg = r.Configuration;
                CellRange cr = r.RelevantCellRange;
                int rows = cr.BottomRow - cr.TopRow + 1;
                int cols = cr.RightCol - cr.LeftCol + 1;
                double[,] y = new double[rows, cols];
                double[,] x = new double[rows, cols];
                string[,] labels = new string[rows, cols];
                double min = double.MaxValue, max = double.MinValue, sum = 0;
                int minIndex = 0, maxIndex = 0, count = 0;
                for (int i = 0; i < rows; i++)
                    for (int j = 0; j < cols; j++)
                    {
                        decimal? d = grid.GetDecimalValue(cr.TopRow + i, cr.LeftCol + j);
                        double v = d.HasValue ? (double)d.Value : 0;
                        y[i, j] = v;
                        x[i, j] = cfg.MergeRows && !cfg.MergeColumns ? i : j;
                        labels[i, j] = grid.GetDataDisplay(cr.TopRow + i, cr.LeftCol + j);
                        if (v < min) { min = v; minIndex = count; }
                        if (v > max) { max = v; maxIndex = count; }
                        sum += v;
                        count++;
                    }
                cfg.ValuesY = y;
                cfg.ValuesX = x;
                cfg.SetValue("labels", labels);
                cfg.SetValue("legend_labels", LegendLabels(cr, cfg, measureRow));
                cfg.SetValue("r_g_min", min);
                cfg.SetValue("r_g_max", max);
                cfg.SetValue("r_g_avg", count > 0 ? sum / count : 0);
                cfg.SetValue("r_g_min_Index", minIndex);
                cfg.SetValue("r_g_max_Index", maxIndex);
                cfg.SetValue("total_sum", sum);
                // The first series' own figures (row 0 of ValuesY, indexes by point), which the
                // chart renderer shows and marks when the chart is not stacked.
                int s0Min = 0, s0Max = 0;
                double s0Sum = 0;
                for (int j = 0; j < cols; j++)
                {
                    if (y[0, j] < y[0, s0Min]) s0Min = j;
                    if (y[0, j] > y[0, s0Max]) s0Max = j;
                    s0Sum += y[0, j];
                }
                cfg.SetValue("r_s_0_min", y[0, s0Min]);
                cfg.SetValue("r_s_0_max", y[0, s0Max]);
                cfg.SetValue("r_s_0_minIndex", s0Min);
                cfg.SetValue("r_s_0_maxIndex", s0Max);
                cfg.SetValue("r_s_0_sum", s0Sum);
                cfg.SetValue("r_s_0_avg", s0Sum / cols);
                cfg.SetValue("is_formated_value_calculated", false);

                string measure = grid.GetMeasureUniqueName(cr.TopRow, cr.LeftCol) ?? string.Empty;
                string format = grid.Structure.Measures.ContainsKey(measure) ? grid.Structure.Measures[measure].CurrentFormat : null;
                if (string.IsNullOrEmpty(cfg.GetValue<string>("Query_Measure_Format")))
                    cfg.SetValue("Query_Measure_Format", format);
                cfg.SetValue("Query_Measure_Format_To_Use", format);
                if (string.IsNullOrEmpty(cfg.GetValue<string>("MeasureFormat")))
                    cfg.SetValue("MeasureFormat", format);

                double mMax, mMin;
                measureMax[measure] = measureMax.TryGetValue(measure, out mMax) ? Math.Max(mMax, max) : max;
                measureMin[measure] = measureMin.TryGetValue(measure, out mMin) ? Math.Min(mMin, min) : min;
                r.BufferedImage = null;
            }
            foreach (IChartRenderer r in renderers)
            {
                CellRange cr = r.RelevantCellRange;
                string measure = grid.GetMeasureUniqueName(cr.TopRow, cr.LeftCol) ?? string.Empty;
                double max = measureMax[measure];
                double min = measureMin[measure];
                r.Configuration.SetValue("max_value", max);
                r.Configuration.SetValue("min_value", min);
                r.Configuration.SetValue("abs_max", Math.Max(Math.Abs(max), Math.Abs(min)));
                r.Configuration.SetValue("abs_min", Math.Min(Math.Abs(max), Math.Abs(min)));
                // The fixed Y axis ("min_max_y") of the chart renderer is read from these two.
                r.Configuration.SetValue("min_graf_value", min);
                r.Configuration.SetValue("max_graf_value", max);
            }
        }

        /// <summary>
        /// The captions of the range's columns (from the header row above the measures), or of
        /// its rows when only rows are merged.
        /// </summary>
        private string[] LegendLabels(CellRange cr, IMiniChartConfiguration cfg, int measureRow)
        {
            List<string> result = new List<string>();
            if (cfg.MergeRows && !cfg.MergeColumns)
            {
                int col = Math.Max(0, grid.ColumnsDataFirst - 1);
                for (int row = cr.TopRow; row <= cr.BottomRow; row++)
                    result.Add(grid.GetDataDisplay(row, col));
            }
            else
            {
                int row = measureRow > 0 ? measureRow - 1 : Math.Max(0, grid.RowsDataFirst - 1);
                for (int col = cr.LeftCol; col <= cr.RightCol; col++)
                    result.Add(grid.GetDataDisplay(row, col));
            }
            return result.ToArray();
        }
    }

    internal static class AdjacentGrouping
    {
        /// <summary>
        /// Splits a sequence into runs of neighbours that belong together: 3, 4, 7 with
        /// (x, y) => x + 1 == y gives {3, 4} and {7}.
        /// </summary>
        internal static IEnumerable<IEnumerable<T>> GroupAdjacentBy<T>(this IEnumerable<T> source, Func<T, T, bool> together)
        {
            List<T> run = null;
            foreach (T item in source)
            {
                if (run != null && together(run[run.Count - 1], item))
                {
                    run.Add(item);
                    continue;
                }
                if (run != null)
                    yield return run;
                run = new List<T> { item };
            }
            if (run != null)
                yield return run;
        }
    }
}
