using System;
using System.Drawing;
using System.Windows.Forms;
using Calrivex.i18n;
using Calrivex.Lib.Core;
using Calrivex.Lib.Olap.Core.Parameters;

namespace Calrivex.Lib.WinControls.Parameters
{
    /// <summary>
    /// Changes the values of a report's parameters: one row per shown parameter with its value
    /// and a new value to type, the row of the parameter asked for selected. OK sets the new
    /// values as the parameters' current values.
    /// </summary>
    public class FrmParameters : Form
    {
        private IParameters parameters;
        private DataGridView grid = new DataGridView();
        private Button btnOk = new Button();
        private Button btnCancel = new Button();

        public FrmParameters(IParameters parameters, IQueryParameter parameter)
        {
            this.parameters = parameters;
            Text = Language.FrmParams_Params;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ClientSize = new Size(460, 240);

            grid.Location = new Point(8, 8);
            grid.Size = new Size(444, 190);
            grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grid.AllowUserToAddRows = grid.AllowUserToDeleteRows = false;
            grid.RowHeadersVisible = false;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.Columns.Add("Name", Language.FrmParams_Params);
            grid.Columns.Add("Old", Language.FrmParams_OldVal);
            grid.Columns.Add("New", Language.FrmParams_NwVal);
            grid.Columns[0].ReadOnly = grid.Columns[1].ReadOnly = true;
            foreach (IParameter p in parameters)
            {
                if (p is IQueryParameter && ((IQueryParameter)p).IsHidden)
                    continue;
                int i = grid.Rows.Add(p.Caption, p.CurrentValue, p.CurrentValue);
                grid.Rows[i].Tag = p;
                if (p == parameter)
                {
                    grid.CurrentCell = grid.Rows[i].Cells[2];
                    grid.Rows[i].Selected = true;
                }
            }

            btnOk.Text = Language.GLBL_Ok;
            btnOk.Location = new Point(296, 206);
            btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Click += btnOk_Click;
            btnCancel.Text = Language.GLBL_Cancel;
            btnCancel.Location = new Point(377, 206);
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { grid, btnOk, btnCancel });
        }

        /// <summary>
        /// The changed rows give their parameter a new current value (and caption).
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            grid.EndEdit();
            foreach (DataGridViewRow row in grid.Rows)
            {
                IParameter p = (IParameter)row.Tag;
                string value = Convert.ToString(row.Cells[2].Value);
                if (value == p.CurrentValue)
                    continue;
                p.CurrentValue = value;
                p.CurrentCaption = value;
            }
        }
    }
}
