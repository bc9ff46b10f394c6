using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Calrivex.i18n;
using Calrivex.Lib;
using Calrivex.Lib.Compatibility;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Objects;
using Calrivex.Lib.WinControls.Repository.Classes;
using Calrivex.Lib.WinControls.Repository.Forms;
using Calrivex.Merlin;

namespace Calrivex.Lib.WinControls.Finders
{
    /// <summary>
    /// The repository panel: a tree of the Merlin repository's root nodes and their folders and
    /// documents. Without a configured repository it offers the configuration wizard (Passive),
    /// for a database that needs an account it asks for one (LoginState). Opening a document hands
    /// it to the host (OnShowAnalysisRequest), followed by the node it came from
    /// (OnShowAnalysisWithNodeRequest).
    /// </summary>
    public partial class RepositoryExplorerControl : UserControl, ISupportInitialize, ITranslatable
    {
        /// <summary>
        /// Raised for commands the host carries out, such as loading a control panel.
        /// </summary>
        public event ExecutionRequestedDelegate OnExecutionRequested;
        /// <summary>
        /// Raised with the repository's root locations whenever they change.
        /// </summary>
        public event RepositoriesChangedDelegate OnRepositoriesChanged;
        /// <summary>
        /// Raised to show a document opened from the repository.
        /// </summary>
        public event ShowAnalysisDelegateDenis OnShowAnalysisRequest;
        /// <summary>
        /// Raised after a document was shown, with the node it was opened from.
        /// </summary>
        public event ShowAnalysisAndProapagateNode OnShowAnalysisWithNodeRequest;
        /// <summary>
        /// Asks the host for the node the active analysis was opened from, so saving it to the
        /// repository writes over that node.
        /// </summary>
        public event GetAnalysisNodeDelegate OnSaveAnalysisToRepo;
        /// <summary>
        /// Asks the host for the document already open for a node; the node is read from the
        /// repository only when there is none.
        /// </summary>
        public event GetNodeContentDelegate OnRequestContentForNode;
        /// <summary>
        /// Raised with the settings of a repository chosen in the wizard, for the host to keep.
        /// </summary>
        public event OnSetRepositorySettings SetRepositorySettings;

        private NeoRepo repository;
        private DefaultRepositorySettings defaultRepositorySettings;
        private ISource newRepository;
        private string loginConnectionString;

        private ToolStrip ToolsCtl = new ToolStrip() { GripStyle = ToolStripGripStyle.Hidden, LayoutStyle = ToolStripLayoutStyle.Flow };
        private ToolStripButton RefreshCtl = new ToolStripButton();
        private ToolStripButton NewFolderCtl = new ToolStripButton();
        private ToolStripButton DeleteCtl = new ToolStripButton();
        private ToolStripButton AddRootCtl = new ToolStripButton();
        private ToolStripButton ConfigureCtl = new ToolStripButton();
        private TreeView TreeCtl = new TreeView() { Dock = DockStyle.Fill, HideSelection = false, LabelEdit = true, BorderStyle = System.Windows.Forms.BorderStyle.None };
        private Panel PassiveCtl = new Panel() { Dock = DockStyle.Fill, Visible = false };
        private Label NotConfiguredCtl = new Label() { Location = new Point(8, 12), AutoSize = true };
        private LinkLabel ConfigureLinkCtl = new LinkLabel() { Location = new Point(8, 36), AutoSize = true };
        private Panel LoginCtl = new Panel() { Dock = DockStyle.Fill, Visible = false };
        private Label LoginTitleCtl = new Label() { Location = new Point(8, 12), AutoSize = true };
        private Label UsernameLblCtl = new Label() { Location = new Point(8, 36), AutoSize = true };
        private TextBox UsernameCtl = new TextBox() { Location = new Point(8, 52), Width = 180 };
        private Label PasswordLblCtl = new Label() { Location = new Point(8, 78), AutoSize = true };
        private TextBox PasswordCtl = new TextBox() { Location = new Point(8, 94), Width = 180, UseSystemPasswordChar = true };
        private CheckBox LinkAccountCtl = new CheckBox() { Location = new Point(8, 120), AutoSize = true };
        private Button LoginButtonCtl = new Button() { Location = new Point(8, 146), Width = 180 };

