using System;
using System.Drawing;
using System.Windows.Forms;
using Calrivex.i18n;
using Calrivex.Lib.Core;
using Calrivex.Lib.WinControls.Finders;
using Calrivex.Merlin;

namespace Calrivex.Lib.WinControls.Repository.Forms
{
    /// <summary>
    /// Saves a document (an analysis, a chart configuration...) into a folder of the explorer's
    /// repository under a name the user gives.
    /// </summary>
    public class FrmSaveToRepository : C1.Win.C1Ribbon.C1RibbonForm
    {
        private RepositoryExplorerControl mvarExplorer;
        private object mvarContent;
        private Node mvarFolder;

        private Label LocationLbl = new Label() { Location = new Point(12, 9), AutoSize = true, Text = Language.WINCTRL_FrmSvToRepo_ChsLoc };
        private TreeView TreeCtl = new TreeView() { Location = new Point(12, 28), Size = new Size(360, 300), HideSelection = false, Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right };
        private Label NameLbl = new Label() { Location = new Point(12, 341), AutoSize = true, Text = Language.WINCTRL_FrmSvToRepo_Nm, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
        private TextBox NameCtl = new TextBox() { Location = new Point(90, 338), Width = 282, Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right };
        private Button SaveCtl = new Button() { Location = new Point(216, 372), Text = Language.GLBL_Save, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
        private Button CancelCtl = new Button() { Location = new Point(297, 372), Text = Language.GLBL_Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right, DialogResult = DialogResult.Cancel };

        /// <summary>
        /// Without an explorer, or before its repository is loaded, nothing can be saved.
        /// </summary>
        public FrmSaveToRepository(RepositoryExplorerControl Explorer, object Content)
        {
            mvarExplorer = Explorer;
            mvarContent = Content;
            Text = Language.WINCTRL_FrmSvToRepo_SvToRepo;
            ClientSize = new Size(384, 407);
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Controls.AddRange(new Control[] { LocationLbl, TreeCtl, NameLbl, NameCtl, SaveCtl, CancelCtl });
            AcceptButton = SaveCtl;
            CancelButton = CancelCtl;

            NameCtl.Text = Content is ISubParticle ? ((ISubParticle)Content).Caption : "";
            SaveCtl.Click += (s, e) => Save();
            TreeCtl.BeforeExpand += (s, e) => RepositoryExplorerControl.Expand(e.Node, mvarExplorer.NeoRepository, n => false);
            TreeCtl.AfterSelect += (s, e) => mvarFolder = e.Node.Tag as Node;

            if (Explorer == null || Explorer.NeoRepository == null)
            {
                LocationLbl.Text = Language.WINCTRL_RepExpCtrl_repoNotConf1;
                SaveCtl.Enabled = false;
            }
            else
            {
                RepositoryExplorerControl.FillRoots(TreeCtl, Explorer.NeoRepository);
                mvarFolder = Explorer.SelectedNode;
            }
        }

        /// <summary>
        /// The folder to save into: the folder selected in the explorer until one is picked here.
        /// </summary>
        public Node Folder
        {
            get { return mvarFolder; }
            set { mvarFolder = value; }
        }

        /// <summary>
        /// The name to save under; the document's caption until it is changed.
        /// </summary>
        public string Caption
        {
            get { return NameCtl.Text; }
            set { NameCtl.Text = value; }
        }

        /// <summary>
        /// Saves the document into Folder under Caption and closes the dialog with OK. A missing
        /// folder or name, or a failed save, is told to the user and leaves the dialog open.
        /// </summary>
        public bool Save()
        {
            if (mvarFolder == null || !RepositoryExplorerControl.IsContainer(mvarFolder))
            {
                Application.MessageBox(Language.WINCTRL_FrmSvToRepo_Msg05, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            if (string.IsNullOrEmpty(Caption.Trim()))
            {
                Application.MessageBox(Language.WINCTRL_FrmSvToRepo_Msg04, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            try
            {
                if (!mvarExplorer.NeoRepository.Create(Caption.Trim(), mvarContent, mvarFolder))
                {
                    Application.MessageBox(Language.WINCTRL_RepExpCtrl_CrtErr, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            catch (Exception ex)
            {
                RepositoryExplorerControl.ShowError(ex);
                return false;
            }
            mvarExplorer.RefreshNode(mvarFolder);
            DialogResult = DialogResult.OK;
            if (!Modal)
                Close();
            return true;
        }
    }
}
