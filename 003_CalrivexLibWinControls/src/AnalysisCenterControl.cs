using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Calrivex.i18n;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Layout;
using Calrivex.Lib.WinControls.Commands;
using Calrivex.Lib.WinControls.Containers;
using Calrivex.Lib.WinControls.Designer;
using Calrivex.Lib.WinControls.Editors.Mdx;
using Calrivex.Lib.WinControls.Finders;
using Calrivex.Lib.WinControls.Repository.Classes;
using Calrivex.Lib.WinControls.Repository.Controls;
using Calrivex.Lib.WinControls.Viewers;
using Calrivex.Orion.Documents;

namespace Calrivex.Lib.WinControls
{
    /// <summary>
    /// The document host of the Analysis Center: every open analysis is a tab whose own tabs show
    /// its viewer (an AnalysisCanvasControl), its MDX editor and its elements (cube browser and
    /// element list). Active and selected analysis are those of the selected tab; their changes
    /// are raised again from here.
    /// </summary>
    [ToolboxItem(false)]
    public class AnalysisCenterControl : UserControl, IAnalysisProvider, ITranslatable, INewDocumentWindowProvider
    {
        /// <summary>
        /// One document tab: the viewer above, and below it the designer (cube browser and element
        /// list) and the MDX editor as two tabs, unless the docking type keeps them out. The viewer
        /// is a child of the tab itself, so a canvas's analysis viewer sits six parents below this
        /// control, where the linked parameters look for it.
        /// </summary>
        private class SimpleTabPage : BaseTabPage
        {
            internal readonly Splitter Splitter = new Splitter() { Dock = DockStyle.Bottom };
            internal readonly SimpleDockingTab Views = new SimpleDockingTab();
            internal readonly TabPage ElementsPage = new TabPage();
            internal readonly TabPage EditorPage = new TabPage();
            internal AnalysisCanvasControl Canvas;
            internal MdxEditorControl EditorControl;
            internal MdxElementListControl ElementList;
            internal CubeBrowserControl CubeBrowser;

            internal SimpleTabPage(string caption, Control viewer)
            {
                Text = caption;
                viewerCtrl = viewer;
                Canvas = viewer as AnalysisCanvasControl;
                topControl = viewer;
                viewer.Dock = DockStyle.Fill;
                Views.Dock = DockStyle.Bottom;
                Views.Height = 250;
                Controls.Add(viewer);
                Controls.Add(Splitter);
                Controls.Add(Views);
                Splitter.Visible = Views.Visible = false;
                if (Canvas != null)
                {
                    EditorControl = new MdxEditorControl() { Dock = DockStyle.Fill, AnalysisProvider = Canvas };
                    editorCtrl = EditorControl;
                    editor = EditorControl;
                    EditorPage.Controls.Add(EditorControl);
                    ElementList = new MdxElementListControl() { Dock = DockStyle.Fill, AnalysisProvider = Canvas };
                    elementListCtrl = ElementList;
                    CubeBrowser = new CubeBrowserControl() { Dock = DockStyle.Left, Width = 220 };
                    cubeBrowserControl = CubeBrowser;
                    ElementsPage.Controls.Add(ElementList);
                    ElementsPage.Controls.Add(new Splitter() { Dock = DockStyle.Left });
                    ElementsPage.Controls.Add(CubeBrowser);
                }
                ApplyTranslations();
            }

            internal Control ViewerControl
            {
                get { return viewerCtrl; }
            }

            internal void ApplyTranslations()
            {
                EditorPage.Text = Language.WINCTRL_SmplTabPg_Edtr;
                ElementsPage.Text = Language.WINCTRL_SmplTabPg_Elmnts;
            }

            internal bool Shows(IAnalysis a)
            {
                if (a == null || Canvas == null)
                    return false;
                if (Canvas.ActiveAnalysis == a || Canvas.SelectedAnalysis == a)
                    return true;
                foreach (AnalysisViewerControl v in Canvas.Viewers)
                    if (v.ActiveAnalysis == a || v.SelectedAnalysis == a)
                        return true;
                return false;
            }

