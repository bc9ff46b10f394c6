using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Calrivex.i18n;
using Calrivex.Lib.WinControls.Finders;
using Calrivex.Merlin;

namespace Calrivex.Lib.WinControls.Repository.Forms
{
    /// <summary>
    /// Picks a document of given node types from the explorer's repository and hands its content
    /// to the caller (OnLoadFromNode), who says whether it could use it.
    /// </summary>
    public class FrmLoadFromRepository : C1.Win.C1Ribbon.C1RibbonForm
    {
        /// <summary>
        /// The content of the chosen node; the handler sets Success, and Message when it fails.
        /// </summary>
        public class LoadFromNodeEventArgs : EventArgs
        {
            public LoadFromNodeEventArgs(object Payload)
            {
                this.Payload = Payload;
            }

            public object Payload { get; private set; }
            public bool Success { get; set; }
            public string Message { get; set; }
        }

        public delegate void OnLoadFromNodeDelegate(object sender, LoadFromNodeEventArgs e);

        public event OnLoadFromNodeDelegate OnLoadFromNode;

        private RepositoryExplorerControl mvarExplorer;
        private List<NodeType> mvarFilters;

        private TreeView TreeCtl = new TreeView() { Location = new Point(12, 12), Size = new Size(360, 340), HideSelection = false, Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right };
        private Button LoadCtl = new Button() { Location = new Point(216, 364), Text = Language.GLBL_Open, Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Enabled = false };
        private Button CancelCtl = new Button() { Location = new Point(297, 364), Text = Language.GLBL_Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right, DialogResult = DialogResult.Cancel };

        /// <summary>
        /// Shows the folders and the nodes whose type is in Filters (all nodes when Filters is
        /// null or empty).
        /// </summary>
        public FrmLoadFromRepository(RepositoryExplorerControl Explorer, List<NodeType> Filters)
        {
            mvarExplorer = Explorer;
            mvarFilters = Filters;
            Text = Language.WINCTRL_FrmLdFrmRepo_Ttl;
            ClientSize = new Size(384, 399);
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Controls.AddRange(new Control[] { TreeCtl, LoadCtl, CancelCtl });
            AcceptButton = LoadCtl;
            CancelButton = CancelCtl;

            TreeCtl.BeforeExpand += (s, e) => RepositoryExplorerControl.Expand(e.Node, mvarExplorer.NeoRepository, n => mvarFilters == null || mvarFilters.Count == 0 || mvarFilters.Contains(n.Type));
            TreeCtl.AfterSelect += (s, e) => LoadCtl.Enabled = e.Node.Tag is Node && !RepositoryExplorerControl.IsContainer((Node)e.Node.Tag);
            TreeCtl.NodeMouseDoubleClick += (s, e) => { if (LoadCtl.Enabled) LoadNode(SelectedNode); };
            LoadCtl.Click += (s, e) => LoadNode(SelectedNode);

            if (Explorer != null && Explorer.NeoRepository != null)
                RepositoryExplorerControl.FillRoots(TreeCtl, Explorer.NeoRepository);
        }

        private Node SelectedNode
        {
            get { return TreeCtl.SelectedNode == null ? null : TreeCtl.SelectedNode.Tag as Node; }
        }

        /// <summary>
        /// Reads the node and offers its content to OnLoadFromNode; closes with OK when the handler
        /// took it, else shows the handler's message.
        /// </summary>
        public bool LoadNode(Node Node)
        {
            LoadFromNodeEventArgs args;
            try
            {
                args = new LoadFromNodeEventArgs(mvarExplorer.NeoRepository.Open(Node));
            }
            catch (Exception ex)
            {
                RepositoryExplorerControl.ShowError(ex);
                return false;
            }
            if (OnLoadFromNode != null)
                OnLoadFromNode(this, args);
            if (!args.Success)
            {
                Application.MessageBox(args.Message ?? Language.WINCTRL_RepExpCtrl_NdNtFnd, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            DialogResult = DialogResult.OK;
            if (!Modal)
                Close();
            return true;
        }
    }
}
