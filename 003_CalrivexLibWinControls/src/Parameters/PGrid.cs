using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Calrivex.i18n;
using Calrivex.Lib.Core;
using Calrivex.Lib.Olap.Core.Parameters;

namespace Calrivex.Lib.WinControls.Parameters
{
    /// <summary>
    /// The parameters of a report above its table: one cell per shown parameter with its name
    /// and current value, and a button to run the report again. A click on a cell asks for a
    /// change of that parameter (OnChangeParameter, the parameter as sender); the button asks
    /// for the refresh of the parameters' report (OnRefresh, the report as sender).
    /// </summary>
    [ToolboxItem(false)]
    public class PGrid : UserControl
    {
        private const int CellHeight = 29;
        private const int CellMargin = 2;

        private IParameters parameters;
        private FlowLayoutPanel cells = new FlowLayoutPanel();
        private Button refresh = new Button();

        public event EventHandler OnChangeParameter;
        public event EventHandler OnRefresh;

        public PGrid()
        {
            cells.Dock = DockStyle.Fill;
            cells.FlowDirection = FlowDirection.LeftToRight;
            cells.WrapContents = true;
            cells.AutoScroll = true;
            refresh.Dock = DockStyle.Right;
            refresh.Width = 80;
            refresh.Text = Language.GLBL_Refresh;
            refresh.Click += refresh_Click;
            Controls.Add(cells);
            Controls.Add(refresh);
        }

        /// <summary>
        /// The parameters shown; setting them builds the cells.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IParameters Parameters
        {
            get { return parameters; }
            set
            {
                parameters = value;
                InitParams();
            }
        }

        /// <summary>
        /// Builds one cell per shown parameter, with its current value, and fits the height.
        /// </summary>
        public void InitParams()
        {
            cells.SuspendLayout();
            foreach (Control c in cells.Controls)
                c.Dispose();
            cells.Controls.Clear();
            if (parameters != null)
                foreach (IParameter p in parameters)
                {
                    if (p is IQueryParameter && ((IQueryParameter)p).IsHidden)
                        continue;
                    PCell cell = new PCell();
                    cell.ReportID = parameters.Parent != null ? parameters.Parent.Key : string.Empty;
                    cell.ParameterID = p.ID;
                    cell.ParamName = p.Name;
                    cell.ParamValues.Add(p.CurrentValue);
                    cell.Text = string.Format("{0}: {1}", p.Caption, string.IsNullOrEmpty(p.CurrentCaption) ? p.CurrentValue : p.CurrentCaption);
                    cell.Height = CellHeight;
                    cell.Width = TextRenderer.MeasureText(cell.Text, cell.Font).Width + 24;
                    cell.Margin = new Padding(CellMargin);
                    cell.BackColor = Color.Gainsboro;
                    cell.OnCellClicked += cell_OnCellClicked;
                    cells.Controls.Add(cell);
                }
            cells.ResumeLayout();
            Height = GetExpectedHeight();
        }

        /// <summary>
        /// The height the grid needs for its parameters.
        /// </summary>
        public int GetExpectedHeight()
        {
            return CalculateHeight(parameters);
        }

        /// <summary>
        /// One row of cells per shown parameter (at least one row).
        /// </summary>
        public static int CalculateHeight(IParameters pp)
        {
            int count = 0;
            if (pp != null)
                foreach (IParameter p in pp)
                    if (!(p is IQueryParameter && ((IQueryParameter)p).IsHidden))
                        count++;
            return Math.Max(1, count) * (CellHeight + 2 * CellMargin) + 4;
        }

        private void cell_OnCellClicked(string reportID, string parameterID)
        {
            if (parameters == null || OnChangeParameter == null || !parameters.ContainsParameter(parameterID))
                return;
            OnChangeParameter(parameters[parameterID], EventArgs.Empty);
        }

        private void refresh_Click(object sender, EventArgs e)
        {
            if (parameters != null && OnRefresh != null)
                OnRefresh(parameters.Parent, EventArgs.Empty);
        }
    }
}
