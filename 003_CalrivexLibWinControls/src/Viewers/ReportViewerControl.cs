using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Calrivex.i18n;
using Calrivex.Lib.Core;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Mdx;
using Calrivex.Lib.Olap.Mdx.Parameters;
using Calrivex.Lib.Olap.Structure;
using Calrivex.Lib.Resources;
using Calrivex.Lib.WinControls.Chart;
using Calrivex.Lib.WinControls.Commands;
using Calrivex.Lib.WinControls.Commands.Mdx;
using Calrivex.Lib.WinControls.Containers;
using Calrivex.Lib.WinControls.Maps;
using Calrivex.Lib.WinControls.Table;
using System.Drawing;
using System.ComponentModel;
using Calrivex.Licensing;
using Calrivex.Lib.CP3;
using Calrivex.Merlin;
using Calrivex.Meta.Presentation;
using Calrivex.Meta.Document;
using Calrivex.Lib.Compatibility;
using Microsoft.SqlServer.MessageBox;
using C1.Win.C1FlexGrid;
using BorderStyle = System.Windows.Forms.BorderStyle;

namespace Calrivex.Lib.WinControls.Viewers
{
    [Serializable]
    [ToolboxItem(false )]
    [LicenseProvider(typeof(CalrivexLicenseProvider))]
    public class ReportViewerControl : UserControl, IDropTarget ,IOlapControl
    {

   
        private Font fontActive = null;
        private DocumentViewerControl documentViewerControl = null;
        private MapViewerControl mapViewerControl = null;
        /// <summary>
        /// Starts true so that OnActiveAnalysisChanged stays silent until EndInit.
        /// </summary>
        private bool isInitializing = true;        
        private Font fontInactive = null;
        private VisualizationModeEnum mode;
        private IOlapStructure structure = null;
        private IAnalysis activeReport = null;

        private System.ComponentModel.IContainer components = null;
        private DashboardPanel pnlMain;
        private DashboardPanel pnlTable;
        private DashBoardPanelSplitter splitter;
        private DashboardPanel pnlChart;
        private ToolStrip tsInfo1;
        private ToolStripLabel tlCaption1;
        private ToolStripButton tbCancel1;
        private ToolStripButton tbEdit1;
        private ToolStrip tsInfo2;
        private ToolStripLabel tlCaption2;
        private ToolStripButton tbCancel2;
        private ToolStripButton tbDesign2;
        private Panel pnlInfo;
        private Label label1;
        private PictureBox pictureBox1;
        private Button btnCancel;
        private Panel pnlException;
        private Button btnDetails;
        private Label lblError;
        private PictureBox pictureBox2;
        private ToolStripButton tbDesign1;
        private OlapTableControl TableCtrl;
        private ChartControl ChartCtrl;
        private ToolStripButton tbEdit2;
        
        public ReportViewerControl()
        {
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            InitializeComponent();

            // Both caption fonts are derived from the strip's font and are disposed in Dispose.
            fontActive = new Font(tlCaption1.Font, FontStyle.Bold);
            this.DragLeave += new EventHandler(ReportViewerControl_DragLeave);
            fontInactive = new Font(tlCaption1.Font, FontStyle.Regular);

            AllowDrop = true;
            DragDrop += new DragEventHandler(ReportViewerControl_DragDrop);
            DragEnter += new DragEventHandler(ReportViewerControl_DragEnter);
            
            // At start the info panel is shown and the main panel hidden, because AllowCancel is
            // false and infoVisible is true.
            TogglePanels(true );
            ApplyTranslations();
        }

        private void ReportViewerControl_DragLeave(object sender, EventArgs e)
        {
        }

        private void ReportViewerControl_DragOver(object sender, DragEventArgs e)
        {
        }

        private void ReportViewerControl_DragEnter(object sender, DragEventArgs e)
        {
            // Dragged nodes are accepted only for the listed types. Other data is let through here
            // and filtered in DragDrop.
            if (e.Data.GetDataPresent(typeof(Node )))
            {
                Node nde = e.Data.GetData(typeof(Node)) as Node;
                if (nde.Type != NodeType.Recipe && nde.Type != NodeType.Explorer && nde.Type != NodeType.Dashboard && nde.Type != NodeType.DynamicDocument && nde.Type != NodeType.NonCDV)
                {
                    e.Effect = DragDropEffects.None;
                }
                else
                    e.Effect = e.AllowedEffect;
            }
            else
                e.Effect = e.AllowedEffect;
        }

        public void ReportViewerControl_DragDrop(object sender, DragEventArgs e)
        {
            if (sender is CP3.Report)
                ReplaceReport(sender as Report);

            LoadCommand loadCommand = null;
            ExecuteCommand executeCommand = null;
            Node node;
            object obj;
            Report dashboardReport;

            if (e.Data.GetDataPresent(typeof(Node)))
            {
                node = e.Data.GetData(typeof(Node)) as Node;
                obj = node.GetContent();

                if (obj is List<IAnalysisDocumentAC>)
                {
                    List<IAnalysisDocumentAC> lst = (List<IAnalysisDocumentAC>)obj;
                    if (lst.Count > 0)
                        if (lst[0] is Report)
                        {
                            dashboardReport = lst[0] as Report;
                            executeCommand = CreateDashboardReportExecuteCommand(dashboardReport);
                            if (executeCommand == null)
                                return;
                        }
                }
                else
                {
                    dashboardReport = null;

                    if (obj is Report)
                        dashboardReport = obj as Report;
                    else
                    {
                      
                        // Check if the object is a report translated form a legacy (cp2) analysis
                        ReportAnalysisTranslator translator = new ReportAnalysisTranslator();
                        dashboardReport = translator.AnalysisToReport(obj as AnalysisProject) as Report;
                    }

                    executeCommand = CreateDashboardReportExecuteCommand(dashboardReport);
                    if (executeCommand == null)
                        return;
                }
            }
            else
            {
                List<string> formats = new List<string>();
                formats.AddRange(e.Data.GetFormats(true));
                // Only a shell file drop with exactly one path under "FileNameW" is handled. Any
                // other data is ignored.
                if (!formats.Contains("FileNameW"))
                    return;

                obj = (object)e.Data.GetData("FileNameW");
                if (!(obj is string[]))
                    return;

                if (((string[])obj).Length != 1)
                    return;

                string filename = ((string[])obj)[0];

                loadCommand = LoadCommand.NewLoadCommand(filename);
                loadCommand.Target = this;
                loadCommand.Load();
                // The loaded document takes the keys of the report it replaces, so
                // AddToCorrespondingPanel can find the same dashboard slot.
                loadCommand.Documents[0].Key = activeReport.Key;
                loadCommand.Documents[0].Identification.Key = activeReport.Identification.Key;

                dashboardReport = loadCommand.Documents[0] as Report;
                executeCommand = CreateDashboardReportExecuteCommand(dashboardReport);
                if (executeCommand == null)
                    return;
            }

            commands = new CommandCollection();
            executeCommand.Target = this;

            // The dashboard viewer is four or five parents up depending on how the panel is
            // nested. UpdatePanel receives activeReport, which CreateDashboardReportExecuteCommand
            // has just replaced with the dropped report.
            if (this.Parent.Parent.Parent.Parent is AnalysisViewerControl)
                (this.Parent.Parent.Parent.Parent as AnalysisViewerControl).UpdatePanel (activeReport as Report, this);
            else
                (this.Parent.Parent.Parent.Parent.Parent as AnalysisViewerControl).UpdatePanel(activeReport as Report, this);
        }

