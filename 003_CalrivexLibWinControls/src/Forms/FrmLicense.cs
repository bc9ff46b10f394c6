using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Calrivex.i18n;
using Calrivex.Licensing;

namespace Calrivex.Lib.WinControls.Forms
{
    /// <summary>
    /// The licence window: shows the product's licence and imports a licence file into the
    /// provider's licence store. OK is open only while the provider validates a licence that
    /// isValid accepts; nothing here makes a licence.
    /// </summary>
    public class FrmLicense : Form
    {
        readonly LicenseProvider provider;
        readonly Func<CalrivexLicense, bool> isValid;
        readonly Label lblInfo = new Label() { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(10) };
        readonly Button btnOk = new Button() { Text = "OK", DialogResult = DialogResult.OK };

        /// <summary>
        /// atStartup shows the window on its own in the task bar, as the program's first window.
        /// </summary>
        public FrmLicense(LicenseProvider provider, CalrivexLicense licence, bool atStartup, Func<CalrivexLicense, bool> isValid)
        {
            this.provider = provider;
            this.isValid = isValid;

            Text = Language.WINCTRL_FrmLic_Lic;
            ClientSize = new Size(420, 160);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = atStartup;

            Button btnImport = new Button() { Text = Language.WINCTRL_FrmLic_ImprtLic, AutoSize = true };
            Button btnCancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel };
            btnImport.Click += (s, e) => Import();
            FlowLayoutPanel buttons = new FlowLayoutPanel() { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOk);
            buttons.Controls.Add(btnImport);
            Controls.Add(lblInfo);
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
            lblInfo.Text = l == null
                ? Language.WINCTRL_FrmLic_Unlcncd
                : string.Format("{0}\r\n{1}: {2}\r\n{3}: {4}", Language.WINCTRL_FrmLic_LicInfo, Language.WINCTRL_FrmLic_LicEdtn, l.Edition, Language.WINCTRL_FrmLic_LicKey, l.LicenseKey)
                  + "\r\n" + l.Customer + (valid ? "\r\n" + Language.WINCTRL_FrmLic_KeyVld : "");
            btnOk.Enabled = valid;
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
            ShowLicence(provider.GetLicense(LicenseManager.CurrentContext, typeof(FrmLicense), null, false) as CalrivexLicense);
        }
    }
}
