using System;
using System.Drawing;
using System.Windows.Forms;
using Calrivex.i18n;

namespace Calrivex.AC.Center
{
    /// <summary>
    /// The window shown while the Analysis Center starts or closes: the product name, what is
    /// being done (Info) and how far it got (Progress, 0 to 100).
    /// </summary>
    internal class FrmSplash : Form
    {
        readonly Label lblInfo = new Label() { Dock = DockStyle.Bottom, Height = 28, TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(12, 0, 0, 0) };
        readonly ProgressBar progress = new ProgressBar() { Dock = DockStyle.Bottom, Height = 8, Minimum = 0, Maximum = 100 };
        readonly Timer closeTimer = new Timer();

        public FrmSplash()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 180);
            BackColor = Color.White;

            Label lblProduct = new Label()
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font(FontFamily.GenericSansSerif, 18f, FontStyle.Bold),
                Text = Lib.RENDARA.ProductNames[(int)Lib.RENDARA.ProductEnum.AC]
            };
            lblInfo.Text = Language.AC_FrmSplash_LblInit;
            Controls.Add(lblProduct);
            Controls.Add(lblInfo);
            Controls.Add(progress);

            closeTimer.Tick += (s, e) =>
            {
                closeTimer.Stop();
                Close();
            };
        }

        /// <summary>
        /// The line telling what is being done.
        /// </summary>
        public string Info
        {
            get { return lblInfo.Text; }
            set
            {
                lblInfo.Text = value;
                lblInfo.Update();
            }
        }

        public int Progress
        {
            get { return progress.Value; }
            set
            {
                progress.Value = Math.Max(progress.Minimum, Math.Min(progress.Maximum, value));
                progress.Update();
            }
        }

        /// <summary>
        /// Closes the window after the given number of seconds, without holding up the caller.
        /// </summary>
        public void Close(int seconds)
        {
            if (seconds <= 0)
            {
                Close();
                return;
            }
            closeTimer.Interval = seconds * 1000;
            closeTimer.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                closeTimer.Dispose();
            base.Dispose(disposing);
        }
    }
}