        public void ReplaceReport(Report report)
        {
            report.Key = activeReport.Key;
            report.Identification.Key = activeReport.Identification.Key  ;

            // A dashboard-type report is turned into a plain report whose query is a SimpleMdx of
            // the same code.
            if (report.ReportType == ReportTypeEnum.Dashboard)
            {
                report.ReportType = ReportTypeEnum.Report;
                (report as PlayerReport).Query.QueryCommand = new SimpleMdx((report as PlayerReport).Query.QueryCommand.Code);
            }

            CreateDashboardReportExecuteCommand(report);
            
            if (this.Parent.Parent.Parent.Parent is AnalysisViewerControl)
                (this.Parent.Parent.Parent.Parent as AnalysisViewerControl).UpdatePanel (report, this);
            else
                (this.Parent.Parent.Parent.Parent.Parent as AnalysisViewerControl).UpdatePanel(report, this);
        }
        
        /// <summary>
        /// Prepares a dropped or replacing report to take this control's dashboard slot. Returns
        /// null when no dashboard ancestor or matching slot exists, and callers then stop without
        /// executing.
        /// </summary>
        private ExecuteCommand CreateDashboardReportExecuteCommand(Report r)
        {
            ExecuteCommand executeCommand = null;

            // Generated MDX is frozen into a plain SimpleMdx built from its current code.
            if (r.Query.QueryCommand is GeneratedMdx)
            {
                r.Query.MDX = new SimpleMdx(r.Query.QueryCommand.Code);
            }
            else if (r.Query.QueryCommand is ParameterizedMdx)
            {
                QueryParameters originalParams = r.Query.QueryCommand.Parameters;
                QueryParameters controlParams = new QueryParameters();

                controlParams.Parent = originalParams.Parent;
                controlParams.Parent = r;

                // Each parameter gets a fresh ID and is reparented to r, so the copy does not
                // share parameter IDs with the report it came from.
                foreach (QueryParameter parameter in originalParams)
                {
                    parameter.ID = QueryParameter.GenerateID();
                    parameter.Parent = r;
                    controlParams.Add(parameter); 
                }

                r.Query.QueryCommand = new ParameterizedMdx((r.Query.QueryCommand as ParameterizedMdx).DefaultMdx, controlParams);
            }

            // The keys are overwritten with the current report's keys before the slot lookup,
            // which matches on both of them.
            r.ReportType = ReportTypeEnum.Report;
            r.Key = activeReport.Key;
            r.Identification.Key = activeReport.Identification.Key;

            if (!AddToCorrespondingPanel(r))
                return executeCommand;
            else
            {
                // Lag is read from the outgoing report before activeReport is replaced.
                r.Lag = (activeReport as PlayerReport).Lag;
                activeReport = r;
                executeCommand = new ExecuteCommand(r);
                executeCommand.Target = this;

                return executeCommand;
            }
        }

        private DashBoard FindParentDashboard()
        {
            DashBoard foundDashboard = null;

            Control parent = Parent;
            if (parent != null)
            {
                // The search starts at the grandparent, so the immediate parent is never tested.
                // The result is null when no AnalysisViewerControl ancestor exists or its active
                // analysis is not a DashBoard.
                do { parent = parent.Parent; } while (parent != null && !(parent is AnalysisViewerControl));
                if (parent != null)
                    return (parent as AnalysisViewerControl).ActiveAnalysis as DashBoard;
            }

            return foundDashboard;
        }
        
        /// <summary>
        /// Replaces the first report in any group of the parent dashboard whose Key and
        /// Identification.Key both match. The new report inherits the slot's Lag and
        /// PanelDirection. Returns false when there is no dashboard or no match.
        /// </summary>
        private bool AddToCorrespondingPanel(Report report)
        {
            DashBoard dashboard = FindParentDashboard(); 
            if (dashboard == null)
                return false;
            else
            {
                foreach (ReportGroup rupo in dashboard.ReportGroups)
                    for (int i = 0; i < rupo.Count; i++)
                        if (rupo[i].Key == (report as SubParticle).Key && rupo[i].Identification.Key == (report as SubParticle).Identification.Key)
                        {
                            report.Lag = (rupo[i] as Report).Lag;
                            report.PanelDirection = (rupo[i] as Report).PanelDirection;
                            rupo[i] = report;
                            return true;
                        }
            }

            return false;
        }

        public void ApplyTranslations(string regionCode = "")
        {
            // An empty regionCode keeps the current culture. A non-empty one changes the shared
            // Language.Culture, not just this control.
            if (!string.IsNullOrEmpty(regionCode))
                Language.Culture = new CultureInfo(regionCode);

            // Toolstrips
            tbDesign1.Text = Language.WINCTRL_RprtVwCtrl_Design;
            tbDesign1.ToolTipText = Language.WINCTRL_RprtVwCtrl_Design;  
            tbDesign2.Text = Language.WINCTRL_RprtVwCtrl_Design;
            tbDesign2.ToolTipText = Language.WINCTRL_RprtVwCtrl_Design;
            tbEdit1.Text = Language.WINCTRL_RprtVwCtrl_Edit;
            tbEdit1.ToolTipText = Language.WINCTRL_RprtVwCtrl_Edit;
            tbEdit2.Text = Language.WINCTRL_RprtVwCtrl_Edit;
            tbEdit2.ToolTipText = Language.WINCTRL_RprtVwCtrl_Edit;
            tbCancel1.Text = Language.GLBL_Cancel;
            tbCancel2.Text = Language.GLBL_Cancel;
            
            // Info panel
            btnCancel.Text = Language.GLBL_Cancel;
            tlCaption1.Text = string.Format ("{0}...", Language.WINCTRL_RprtVwCtrl_LdngRepTbl);
            tlCaption2.Text = string.Format("{0}...", Language.WINCTRL_RprtVwCtrl_LdngRepCrt);
            label1.Text = string.Format("{0}...", Language.WINCTRL_RprtVwCtrl_ConToSrv);
            
            // Exception panel
            lblError.Text = Language.WINCTRL_RprtVwCtrl_Err;
        }

        protected override void Dispose(bool disposing)
        {
            RemoveEvents();
            
            if (disposing)
            {
                ChartCtrl.OnExecutionRequested -= HandleOnExecutionRequested;
                ChartCtrl.Dispose();
                TableCtrl.OnExecutionRequested -= HandleOnExecutionRequested;
                TableCtrl.Dispose();
                fontActive.Dispose();
                fontInactive.Dispose();
                if (components != null) components.Dispose();
            }

            commands.Dispose();
            commands = null;
            activeReport = null;
            ChartCtrl = null;
            TableCtrl = null;
            fontActive = null;
            fontInactive = null;

            base.Dispose(disposing);
        }

        public DocumentViewerControl DocumentViewerControl 
        {
            get { return documentViewerControl; }
        }

        #region Events
        [Category("Analysis")]
        public event SelectedAnalysisChanged OnSelectedAnalysisChanged;

        [Category("Analysis")]
        public event ActiveAnalysisChanged OnActiveAnalysisChanged;

        [Category("Analysis")]
        public event ActiveAnalysisPropertyChanged OnActiveAnalysisPropertyChanged;

        public event ExecutionRequestedDelegate OnExecutionRequested;

        #endregion

        private void Clear()
        {
        }

        private void Clear(IOlapControlBase c)
        {
        }

