using System.Drawing;
using System.Windows.Forms;
using Calrivex.i18n;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Objects;

namespace Calrivex.AC.Center
{
    /// <summary>
    /// Asks again for a document that could not be loaded: where it is (the server) and the
    /// account to read it with. OK writes the answer into the document's configuration.
    /// </summary>
    internal class FrmLoadDocument : Form
    {
        readonly DocumentConfiguration configuration;
        readonly TextBox txtLocation = new TextBox() { Location = new Point(110, 12), Width = 300 };
        readonly RadioButton rbWindows = new RadioButton() { AutoSize = true, Location = new Point(12, 66) };
        readonly RadioButton rbUserPass = new RadioButton() { AutoSize = true, Location = new Point(12, 90) };
        readonly TextBox txtUser = new TextBox() { Location = new Point(130, 118), Width = 280 };
        readonly TextBox txtPassword = new TextBox() { Location = new Point(130, 146), Width = 280, UseSystemPasswordChar = true };

        public FrmLoadDocument(DocumentConfiguration configuration)
        {
            this.configuration = configuration;

            Text = Language.AC_FrmLoadDoc_Title;
            ClientSize = new Size(424, 220);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;

            Label lblLocation = new Label() { AutoSize = true, Location = new Point(12, 15), Text = Language.AC_FrmLoadDoc_Loc };
            Label lblAuth = new Label() { AutoSize = true, Location = new Point(12, 44), Text = Language.AC_FrmLoadDoc_Auth };
            rbWindows.Text = Language.AC_FrmLoadDoc_WinAuth;
            rbUserPass.Text = Language.AC_FrmLoadDoc_UnPwd;
            Label lblUser = new Label() { AutoSize = true, Location = new Point(30, 121), Text = Language.AC_FrmLoadDoc_User };
            Label lblPass = new Label() { AutoSize = true, Location = new Point(30, 149), Text = Language.AC_FrmLoadDoc_Pass };
            Button ok = new Button() { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(254, 184) };
            Button cancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(336, 184) };
            Controls.AddRange(new Control[] { lblLocation, txtLocation, lblAuth, rbWindows, rbUserPass, lblUser, txtUser, lblPass, txtPassword, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;

            txtLocation.Text = configuration.Location;
            txtUser.Text = configuration.User;
            txtPassword.Text = configuration.Password;
            rbUserPass.Checked = configuration.AuthenticationType == AuthenticationTypeEnum.UsernamePassword;
            rbWindows.Checked = !rbUserPass.Checked;
            rbUserPass.CheckedChanged += (s, e) => txtUser.Enabled = txtPassword.Enabled = rbUserPass.Checked;
            txtUser.Enabled = txtPassword.Enabled = rbUserPass.Checked;
            ok.Click += (s, e) => Store();
        }

        /// <summary>
        /// The document's configuration, with the answer once OK was pressed.
        /// </summary>
        public DocumentConfiguration DocumentConfiguration
        {
            get { return configuration; }
        }

        void Store()
        {
            configuration.Location = txtLocation.Text;
            configuration.AuthenticationType = rbUserPass.Checked ? AuthenticationTypeEnum.UsernamePassword : AuthenticationTypeEnum.WindowsIntegrated;
            if (rbUserPass.Checked)
            {
                configuration.User = txtUser.Text;
                configuration.Password = txtPassword.Text;
            }
        }
    }
}
