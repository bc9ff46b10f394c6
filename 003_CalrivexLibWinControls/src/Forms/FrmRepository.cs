using System.Drawing;
using System.Windows.Forms;
using Calrivex.Lib.WinControls.Finders;

namespace Calrivex.Lib.WinControls.Forms
{
    /// <summary>
    /// A window holding a repository explorer, for hosts without a panel of their own. Closing it
    /// only hides it, so the same window (and its explorer) can be shown again.
    /// </summary>
    public class FrmRepository : C1.Win.C1Ribbon.C1RibbonForm
    {
        private RepositoryExplorerControl repositoryControl = new RepositoryExplorerControl() { Dock = DockStyle.Fill };

        public FrmRepository()
        {
            Text = i18n.Language.WINCTRL_RepExpCtrl_Cptn;
            ClientSize = new Size(300, 500);
            ShowInTaskbar = false;
            Controls.Add(repositoryControl);
        }

        public RepositoryExplorerControl RepositoryControl
        {
            get { return repositoryControl; }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }
    }
}
