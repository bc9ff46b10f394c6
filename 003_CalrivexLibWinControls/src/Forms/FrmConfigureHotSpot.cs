using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Olap.Structure;

namespace Calrivex.Lib.WinControls.Forms
{
    /// <summary>
    /// Hot-spot analysis of a report: per measure, the values at or below a minimum and at or above
    /// a maximum are highlighted. The rules are kept in the analysis settings under "Exception",
    /// one entry per measure in the form the table settings read (MeasureName, MinValue, MaxValue,
    /// MinStyle, MaxStyle, ExcludeEmptyCells).
    /// </summary>
    public class FrmConfigureHotSpot : Form
    {
        readonly IGenericConfiguration exceptions;
        readonly DataGridView grid = new DataGridView();

        /// <summary>
        /// Edits the rules in exceptions for the given measures; a measure without a rule starts
        /// from its smallest and largest value in the statistics, when there are any.
        /// </summary>
        public FrmConfigureHotSpot(IGenericConfiguration exceptions, MeasureCollection measures, ResultStatistics statistics)
        {
            this.exceptions = exceptions;

            Text = "Hot spot analysis";
            ClientSize = new Size(520, 260);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;

            grid.Dock = DockStyle.Fill;
            grid.AllowUserToAddRows = grid.AllowUserToDeleteRows = false;
            grid.RowHeadersVisible = false;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.Columns.Add(new DataGridViewCheckBoxColumn() { HeaderText = "Highlight", FillWeight = 40 });
            grid.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Measure", ReadOnly = true });
            grid.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Minimum", ValueType = typeof(double) });
            grid.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Maximum", ValueType = typeof(double) });
            grid.Columns.Add(new DataGridViewCheckBoxColumn() { HeaderText = "Exclude empty cells", FillWeight = 60 });

            if (measures != null)
            {
                foreach (Measure m in measures)
                {
                    IGenericConfiguration rule = exceptions.GetValue<IGenericConfiguration>(m.UniqueName);
                    double min = 0, max = 0;
                    if (rule != null)
                    {
                        min = rule.GetValue<double>("MinValue");
                        max = rule.GetValue<double>("MaxValue");
                    }
                    else if (statistics != null && statistics.MeasureMin != null && statistics.MeasureMin.ContainsKey(m.UniqueName))
                    {
                        min = (double)statistics.MeasureMin[m.UniqueName];
                        max = (double)statistics.MeasureMax[m.UniqueName];
                    }
                    int row = grid.Rows.Add(rule != null, m.Caption, min, max, rule != null && rule.GetValue<bool>("ExcludeEmptyCells"));
                    grid.Rows[row].Tag = m.UniqueName;
                }
            }

            Button ok = new Button() { Text = "OK", DialogResult = DialogResult.OK };
            Button cancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel() { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(grid);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            ok.Click += (s, e) => Store();
        }

        /// <summary>
        /// Writes one rule per highlighted measure and drops the rules of the others.
        /// </summary>
        void Store()
        {
            grid.EndEdit();
            foreach (DataGridViewRow row in grid.Rows)
            {
                string measure = (string)row.Tag;
                if (!Convert.ToBoolean(row.Cells[0].Value))
                {
                    exceptions.Remove(measure);
                    continue;
                }
                IGenericConfiguration rule = new GenericConfiguration();
                rule.SetValue("MeasureName", measure);
                rule.SetValue("MeasureCaption", measure);
                rule.SetValue("MinValue", Convert.ToDouble(row.Cells[2].Value));
                rule.SetValue("MaxValue", Convert.ToDouble(row.Cells[3].Value));
                rule.SetValue("MinStyleName", "MinStyle");
                rule.SetValue("MinStyle", TableSettingsLoader.TableStyleToC1String(new TableStyle() { Name = "MinStyle", BackColor = Color.LightCoral }));
                rule.SetValue("MaxStyleName", "MaxStyle");
                rule.SetValue("MaxStyle", TableSettingsLoader.TableStyleToC1String(new TableStyle() { Name = "MaxStyle", BackColor = Color.LightGreen }));
                rule.SetValue("ExcludeEmptyCells", Convert.ToBoolean(row.Cells[4].Value));
                exceptions.SetValue(measure, rule);
            }
        }

        /// <summary>
        /// Edits the hot-spot rules of an analysis in the dialog, owned by owner. The rules are
        /// stored only on OK; with endInit the analysis then ends its initialisation (EndInit) and
        /// applies them, otherwise the caller does.
        /// </summary>
        public static void ConfigureHotSpot(IAnalysis analysis, IWin32Window owner, bool endInit)
        {
            // A stored set is edited as a copy, so a cancelled dialog leaves it as it was.
            IGenericConfiguration gc = analysis.Settings.GetValue<IGenericConfiguration>("Exception");
            gc = gc == null ? new GenericConfiguration() : Poly.Clone<IGenericConfiguration>(gc);

            IOlapStructure structure = ((PlayerReport)analysis).DataStructure as IOlapStructure;
            QueryStructure query = structure as QueryStructure;
            using (FrmConfigureHotSpot frm = new FrmConfigureHotSpot(gc, query != null ? query.Measures : null, structure != null ? structure.Statistics : null))
            {
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return;
            }
            analysis.Settings.SetValue("Exception", gc);
            if (endInit)
                ((ISupportInitialize)analysis).EndInit();
        }
    }
}