            /// <summary>
            /// The designer page stays first and the editor second, as the editor expects when
            /// it switches between them.
            /// </summary>
            internal void ShowPages(bool designer, bool editor)
            {
                Views.TabPages.Clear();
                if (designer)
                    Views.TabPages.Add(ElementsPage);
                if (editor)
                    Views.TabPages.Add(EditorPage);
                Splitter.Visible = Views.Visible = designer || editor;
            }

            internal bool DesignerShown
            {
                get { return Views.TabPages.Contains(ElementsPage); }
            }

            internal bool EditorShown
            {
                get { return Views.TabPages.Contains(EditorPage); }
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    // Pages that are not shown are not children, so they are disposed here.
                    if (!DesignerShown)
                        ElementsPage.Dispose();
                    if (!EditorShown)
                        EditorPage.Dispose();
                }
                base.Dispose(disposing);
            }
        }

        private SimpleDockingTab tabs;
        private ContextMenuStrip tabMenu;
        private ToolStripMenuItem miRename;
        private ToolStripMenuItem miNewWindow;
        private ToolStripMenuItem miEditMdx;
        private ToolStripMenuItem miCubeExplorer;
        private ToolStripMenuItem miClose;
        private ToolStripMenuItem miCloseAll;

        private ContainerDockingTypeEnum containerDockingType = ContainerDockingTypeEnum.InternalDocking;
        private DesignerAndEditorEnum defaultDocumentViewMode = DesignerAndEditorEnum.Automatic;
        private RepositoryExplorerControl userRepositoryControl;
        private IAnalysis copiedAnalysis;

        public event ActiveAnalysisChanged OnActiveAnalysisChanged;
        public event SelectedAnalysisChanged OnSelectedAnalysisChanged;
        public event ActiveAnalysisPropertyChanged OnActiveAnalysisPropertyChanged;

        public AnalysisCenterControl()
        {
            InitializeComponent();
            ApplyTranslations();
        }

        private void InitializeComponent()
        {
            tabs = new SimpleDockingTab();
            tabMenu = new ContextMenuStrip();
            miRename = new ToolStripMenuItem();
            miNewWindow = new ToolStripMenuItem();
            miEditMdx = new ToolStripMenuItem();
            miCubeExplorer = new ToolStripMenuItem();
            miClose = new ToolStripMenuItem();
            miCloseAll = new ToolStripMenuItem();
            SuspendLayout();

            tabMenu.Items.AddRange(new ToolStripItem[] { miRename, miNewWindow, miEditMdx, miCubeExplorer, new ToolStripSeparator(), miClose, miCloseAll });
            miRename.Click += (s, e) => Tab_Rename(null);
            miNewWindow.Click += (s, e) => Tab_ExecuteNewWindow();
            miEditMdx.Click += (s, e) => Tab_EditMdx(null);
            miCubeExplorer.Click += (s, e) => SetEditMode(SelectedPage, DesignerAndEditorEnum.DesignerShow);
            miClose.Click += (s, e) => ClosePage(SelectedPage);
            miCloseAll.Click += (s, e) => CloseAllPages();

            tabs.Dock = DockStyle.Fill;
            tabs.Name = "tabs";
            tabs.ShowToolTips = true;
            tabs.SelectedIndexChanged += tabs_SelectedIndexChanged;
            tabs.MouseUp += tabs_MouseUp;

            Controls.Add(tabs);
            Name = "AnalysisCenterControl";
            Size = new Size(600, 400);
            ResumeLayout(false);
        }

        #region Properties

        private SimpleTabPage SelectedPage
        {
            get { return tabs.SelectedTab as SimpleTabPage; }
        }

        /// <summary>
        /// The analysis shown by the selected tab (a report or a whole dashboard).
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IAnalysis ActiveAnalysis
        {
            get { return SelectedPage != null && SelectedPage.Canvas != null ? SelectedPage.Canvas.ActiveAnalysis : null; }
            set { if (SelectedPage != null && SelectedPage.Canvas != null) SelectedPage.Canvas.ActiveAnalysis = value; }
        }

