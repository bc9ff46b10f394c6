using System;
using System.Drawing;
using System.Windows.Forms;
using Calrivex.i18n;
using Calrivex.Lib.Core;
using Calrivex.Lib.Olap;

namespace Calrivex.Lib.WinControls.Forms
{
    /// <summary>
    /// Asks for the account a connection logs on with: the Windows account, or a user name and
    /// password. It starts from what the connection holds; the caller copies the answer into it.
    /// </summary>
    public class FrmUserPass : Form
    {
        readonly CheckBox chkIntegrated = new CheckBox() { AutoSize = true, Location = new Point(12, 40) };
        readonly TextBox txtUsername = new TextBox() { Location = new Point(110, 68), Width = 220 };
        readonly TextBox txtPassword = new TextBox() { Location = new Point(110, 96), Width = 220, UseSystemPasswordChar = true };

        public FrmUserPass(string caption, IConnectionData cd)
        {
            Text = string.IsNullOrEmpty(caption) ? Language.WINCTRL_FrmUsrPass_FrmTtl : caption;
            ClientSize = new Size(344, 170);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;

            Label lblMsg = new Label() { AutoSize = true, Location = new Point(12, 14), Text = Language.WINCTRL_FrmUsrPass_LblMsg01 };
            chkIntegrated.Text = Language.AC_FrmLoadDoc_WinAuth;
            Label lblUser = new Label() { AutoSize = true, Location = new Point(12, 71), Text = Language.WINCTRL_FrmUsrPass_Un };
            Label lblPass = new Label() { AutoSize = true, Location = new Point(12, 99), Text = Language.WINCTRL_FrmUsrPass_Pwd };
            Button ok = new Button() { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(174, 132) };
            Button cancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(256, 132) };
            Controls.AddRange(new Control[] { lblMsg, chkIntegrated, lblUser, txtUsername, lblPass, txtPassword, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;

            OlapConnectionData olap = cd as OlapConnectionData;
            SoapConnectionData soap = cd as SoapConnectionData;
            if (olap != null)
            {
                chkIntegrated.Checked = olap.UseIntegratedSecurity;
                txtUsername.Text = olap.Username;
            }
            else if (soap != null)
                txtUsername.Text = soap.Username;
            // Only OLAP connections can log on with the Windows account.
            chkIntegrated.Visible = olap != null;
            chkIntegrated.CheckedChanged += (s, e) => txtUsername.Enabled = txtPassword.Enabled = !chkIntegrated.Checked;
            txtUsername.Enabled = txtPassword.Enabled = !chkIntegrated.Checked;
        }

        public bool UseIntegratedSecurity
        {
            get { return chkIntegrated.Checked; }
        }

        public string Username
        {
            get { return txtUsername.Text; }
        }

        public string Password
        {
            get { return txtPassword.Text; }
        }
    }
}
