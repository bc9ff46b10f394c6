using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Calrivex.i18n;
using Calrivex.Licensing;

namespace Calrivex.Lib.WinControls.Forms
{
    /// <summary>
    /// The licence window: shows the product's licence, takes the licence key of the installed
    /// licence record and imports a licence file into the provider's licence store. OK is open only
    /// while the provider validates a licence that isValid accepts; nothing here makes a licence.
    /// </summary>
    public class FrmLicense : Form
    {
        readonly LicenseProvider provider;
        readonly Func<CalrivexLicense, bool> isValid;
        readonly Label lblEdition = new Label() { AutoSize = true, Location = new Point(150, 72) };
        readonly Label lblKey = new Label() { AutoSize = true, Location = new Point(150, 96) };
        readonly Label lblStatus = new Label() { AutoSize = true, Location = new Point(150, 120), Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) };
        readonly TextBox txtKey = new TextBox() { Location = new Point(16, 176), Width = 330 };
        readonly Button btnValidate = new Button() { Location = new Point(354, 174), Width = 90 };
        readonly Button btnOk = new Button() { Text = "OK", DialogResult = DialogResult.OK };

        /// <summary>
        /// atStartup shows the window on its own in the task bar, as the program's first window.
        /// </summary>
        public FrmLicense(LicenseProvider provider, CalrivexLicense licence, bool atStartup, Func<CalrivexLicense, bool> isValid)
        {
            this.provider = provider;
            this.isValid = isValid;

            Text = Language.WINCTRL_FrmLic_Lic;
            ClientSize = new Size(460, 270);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = atStartup;
            StartPosition = FormStartPosition.CenterParent;

            Label lblTitle = new Label() { AutoSize = true, Location = new Point(16, 14), Font = new Font(SystemFonts.DefaultFont.FontFamily, 12f, FontStyle.Bold), Text = Language.WINCTRL_FrmLic_LicInfo.Replace('\t', ' ') };
            Label lblApp = new Label() { AutoSize = true, Location = new Point(16, 48), Text = Language.WINCTRL_FrmLic_App + ":" };
            Label lblProduct = new Label() { AutoSize = true, Location = new Point(150, 48), Text = RENDARA.ProductName };
            Label lblEditionCaption = new Label() { AutoSize = true, Location = new Point(16, 72), Text = Language.WINCTRL_FrmLic_LicEdtn + ":" };
            Label lblKeyCaption = new Label() { AutoSize = true, Location = new Point(16, 96), Text = Language.WINCTRL_FrmLic_LicKey + ":" };
            Label lblEnterKey = new Label() { AutoSize = true, Location = new Point(16, 156), Text = Language.WINCTRL_FrmLic_EntrLicKey };
            btnValidate.Text = Language.WINCTRL_FrmLic_Validate;
            btnValidate.Click += (s, e) => Validate(txtKey.Text.Trim());
            Controls.AddRange(new Control[] { lblTitle, lblApp, lblProduct, lblEditionCaption, lblEdition, lblKeyCaption, lblKey, lblStatus, lblEnterKey, txtKey, btnValidate });

            LinkLabel lnkTrial = new LinkLabel() { AutoSize = true, Location = new Point(16, 212), Text = Language.WINCTRL_FrmLic_GtTrlLic };
            LinkLabel lnkHelp = new LinkLabel() { AutoSize = true, Location = new Point(200, 212), Text = Language.WINCTRL_FrmLic_HlpLnkTxt };
            lnkTrial.LinkClicked += (s, e) => OpenLink(RENDARA.ProductUrl);
            lnkHelp.LinkClicked += (s, e) => OpenLink(RENDARA.HelpUrlBase);
            Controls.Add(lnkTrial);
            Controls.Add(lnkHelp);

            Button btnImport = new Button() { Text = Language.WINCTRL_FrmLic_ImprtLic, AutoSize = true };
            Button btnCancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel };
            btnImport.Click += (s, e) => Import();
            // At start-up the window runs as its own message loop, where a button's DialogResult
            // does not close it.
            btnOk.Click += (s, e) => Close();
            btnCancel.Click += (s, e) => Close();
            FlowLayoutPanel buttons = new FlowLayoutPanel() { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOk);
            buttons.Controls.Add(btnImport);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;

            ShowLicence(licence);
        }

        /// <summary>
        /// Shows the licence; a valid one opens OK.
        /// </summary>
        void ShowLicence(CalrivexLicense l)
        {
            bool valid = l != null && isValid(l);
            lblEdition.Text = l == null ? Language.WINCTRL_FrmLic_Unlcncd : l.Edition + (string.IsNullOrEmpty(l.Customer) ? "" : " (" + l.Customer + ")");
            lblKey.Text = l == null ? "-" : l.LicenseKey;
            lblStatus.Text = valid ? Language.WINCTRL_FrmLic_KeyVld : Language.WINCTRL_FrmLic_Unlcncd;
            lblStatus.ForeColor = valid ? Color.DarkGreen : Color.DarkRed;
            btnOk.Enabled = valid;
        }

        /// <summary>
        /// The licence the provider validates from its store now, or null.
        /// </summary>
        CalrivexLicense Reload()
        {
            return provider.GetLicense(LicenseManager.CurrentContext, typeof(FrmLicense), null, false) as CalrivexLicense;
        }

        /// <summary>
        /// Enters the key into the installed licence record and validates it there: a record comes
        /// with its key, and only the right key makes it valid.
        /// </summary>
        void Validate(string key)
        {
            CalrivexLicenseProvider store = provider as CalrivexLicenseProvider;
            LicenceInfo info = store == null ? null : store.ReadLicence();
            if (info == null || key.Length == 0)
            {
                ShowLicence(Reload());
                return;
            }
            lblStatus.Text = Language.WINCTRL_FrmLic_PlsWait;
            lblStatus.Update();
            info.UnlockKey = key;
            using (FileStream fs = File.Create(store.LicenceFile))
                new XmlSerializer(typeof(LicenceInfo)).Serialize(fs, info);
            ShowLicence(Reload());
            if (btnOk.Enabled)
                lblStatus.Text = Language.WINCTRL_FrmLic_VldKeyAst;
        }

        /// <summary>
        /// Copies a chosen licence file into the provider's store and validates it there.
        /// </summary>
        void Import()
        {
            CalrivexLicenseProvider store = provider as CalrivexLicenseProvider;
            if (store == null)
                return;
            using (OpenFileDialog dlg = new OpenFileDialog() { Filter = "Licence (*.lic)|*.lic" })
            {
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                Directory.CreateDirectory(Path.GetDirectoryName(store.LicenceFile));
                File.Copy(dlg.FileName, store.LicenceFile, true);
            }
            ShowLicence(Reload());
        }

        void OpenLink(string url)
        {
            try
            {
                Process.Start(url);
            }
            catch (Exception)
            {
                MessageBox.Show(this, Language.WINCTRL_FrmLic_exMsg01, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