        /// <summary>
        /// The report selected inside the active analysis.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IAnalysis SelectedAnalysis
        {
            get { return SelectedPage != null && SelectedPage.Canvas != null ? SelectedPage.Canvas.SelectedAnalysis : null; }
            set { if (SelectedPage != null && SelectedPage.Canvas != null) SelectedPage.Canvas.SelectedAnalysis = value; }
        }

        /// <summary>
        /// The viewer of the selected tab: its canvas, or the window a tab was opened with.
        /// </summary>
        [Browsable(false)]
        public IDocumentWindow SelectedViewer
        {
            get { return SelectedPage != null ? SelectedPage.ViewerControl as IDocumentWindow : null; }
        }

        [Browsable(false)]
        public MdxEditorControl SelectedEditor
        {
            get { return SelectedPage != null ? SelectedPage.EditorControl : null; }
        }

        [Browsable(false)]
        public MdxElementListControl SelectedElementList
        {
            get { return SelectedPage != null ? SelectedPage.ElementList : null; }
        }

        [Browsable(false)]
        public CubeBrowserControl SelectedCubeBrowser
        {
            get { return SelectedPage != null ? SelectedPage.CubeBrowser : null; }
        }

        /// <summary>
        /// The standard commands of the report selected in the selected tab, or null.
        /// </summary>
        [Browsable(false)]
        public CommandCollection SelectedAnalysisCommands
        {
            get
            {
                if (SelectedPage == null || SelectedPage.Canvas == null || SelectedPage.Canvas.SelectedViewer == null)
                    return null;
                return SelectedPage.Canvas.SelectedViewer.SelectedReportCommands;
            }
        }

        /// <summary>
        /// The windows of all tabs, in tab order.
        /// </summary>
        [Browsable(false)]
        public IEnumerable<IDocumentWindow> Viewers
        {
            get
            {
                List<IDocumentWindow> l = new List<IDocumentWindow>();
                foreach (TabPage p in tabs.TabPages)
                    if (p is SimpleTabPage && ((SimpleTabPage)p).ViewerControl is IDocumentWindow)
                        l.Add((IDocumentWindow)((SimpleTabPage)p).ViewerControl);
                return l;
            }
        }

        /// <summary>
        /// Row and column counts of the selected table, for the status bar.
        /// </summary>
        [Browsable(false)]
        public string ReportInfo
        {
            get
            {
                if (SelectedPage == null || SelectedPage.Canvas == null || SelectedPage.Canvas.SelectedViewer == null)
                    return string.Empty;
                return SelectedPage.Canvas.SelectedViewer.GetTableInfoString();
            }
        }

        /// <summary>
        /// Where the editor and the elements of a document are shown: in its tab (internal), or not
        /// by this control (viewer only, or docked outside by the host).
        /// </summary>
        public ContainerDockingTypeEnum ContainerDockingType
        {
            get { return containerDockingType; }
            set
            {
                containerDockingType = value;
                foreach (TabPage p in tabs.TabPages)
                    if (p is SimpleTabPage)
                        ApplyEditMode((SimpleTabPage)p, defaultDocumentViewMode);
            }
        }

