using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using C1.Win.C1Ribbon;
using Calrivex.i18n;

namespace Calrivex.Lib.WinControls.Editors.Mdx
{
    /// <summary>
    /// Lets the user pick a named MDX format string (Standard, Currency, Percent, Short Date,
    /// Short Time) or type one; formatString holds the choice after OK.
    /// </summary>
    public class FrmFormatString : C1RibbonForm, ITranslatable
    {
        /// <summary>
        /// The chosen format string, or null when the dialog was cancelled.
        /// </summary>
        public string formatString;

        private static readonly string[] namedFormats = { "Standard", "Currency", "Percent", "Short Date", "Short Time" };

        private ListBox lbFormats;
        private Label lblUserDefined;
        private TextBox tbUserDefined;
        private Button btnOK;
        private Button btnCancel;

        public FrmFormatString()
        {
            InitializeComponent();
            ApplyTranslations();
        }

        public void ApplyTranslations(string regionCode = "")
        {
            if (!string.IsNullOrEmpty(regionCode)) Language.Culture = new CultureInfo(regionCode);
            this.Text = Language.WINCTRL_FrmFrmtStr_FrmtStr;
            lblUserDefined.Text = Language.WINCTRL_FrmFrmtStr_UsrDef;
            btnOK.Text = Language.GLBL_Ok;
            btnCancel.Text = Language.GLBL_Cancel;
            int selected = lbFormats.SelectedIndex;
            lbFormats.Items.Clear();
            lbFormats.Items.AddRange(new object[] { Language.WINCTRL_FrmFrmtStr_Standard, Language.WINCTRL_FrmFrmtStr_Crncy, Language.WINCTRL_FrmFrmtStr_Prcnt, Language.WINCTRL_FrmFrmtStr_SrtDt, Language.WINCTRL_FrmFrmtStr_SrtTm });
            lbFormats.SelectedIndex = selected;
        }

        private void lbFormats_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lbFormats.SelectedIndex >= 0)
                tbUserDefined.Text = namedFormats[lbFormats.SelectedIndex];
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            formatString = tbUserDefined.Text;
        }

        private void InitializeComponent()
        {
            this.lbFormats = new ListBox();
            this.lblUserDefined = new Label();
            this.tbUserDefined = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lbFormats
            // 
            this.lbFormats.Location = new Point(12, 12);
            this.lbFormats.Name = "lbFormats";
            this.lbFormats.Size = new Size(260, 95);
            this.lbFormats.TabIndex = 0;
            this.lbFormats.SelectedIndexChanged += new EventHandler(this.lbFormats_SelectedIndexChanged);
            this.lbFormats.DoubleClick += (s, e) => this.btnOK.PerformClick();
            // 
            // lblUserDefined
            // 
            this.lblUserDefined.AutoSize = true;
            this.lblUserDefined.Location = new Point(12, 118);
            this.lblUserDefined.Name = "lblUserDefined";
            // 
            // tbUserDefined
            // 
            this.tbUserDefined.Location = new Point(90, 115);
            this.tbUserDefined.Name = "tbUserDefined";
            this.tbUserDefined.Size = new Size(182, 20);
            this.tbUserDefined.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(116, 148);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(197, 148);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            // 
            // FrmFormatString
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(284, 183);
            this.Controls.Add(this.lbFormats);
            this.Controls.Add(this.lblUserDefined);
            this.Controls.Add(this.tbUserDefined);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmFormatString";
            this.StartPosition = FormStartPosition.CenterParent;
            this.VisualStyleHolder = VisualStyle.Office2010Blue;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