        private void SetPanelVisibility(bool p1, bool p2)
        {
            pnlMain.SuspendLayout();
            pnlMain.Visible = false;
            pnlTable.Visible = p1;
            pnlChart.Visible = p2;
            splitter.Visible = p1 && p2;

            if (p1 && !p2)
            {
                pnlTable.Spread = 100;
                pnlChart.Spread = 0;
            }
 
            if (!p1 && p2)
            {
                pnlTable.Spread = 0;
                pnlChart.Spread = 100;
            }
            // Both panels are shown but the spreads still hold 0/100 or 100/0 from a single-panel
            // mode, so they are reset to an even split. Any other split, such as one the user
            // dragged, is kept.
            if (((p1 && p2) && !((pnlTable.Spread != 0 || pnlChart.Spread != 100) && (pnlTable.Spread != 100 || pnlChart.Spread != 0 ) )))
            {
                pnlTable.Spread = 50;
                pnlChart.Spread = 50;
            }
 
            pnlMain.Visible = false;

            // Grid scrollbars are turned off while the layout resumes and are restored to both
            // afterwards.
            if (pnlTable != null && pnlTable.Controls.Count  > 0)
                if (pnlTable.Controls[0] is OlapTableControl)
                    (pnlTable.Controls[0] as OlapTableControl).ScrollBars = ScrollBars.None;

            pnlMain.ResumeLayout();
            pnlMain.Visible = true;

            if (pnlTable != null && pnlTable.Controls.Count > 0)
                if (pnlTable.Controls[0] is OlapTableControl)
                    (pnlTable.Controls[0] as OlapTableControl).ScrollBars = ScrollBars.Both;
        }

        #region Properties

        public VisualizationModeEnum Mode
        {
            get { return mode;                                      }
            set { InitMode(value);                                  }
        }
        
        private CommandCollection commands = new CommandCollection();
        public CommandCollection Commands
        {
            get { return commands; }
            set { commands = value; }
        }

        public IExecutableCommand CancelCommand
        {
            get { return commands.CancelCommand; }
        }

        public IOlapStructure Structure
        {
            get { return structure; }
            set { structure = value; }
        }

        public IAnalysis ActiveAnalysis
        {
            get { return GetActiveAnalysis(); }
            set { SetActiveReport(value); }
        }

        public IAnalysis SelectedAnalysis
        {
            get { return GetSelectedAnalysis(); }
            set { SetSelectedAnalysis(value); }
        }
        #endregion

        private void SetSelectedAnalysis(IAnalysis value)
        {
            lock (locker)
                SetActiveReport(value);
        }

        private IAnalysis GetActiveAnalysis()
        {
            // Document mode reads from the document viewer and every other mode reads from the
            // table.
            switch ( mode)
            {
                case VisualizationModeEnum.Document:
                    return documentViewerControl.ActiveAnalysis;
                default: return TableCtrl.ActiveAnalysis;
            }
        }

        private IAnalysis GetSelectedAnalysis()
        {
            switch (mode)
            {
                case VisualizationModeEnum.Document:
                    return documentViewerControl.SelectedAnalysis;
                default: return TableCtrl.SelectedAnalysis;
            }
        }

        internal void AddEvents()
        {
            if (activeReport != null)
            {
                activeReport.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(activeReport_PropertyChanged);
            }
        }

        internal void RemoveEvents()
        {
            if (activeReport != null)
            {
                activeReport.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(activeReport_PropertyChanged);
            }
        }

        private object locker = new object();
        private object set_report_locker = new object();
        
        private void SetActiveReport(IAnalysis newReport)
        {
            // Invoke is synchronous, so the caller waits until the UI thread has swapped the
            // report.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<IAnalysis>(SetActiveReport), new object[] { newReport });
                return;
            }

            lock (set_report_locker)
            {
                VisualizationModeEnum myMode = VisualizationModeEnum.None;

                // The old report is unhooked before the swap and the new one hooked after it, so
                // only the current report raises PropertyChanged into this control.
                RemoveEvents();
                activeReport = newReport;

                if (mode == VisualizationModeEnum.Document)
                    documentViewerControl.ActiveAnalysis = newReport;

                AddEvents();
                if (activeReport != null)
                {
                    // Analyses that are not IReport are always shown in Document mode.
                    VisualizationModeEnum cubeMode = activeReport is IReport ?( activeReport as IReport).Mode  : VisualizationModeEnum.Document ;

                    // When both keys are equal, the report's own mode is used unchanged.
                    if (activeReport.Key != activeReport.Identification.Key)
                    {
                        if (cubeMode > VisualizationModeEnum.None)
                        {
                            myMode = cubeMode;
                        }
                        else if (cubeMode == VisualizationModeEnum.Table)
                        {
                            myMode = cubeMode;
                        }
                        else
                            myMode = VisualizationModeEnum.Graph;
                    }
                    else
                    {
                        myMode = cubeMode;
                    }

                    SetCaption(myMode);

                    AllowEdit = true;
                    AllowDesign = true;
                }

                // The Mode setter runs InitMode, which rebuilds the panels before the visibility
                // switch below runs.
                Mode = myMode;

                switch (myMode)
                {
                    case VisualizationModeEnum.Document:
                        SetPanelVisibility(true, false);
                        break;
                    case VisualizationModeEnum.Table:
                        SetPanelVisibility(true, false);
                        break;
                    case VisualizationModeEnum.Graph:
                        SetPanelVisibility(false, true);
                        break;
                    case VisualizationModeEnum.TableAndGraph:
                        SetPanelVisibility(true, true);
                        break;
                    case VisualizationModeEnum.HorizontalTable:
                        SetPanelVisibility(true, false);
                        break;
                    case VisualizationModeEnum.Map:
                        SetPanelVisibility(true, false);
                        break;
                    default:
                        SetPanelVisibility(false, false);
                        break;
                }

                if (documentViewerControl != null)
                {
                    documentViewerControl.ActiveAnalysis = activeReport;
                }
                else if (activeReport != null && activeReport is Report )
                {
                    Report report = (Report)activeReport;
                    SetOrientation(report.PanelDirection, report.PanelLag);
                }

                SetPopUp(TableCtrl);

                // No change event is raised until EndInit is called, because isInitializing starts
                // true.
                if (OnActiveAnalysisChanged != null && !isInitializing )
                    OnActiveAnalysisChanged(this, activeReport);
            }
        }

        private void SetCaption(VisualizationModeEnum newMode)
        {
            switch (newMode)
            {
                case VisualizationModeEnum.Document:
                    AC_SetCaption(newMode);
                    break;

                default:
                    CP2_SetCaption(newMode);
                    break;
            }
        }

        private void SetOrientation(DirectionEnum d, int lag)
        {
            // Tag holds "block" only while the panel is being reconfigured, and is set back to
            // null at the end.
            pnlMain.Tag = "block";
            pnlMain.SuspendLayout();

            if (d == DirectionEnum.Vertical)
            {
                pnlMain.PanelType = DashBoardPanelTypeEnum.GroupVertical;

                splitter.Cursor = Cursors.VSplit;
                splitter.BackgroundImage = Media.splitter_vertical;
            }
            else
            {
                pnlMain.PanelType = DashBoardPanelTypeEnum.GroupHorizontal;
                splitter.BackgroundImage = Media.splitter_horizontal;
                splitter.Cursor = Cursors.HSplit;
            }

            pnlMain.Tag = null;
            pnlMain.ResumeLayout();
        }
        
