/*
 * Toolbar handlers for the MDX editor control, each forwarding a button click to an editor
 * operation, plus the control's disposal logic. The reformat and format-string actions both write
 * through the selected view's selection, so they replace whatever text is currently selected.
 * Dispose removes the property-changed subscription on the last selected analysis.
 */
namespace Calrivex.Lib.WinControls.Editors.Mdx
{
    using Calrivex.i18n;
    using Calrivex.Lib;
    using Calrivex.Lib.Core;
    using Calrivex.Lib.Extensions;
    using Calrivex.Lib.WinControls;
    using Calrivex.Orion.Documents;
    using C1.Win.C1Sizer;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Calrivex.Lib.WinControls.Commands;
    using Calrivex.Lib.WinControls.Editors.Mdx;
    using Calrivex.Lib.WinControls.Properties;
    using Calrivex.Lib.WinControls.Viewers;
    using Calrivex.Orion;

    public partial class MdxEditorControl : UserControl, IDocumentWindow, IDocumentOperations, IExecutableProvider, IExecutableObject, ISubParticle, IOID, IExecuteProvider, ITranslatable
    {
        private void InitEditMode()
        {
            try
            {
            }
            catch (Exception exp)
            {
                RENDARA.DispatchException(exp, true);
            }
        }

        private void MdxEditorControl_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void tsButtonF1_Click(object sender, EventArgs e)
        {
            ShowMicrosoftHelp();
        }

        private void tsButtonF2_Click(object sender, EventArgs e)
        {
            InsertFormatString();
        }

        private void tsButtonF3_Click(object sender, EventArgs e)
        {
            CheckBrackets();
        }

        private void tsButtonF4_Click(object sender, EventArgs e)
        {
        }

        private void tsButtonF5_Click(object sender, EventArgs e)
        {
            // The cast throws InvalidCastException if AnalysisProvider is not an
            // AnalysisCanvasControl, before any command is built or run.
            var exe = new PreviewAnalysisCommand((AnalysisCanvasControl)this.AnalysisProvider);
            this.ExecuteCommand(exe);
        }

        private void tsButtonF6_Click(object sender, EventArgs e)
        {
            this.ExecuteInNewWindow();
        }

        private void tsButtonF7_Click(object sender, EventArgs e)
        {
        }

        private void tsButtonF8_Click(object sender, EventArgs e)
        {
        }

        private void tsButtonF9_Click(object sender, EventArgs e)
        {
            SplitWindowsH();
        }

        private void tsButtonF9V_Click(object sender, EventArgs e)
        {
            SplitWindowsV();
        }

        private void tsButtonF10_Click(object sender, EventArgs e)
        {
            FoldUnFold();
        }

        private void tsButtonF11_Click(object sender, EventArgs e)
        {
            Comment();
        }

        private void tsButtonF12_Click(object sender, EventArgs e)
        {
            this.structurize();
        }

        /// <summary>
        /// Replaces the whole editor text with its formatted form and does nothing when the editor
        /// is empty.
        /// </summary>
        public void structurize()
        {
            if (this.editor.Text.Length > 0)
            {
                string strCommandText = this.editor.Text;
                try
                {
                    // Formatting happens before the select-all, so if FormatMdxSyntax throws, the
                    // catch is reached with the text and selection left untouched.
                    strCommandText = FormatMdxSyntax(strCommandText);
                    this.editor.SelectedView.Selection.SelectAll();
                    this.editor.SelectedView.SelectedText = strCommandText;
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Shows the dialog modally, owned by this control, and inserts only on OK with a non-empty
        /// value. For example, "#,##0" writes ", FORMAT_STRING = '#,##0'" over the current
        /// selection, or at the caret if nothing is selected.
        /// </summary>
        public void InsertFormatString()
        {
            FrmFormatString formatString = new FrmFormatString();
            if (formatString.ShowDialog(this) == DialogResult.OK)
            {
                if (!String.IsNullOrEmpty(formatString.formatString))
                {
                    this.editor.SelectedView.SelectedText = ", FORMAT_STRING = '" + formatString.formatString + "'";
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                    this.components.Dispose();

                // Removing a newly built delegate still detaches the original handler, because
                // delegate equality compares target and method. Without this, the analysis would
                // keep a reference to the disposed control.
                if (this.lastSelectedAnalysis != null)
                    ((IPropertyChangedEventProvider)this.lastSelectedAnalysis).PropertyChanged -= new PropertyChangedEventHandler(lastSelectedanalysis_PropertyChanged);

                this.Executable = null;
            }
            base.Dispose(disposing);
        }
    }
}
