using System;
using System.Drawing;
using System.Windows.Forms;

namespace Calrivex.Lib.WinControls.Repository.Forms
{
    /// <summary>
    /// Message box that can be shown modeless: a button sets DialogResult and hands the box to
    /// the Callback, which closes it; without a callback the button closes the box.
    /// </summary>
    public class FrmMessageBox : C1.Win.C1Ribbon.C1RibbonForm
    {
        public delegate void MessageBoxCallbackDelegate(FrmMessageBox Form);

        private MessageBoxCallbackDelegate mvarCallback;

        public FrmMessageBox(string Text, string Caption, MessageBoxButtons Buttons, MessageBoxIcon Icon)
        {
            this.Text = Caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            TableLayoutPanel layout = new TableLayoutPanel() { AutoSize = true, ColumnCount = 2, Padding = new Padding(12), Dock = DockStyle.Fill };
            PictureBox picture = new PictureBox() { Size = new Size(32, 32), Image = GetIcon(Icon) };
            Label label = new Label() { Text = Text, AutoSize = true, MaximumSize = new Size(400, 0), Margin = new Padding(12, 8, 3, 12) };
            FlowLayoutPanel buttons = new FlowLayoutPanel() { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill };
            layout.Controls.Add(picture, 0, 0);
            layout.Controls.Add(label, 1, 0);
            layout.Controls.Add(buttons, 0, 1);
            layout.SetColumnSpan(buttons, 2);
            Controls.Add(layout);

            DialogResult[] results;
            switch (Buttons)
            {
                case MessageBoxButtons.OKCancel: results = new DialogResult[] { DialogResult.OK, DialogResult.Cancel }; break;
                case MessageBoxButtons.AbortRetryIgnore: results = new DialogResult[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore }; break;
                case MessageBoxButtons.YesNoCancel: results = new DialogResult[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel }; break;
                case MessageBoxButtons.YesNo: results = new DialogResult[] { DialogResult.Yes, DialogResult.No }; break;
                case MessageBoxButtons.RetryCancel: results = new DialogResult[] { DialogResult.Retry, DialogResult.Cancel }; break;
                default: results = new DialogResult[] { DialogResult.OK }; break;
            }
            // The flow runs right to left, so the buttons are added last first.
            for (int i = results.Length - 1; i >= 0; i--)
            {
                Button button = new Button() { Text = ButtonText(results[i]), Tag = results[i] };
                button.Click += Button_Click;
                buttons.Controls.Add(button);
                if (i == 0)
                    AcceptButton = button;
            }
        }

        public MessageBoxCallbackDelegate Callback
        {
            get { return mvarCallback; }
            set { mvarCallback = value; }
        }

        private void Button_Click(object sender, EventArgs e)
        {
            DialogResult = (DialogResult)((Button)sender).Tag;
            if (mvarCallback != null)
                mvarCallback(this);
            else
                Close();
        }

        private static string ButtonText(DialogResult Result)
        {
            switch (Result)
            {
                case DialogResult.Yes: return i18n.Language.GLBL_Yes;
                case DialogResult.No: return i18n.Language.GLBL_No;
                case DialogResult.Cancel: return i18n.Language.GLBL_Cancel;
                case DialogResult.OK: return i18n.Language.GLBL_Ok;
                default: return Result.ToString();
            }
        }

        private static Image GetIcon(MessageBoxIcon Icon)
        {
            switch (Icon)
            {
                case MessageBoxIcon.Error: return SystemIcons.Error.ToBitmap();
                case MessageBoxIcon.Question: return SystemIcons.Question.ToBitmap();
                case MessageBoxIcon.Warning: return SystemIcons.Warning.ToBitmap();
                case MessageBoxIcon.Information: return SystemIcons.Information.ToBitmap();
                default: return null;
            }
        }
    }
}
