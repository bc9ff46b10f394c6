using System;
using System.Drawing;
using System.Windows.Forms;
using Calrivex.i18n;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Olap.Mdx;
using Calrivex.Lib.Olap.Mdx.Parameters;
using Calrivex.Lib.WinControls.Viewers;

namespace Calrivex.Lib.WinControls.Parameters
{
    /// <summary>
    /// Adds a parameter to the report selected in a viewer, or edits one: its name (as the MDX
    /// text refers to it) and its value. The report's query becomes a parameterized MDX over its
    /// MDX text and parameters, and the viewer shows the new parameter grid.
    /// </summary>
    public class FrmDefineParameter : Form
    {
        private AnalysisViewerControl viewer;
        private string parameterID;
        private TextBox txtName = new TextBox();
        private TextBox txtValue = new TextBox();
        private Button btnOk = new Button();
        private Button btnCancel = new Button();

        public FrmDefineParameter(AnalysisViewerControl viewer)
            : this(viewer, null)
        {
        }

        public FrmDefineParameter(AnalysisViewerControl viewer, string parameterID)
        {
            this.viewer = viewer;
            this.parameterID = parameterID;
            Text = Language.GLBL_Add_Parameter;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 110);
            Label lName = new Label() { Text = Language.GLBL_Report, Location = new Point(8, 12), Size = new Size(90, 20) };
            Label lValue = new Label() { Text = Language.GLBL_Value, Location = new Point(8, 42), Size = new Size(90, 20) };
            txtName.Location = new Point(100, 9);
            txtName.Width = 250;
            txtValue.Location = new Point(100, 39);
            txtValue.Width = 250;
            btnOk.Text = Language.GLBL_Ok;
            btnOk.Location = new Point(194, 76);
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Click += btnOk_Click;
            btnCancel.Text = Language.GLBL_Cancel;
            btnCancel.Location = new Point(275, 76);
            btnCancel.DialogResult = DialogResult.Cancel;
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { lName, txtName, lValue, txtValue, btnOk, btnCancel });
            QueryParameter p = Find();
            if (p != null)
            {
                lName.Text = Language.FrmParams_Params;
                txtName.Text = p.Name;
                txtValue.Text = p.CurrentValue;
            }
        }

        /// <summary>
        /// The report the parameter belongs to: the viewer's report, or the selected report of
        /// its dashboard.
        /// </summary>
        private Report Report
        {
            get
            {
                if (viewer.ActiveAnalysis is DashBoard)
                    return ((DashBoard)viewer.ActiveAnalysis).SelectedReport as Report;
                return (viewer.SelectedAnalysis ?? viewer.ActiveAnalysis) as Report;
            }
        }

        private QueryParameter Find()
        {
            Report r = Report;
            if (r == null || r.Parameters == null || string.IsNullOrEmpty(parameterID))
                return null;
            foreach (IParameter p in r.Parameters)
                if (p.ID == parameterID)
                    return p as QueryParameter;
            return null;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Report r = Report;
            if (r == null || string.IsNullOrEmpty(txtName.Text))
                return;
            QueryParameter p = Find();
            if (p == null)
            {
                QueryParameters ps = r.Parameters as QueryParameters ?? new QueryParameters();
                ps.Parent = r;
                p = new QueryParameter();
                p.Parent = r;
                ps.Add(p);
                ParameterizedMdx old = r.Query.QueryCommand as ParameterizedMdx;
                r.Query.QueryCommand = new ParameterizedMdx(old != null ? old.DefaultMdx : r.Query.QueryCommand.Code, ps);
            }
            p.Name = txtName.Text;
            p.DefaultValue = p.CurrentValue = txtValue.Text;
            p.DefaultCaption = p.CurrentCaption = txtValue.Text;
            ((ParameterizedMdx)r.Query.QueryCommand).Init();
            viewer.UpdatePanel(r);
        }
    }
}
