using System.Collections.Generic;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.WinControls.Table;

namespace Calrivex.Lib.WinControls.Chart.Mini
{
    /// <summary>
    /// The mini charts of a table: makes the renderer a chart configuration asks for, keeps the
    /// renderers by the cell they stand in, and draws each one into its cell.
    /// </summary>
    public class MiniChartEngine
    {
        private OlapTableControl grid;
        internal RendererTable renderers = new RendererTable();

        public MiniChartEngine(OlapTableControl grid)
        {
            this.grid = grid;
            grid.DrawMode = DrawModeEnum.OwnerDraw;
            grid.OwnerDrawCell += grid_OwnerDrawCell;
        }

        /// <summary>
        /// Every renderer of the table.
        /// </summary>
        public List<IChartRenderer> Renderers
        {
            get { return renderers.AllRenderers; }
        }

        /// <summary>
        /// The renderer standing in a cell (by the cell's column name), or null.
        /// </summary>
        public IChartRenderer this[int row, int col]
        {
            get { return col < 0 || col >= grid.Cols.Count ? null : renderers[row, grid.Cols[col].Name]; }
            set { renderers[row, grid.Cols[col].Name] = value; }
        }

        /// <summary>
        /// The renderer for the configuration's chart type; none for a measure without a chart.
        /// </summary>
        public IChartRenderer CreateRenderer(IMiniChartConfiguration config)
        {
            switch (config.MiniGraphType)
            {
                case MiniChartType.None:
                    return null;
                case MiniChartType.Numeric:
                    return new NumericRenderer(config);
                case MiniChartType.SparkLine:
                    SparkLineRenderer s = new SparkLineRenderer();
                    s.Configuration = config;
                    return s;
                case MiniChartType.DataBar:
                    return new DataBarRenderer(config);
                default:
                    return new C1ChartRenderer(config);
            }
        }

        /// <summary>
        /// Drops every renderer.
        /// </summary>
        public void Clear()
        {
            renderers = new RendererTable();
            grid.Invalidate();
        }

        /// <summary>
        /// Drops every renderer and gives the table back its plain drawing.
        /// </summary>
        internal void Detach()
        {
            Clear();
            grid.OwnerDrawCell -= grid_OwnerDrawCell;
            grid.DrawMode = DrawModeEnum.Normal;
        }

        private void grid_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            if (e.Row < grid.Rows.Fixed || e.Col < grid.Cols.Fixed)
                return;
            IChartRenderer r = this[e.Row, e.Col];
            if (r == null || !r.ShowContent || e.Bounds.Width < 1 || e.Bounds.Height < 1)
                return;
            if (r.DrawCellBackground)
                e.DrawCell(DrawCellFlags.Background | DrawCellFlags.Border);
            r.Render(e.Graphics, e.Bounds);
            // A numeric mini chart gives its figure as text ("formated_value"), shown as the cell's value.
            if (r is NumericRenderer)
                TextRenderer.DrawText(e.Graphics, r.Configuration.GetValue<string>("formated_value"), grid.Font, e.Bounds, grid.ForeColor,
                    TextFormatFlags.Right | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            e.Handled = true;
        }
    }
}