        private void activeReport_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                Action<object, System.ComponentModel.PropertyChangedEventArgs> doit = new Action<object, System.ComponentModel.PropertyChangedEventArgs>(HandleAnalysisPropertyChanged);
                this.Invoke(doit, new object[] { sender, e });
            }
            else
                HandleAnalysisPropertyChanged(sender, e);
        }

        private void HandleAnalysisPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            IAnalysis analysis = (IAnalysis)sender;

            // Changes raised while the analysis is still initializing are ignored, both here and
            // for subscribers.
            if (analysis.IsInitializing)
                return;

            if (sender is IReport)
            {
                Report r = (Report)sender;

                switch (e.PropertyName)
                {
                    // QueryCommand and IsExecuting both re-sync the panels with the report's
                    // current IsExecuting flag.
                    case "QueryCommand": // Data source has changed
                    case "IsExecuting":
                        TogglePanels(r.IsExecuting);
                        break;
                    case "DataSource":
                        break;
                    // EndInit and Mode rebuild the whole layout: caption, orientation and mode.
                    case "EndInit":
                    case "Mode":
                        SetCaption((activeReport as IReport).Mode);
                        SetOrientation(r.PanelDirection, r.PanelLag);
                        InitMode((activeReport as IReport).Mode);
                        break;
                    case "GraphMeasureUniqueNames":
                        SetCaption((activeReport as IReport).Mode);
                        break;
                    case "PanelDirection":
                        SetOrientation(r.PanelDirection, r.PanelLag);
                        break;
                }
            }

            if (OnActiveAnalysisPropertyChanged != null)
                OnActiveAnalysisPropertyChanged(analysis, e.PropertyName);
        }

        private void SetPopUp(IOlapControlBase ctrl)
        {
            // The handler is removed before it is added, so repeated calls leave exactly one
            // subscription.
            ctrl.Commands = commands;
            ctrl.PopMenu.OnExecutionRequested -= HandleOnExecutionRequested;
            ctrl.PopMenu.OnExecutionRequested += new ExecutionRequestedDelegate(HandleOnExecutionRequested);
            // The popup menu stays disabled while a cancel is possible.
            ctrl.PopMenu.Enabled = !AllowCancel;
        }
        
        public bool AllowCancel
        {
            get { return tbCancel1.Enabled;}
            set
            {
                // Only the cancel button on the visible caption strip is enabled. While cancelling
                // is allowed, both pop menus are disabled and both controls are blocked.
                if (tsInfo1.Visible == true)
                {
                    tbCancel1.Enabled = value;
                    tbCancel2.Enabled = false;
                }
                else
                {
                    tbCancel1.Enabled =false ;
                    tbCancel2.Enabled = value ;

                }
                if (TableCtrl.PopMenu != null)
                {
                    TableCtrl.PopMenu.Enabled = !value;
                    TableCtrl.Blocked = value;
                }
                if ( ChartCtrl.PopMenu != null)
                {
                    ChartCtrl.PopMenu.Enabled =!value;
                    ChartCtrl.Blocked = value; 
                }
                
                TogglePanels( value);
            }
        }

        private void HandleOnExecutionRequested(object sender, IExecutableCommand command)
        {
            if (OnExecutionRequested != null)
                OnExecutionRequested(sender, command);
        }

        public void Export()
        {
            
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);
        }

        private void OlapReportControl_Resize(object sender, EventArgs e)
        {

        }

        public bool CaptionHighlighted
        {
            get { return tlCaption1.Font == fontInactive; }
            set { tlCaption1.Font = tlCaption2.Font = value ? fontActive : fontInactive; }
        }

        public bool Blocked
        {
            get { return TableCtrl.Blocked ;}
            set { TableCtrl.Blocked = value ;}
        }

        public IPopUp PopMenu
        {
            get
            {
                return TableCtrl.PopMenu;
            }
            set
            {
                TableCtrl.PopMenu = value ;
            }
        }

        private void tbCancel_Click(object sender, EventArgs e)
        {
            if (!this.Focused)
                this.Focus();

            if (OnExecutionRequested != null && CancelCommand != null)
                OnExecutionRequested(this, CancelCommand);

            AllowCancel = false;
        }

        /// <summary>
        /// The result holds the active analysis when its key matches, otherwise it is empty.
        /// </summary>
        public IExecutableObjectCollection Find(string key)
        {
            ExecutableObjectCollection col = new ExecutableObjectCollection();
            if (ActiveAnalysis != null && ActiveAnalysis.Key ==key)
                col.Add (ActiveAnalysis);
            return col;
        }

        public String Key 
        {
            get { return identification.Key; }
            set { identification.Key = value ; }
        }

        public string Caption
        {
            get 
            { 
                return ActiveAnalysis != null ? ActiveAnalysis.Caption : Text ; 
            }
            set
            {
                if (ActiveAnalysis != null)
                    ActiveAnalysis .Caption = value;
                Text = value;
            }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                // The caption suffixes are empty until CP2_SetCaption fills them.
                tlCaption1.Text = value + tableCaptionFilter;
                tlCaption2.Text = value + graphCaptionMeasure;
            }
        }

        public string Description
        {
            get { return ActiveAnalysis != null ? ActiveAnalysis.Description : string.Empty; }
            set { ActiveAnalysis .Description = value; }
        }

        IPID identification = new PID();
        public IPID Identification
        {
            get { return identification; }
            set { identification = value; }
        }

        public void Execute()
        {
            // Edit and design stay disabled until SetActiveReport is next called with a non-null
            // report.
            AllowEdit = false;
            AllowDesign = false;
            RENDARA.Enqueue (new ExecuteCommand(Executable));
        }

        public IExecutableObject Executable
        {
            get { return SelectedAnalysis; }
            set { SelectedAnalysis = (IAnalysis)value; }
        }

        private bool AllowEdit
        {
            get { return tbEdit1.Enabled; }
            set { tbEdit1.Enabled = tbEdit2.Enabled = value; }
        
        }

        private bool AllowDesign
        {
            get { return tbDesign1.Enabled; }
            set { tbDesign1.Enabled = tbDesign2 .Enabled= value; }
        }
        
        [Browsable (false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsInitializing
        {
            get { return isInitializing ;}
        }

        public void BeginInit()
        {
            isInitializing = true;
        }

        public void EndInit()
        {
            isInitializing = false;
        }

        private void tsInfo1_MouseDown(object sender, MouseEventArgs e)
        {
            if (!this.Focused)
                this.Focus();
        }

        private void tsInfo1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (!this.Focused)
                this.Focus();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (activeReport != null)
            { 
                // Cancellation is addressed by the report's group and identification key. Both
                // panels are hidden right away.
                CancelExecutionCommand cmd = new CancelExecutionCommand(activeReport.Group, activeReport.Identification.Key);
                RENDARA.Enqueue(cmd);
            }

            pnlInfo.Visible = false;
            pnlMain.Visible = false;
        }

        internal void TogglePanels( bool infoVisible)
        {
            pnlException.Visible = false;

            // While a cancel is possible, the info panel stays up whatever infoVisible says. The
            // exception panel is always hidden first.
            if (AllowCancel)
            {
 
                    pnlInfo.Visible = true;
                    pnlMain.Visible = false;
            }
            else
            {
                pnlInfo.Visible =  infoVisible;
                pnlMain.Visible = !infoVisible ;
            }
        }

        private class LastInfo
        {
            internal string txt;
            internal bool cancelVisible;
            internal Image img;
        }

        public void SetInfo(Image img, Exception ex)
        {
            MethodInvoker doit = null;

            if (this.InvokeRequired)
            {
                if (doit == null)
                    doit = new MethodInvoker(() => SetInfo(img, ex));  
                this.Invoke(doit);
                return;
            }
            else
            {
                pnlInfo.Visible = false;
                pnlException.Visible = true;

                lblError.Text = ex.Message;
                // The exception is kept in the button's Tag for btnDetails_Click to show in full.
                btnDetails.Tag = ex;
            }
        }

        LastInfo lastInfo = null;
        public void SetInfo(Image img,  string text, bool cancelVisible)
        {
            lock (locker)
            {
                lastInfo = new LastInfo();
                lastInfo.txt = text;
                lastInfo.img  = img;
                lastInfo.cancelVisible = cancelVisible;

                pnlInfo.Visible = true;
                pnlMain.Visible = false;
                btnCancel.Visible = cancelVisible;
                label1.Text = text;
                pictureBox1.Image = img;
            }
        }

        private void ReportViewerControl_Load(object sender, EventArgs e)
        {

        }

        private void btnDetails_Click(object sender, EventArgs e)
        {
            Exception ex = (Exception)btnDetails.Tag;
            ExceptionMessageBox er = new ExceptionMessageBox(ex);

            er.Caption = System.Windows.Forms.Application.ProductName;
            er.Show (this);
        }
        
        DesignerAndEditorEnum lastEditCommandWindowState = DesignerAndEditorEnum.Automatic;

        private void tsInfo1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double clicks alternate between showing and restoring the designer. The first double
            // click, starting from Automatic, shows it.
            switch (lastEditCommandWindowState)
            {
                case DesignerAndEditorEnum.DesignerShow:
                    lastEditCommandWindowState = DesignerAndEditorEnum.DesignerRestore;
                    break;
                default:
                    lastEditCommandWindowState = DesignerAndEditorEnum.DesignerShow;
                    break;
            }
            EditCommand ec = new EditCommand(activeReport, this, lastEditCommandWindowState);
            RENDARA.Enqueue(ec);
        }

        private void tbDesign_Click(object sender, EventArgs e)
        {
            if (!this.Focused)
                this.Focus();

            EditCommand foc = new EditCommand(activeReport, this, DesignerAndEditorEnum.DesignerShow);
            RENDARA.Enqueue(foc);
        }

        private void tbEdit_Click(object sender, EventArgs e)
        {
            if (!this.Focused)
                this.Focus();

            EditCommand foc = new EditCommand(activeReport, this, DesignerAndEditorEnum.EditorShow);
            RENDARA.Enqueue(foc);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable (false )]        
        public OlapTableControl Table 
        {
            get { return TableCtrl; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ChartControl Chart
        {
            get { return ChartCtrl; }
        }

        private void ReportViewerControl_MouseEnter(object sender, EventArgs e)
        {
        }

        internal void HideInfoPanel()
        {
            tsInfo2.Visible = false;
            // The height is set to zero as well so the hidden strip takes no space.
            tsInfo2.Height = 0;
            tbCancel1.Visible = false;
            tbCancel2.Visible = false;
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportViewerControl));
            this.ChartCtrl = new ChartControl();
            this.pnlMain = new DashboardPanel();
            this.pnlTable = new DashboardPanel();
            this.TableCtrl = new OlapTableControl();
            this.tsInfo1 = new ToolStrip();
            this.tbDesign1 = new ToolStripButton();
            this.tbEdit1 = new ToolStripButton();
            this.tlCaption1 = new ToolStripLabel();
            this.tbCancel1 = new ToolStripButton();
            this.splitter = new DashBoardPanelSplitter();
            this.pnlChart = new DashboardPanel();
            this.tsInfo2 = new ToolStrip();
            this.tbDesign2 = new ToolStripButton();
            this.tbEdit2 = new ToolStripButton();
            this.tlCaption2 = new ToolStripLabel();
            this.tbCancel2 = new ToolStripButton();
            this.pnlInfo = new Panel();
            this.btnCancel = new Button();
            this.label1 = new Label();
            this.pictureBox1 = new PictureBox();
            this.pnlException = new Panel();
            this.btnDetails = new Button();
            this.lblError = new Label();
            this.pictureBox2 = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.ChartCtrl)).BeginInit();
            this.pnlMain.SuspendLayout();
            this.pnlTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TableCtrl)).BeginInit();
            this.tsInfo1.SuspendLayout();
            this.pnlChart.SuspendLayout();
            this.tsInfo2.SuspendLayout();
            this.pnlInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnlException.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // ChartCtrl
            // 
            this.ChartCtrl.Dock = DockStyle.Fill;
            this.ChartCtrl.Location = new Point(0, 25);
            this.ChartCtrl.Margin = new Padding(0);
            this.ChartCtrl.Name = "ChartCtrl";
            this.ChartCtrl.PropBag = resources.GetString("ChartCtrl.PropBag");
            this.ChartCtrl.Size = new Size(395, 118);
            this.ChartCtrl.TabIndex = 3;
            this.ChartCtrl.UseDoubleBuffer = true;
            this.ChartCtrl.Visible = true;
            this.ChartCtrl.OnExecutionRequested += new ExecutionRequestedDelegate(this.HandleOnExecutionRequested);
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.pnlTable);
            this.pnlMain.Controls.Add(this.splitter);
            this.pnlMain.Controls.Add(this.pnlChart);
            this.pnlMain.Dock = DockStyle.Fill;
            this.pnlMain.Location = new Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.PanelType = DashBoardPanelTypeEnum.GroupHorizontal;
            this.pnlMain.Size = new Size(395, 296);
            this.pnlMain.Spread = 0D;
            this.pnlMain.TabIndex = 6;
            this.pnlMain.Visible = false;
            // 
            // pnlTable
            // 
            this.pnlTable.Controls.Add(this.TableCtrl);
            this.pnlTable.Controls.Add(this.tsInfo1);
            this.pnlTable.Location = new Point(0, 0);
            this.pnlTable.Name = "pnlTable";
            this.pnlTable.PanelType = DashBoardPanelTypeEnum.Panel;
            this.pnlTable.Size = new Size(395, 148);
            this.pnlTable.Spread = 50D;
            this.pnlTable.TabIndex = 0;
            this.pnlTable.Visible = false;
            // 
            // TableCtrl
            // 
            this.TableCtrl.AllowDragging = AllowDraggingEnum.Both;
            this.TableCtrl.AllowSorting = AllowSortingEnum.SingleColumn;
            this.TableCtrl.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.None;
            this.TableCtrl.ColumnInfo = "0,0,0,0,0,95,Columns:";
            this.TableCtrl.Dock = DockStyle.Fill;
            this.TableCtrl.DropMode = DropModeEnum.Manual;
            this.TableCtrl.Font = new Font("Tahoma", 8.25F);
            this.TableCtrl.Location = new Point(0, 25);
            this.TableCtrl.Margin = new Padding(0);
            this.TableCtrl.Name = "TableCtrl";
            this.TableCtrl.Rows.Count = 0;
            this.TableCtrl.Rows.DefaultSize = 18;
            this.TableCtrl.Rows.Fixed = 0;
            this.TableCtrl.Size = new Size(395, 123);
            this.TableCtrl.StyleInfo = resources.GetString("TableCtrl.StyleInfo");
            this.TableCtrl.TabIndex = 8;
            this.TableCtrl.OnExecutionRequested += new ExecutionRequestedDelegate(this.HandleOnExecutionRequested);
            // 
            // tsInfo1
            // 
            this.tsInfo1.AutoSize = false;
            this.tsInfo1.BackColor = Color.White;
            this.tsInfo1.BackgroundImageLayout = ImageLayout.Stretch;
            this.tsInfo1.GripStyle = ToolStripGripStyle.Hidden;
            this.tsInfo1.Items.AddRange(new ToolStripItem[] {
            this.tbDesign1,
            this.tbEdit1,
            this.tlCaption1,
            this.tbCancel1});
            this.tsInfo1.Location = new Point(0, 0);
            this.tsInfo1.Name = "tsInfo1";
            this.tsInfo1.Padding = new Padding(0);
            this.tsInfo1.RenderMode = ToolStripRenderMode.System;
            this.tsInfo1.Size = new Size(395, 25);
            this.tsInfo1.Stretch = true;
            this.tsInfo1.TabIndex = 7;
            this.tsInfo1.ItemClicked += new ToolStripItemClickedEventHandler(this.tsInfo1_ItemClicked);
            this.tsInfo1.MouseDoubleClick += new MouseEventHandler(this.tsInfo1_MouseDoubleClick);
            this.tsInfo1.MouseDown += new MouseEventHandler(this.tsInfo1_MouseDown);
            // 
            // tbDesign1
            // 
            this.tbDesign1.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tbDesign1.Enabled = false;
            this.tbDesign1.Image = ((Image)(resources.GetObject("tbDesign1.Image")));
            this.tbDesign1.ImageTransparentColor = Color.Magenta;
            this.tbDesign1.Name = "tbDesign1";
            this.tbDesign1.Size = new Size(23, 22);
            this.tbDesign1.Text = "Design";
            this.tbDesign1.ToolTipText = "Design";
            this.tbDesign1.Visible = false;
            this.tbDesign1.Click += new EventHandler(this.tbDesign_Click);
            // 
            // tbEdit1
            // 
            this.tbEdit1.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tbEdit1.Enabled = false;
            this.tbEdit1.Image = ((Image)(resources.GetObject("tbEdit1.Image")));
            this.tbEdit1.ImageTransparentColor = Color.Magenta;
            this.tbEdit1.Name = "tbEdit1";
            this.tbEdit1.Size = new Size(23, 22);
            this.tbEdit1.Text = "Edit";
            this.tbEdit1.ToolTipText = "Edit";
            this.tbEdit1.Visible = false;
            this.tbEdit1.Click += new EventHandler(this.tbEdit_Click);
            // 
            // tlCaption1
            // 
            this.tlCaption1.BackColor = Color.Transparent;
            this.tlCaption1.Name = "tlCaption1";
            this.tlCaption1.Size = new Size(116, 22);
            this.tlCaption1.Text = "Loading report table...";
            // 
            // tbCancel1
            // 
            this.tbCancel1.Alignment = ToolStripItemAlignment.Right;
            this.tbCancel1.AutoSize = false;
            this.tbCancel1.BackColor = Color.Transparent;
            this.tbCancel1.BackgroundImageLayout = ImageLayout.Stretch;
            this.tbCancel1.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tbCancel1.Enabled = false;
            this.tbCancel1.ImageTransparentColor = Color.Magenta;
            this.tbCancel1.Name = "tbCancel1";
            this.tbCancel1.Size = new Size(59, 22);
            this.tbCancel1.Text = "Cancel";
            this.tbCancel1.TextDirection = ToolStripTextDirection.Horizontal;
            this.tbCancel1.Click += new EventHandler(this.tbCancel_Click);
            // 
            // splitter
            // 
            this.splitter.BackgroundImage = ((Image)(resources.GetObject("splitter.BackgroundImage")));
            this.splitter.BackgroundImageLayout = ImageLayout.Stretch;
            this.splitter.Cursor = Cursors.HSplit;
            this.splitter.Location = new Point(0, 148);
            this.splitter.Name = "splitter";
            this.splitter.Pixels = 5;
            this.splitter.Size = new Size(395, 5);
            this.splitter.TabIndex = 0;
            this.splitter.Visible = false;
            // 
            // pnlChart
            // 
            this.pnlChart.Controls.Add(this.ChartCtrl);
            this.pnlChart.Controls.Add(this.tsInfo2);
            this.pnlChart.Location = new Point(0, 153);
            this.pnlChart.Name = "pnlChart";
            this.pnlChart.PanelType = DashBoardPanelTypeEnum.Panel;
            this.pnlChart.Size = new Size(395, 143);
            this.pnlChart.Spread = 50D;
            this.pnlChart.TabIndex = 1;
            this.pnlChart.Visible = false;
            // 
            // tsInfo2
            // 
            this.tsInfo2.AutoSize = false;
            this.tsInfo2.BackColor = Color.White;
            this.tsInfo2.BackgroundImageLayout = ImageLayout.Stretch;
            this.tsInfo2.GripStyle = ToolStripGripStyle.Hidden;
            this.tsInfo2.Items.AddRange(new ToolStripItem[] {
            this.tbDesign2,
            this.tbEdit2,
            this.tlCaption2,
            this.tbCancel2});
            this.tsInfo2.Location = new Point(0, 0);
            this.tsInfo2.Name = "tsInfo2";
            this.tsInfo2.Padding = new Padding(0);
            this.tsInfo2.RenderMode = ToolStripRenderMode.System;
            this.tsInfo2.Size = new Size(395, 25);
            this.tsInfo2.Stretch = true;
            this.tsInfo2.TabIndex = 2;
            this.tsInfo2.ItemClicked += new ToolStripItemClickedEventHandler(this.tsInfo1_ItemClicked);
            this.tsInfo2.MouseDown += new MouseEventHandler(this.tsInfo1_MouseDown);
            // 
            // tbDesign2
            // 
            this.tbDesign2.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tbDesign2.Enabled = false;
            this.tbDesign2.Image = ((Image)(resources.GetObject("tbDesign2.Image")));
            this.tbDesign2.ImageTransparentColor = Color.Magenta;
            this.tbDesign2.Name = "tbDesign2";
            this.tbDesign2.Size = new Size(23, 22);
            this.tbDesign2.Text = "Design";
            this.tbDesign2.ToolTipText = "Design";
            this.tbDesign2.Visible = false;
            this.tbDesign2.Click += new EventHandler(this.tbDesign_Click);
            // 
            // tbEdit2
            // 
            this.tbEdit2.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tbEdit2.Enabled = false;
            this.tbEdit2.Image = ((Image)(resources.GetObject("tbEdit2.Image")));
            this.tbEdit2.ImageTransparentColor = Color.Magenta;
            this.tbEdit2.Name = "tbEdit2";
            this.tbEdit2.Size = new Size(23, 22);
            this.tbEdit2.Text = "Edit";
            this.tbEdit2.ToolTipText = "Edit";
            this.tbEdit2.Visible = false;
            this.tbEdit2.Click += new EventHandler(this.tbEdit_Click);
            // 
            // tlCaption2
            // 
            this.tlCaption2.BackColor = Color.Transparent;
            this.tlCaption2.Name = "tlCaption2";
            this.tlCaption2.Size = new Size(117, 22);
            this.tlCaption2.Text = "Loading report chart...";
            // 
            // tbCancel2
            // 
            this.tbCancel2.Alignment = ToolStripItemAlignment.Right;
            this.tbCancel2.AutoSize = false;
            this.tbCancel2.BackColor = Color.Transparent;
            this.tbCancel2.BackgroundImageLayout = ImageLayout.Stretch;
            this.tbCancel2.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tbCancel2.Enabled = false;
            this.tbCancel2.ImageTransparentColor = Color.Magenta;
            this.tbCancel2.Name = "tbCancel2";
            this.tbCancel2.Size = new Size(59, 22);
            this.tbCancel2.Text = "Cancel";
            this.tbCancel2.TextDirection = ToolStripTextDirection.Horizontal;
            this.tbCancel2.Click += new EventHandler(this.tbCancel_Click);
            // 
            // pnlInfo
            // 
            this.pnlInfo.Anchor = AnchorStyles.None;
            this.pnlInfo.BorderStyle = BorderStyle.FixedSingle;
            this.pnlInfo.Controls.Add(this.btnCancel);
            this.pnlInfo.Controls.Add(this.label1);
            this.pnlInfo.Controls.Add(this.pictureBox1);
            this.pnlInfo.Location = new Point(44, 103);
            this.pnlInfo.Name = "pnlInfo";
            this.pnlInfo.Size = new Size(306, 64);
            this.pnlInfo.TabIndex = 4;
            this.pnlInfo.Visible = false;
            // 
            // btnCancel
            // 
            this.btnCancel.FlatAppearance.MouseDownBackColor = Color.Red;
            this.btnCancel.FlatAppearance.MouseOverBackColor = Color.FromArgb(255, 192, 192);
            this.btnCancel.ForeColor = Color.Black;
            this.btnCancel.Location = new Point(241, 34);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(59, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // label1
            // 
            this.label1.BackColor = Color.Transparent;
            this.label1.ForeColor = Color.Black;
            this.label1.Location = new Point(63, 4);
            this.label1.Name = "label1";
            this.label1.Size = new Size(237, 27);
            this.label1.TabIndex = 1;
            this.label1.Text = "Please wait, connecting to server and executing your query...";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new Point(4, 4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(53, 51);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // pnlException
            // 
            this.pnlException.Anchor = AnchorStyles.None;
            this.pnlException.BorderStyle = BorderStyle.FixedSingle;
            this.pnlException.Controls.Add(this.btnDetails);
            this.pnlException.Controls.Add(this.lblError);
            this.pnlException.Controls.Add(this.pictureBox2);
            this.pnlException.Location = new Point(44, 103);
            this.pnlException.Name = "pnlException";
            this.pnlException.Size = new Size(306, 64);
            this.pnlException.TabIndex = 7;
            this.pnlException.Visible = false;
            // 
            // btnDetails
            // 
            this.btnDetails.FlatAppearance.BorderSize = 0;
            this.btnDetails.FlatStyle = FlatStyle.Flat;
            this.btnDetails.Location = new Point(275, 34);
            this.btnDetails.Name = "btnDetails";
            this.btnDetails.Size = new Size(25, 23);
            this.btnDetails.TabIndex = 2;
            this.btnDetails.Text = "...";
            this.btnDetails.UseVisualStyleBackColor = true;
            this.btnDetails.Click += new EventHandler(this.btnDetails_Click);
            // 
            // lblError
            // 
            this.lblError.BackColor = Color.Transparent;
            this.lblError.ForeColor = Color.Black;
            this.lblError.Location = new Point(63, 4);
            this.lblError.Name = "lblError";
            this.lblError.Size = new Size(209, 46);
            this.lblError.TabIndex = 1;
            this.lblError.Text = "Error has occured.";
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new Point(4, 4);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(53, 51);
            this.pictureBox2.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 0;
            this.pictureBox2.TabStop = false;
            // 
            // ReportViewerControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.pnlException);
            this.Controls.Add(this.pnlInfo);
            this.Controls.Add(this.pnlMain);
            this.DoubleBuffered = true;
            this.Name = "ReportViewerControl";
            this.Size = new Size(395, 296);
            this.Load += new EventHandler(this.ReportViewerControl_Load);
            this.MouseEnter += new EventHandler(this.ReportViewerControl_MouseEnter);
            ((System.ComponentModel.ISupportInitialize)(this.ChartCtrl)).EndInit();
            this.pnlMain.ResumeLayout(false);
            this.pnlTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TableCtrl)).EndInit();
            this.tsInfo1.ResumeLayout(false);
            this.tsInfo1.PerformLayout();
            this.pnlChart.ResumeLayout(false);
            this.tsInfo2.ResumeLayout(false);
            this.tsInfo2.PerformLayout();
            this.pnlInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnlException.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
        }

        String graphCaptionMeasure = String.Empty;
        String tableCaptionFilter = String.Empty;
        private void AC_SetCaption(VisualizationModeEnum newMode)
        {
            // The Caption setter writes back to the active analysis and also updates Text and both
            // strips.
            Caption = activeReport.Caption;
        }

        private void CP2_SetCaption(VisualizationModeEnum newMode)
        {
            string graphCaption = string.Empty;

            graphCaptionMeasure = string.Empty;
            tableCaptionFilter = string.Empty;
            
            // With no report, the caption becomes the "no report" text.
            tableCaptionFilter = activeReport != null ? activeReport.Caption : Language.WINCTRL_RprtVwCtrl_NoRprt ;


            if (newMode == VisualizationModeEnum.Graph || newMode == VisualizationModeEnum.TableAndGraph)
            {
                graphCaptionMeasure += " - ";
                foreach (Member m in (activeReport as Report ).GraphMeasures)
                    graphCaptionMeasure += string.Format("{0}, ", m.Caption == string.Empty ? Language.WINCTRL_RprtVwCtrl_DefMsr : m.Caption);
                // This drops the trailing ", " left by the loop. For measures "Sales" and "Cost"
                // the string goes from " - Sales, Cost, " to " - Sales, Cost".
                graphCaptionMeasure = graphCaptionMeasure.Substring(0, graphCaptionMeasure.Length - 2);
            }

            // This strips the leading " - " so the chart strip can show the measures alone. For
            // example, " - Sales, Cost" becomes "Sales, Cost". A value of three characters or
            // fewer is taken as it stands.
            if (graphCaptionMeasure.Length > 3)
                graphCaption = graphCaptionMeasure.Substring(3, graphCaptionMeasure.Length - 3);
            else
                graphCaption = graphCaptionMeasure;

            if (activeReport != null && activeReport is CP3.Report)
            {
                bool hasMdxFilter = false;
                // hasMdxFilter is true only when the MDX has a WHERE expression with a non-empty
                // value.
                if ((activeReport as CP3.Report).Query.MDX != null)
                    hasMdxFilter =(activeReport as CP3.Report).Query.MDX.MDXExpression.WhereExpression != null ? !string.IsNullOrEmpty((activeReport as CP3.Report).Query.MDX.MDXExpression.WhereExpression.Value) : false ;

                QueryStructure structure = (QueryStructure)(activeReport as PlayerReport).DataStructure;
                Query query = (activeReport as PlayerReport).Query;
                List<string>filters =new List<string> ();
                string finalPostFilter = string.Empty;

                if (query.DataSource is XmlaDataSource )
                {
                    XmlaDataSource xmlSource = (XmlaDataSource)query.DataSource;

                    if (xmlSource != null && xmlSource.Xmla != null && xmlSource.Xmla.Structure.FilterElements != null)
                        foreach (Coord c in xmlSource.Xmla.Structure.FilterElements)
                        {
                            // Filters on a hierarchy's default member are left out of the caption,
                            // and a caption already listed is not added twice.
                            if (!structure.Cube.HierarchyDefaultMembers.Contains(c.UniqueName) && !filters.Contains(c.Caption))
                                filters.Add(c.Caption);
                        }
                    else
                        if (hasMdxFilter)  filters.Add("***");
                }
                else if (query.DataSource is CellSetDataSource )
                {
                    CellSetDataSource cellSource = query.DataSource as CellSetDataSource;
                    
                    // A cell set shows the "***" marker when its filter axis has at least one
                    // position or the query has a non-empty WHERE clause.
                    if (cellSource != null && (cellSource.CellSet .FilterAxis != null && cellSource.CellSet.FilterAxis.Positions!= null && cellSource.CellSet.FilterAxis.Positions.Count > 0  || hasMdxFilter))
                        filters.Add("***");
                }

                if (filters.Count > 0)
                {
                    foreach (string s in filters)
                        finalPostFilter += ",  " + s;
                    // Each entry was prefixed with ",  " (three characters), and Substring(3)
                    // removes only the first prefix. For example, filters "Year" and "Region" on
                    // report "Sales" give "Sales (Year,  Region)".
                    tableCaptionFilter = string.Format("{0} ({1})", tableCaptionFilter, finalPostFilter.Substring(3));
                }
            }

            // Assigned only when changed, to avoid needless relayout of the strip.
            if (tlCaption1.Text != tableCaptionFilter)
                tlCaption1.Text = tableCaptionFilter;

            // In Graph mode the table strip is hidden (see InitMode), so the chart strip also
            // carries the report caption and filters. Only TableAndGraph mode shows the measures
            // alone, because the table strip above it already shows the caption.
            if (tlCaption2.Text != graphCaptionMeasure)
            {
                if (ActiveAnalysis is CP3.Report)
                {
                    if ((ActiveAnalysis as CP3.Report).Mode == VisualizationModeEnum.TableAndGraph)
                        tlCaption2.Text = graphCaption;
                    else
                        tlCaption2.Text = tableCaptionFilter + graphCaptionMeasure;
                }
                else if (ActiveAnalysis is DashBoard)
                    tlCaption2.Text = tableCaptionFilter + graphCaptionMeasure;
                else
                    tlCaption2.Text = graphCaption;
            }
        }

        internal Image InfoPanel1Image
        {
            get { return tsInfo1.BackgroundImage; }
            set { SetPanelImage(tsInfo1, value); }
        }

        internal Image InfoPanel2Image
        {
            get { return tsInfo2.BackgroundImage; }
            set { SetPanelImage(tsInfo2, value); }
        }


        internal bool InfoPanel1Visible
        {
            get { return tsInfo1 .Visible ;}
            set { tsInfo1 .Visible = value ;}
        }

        internal bool InfoPanel2Visible
        {
            get { return tsInfo2.Visible; }
            set { tsInfo2.Visible = value; }
        }
        private void SetPanelImage(ToolStrip p,  Image i)
        {
            p.BackgroundImage =  i;
        }

        internal Color SplitterColor
        {
            get { return splitter.BackColor; }
            set { splitter.BackColor = value; }
        }

        private void InitializeTable(IOlapControl parentControl)
        {
            TableCtrl.Viewer = parentControl;
            TableCtrl.ActiveAnalysis = activeReport;
        }

        private void InitializeChart()
        {
            // The chart draws from the table control, so the table is set up even in Chart mode,
            // where it is hidden.
            ChartCtrl.Grid = TableCtrl;
        }

        private void InitMode(VisualizationModeEnum newMode)
        {
            // Same "block" marker as in SetOrientation. It is cleared at the end of this method.
            pnlMain.Tag = "block";

            Clear();
            SetCaption(newMode);

            bool
                hasTable = true,
                hasChart = false,
                toolVisible1 = true,
                toolVisible2 = true;

            mode = newMode;

            switch (mode)
            {
                case VisualizationModeEnum.HorizontalTable:
                case VisualizationModeEnum.Document:

                    // Everything except the caption strip is removed from the table panel before
                    // the document viewer is added.
                    List<Control> lstC = new List<Control>();
                    foreach (Control c in pnlTable.Controls)
                        if (c != tsInfo1)
                            lstC.Add(c);

                    foreach (Control c in lstC)
                        pnlTable.Controls.Remove(c);

                    pnlTable.Visible = true;
                    // An existing viewer is cleared and reused. Its handlers are detached first so
                    // the re-adds below do not double them.
                    if (documentViewerControl != null)
                    {
                        documentViewerControl.Clear();
                        documentViewerControl.OnSelectedAnalysisChanged -= documentViewerControl_OnSelectedAnalysisChanged;
                        documentViewerControl.OnActiveAnalysisPropertyChanged -= documentViewerControl_OnActiveAnalysisPropertyChanged;
                    }
                    else
                        documentViewerControl = new DocumentViewerControl();

                    documentViewerControl.Dock = DockStyle.Fill;
                    pnlTable.Controls.Add(documentViewerControl);

                    documentViewerControl.OnSelectedAnalysisChanged += documentViewerControl_OnSelectedAnalysisChanged;
                    documentViewerControl.OnActiveAnalysisPropertyChanged += documentViewerControl_OnActiveAnalysisPropertyChanged;
                    break;

                case VisualizationModeEnum.Table:
                    // Leaving Document or HorizontalTable drops the document viewer, so
                    // GetActiveAnalysis reads from the table from then on.
                    documentViewerControl = null;
                    InitializeTable(this);
                    
                    if (pnlTable.Controls.Contains (TableCtrl ) == false)
                    {
                        pnlTable.Controls.Clear();
                        pnlTable.Controls.Add(TableCtrl);
                    }
                    break;

                case VisualizationModeEnum.TableAndGraph:
                    documentViewerControl = null;
                    InitializeTable(this);
                    InitializeChart();
                    
                    if (pnlTable.Controls.Contains (TableCtrl ) == false)
                    {
                        pnlTable.Controls.Clear();
                        pnlTable.Controls.Add(TableCtrl);
                    }

                    if (pnlChart.Controls.Contains(ChartCtrl) == false)
                    {
                        pnlChart.Controls.Clear();
                        pnlChart.Controls.Add(ChartCtrl);
                    }
                    
                    hasChart = true;
                    
                    break;

                case VisualizationModeEnum.Graph:
                    documentViewerControl = null;
                    InitializeTable(this);
                    InitializeChart();

                    if (pnlChart.Controls.Contains(ChartCtrl) == false)
                    {
                        pnlChart.Controls.Clear();
                        pnlChart.Controls.Add(ChartCtrl);
                    }
                    hasTable = false;
                    hasChart = true;
                    // In Chart mode only the chart strip is shown, which is why CP2_SetCaption
                    // puts the report caption on it.
                    toolVisible1 = false;

                    break;
                case VisualizationModeEnum.Map:
                    // The map of the report's geo members takes the table panel; the table and
                    // chart stay set up as in Chart mode, since the viewer reads its analysis
                    // there, and the map shows them below itself while the GeoQuery's
                    // TableVisible (or MiniChartVisible) and ChartVisible are set.
                    documentViewerControl = null;
                    InitializeTable(this);
                    InitializeChart();
                    if (mapViewerControl == null)
                        mapViewerControl = new MapViewerControl() { Dock = DockStyle.Fill };
                    if (pnlTable.Controls.Contains(mapViewerControl) == false)
                    {
                        pnlTable.Controls.Clear();
                        pnlTable.Controls.Add(mapViewerControl);
                        pnlTable.Controls.Add(tsInfo1);
                    }
                    mapViewerControl.Document = activeReport as IAnalysisDocumentAC;
                    break;
                case VisualizationModeEnum.None:
                    break;
            }

            SetPanelVisibility(hasTable, hasChart);
            tsInfo1.Visible = toolVisible1;
            tsInfo2.Visible = toolVisible2;
            // The second strip never shows edit or design buttons. They exist only on the table
            // strip.
            tbEdit2.Visible = tbDesign2.Visible = false;

            pnlMain.Tag = null;
        }

        private void documentViewerControl_OnActiveAnalysisPropertyChanged(IAnalysis analysis, string property)
        {
            if (OnActiveAnalysisPropertyChanged != null)
                OnActiveAnalysisPropertyChanged(analysis, property);
        }

        private void documentViewerControl_OnSelectedAnalysisChanged(object sender, IAnalysis analysis)
        {
            if (OnSelectedAnalysisChanged != null)
                OnSelectedAnalysisChanged(this, analysis);
        }
    }
}
