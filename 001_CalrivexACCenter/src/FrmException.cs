using System.Drawing;
using System.Windows.Forms;
using Calrivex.i18n;

namespace Calrivex.AC.Center
{
    /// <summary>
    /// Shows an error's text, which can be copied to the clipboard to pass it on.
    /// </summary>
    internal class FrmException : Form
    {
        public FrmException(string message)
        {
            Text = Language.AC_FrmException_Title;
            ClientSize = new Size(480, 260);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;

            TextBox txtMessage = new TextBox()
            {
                Dock = DockStyle.Fill,
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                Text = message
            };
            Button copy = new Button() { Text = Language.AC_FrmException_Cpy2Clip, AutoSize = true };
            copy.Click += (s, e) => { if (txtMessage.Text.Length > 0) Clipboard.SetText(txtMessage.Text); };
            Button ok = new Button() { Text = "OK", DialogResult = DialogResult.OK };
            FlowLayoutPanel buttons = new FlowLayoutPanel() { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(copy);
            Controls.Add(txtMessage);
            Controls.Add(buttons);
            AcceptButton = CancelButton = ok;
        }
    }
}