        public RepositoryExplorerControl()
        {
            ToolsCtl.Items.AddRange(new ToolStripItem[] { RefreshCtl, NewFolderCtl, DeleteCtl, AddRootCtl, ConfigureCtl });
            RefreshCtl.Click += (s, e) => FillTree();
            NewFolderCtl.Click += (s, e) => CreateFolder(SelectedNode);
            DeleteCtl.Click += (s, e) => DeleteNode(TreeCtl.SelectedNode);
            AddRootCtl.Click += (s, e) => AddLocation();
            ConfigureCtl.Click += (s, e) => Configure();

            TreeCtl.BeforeExpand += TreeCtl_BeforeExpand;
            TreeCtl.NodeMouseDoubleClick += (s, e) => { if (!IsContainer((Node)e.Node.Tag)) OpenNode((Node)e.Node.Tag); };
            TreeCtl.NodeMouseClick += (s, e) => { if (e.Button == MouseButtons.Right) TreeCtl.SelectedNode = e.Node; };
            TreeCtl.BeforeLabelEdit += (s, e) => e.CancelEdit = !(e.Node.Tag is Node) || e.Node.Tag is RootNode;
            TreeCtl.AfterLabelEdit += TreeCtl_AfterLabelEdit;
            TreeCtl.KeyDown += (s, e) => { if (e.KeyCode == Keys.Delete) DeleteNode(TreeCtl.SelectedNode); else if (e.KeyCode == Keys.F5) FillTree(); };
            TreeCtl.ContextMenuStrip = new ContextMenuStrip();
            TreeCtl.ContextMenuStrip.Opening += ContextMenu_Opening;

            ConfigureLinkCtl.LinkClicked += (s, e) => Configure();
            PassiveCtl.Controls.AddRange(new Control[] { NotConfiguredCtl, ConfigureLinkCtl });
            LoginButtonCtl.Click += (s, e) => Login();
            LoginCtl.Controls.AddRange(new Control[] { LoginTitleCtl, UsernameLblCtl, UsernameCtl, PasswordLblCtl, PasswordCtl, LinkAccountCtl, LoginButtonCtl });

            Controls.Add(TreeCtl);
            Controls.Add(PassiveCtl);
            Controls.Add(LoginCtl);
            Controls.Add(ToolsCtl);
            ApplyTranslations();
        }

        #region Properties

        /// <summary>
        /// The loaded repository; null until LoadRepository succeeds.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public NeoRepo NeoRepository
        {
            get { return repository; }
        }

        /// <summary>
        /// Defaults the configuration wizard starts from; with them it also offers the database and
        /// WebDAV repositories.
        /// </summary>
        public DefaultRepositorySettings DefaultRepositorySettings
        {
            get { return defaultRepositorySettings; }
            set { defaultRepositorySettings = value; }
        }

        /// <summary>
        /// The source of the repository loaded last.
        /// </summary>
        public ISource NewRepository
        {
            get { return newRepository; }
            set { newRepository = value; }
        }

        /// <summary>
        /// The folder selected in the tree, or the folder of the selected document.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Node SelectedNode
        {
            get
            {
                TreeNode tn = TreeCtl.SelectedNode;
                while (tn != null && !(tn.Tag is Node && IsContainer((Node)tn.Tag)))
                    tn = tn.Parent;
                return tn == null ? null : (Node)tn.Tag;
            }
        }

        #endregion

        #region States

        /// <summary>
        /// Shows the repository tree.
        /// </summary>
        public void Active()
        {
            PassiveCtl.Visible = LoginCtl.Visible = false;
            TreeCtl.Visible = true;
            NewFolderCtl.Enabled = DeleteCtl.Enabled = AddRootCtl.Enabled = RefreshCtl.Enabled = true;
        }

        /// <summary>
        /// No repository is configured: offers the configuration wizard.
        /// </summary>
        public void Passive()
        {
            TreeCtl.Visible = LoginCtl.Visible = false;
            PassiveCtl.Visible = true;
            NewFolderCtl.Enabled = DeleteCtl.Enabled = AddRootCtl.Enabled = RefreshCtl.Enabled = false;
        }

        /// <summary>
        /// The database repository behind the connection string needs a repository account:
        /// asks for it and loads the repository with it.
        /// </summary>
        public void LoginState(string connectionString)
        {
            loginConnectionString = connectionString;
            TreeCtl.Visible = PassiveCtl.Visible = false;
            LoginCtl.Visible = true;
            NewFolderCtl.Enabled = DeleteCtl.Enabled = AddRootCtl.Enabled = RefreshCtl.Enabled = false;
        }

