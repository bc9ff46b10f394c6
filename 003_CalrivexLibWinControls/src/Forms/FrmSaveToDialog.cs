/*
 * A small WinForms dialog asks whether an analysis should be saved to local disk or to a
 * repository. Choosing local disk raises whichever save event has a subscriber, preferring the one
 * that takes the ribbon item. Choosing repository opens a repository save form built from the
 * stored explorer control and analysis. Either choice closes the dialog. Captions come from the
 * shared translation resources, applied at construction and again on request.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Ribbon;
using Calrivex.Lib.Core;
using Calrivex.Lib.WinControls.Finders;
using Calrivex.Lib.WinControls.Repository.Forms;

namespace Calrivex.Lib.WinControls.Forms
{
    public class FrmSaveToDialog : C1RibbonForm, Calrivex.i18n.ITranslatable
    {
        public event SaveToDisk OnSaveToDisk;
        public event SaveToDiskFromPluginDelegate OnSaveToDiskFromPluginDelegate;

        RibbonItem item;
        public RibbonItem Item
        {
            get { return item; }
            set { item = value; }
        }

        FrmRepository frmRepository;
        IAnalysis active;
        RepositoryExplorerControl rec;
        public RepositoryExplorerControl Rec
        {
            get { return rec; }
            set { rec = value; }
        }

        private System.Windows.Forms.Label lblSaveToText;
        private System.Windows.Forms.Button btnChooseLocal;
        private System.Windows.Forms.Button btnChooseRepo;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Item must be non-null if OnSaveToDisk will be subscribed, because the local-disk click
        /// writes to Item.Tag before raising it.
        /// </summary>
        public FrmSaveToDialog(RibbonItem item, RepositoryExplorerControl rec, IAnalysis analiza)
            : this()
        {
            this.active = analiza;
            this.Rec = rec;
            Item = item;
        }

        public FrmSaveToDialog()
        {
            InitializeComponent();
            this.ApplyTranslations();
        }

        public void ApplyTranslations(string regionCode = "")
        {
            // An empty region code keeps the current culture; otherwise the shared culture
            // changes, which affects every later translated lookup, not just this form.
            if (!string.IsNullOrEmpty(regionCode))
                Calrivex.i18n.Language.Culture = new System.Globalization.CultureInfo(regionCode);

            this.lblSaveToText.Text = Calrivex.i18n.Language.WINCTRL_FrmSvToDlg_WhrSave;
            this.btnChooseLocal.Text = Calrivex.i18n.Language.WINCTRL_FrmSvToDlg_LocDsk;
            this.btnChooseRepo.Text = Calrivex.i18n.Language.WINCTRL_FrmSvToDlg_Repo;
            this.Text = String.Format("{0}...", Calrivex.i18n.Language.WINCTRL_FrmSvToDlg_SvTo);
        }

        public FrmSaveToDialog(FrmRepository frmRepository, IAnalysis active)
            : this()
        {
            // Only the first child control is used, and only when it is a
            // RepositoryExplorerControl; otherwise Rec stays null.
            if (frmRepository != null && frmRepository.Controls.Count > 0)
                this.Rec = frmRepository.Controls[0] as RepositoryExplorerControl;
            this.active = active;
            if (frmRepository == null)
                this.btnChooseRepo.Enabled = false;
        }

        private void btnChooseLocal_Click(object sender, EventArgs e)
        {
            // If neither event has a subscriber, the button only closes the dialog.
            if (OnSaveToDisk != null)
            {
                // The tag is set before the handler runs so the handler can read the chosen
                // destination from the item.
                Item.Tag = "toDisk";
                OnSaveToDisk(Item);
            }
            else if (OnSaveToDiskFromPluginDelegate != null)
                OnSaveToDiskFromPluginDelegate();
            this.Close();
        }

        private void btnChooseRepo_Click(object sender, EventArgs e)
        {
            FrmSaveToRepository frm = new FrmSaveToRepository(this.Rec, this.active);
            // The repository form is shown modeless, so this dialog closes at once without waiting
            // for it.
            frm.Show();
            this.Close();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSaveToDialog));
            this.lblSaveToText = new System.Windows.Forms.Label();
            this.btnChooseLocal = new System.Windows.Forms.Button();
            this.btnChooseRepo = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblSaveToText
            // 
            this.lblSaveToText.AutoSize = true;
            this.lblSaveToText.Location = new System.Drawing.Point(31, 9);
            this.lblSaveToText.Name = "lblSaveToText";
            this.lblSaveToText.Size = new System.Drawing.Size(213, 13);
            this.lblSaveToText.TabIndex = 0;
            this.lblSaveToText.Text = "Where would you like to save your analysis:";
            // 
            // btnChooseLocal
            // 
            this.btnChooseLocal.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 192, 192);
            this.btnChooseLocal.FlatAppearance.BorderSize = 2;
            this.btnChooseLocal.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Cyan;
            this.btnChooseLocal.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(192, 255, 255);
            this.btnChooseLocal.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnChooseLocal.Image = ((System.Drawing.Image)(resources.GetObject("btnChooseLocal.Image")));
            this.btnChooseLocal.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnChooseLocal.Location = new System.Drawing.Point(34, 47);
            this.btnChooseLocal.Name = "btnChooseLocal";
            this.btnChooseLocal.Size = new System.Drawing.Size(124, 23);
            this.btnChooseLocal.TabIndex = 1;
            this.btnChooseLocal.Text = "Local disk";
            this.btnChooseLocal.UseVisualStyleBackColor = true;
            this.btnChooseLocal.Click += new System.EventHandler(this.btnChooseLocal_Click);
            // 
            // btnChooseRepo
            // 
            this.btnChooseRepo.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 192, 192);
            this.btnChooseRepo.FlatAppearance.BorderSize = 2;
            this.btnChooseRepo.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Cyan;
            this.btnChooseRepo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(192, 255, 255);
            this.btnChooseRepo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnChooseRepo.Image = ((System.Drawing.Image)(resources.GetObject("btnChooseRepo.Image")));
            this.btnChooseRepo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnChooseRepo.Location = new System.Drawing.Point(207, 47);
            this.btnChooseRepo.Name = "btnChooseRepo";
            this.btnChooseRepo.Size = new System.Drawing.Size(122, 23);
            this.btnChooseRepo.TabIndex = 2;
            this.btnChooseRepo.Text = "Repository";
            this.btnChooseRepo.UseVisualStyleBackColor = true;
            this.btnChooseRepo.Click += new System.EventHandler(this.btnChooseRepo_Click);
            // 
            // FrmSaveToDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(364, 90);
            this.Controls.Add(this.btnChooseRepo);
            this.Controls.Add(this.btnChooseLocal);
            this.Controls.Add(this.lblSaveToText);
            this.ForeColor = System.Drawing.Color.Black;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmSaveToDialog";
            this.Text = "Save to...";
            this.VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Office2010Silver;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