        /// <summary>
        /// The designer and editor state a newly shown document starts in.
        /// </summary>
        public DesignerAndEditorEnum DefaultDocumentViewMode
        {
            get { return defaultDocumentViewMode; }
            set { defaultDocumentViewMode = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RepositoryExplorerControl UserRepositoryControl
        {
            get { return userRepositoryControl; }
            set { userRepositoryControl = value; }
        }

        #endregion

        #region Showing documents

        /// <summary>
        /// Opens the document in a new tab and loads it there through the engine.
        /// </summary>
        public IDocumentWindow ShowAnalysis(IAnalysisDocumentAC d)
        {
            if (InvokeRequired)
                return (IDocumentWindow)Invoke(new Func<IAnalysisDocumentAC, IDocumentWindow>(ShowAnalysis), d);
            SimpleTabPage page = NewSimpleTabPage(d.Caption);
            OlapCommandHandler.Load(d, page.Canvas);
            ApplyEditMode(page, defaultDocumentViewMode, d as IAnalysis);
            return page.Canvas;
        }

        /// <summary>
        /// Shows the document with its designer and editor open.
        /// </summary>
        public IDocumentWindow DesignAnalysis(IAnalysisDocumentAC d)
        {
            IDocumentWindow w = ShowAnalysis(d);
            ApplyEditMode(SelectedPage, DesignerAndEditorEnum.DesignerAndEditorShow);
            return w;
        }

        public IDocumentWindow LoadAnalysis(DocumentConfiguration configuration)
        {
            return LoadAnalysis(LoadCommand.NewLoadCommand(configuration));
        }

        /// <summary>
        /// Opens a tab for the load; the engine loads the documents (if not yet loaded) and runs
        /// them in the tab's canvas.
        /// </summary>
        public IDocumentWindow LoadAnalysis(LoadCommand loadCommand)
        {
            if (InvokeRequired)
                return (IDocumentWindow)Invoke(new Func<LoadCommand, IDocumentWindow>(LoadAnalysis), loadCommand);
            SimpleTabPage page = NewSimpleTabPage(loadCommand.Caption);
            loadCommand.Target = page.Canvas;
            loadCommand.Executable = null;
            RENDARA.Enqueue(loadCommand);
            ApplyEditMode(page, defaultDocumentViewMode, loadCommand.Documents.Count > 0 ? loadCommand.Documents[0] as IAnalysis : null);
            return page.Canvas;
        }

        /// <summary>
        /// Reads the file at once, so a document that cannot be read throws here.
        /// </summary>
        public IDocumentWindow LoadAnalysisFromFile(string fileName)
        {
            LoadCommand lc = LoadCommand.NewLoadCommand(fileName);
            lc.Load();
            return LoadAnalysis(lc);
        }

        /// <summary>
        /// Shows a viewer of another owner (a document window or a control) in a new tab.
        /// </summary>
        public IDocumentWindow AddPage(string caption, IAnalysisProvider viewer)
        {
            if (InvokeRequired)
                return (IDocumentWindow)Invoke(new Func<string, IAnalysisProvider, IDocumentWindow>(AddPage), caption, viewer);
            SimpleTabPage page = AddDocumentPage(caption, (Control)viewer);
            return page.ViewerControl as IDocumentWindow;
        }

        private SimpleTabPage AddDocumentPage(string caption, Control viewer)
        {
            SimpleTabPage page = new SimpleTabPage(caption, viewer);
            page.ContextMenuStrip = tabMenu;
            if (page.Canvas != null)
            {
                AnalysisCanvasControl canvas = page.Canvas;
                canvas.NewWindow = NewWindow;
                canvas.OnActiveAnalysisChanged += (sender, a) => canvas_OnActiveAnalysisChanged(page, a);
                canvas.OnSelectedAnalysisChanged += (sender, a) => canvas_OnSelectedAnalysisChanged(page, a);
                canvas.OnActiveAnalysisPropertyChanged += (a, property) => canvas_OnActiveAnalysisPropertyChanged(page, a, property);
            }
            tabs.TabPages.Add(page);
            tabs.SelectedTab = page;
            ApplyEditMode(page, DesignerAndEditorEnum.DesignerAndEditorHide);
            RaiseSelectionChanged();
            return page;
        }

        private SimpleTabPage NewSimpleTabPage(string caption)
        {
            return AddDocumentPage(caption, new AnalysisCanvasControl());
        }

        /// <summary>
        /// New windows that the viewers ask for open as new tabs. A DesignerAndEditorEnum argument
        /// gives the state the tab starts in.
        /// </summary>
        private IDocumentWindow NewWindow(object args)
        {
            if (InvokeRequired)
                return (IDocumentWindow)Invoke(new NewWindowDelegate(NewWindow), args);
            SimpleTabPage page = NewSimpleTabPage(string.Empty);
            if (args is DesignerAndEditorEnum)
                ApplyEditMode(page, (DesignerAndEditorEnum)args);
            return page.Canvas;
        }

        /// <summary>
        /// A copy that a command opens in a new window of this control (the designer's execute in
        /// new window) gets a new tab.
        /// </summary>
        NewWindowDelegate INewDocumentWindowProvider.NewWindow
        {
            get { return NewWindow; }
            set { }
        }

        /// <summary>
        /// Shows the repository desktop in a tab of its own.
        /// </summary>
        public void ShowDesktop()
        {
            foreach (TabPage p in tabs.TabPages)
                if (p is SimpleTabPage && ((SimpleTabPage)p).ViewerControl is DesktopFolder)
                {
                    tabs.SelectedTab = p;
                    return;
                }
            DesktopFolder desktop = new DesktopFolder() { Object = new Folder(Calrivex.Lib.WinControls.Application.DesktoplLocation) };
            AddDocumentPage(Language.GLBL_Desktop, desktop);
        }

        #endregion

        #region Designer and editor

        /// <summary>
        /// Shows or hides the designer (elements) and the editor of the tab that shows the
        /// analysis. False when no tab shows it.
        /// </summary>
        public bool SetEditMode(IAnalysis analysis, DesignerAndEditorEnum state)
        {
            foreach (TabPage p in tabs.TabPages)
            {
                SimpleTabPage page = p as SimpleTabPage;
                if (page != null && page.Shows(analysis))
                {
                    tabs.SelectedTab = page;
                    // Automatic is the designer button's DesignCommand: it turns the designer over,
                    // as the ribbon reads "design.elements.visiable" back.
                    if (state == DesignerAndEditorEnum.Automatic)
                        analysis.Settings.SetValue("design.elements.visiable", !analysis.Settings.GetValue<bool>("design.elements.visiable", false));
                    return SetEditMode(page, state);
                }
            }
            return false;
        }

        private bool SetEditMode(SimpleTabPage page, DesignerAndEditorEnum state)
        {
            if (page == null || page.Canvas == null)
                return false;
            ApplyEditMode(page, state);
            if (state == DesignerAndEditorEnum.DesignerShow || state == DesignerAndEditorEnum.DesignerOnly || state == DesignerAndEditorEnum.DesignerRestore)
                page.Views.SelectedTab = page.ElementsPage;
            else if (state == DesignerAndEditorEnum.EditorShow || state == DesignerAndEditorEnum.EditorOnly || state == DesignerAndEditorEnum.EditorRestore)
                page.Views.SelectedTab = page.EditorPage;
            return true;
        }

        public void ShowDesignerAndEditor()
        {
            SetEditMode(SelectedPage, DesignerAndEditorEnum.DesignerAndEditorShow);
        }

        private void ApplyEditMode(SimpleTabPage page, DesignerAndEditorEnum state)
        {
            ApplyEditMode(page, state, page != null && page.Canvas != null ? page.Canvas.ActiveAnalysis : null);
        }

        /// <summary>
        /// Automatic and MultipleDocuments follow the analysis's "design.elements.visiable" and
        /// "design.editor.visiable" settings; a docking type other than internal shows neither.
        /// </summary>
        private void ApplyEditMode(SimpleTabPage page, DesignerAndEditorEnum state, IAnalysis analysis)
        {
            if (page == null || page.Canvas == null)
                return;
            bool designer = page.DesignerShown;
            bool editor = page.EditorShown;
            switch (state)
            {
                case DesignerAndEditorEnum.Automatic:
                case DesignerAndEditorEnum.MultipleDocuments:
                    if (analysis != null)
                    {
                        designer = analysis.Settings.GetValue<bool>("design.elements.visiable", false);
                        editor = analysis.Settings.GetValue<bool>("design.editor.visiable", false);
                    }
                    break;
                case DesignerAndEditorEnum.DesignerAndEditorShow:
                    designer = editor = true;
                    break;
                case DesignerAndEditorEnum.DesignerAndEditorHide:
                    designer = editor = false;
                    break;
                case DesignerAndEditorEnum.DesignerShow:
                case DesignerAndEditorEnum.DesignerRestore:
                    designer = true;
                    break;
                case DesignerAndEditorEnum.DesignerHide:
                    designer = false;
                    break;
                case DesignerAndEditorEnum.DesignerOnly:
                    designer = true;
                    editor = false;
                    break;
                case DesignerAndEditorEnum.EditorShow:
                case DesignerAndEditorEnum.EditorRestore:
                    editor = true;
                    break;
                case DesignerAndEditorEnum.EditorHide:
                    editor = false;
                    break;
                case DesignerAndEditorEnum.EditorOnly:
                    editor = true;
                    designer = false;
                    break;
            }
            bool inside = containerDockingType == ContainerDockingTypeEnum.InternalDocking || containerDockingType == ContainerDockingTypeEnum.InternalFixed;
            page.ShowPages(inside && designer, inside && editor);
        }

        #endregion

        #region Commands and tab actions

        /// <summary>
        /// Hands the command to the selected tab's window, which runs it on the UI thread.
        /// </summary>
        public void ExecuteCommand(IExecutableCommand command)
        {
            if (command == null)
                return;
            if (SelectedViewer != null)
                SelectedViewer.ExecuteCommand(command);
            else
                command.Execute(this);
        }

        /// <summary>
        /// Renames the selected tab and its analysis; without a caption the user is asked for one.
        /// </summary>
        public void Tab_Rename(string caption)
        {
            SimpleTabPage page = SelectedPage;
            if (page == null)
                return;
            if (caption == null)
                caption = AskCaption(page.Text);
            if (string.IsNullOrEmpty(caption))
                return;
            page.Text = caption;
            if (ActiveAnalysis != null)
                ActiveAnalysis.Caption = caption;
        }

        private string AskCaption(string current)
        {
            using (Form f = new Form())
            {
                TextBox tb = new TextBox() { Text = current, Dock = DockStyle.Top };
                Button ok = new Button() { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                f.Text = Language.GLBL_Rename;
                f.FormBorderStyle = FormBorderStyle.FixedDialog;
                f.StartPosition = FormStartPosition.CenterParent;
                f.ClientSize = new Size(300, tb.Height + ok.Height);
                f.MinimizeBox = f.MaximizeBox = false;
                f.Controls.Add(tb);
                f.Controls.Add(ok);
                f.AcceptButton = ok;
                return f.ShowDialog(FindForm()) == DialogResult.OK ? tb.Text : null;
            }
        }

        /// <summary>
        /// Opens a copy of the active analysis in a new tab.
        /// </summary>
        public IDocumentWindow Tab_ExecuteNewWindow()
        {
            if (ActiveAnalysis == null)
                return null;
            return ShowAnalysis(DocumentFactory.CloneReport(ActiveAnalysis));
        }

        /// <summary>
        /// Opens a new dashboard holding a copy of the selected report.
        /// </summary>
        public IDocumentWindow Tab_NewDashboard(bool vertical)
        {
            DashBoard dashboard = new DashBoard(Language.WINCTRL_Dsktp_NwDshbrd, vertical ? LayoutOrientationEnum.Vertical : LayoutOrientationEnum.Horizontal);
            Report report = SelectedAnalysis is Report ? new Report((Report)SelectedAnalysis, true, false, false) : new Report();
            report.Identification.Key = Guid.NewGuid().ToString();
            report.Lag = 100;
            ReportGroup group = new ReportGroup(report.Key, 100);
            group.Add(report);
            dashboard.ReportGroups.Add(group);
            return ShowAnalysis(dashboard);
        }

        /// <summary>
        /// Shows the MDX editor of the selected tab.
        /// </summary>
        public void Tab_EditMdx(object sender)
        {
            SetEditMode(SelectedPage, DesignerAndEditorEnum.EditorShow);
        }

        private void ClosePage(SimpleTabPage page)
        {
            if (page == null)
                return;
            tabs.TabPages.Remove(page);
            page.Dispose();
            RaiseSelectionChanged();
        }

        public void CloseAllPages()
        {
            while (tabs.TabPages.Count > 0)
            {
                TabPage p = tabs.TabPages[0];
                tabs.TabPages.Remove(p);
                p.Dispose();
            }
            RaiseSelectionChanged();
        }

        /// <summary>
        /// Copies the selected report: a copy is kept for CtrlV and its MDX goes to the clipboard.
        /// </summary>
        public void CtrlC()
        {
            IAnalysis a = SelectedAnalysis ?? ActiveAnalysis;
            if (a == null)
                return;
            copiedAnalysis = DocumentFactory.CloneReport(a);
            if (a is IQueryCommandProvider && ((IQueryCommandProvider)a).QueryCommand != null)
                Clipboard.SetText(((IQueryCommandProvider)a).QueryCommand.Code ?? string.Empty);
        }

        /// <summary>
        /// Opens a copy of the report copied with CtrlC in a new tab.
        /// </summary>
        public void CtrlV()
        {
            if (copiedAnalysis != null)
                ShowAnalysis(DocumentFactory.CloneReport(copiedAnalysis));
        }

        /// <summary>
        /// Follows the application's visual style (Office2010Blue, Office2010Silver, Office2013...).
        /// </summary>
        public void VisualStyleChange(string style)
        {
            Color back = Color.White;
            if (style != null && style.Contains("Blue"))
                back = Color.FromArgb(223, 233, 245);
            else if (style != null && (style.Contains("Silver") || style.Contains("Black")))
                back = Color.FromArgb(235, 237, 240);
            BackColor = back;
            foreach (TabPage p in tabs.TabPages)
                p.BackColor = back;
        }

        public void ApplyTranslations(string regionCode = "")
        {
            if (!string.IsNullOrEmpty(regionCode))
                Language.Culture = new System.Globalization.CultureInfo(regionCode);
            miRename.Text = Language.WINCTRL_AnalCntrCtrl_Rnm;
            miNewWindow.Text = Language.WINCTRL_AnalCntrCtrl_NwWin;
            miEditMdx.Text = Language.WINCTRL_AnalCntrCtrl_EdtMDX;
            miCubeExplorer.Text = Language.WINCTRL_AnalCntrCtrl_CbExp;
            miClose.Text = Language.GLBL_Close;
            miCloseAll.Text = Language.WINCTRL_AnalCntrCtrl_ClsAll;
            foreach (TabPage p in tabs.TabPages)
            {
                SimpleTabPage page = p as SimpleTabPage;
                if (page == null)
                    continue;
                page.ApplyTranslations();
                if (page.EditorControl != null)
                    page.EditorControl.ApplyTranslations(regionCode);
            }
        }

        #endregion

        #region Events

        private void tabs_SelectedIndexChanged(object sender, EventArgs e)
        {
            RaiseSelectionChanged();
        }

        /// <summary>
        /// A right click selects the tab under the mouse before its menu opens.
        /// </summary>
        private void tabs_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;
            for (int i = 0; i < tabs.TabCount; i++)
                if (tabs.GetTabRect(i).Contains(e.Location))
                {
                    tabs.SelectedIndex = i;
                    tabMenu.Show(tabs, e.Location);
                    break;
                }
        }

        private void RaiseSelectionChanged()
        {
            if (OnActiveAnalysisChanged != null)
                OnActiveAnalysisChanged(this, ActiveAnalysis);
            if (OnSelectedAnalysisChanged != null)
                OnSelectedAnalysisChanged(this, SelectedAnalysis);
        }

        private void canvas_OnActiveAnalysisChanged(SimpleTabPage page, IAnalysis analysis)
        {
            if (analysis != null)
                SetPageText(page, analysis.Caption);
            if (page == SelectedPage && OnActiveAnalysisChanged != null)
                OnActiveAnalysisChanged(this, analysis);
        }

        private void canvas_OnSelectedAnalysisChanged(SimpleTabPage page, IAnalysis analysis)
        {
            if (page == SelectedPage && OnSelectedAnalysisChanged != null)
                OnSelectedAnalysisChanged(this, analysis);
        }

        private void canvas_OnActiveAnalysisPropertyChanged(SimpleTabPage page, IAnalysis analysis, string property)
        {
            if (page == SelectedPage && OnActiveAnalysisPropertyChanged != null)
                OnActiveAnalysisPropertyChanged(analysis, property);
        }

        private void SetPageText(SimpleTabPage page, string text)
        {
            if (string.IsNullOrEmpty(text))
                return;
            if (page.InvokeRequired)
                page.BeginInvoke(new Action(() => page.Text = text));
            else
                page.Text = text;
        }

        #endregion
    }
}