        private void Login()
        {
            try
            {
                ISource source = LinkAccountCtl.Checked
                    ? new SqlDbSource(UsernameCtl.Text, PasswordCtl.Text, Environment.UserDomainName, Environment.UserName, loginConnectionString)
                    : new SqlDbSource(UsernameCtl.Text, PasswordCtl.Text, loginConnectionString);
                PasswordCtl.Text = "";
                LoadRepository(source, null);
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        #endregion

        #region Repository

        /// <summary>
        /// Opens the repository of the source and shows it. Settings given (by the wizard) add
        /// the first root they ask for and go to the host to be kept.
        /// </summary>
        public void LoadRepository(ISource source, DefaultRepositorySettings settings)
        {
            try
            {
                newRepository = source;
                repository = new NeoRepo(new RepositorySettings(source));
                if (settings != null)
                {
                    if (settings.AddDefaultRootNode)
                        AddDefaultRoot(settings);
                    if (SetRepositorySettings != null)
                        SetRepositorySettings(settings);
                }
                Active();
                FillTree();
                RaiseRepositoriesChanged();
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        /// <summary>
        /// Adds the root the wizard's settings name, unless the repository has it already.
        /// </summary>
        private void AddDefaultRoot(DefaultRepositorySettings settings)
        {
            string caption = Language.WINCTRL_RepExpCtrl_MyDefLoc;
            switch (settings.LocationType)
            {
                case LocationTypeEnum.Disk:
                    string path = string.IsNullOrEmpty(settings.DefaultRootLocation) ? RENDARA.DefaultLocalRepositoryLocation : settings.DefaultRootLocation;
                    if (!repository.Settings.Any(r => r.SourceType == LocationTypeEnum.Disk && r.Path.TrimEnd('\\') == path.TrimEnd('\\')))
                    {
                        Directory.CreateDirectory(path);
                        repository.AddFileSystemRoot(caption, path);
                    }
                    break;
                case LocationTypeEnum.Server:
                    if (!repository.Settings.Any(r => r.SourceType == LocationTypeEnum.Server))
                        repository.AddSqlDbRoot(caption, settings.dbUsername, settings.dbPassword, settings.DatabaseConnectionString);
                    break;
                case LocationTypeEnum.WebDAV:
                    if (!repository.Settings.Any(r => r.SourceType == LocationTypeEnum.WebDAV))
                    {
                        if (settings.UseCurrentWinAccount)
                            repository.AddWebDavRoot(caption, settings.SharepointLocation);
                        else
                            repository.AddWebDavRoot(caption, settings.SharepointLocation, settings.WinDomain, settings.WinUsername, settings.WinPassword);
                    }
                    break;
            }
        }

        private void RaiseRepositoriesChanged()
        {
            if (OnRepositoriesChanged == null || repository == null)
                return;
            Repositories r = new Repositories();
            foreach (RootNode root in repository.Settings)
                r.Add(new Calrivex.Lib.Core.Repository(root.SourceType, root.Path, root.Caption, root.Username, root.Password, root.Domain));
            OnRepositoriesChanged(r, new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        /// <summary>
        /// Runs the configuration wizard; the repository it sets up is loaded.
        /// </summary>
        private void Configure()
        {
            if (repository != null && Application.MessageBox(Language.WINCTRL_RepExpCtrl_RepoReconfMsg, Language.WINCTRL_RepExpCtrl_RepoReconfTtl, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            using (FrmRepoConfWizard wizard = new FrmRepoConfWizard())
            {
                if (defaultRepositorySettings != null)
                    wizard.DefaultSettings = defaultRepositorySettings;
                wizard.InitRepository += LoadRepository;
                wizard.ShowDialog(FindForm());
            }
        }

        /// <summary>
        /// Adds a folder on disk (local or shared) as a root of the repository.
        /// </summary>
        private void AddLocation()
        {
            if (repository == null)
                return;
            using (FolderBrowserDialog dialog = new FolderBrowserDialog() { Description = Language.WINCTRL_RepExpCtrl_LclShdFldr })
            {
                if (dialog.ShowDialog(FindForm()) != DialogResult.OK)
                    return;
                try
                {
                    repository.AddFileSystemRoot(Path.GetFileName(dialog.SelectedPath.TrimEnd('\\', '/')), dialog.SelectedPath);
                    FillTree();
                    RaiseRepositoriesChanged();
                }
                catch (Exception ex)
                {
                    ShowError(ex);
                }
            }
        }

        #endregion

        #region Tree

        internal static bool IsContainer(Node node)
        {
            return node != null && (node.Type == NodeType.Folder || node.Type == NodeType.Root || node.Type == NodeType.SharedRoot);
        }

        /// <summary>
        /// Rebuilds the tree from the repository's roots.
        /// </summary>
        public void FillTree()
        {
            FillRoots(TreeCtl, repository);
        }

        /// <summary>
        /// Puts the repository's roots, and the nodes shared with the user, into a tree; their
        /// contents are read when a node is expanded (Expand).
        /// </summary>
        internal static void FillRoots(TreeView tree, NeoRepo repo)
        {
            tree.BeginUpdate();
            tree.Nodes.Clear();
            if (repo != null)
            {
                foreach (RootNode root in repo.Settings)
                    tree.Nodes.Add(NewTreeNode(root));
                if (repo.SharedNodes != null)
                {
                    TreeNode shared = NewTreeNode(repo.SharedNodes);
                    shared.Text = Language.WINCTRL_RepExpCtrl_ShrdWtMe;
                    tree.Nodes.Add(shared);
                }
            }
            tree.EndUpdate();
        }

        private static TreeNode NewTreeNode(Node node)
        {
            TreeNode tn = new TreeNode(node.Caption) { Tag = node };
            // A placeholder child gives containers their expand mark until they are read.
            if (IsContainer(node))
                tn.Nodes.Add(new TreeNode());
            return tn;
        }

        /// <summary>
        /// Reads the children of a container node into the tree: sub-folders always, other nodes
        /// when the filter lets them through (no filter lets all through).
        /// </summary>
        internal static void Expand(TreeNode tn, NeoRepo repo, Predicate<Node> filter)
        {
            Node node = (Node)tn.Tag;
            bool shared = node == repo.SharedNodes;
            repo.Open(node);
            // Opening the shared nodes reads them anew into a new NeoRepo.SharedNodes.
            if (shared)
                tn.Tag = node = repo.SharedNodes;
            tn.TreeView.BeginUpdate();
            tn.Nodes.Clear();
            foreach (Node child in node)
                if (IsContainer(child) || filter == null || filter(child))
                    tn.Nodes.Add(NewTreeNode(child));
            tn.TreeView.EndUpdate();
        }

        private void TreeCtl_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                Expand(e.Node, repository, null);
            }
            catch (Exception ex)
            {
                e.Cancel = true;
                ShowError(ex);
            }
        }

        /// <summary>
        /// Reads a container node again, and selects it.
        /// </summary>
        public void RefreshNode(Node node)
        {
            TreeNode tn = FindTreeNode(TreeCtl.Nodes, node);
            if (tn == null)
                return;
            Expand(tn, repository, null);
            tn.Expand();
            TreeCtl.SelectedNode = tn;
        }

        /// <summary>
        /// The tree node of a repository node, by its identifier: reading a folder again makes new
        /// node objects for its children.
        /// </summary>
        private static TreeNode FindTreeNode(TreeNodeCollection nodes, Node node)
        {
            foreach (TreeNode tn in nodes)
            {
                if (tn.Tag is Node && ((Node)tn.Tag).Identifier == node.Identifier)
                    return tn;
                TreeNode found = FindTreeNode(tn.Nodes, node);
                if (found != null)
                    return found;
            }
            return null;
        }

        private void ContextMenu_Opening(object sender, CancelEventArgs e)
        {
            ContextMenuStrip menu = TreeCtl.ContextMenuStrip;
            menu.Items.Clear();
            Node node = TreeCtl.SelectedNode == null ? null : TreeCtl.SelectedNode.Tag as Node;
            if (repository == null)
            {
                menu.Items.Add(Language.WINCTRL_RepExpCtrl_ConfRepo, null, (s, a) => Configure());
                return;
            }
            if (node != null && !IsContainer(node))
                menu.Items.Add(Language.GLBL_Open, null, (s, a) => OpenNode(node));
            if (IsContainer(node))
                menu.Items.Add(Language.WINCTRL_RepExpCtrl_CrtNwFld, null, (s, a) => CreateFolder(node));
            if (node != null && !(node is RootNode))
                menu.Items.Add(Language.WINCTRL_RepExpCtrl_Rnm, null, (s, a) => TreeCtl.SelectedNode.BeginEdit());
            if (node != null)
                menu.Items.Add(Language.GLBL_Delete, null, (s, a) => DeleteNode(TreeCtl.SelectedNode));
            if (node != null && node.Source is FileSystemSource)
                menu.Items.Add(Language.WINCTRL_RepExpCtrl_OpnInExp, null, (s, a) => OpenInExplorer(node));
            menu.Items.Add(new ToolStripSeparator());
            menu.Items.Add(Language.WINCTRL_RepExpCtrl_Add, null, (s, a) => AddLocation());
            menu.Items.Add(Language.GLBL_Refresh, null, (s, a) => FillTree());
        }

        #endregion

        #region Node operations

        /// <summary>
        /// Opens a document node: the host's open copy when it has one, else the content read from
        /// the repository. Documents are shown through OnShowAnalysisRequest and then
        /// OnShowAnalysisWithNodeRequest tells which node they came from.
        /// </summary>
        public void OpenNode(Node node)
        {
            if (node == null || repository == null)
                return;
            try
            {
                ShowAnalysisEventArgs args = new ShowAnalysisEventArgs() { Node = node };
                object content = OnRequestContentForNode == null ? null : OnRequestContentForNode(this, args);
                if (content == null)
                    content = repository.Open(node);
                // An analysis file holds the analysis project it was saved as; it is shown as its report.
                if (content is AnalysisProject)
                    content = new ReportAnalysisTranslator().AnalysisToReport((AnalysisProject)content);
                if (content is IAnalysisDocumentAC)
                {
                    if (OnShowAnalysisRequest != null)
                        OnShowAnalysisRequest(this, (IAnalysisDocumentAC)content);
                    if (OnShowAnalysisWithNodeRequest != null)
                        OnShowAnalysisWithNodeRequest(this, args);
                }
                else if (content is IExecutableCommand)
                {
                    if (OnExecutionRequested != null)
                        OnExecutionRequested(this, (IExecutableCommand)content);
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        /// <summary>
        /// Creates a new folder in a container node and opens its name for editing.
        /// </summary>
        public void CreateFolder(Node parent)
        {
            if (parent == null || repository == null)
                return;
            try
            {
                string caption = Language.WINCTRL_Dsktp_NwFldr;
                if (!repository.Create(caption, null, parent))
                {
                    Application.MessageBox(Language.WINCTRL_RepExpCtrl_CrtErr, Language.WINCTRL_RepExpCtrl_Cptn, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                RefreshNode(parent);
                TreeNode created = FindTreeNode(TreeCtl.Nodes, Node.LastCreated);
                if (created != null)
                {
                    TreeCtl.SelectedNode = created;
                    created.BeginEdit();
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        /// <summary>
        /// Deletes a node after asking; a root is only taken off the repository's list.
        /// </summary>
        private void DeleteNode(TreeNode tn)
        {
            Node node = tn == null ? null : tn.Tag as Node;
            if (node == null || repository == null)
                return;
            if (Application.MessageBox(Language.WINCTRL_RepExpCtrl_CnfDelMsg, Language.WINCTRL_RepExpCtrl_CnfDelTtl, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            try
            {
                bool deleted = node is RootNode ? repository.RemoveRoot((RootNode)node) : repository.Delete(node);
                if (!deleted)
                {
                    Application.MessageBox(Language.WINCTRL_RepExpCtrl_DelErr, Language.WINCTRL_RepExpCtrl_Cptn, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                tn.Remove();
                if (node is RootNode)
                    RaiseRepositoriesChanged();
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void TreeCtl_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            Node node = e.Node.Tag as Node;
            if (e.Label == null || node == null || e.Label == node.Caption)
                return;
            string old = node.Caption;
            try
            {
                node.Caption = e.Label;
                // A folder is renamed on its own; a document is written again under the new name.
                if (!repository.Update(node, IsContainer(node) ? null : repository.Open(node)))
                    throw new Exception(Language.WINCTRL_RepExpCtrl_RnmErr);
            }
            catch (Exception ex)
            {
                node.Caption = old;
                e.CancelEdit = true;
                ShowError(ex);
            }
        }

        private void OpenInExplorer(Node node)
        {
            try
            {
                Process.Start(new ProcessStartInfo(IsContainer(node) ? node.Path : Path.GetDirectoryName(node.Path)) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        #endregion

        #region Saving

        /// <summary>
        /// Saves an analysis to a file on disk or into the repository; static saves a report, with
        /// its data, as one that is no longer executed (it is Static for the save only). Into the
        /// repository it writes over the node the analysis was opened from (the host's
        /// OnSaveAnalysisToRepo), else the save dialog asks where.
        /// </summary>
        public void SaveAnalysis(IAnalysis analysis, bool toDisk, bool asStatic)
        {
            if (analysis == null)
                return;
            Report report = asStatic ? analysis as Report : null;
            Calrivex.Meta.Document.ReportTypeEnum type = report == null ? Calrivex.Meta.Document.ReportTypeEnum.Undefined : report.ReportType;
            try
            {
                IAnalysis toSave = analysis;
                if (report != null)
                    report.ReportType = Calrivex.Meta.Document.ReportTypeEnum.Static;
                if (toDisk)
                {
                    using (SaveFileDialog dialog = new SaveFileDialog() { Filter = "Analysis file|*.analysis", FileName = toSave.Caption })
                        if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
                            SaveToDisk(toSave, dialog.FileName);
                    return;
                }
                Node target = OnSaveAnalysisToRepo == null ? null : OnSaveAnalysisToRepo(this, EventArgs.Empty);
                if (target != null && !IsContainer(target) && !asStatic)
                    repository.Update(target, toSave);
                else
                    using (FrmSaveToRepository frm = new FrmSaveToRepository(this, toSave))
                        frm.ShowDialog(FindForm());
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
            finally
            {
                if (report != null)
                    report.ReportType = type;
            }
        }

        /// <summary>
        /// Writes the analysis as "fileName" (an .analysis file) the way the file system repository
        /// writes it.
        /// </summary>
        internal static bool SaveToDisk(object content, string fileName)
        {
            Node folder = new Node(Path.GetFileName(Path.GetDirectoryName(fileName)), NodeType.Folder, Guid.NewGuid(), new FileSystemSource());
            folder.Path = Path.GetDirectoryName(fileName);
            return folder.Create(Path.GetFileNameWithoutExtension(fileName), content);
        }

        #endregion

        /// <summary>
        /// Shows an error; the repository's own error codes are shown with their text.
        /// </summary>
        internal static void ShowError(Exception ex)
        {
            Application.MessageBox(ErrorText(ex), Language.WINCTRL_RepExpCtrl_Cptn, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        internal static string ErrorText(Exception ex)
        {
            string text = NeoRepo.IsRepositoryException(ex) ? Language.ResourceManager.GetString("LIB_Repository_" + ex.Message) : null;
            return string.IsNullOrEmpty(text) ? ex.Message : text;
        }

        public void ApplyTranslations(string regionCode = "")
        {
            if (!string.IsNullOrEmpty(regionCode))
                Language.Culture = new System.Globalization.CultureInfo(regionCode);
            RefreshCtl.Text = Language.GLBL_Refresh;
            NewFolderCtl.Text = Language.WINCTRL_RepExpCtrl_CrtNwFld;
            DeleteCtl.Text = Language.GLBL_Delete;
            AddRootCtl.Text = Language.WINCTRL_RepExpCtrl_Add;
            ConfigureCtl.Text = Language.WINCTRL_RepExpCtrl_ConfRepo;
            NotConfiguredCtl.Text = Language.WINCTRL_RepExpCtrl_repoNotConf1;
            ConfigureLinkCtl.Text = Language.WINCTRL_RepExpCtrl_repoNotConf2;
            LoginTitleCtl.Text = Language.WINCTRL_RepExpCtrl_LgnToRepo;
            UsernameLblCtl.Text = Language.WINCTRL_RepExpCtrl_Usrnm;
            PasswordLblCtl.Text = Language.WINCTRL_RepExpCtrl_Pwd;
            LinkAccountCtl.Text = Language.WINCTRL_WzrdStp3b_LnkAcc;
            LoginButtonCtl.Text = Language.WINCTRL_RepExpCtrl_LgnToRepo;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
