/*
 * Base ribbon form that tracks whether its data is changed or saved, and asks to save pending
 * changes when closing. Setting Changed calls the overridable SetCtls hook. Apply marks the data
 * saved, clears Changed and then invokes the optional Callback with this form. A close with
 * pending changes is cancelled and finished later in FormClosingCallback, depending on the user's
 * answer.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using C1.Win.C1Sizer;
using C1.Win.C1Ribbon;
using C1.Win.C1Chart;
namespace Calrivex.Lib.WinControls.Repository.Forms
{
    public class FrmForm : C1.Win.C1Ribbon.C1RibbonForm
    {
        private System.ComponentModel.IContainer components = null;
        private CallbackDelegate mvarCallback;
        private bool mvarSaved;
        private bool mvarChanged;
        public FrmForm()
        {
            InitializeComponent();
        }
        public CallbackDelegate Callback
        {
            get { return mvarCallback; }
            set { mvarCallback = value; }
        }
        public virtual void Apply()
        {
            mvarSaved = true;
            this.Changed = false;
            if (mvarCallback != null)
                mvarCallback(this);
        }
        public bool Saved
        {
            get { return mvarSaved; }
            set { mvarSaved = value; }
        }
        public bool Changed
        {
            get { return mvarChanged; }
            set { mvarChanged = value; SetCtls(); }
        }
        public virtual void SetCtls()
        {

        }
        void FormClosingCallback(FrmMessageBox Form)
        {
            if (Form.DialogResult == System.Windows.Forms.DialogResult.No)
            {
                // Changed must be cleared before Close, otherwise OnClosing would prompt again and
                // cancel the close.
                this.Changed = false;
                this.Close();
            }
            else if (Form.DialogResult == System.Windows.Forms.DialogResult.Yes)
            {
                try
                {
                    // Apply clears Changed, so the following Close passes OnClosing without
                    // prompting; if Apply throws, the error is shown and this form stays open.
                    Apply();
                    this.Close();                   
                }
                catch (Exception e) { Application.MessageBox(e.Message, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error); }
            }
            // The message box is closed for every answer, including Cancel, which leaves this form
            // open.
            Form.Close();
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            if (mvarChanged)
            {
                Application.MessageBox("Podaci su promijenjeni, da li želite spremiti promjene ?", System.Windows.Forms.Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, this, null, FormClosingCallback);
                // The close is cancelled whenever changes are pending; FormClosingCallback closes
                // the form again after the user answers.
                e.Cancel = true;
            }
            base.OnClosing(e);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmForm));
            this.SuspendLayout();
            // 
            // FrmForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(292, 272);
            this.ForeColor = System.Drawing.Color.Black;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmForm";
            this.Text = "Form";
            this.VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Office2013;
            this.ResumeLayout(false);

        }
    }
}
