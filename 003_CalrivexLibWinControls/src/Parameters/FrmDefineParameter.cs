using System;
using System.Drawing;
using System.Windows.Forms;
using Calrivex.i18n;
using Calrivex.Lib.Core;
using Calrivex.Lib.Olap.Mdx;
using Calrivex.Lib.Olap.Mdx.Parameters;

namespace Calrivex.Lib.WinControls.Parameters
{
    /// <summary>
    /// Defines a new parameter of the provider's active report, or edits the one with the given
    /// ID. The fields are edited on a copy, which OK puts into the report's parameters and shows
    /// in the report's parameter bar.
    /// </summary>
    public class FrmDefineParameter : C1.Win.C1Ribbon.C1RibbonForm
    {
        private IAnalysisProvider provider;
        private IParameterProvider report;
        private QueryParameter original;
        private QueryParameter parameter;
        private PropertyGrid GridCtl = new PropertyGrid() { Location = new Point(12, 12), Size = new Size(400, 360), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, ToolbarVisible = false };
        private Button OKCtl = new Button() { Location = new Point(256, 380), Text = Language.GLBL_Ok, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
        private Button CancelCtl = new Button() { Location = new Point(337, 380), Text = Language.GLBL_Cancel, DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };

        public FrmDefineParameter(IAnalysisProvider provider)
            : this(provider, null)
        {
        }

        public FrmDefineParameter(IAnalysisProvider provider, string parameterID)
        {
            Text = Language.GLBL_Add_Parameter;
            ClientSize = new Size(424, 415);
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Controls.AddRange(new Control[] { GridCtl, OKCtl, CancelCtl });
            AcceptButton = OKCtl;
            CancelButton = CancelCtl;
            OKCtl.Click += OKCtl_Click;

            this.provider = provider;
            report = provider == null ? null : provider.ActiveAnalysis as IParameterProvider;
            if (report != null && report.Parameters != null && !string.IsNullOrEmpty(parameterID) && report.Parameters.ContainsParameter(parameterID))
                original = report.Parameters[parameterID] as QueryParameter;
            parameter = original != null ? original.Clone() : new QueryParameter() { Parent = report };
            GridCtl.SelectedObject = parameter;
        }

        /// <summary>
        /// The parameter as edited.
        /// </summary>
        public QueryParameter Parameter
        {
            get { return parameter; }
        }

        private void OKCtl_Click(object sender, EventArgs e)
        {
            if (report == null)
            {
                MessageBox.Show(Language.WINCTRL_RepExpCtrl_NdNtFnd, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            int index = original == null ? -1 : report.Parameters.IndexOf(original);
            // A report whose query takes no parameters gets a parameterized query of the same MDX,
            // with this parameter.
            if (report.Parameters == null)
                ((IQueryCommandProvider)report).QueryCommand = new ParameterizedMdx(((IQueryCommandProvider)report).QueryCommand.Code, new QueryParameters(report) { parameter });
            else if (index < 0)
                report.Parameters.Add(parameter);
            else
                report.Parameters[index] = parameter;
            // The analysis is shown again, so that its layout has the bar of its parameters.
            IAnalysis shown = provider.ActiveAnalysis;
            provider.ActiveAnalysis = null;
            provider.ActiveAnalysis = shown;
            DialogResult = DialogResult.OK;
        }
    }
}
