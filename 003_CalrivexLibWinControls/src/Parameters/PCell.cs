using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Calrivex.Lib.WinControls.Viewers;

namespace Calrivex.Lib.WinControls.Parameters
{
    /// <summary>
    /// The cell is created in code by the viewer and is kept out of the designer toolbox.
    /// </summary>
    [ToolboxItem(false)]
    internal class PCell : Calrivex.Lib.WinControls.Buttons.RoundButton
    {
        /// <summary>
        /// Delegate to invoke CellClicked event.
        /// </summary>
        internal delegate void CellClicked(string reportID, string parameterID);

        /// <summary>
        /// Default constructor of the PCell Class.
        /// </summary>
        internal PCell()
        {
            InitializeComponent();
        }

        // Define the member fields to hold properties of each parameter cell.
        private string reportID = String.Empty;
        private string parameterID = String.Empty;
        private string paramName = String.Empty;
        private List<string> paramValue = new List<string>();
        private IContainer components = null;
        
        // MouseClicked event when any parameter is clicked.
        internal event CellClicked OnCellClicked;

        /// <summary>
        /// Derived from MouseClick event to handle click selection of the parameter.
        /// </summary>
        /// <param name="e">Contains properties/eventargs of the event.</param>
        protected override void OnMouseClick(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // Only a right-click builds the Edit/Delete menu; every other button, middle included,
            // is treated as a selection below.
            if (e.Button == MouseButtons.Right)
            {
                ContextMenu cm = new ContextMenu();
                cm.MenuItems.Add(new MenuItem("Edit", new EventHandler(EditParameter)));
                cm.MenuItems.Add(new MenuItem("Delete", new EventHandler(DeleteParameter)));
                // A new menu replaces the old one on each right-click, so the handlers always act
                // on this cell's current parameterID.
                this.ContextMenu = cm;
            }
            else
            {
                // The null check covers the case where no listener is attached, so clicking an
                // unwired cell does nothing instead of throwing.
                if (this.OnCellClicked != null)
                    this.OnCellClicked(reportID, parameterID);
            }
        }

        /// <summary>
        /// Deletes the parameter from the database.
        /// </summary>
        /// <param name="sender">Object for delete action.</param>
        /// <param name="e">Eventargs for delete action.</param>
        private void DeleteParameter(object sender, EventArgs e)
        {
            // An empty paramName still shows a prompt, just without a name in it.
            DialogResult result = MessageBox.Show("Delete " + this.paramName + " parameter?", 
                "Delete parameter", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
            // Cancel or closing the box leaves the parameter untouched; only OK reaches the
            // viewer.
            if (result == DialogResult.OK)
            {
                ((AnalysisViewerControl)this.Parent.Parent.Parent.Parent.Parent.Parent.Parent).DeleteParameter(this.parameterID);
            }
        }

        /// <summary>
        /// Edits the parameter.
        /// </summary>
        /// <param name="sender">Object for edit action.</param>
        /// <param name="e">Eventargs for edit action.</param>
        private void EditParameter(object sender, EventArgs e)
        {
            // The cell must sit exactly seven parent levels below an AnalysisViewerControl; a
            // different nesting makes this cast throw or hit a null parent.
            FrmDefineParameter frm = new FrmDefineParameter(((AnalysisViewerControl)this.Parent.Parent.Parent.Parent.Parent.Parent.Parent), this.parameterID);
            // ShowDialog blocks until the form closes, so nothing here runs while the parameter is
            // being edited.
            frm.ShowDialog();
        }

        /// <summary>
        /// ReportID where the parameter belongs.
        /// </summary>
        internal string ReportID
        {
            get { return this.reportID; }
            set { this.reportID = value; }
        }

        /// <summary>
        /// ParameterID of the parameter.
        /// </summary>
        internal string ParameterID
        {
            get { return this.parameterID; }
            set { this.parameterID = value; }
        }

        /// <summary>
        /// Parameter name.
        /// </summary>
        internal string ParamName
        {
            get { return this.paramName; }
            set { this.paramName = value; }
        }

        /// <summary>
        /// Values of the parameter.
        /// </summary>
        internal List<string> ParamValues
        {
            // The list itself is handed out and can be replaced, so callers share and may change
            // this cell's values.
            get { return this.paramValue; }
            set { this.paramValue = value; }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"> true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Only managed resources are released, and only when called from Dispose rather
                // than a finalizer.
                if (disposing && components != null)
                    components.Dispose();
            }
            finally
            {
                // The base cleanup runs even if disposing the components throws.
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Sets the default width of the cell.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Size = new System.Drawing.Size(530, 29);
            this.ResumeLayout(false);
        }
    }
}
