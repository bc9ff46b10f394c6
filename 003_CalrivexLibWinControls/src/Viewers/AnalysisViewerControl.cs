/*
 * Shows one analysis document, either a single report or a dashboard of reports, inside a WinForms
 * user control. It lays the document out as nested DashboardPanel groups with one
 * ReportViewerControl per layout key, plus optional parameter grids. Showing a document goes from
 * ShowReport through Invoke to ShowReportInternal. That method rebuilds the layout when the
 * document changes, binds parameter grids and queues an ExecuteCommand on RENDARA for each
 * sub-report. Commands raised by the child viewers come back through PopMenu_OnExecutionRequested
 * to ExecuteCommand, which moves them to the UI thread and then queues them, runs them directly or
 * opens a dialog first. The string-keyed dictionaries reportControls, panels and parameterGrids
 * hold the state, together with activeAnalysis and lastSelectedReport; Clear resets every one of
 * them except parameterGrids.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Calrivex.i18n;
using System.Threading;
using Calrivex.Lib.Core;
using Calrivex.Lib.Olap;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Layout;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Expressions;
using Calrivex.Lib.Olap.Core.Parameters;
using Calrivex.Lib.WinControls.Commands;
using Calrivex.Lib.WinControls.Containers;
using Calrivex.Lib.WinControls.Forms;
using Calrivex.Lib.Olap.Mdx;
using Calrivex.Lib.Olap.Mdx.Parameters;
using Calrivex.Lib.Olap.Mdx.Transformations;
using Calrivex.Lib.WinControls.Parameters;
using Mdx = Calrivex.Lib.WinControls.Commands.Mdx;
using System.Diagnostics;
using Calrivex.Lib.Olap.Data;
using System.Collections;
using System.IO;
using Image = System.Drawing.Image;
using Point = System.Drawing.Point;
using Calrivex.Orion.Documents;
using Calrivex.Licensing;
using Calrivex.Lib.Olap.Structure;
using Calrivex.Lib.WinControls.Repository.Controls;
using Calrivex.Lib.Olap.Core;
using BorderStyle = System.Windows.Forms.BorderStyle;

namespace Calrivex.Lib.WinControls.Viewers
{
    /// <summary>
    /// Docking(Ask) lets a designer offer docking for the control, ToolboxItem(false) keeps it out
    /// of the toolbox, and LicenseProvider names CalrivexLicenseProvider as the license provider
    /// type for this class.
    /// </summary>
    [Docking(DockingBehavior.Ask)
        , ToolboxItem(false), System.ComponentModel.LicenseProvider(typeof(CalrivexLicenseProvider)), ComVisible(false)]
    public class AnalysisViewerControl : UserControl, IDocumentWindow, IAnalysisProvider, INewDocumentWindowProvider
    {
        /// <summary>
        /// Gets a fresh identifier from PID.NewPID when the control is constructed; Identification
        /// exposes it and lets callers replace it.
        /// </summary>
        internal IPID id = PID.NewPID();
        private string key;
        private string description;
        /// <summary>
        /// Holds layout panels and parameter panels keyed by element key or parameters ID. Entries
        /// are added with Add, which throws on a duplicate key, so Clear must run before a layout
        /// is built a second time.
        /// </summary>
        private SortedList<string, Panel> panels = new SortedList<string, Panel>();
        /// <summary>
        /// Holds one viewer per layout element identification key, created by CreateReportControl.
        /// Because the list is sorted, Values[0] is the viewer with the smallest key, and several
        /// methods use that viewer as the default.
        /// </summary>
        private SortedList<string, IOlapControl> reportControls = new SortedList<string, IOlapControl>();
        /// <summary>
        /// Holds parameter grids keyed by IParameters.ID. Clear does not empty this list, so a grid
        /// outlives a layout rebuild and ShowReportInternal can put it back into the new panel.
        /// </summary>
        private SortedList<string, PGrid> parameterGrids = new SortedList<string, PGrid>();

        /// <summary>
        /// Taken by ShowReportInternal so that two calls cannot rebuild the layout at the same
        /// time.
        /// </summary>
        object locker = new object();
        /// <summary>
        /// Backing delegate for OnActiveAnalysisChanged; ShowReportInternal invokes it after a
        /// top-level document has been shown.
        /// </summary>
        ActiveAnalysisChanged kz;
        /// <summary>
        /// Backing delegate for OnSelectedAnalysisChanged; SolveOlapControlFocus and the dashboard
        /// default selection in ShowReportInternal invoke it.
        /// </summary>
        SelectedAnalysisChanged la;
        /// <summary>
        /// Backing delegate for OnActiveAnalysisPropertyChanged; it forwards property changes
        /// reported by child viewers.
        /// </summary>
        ActiveAnalysisPropertyChanged lb;
        /// <summary>
        /// Passed to the OpenDocumentCommand entries in viewer menus and to ControlPanelControl, so
        /// those can open documents in another window.
        /// </summary>
        NewWindowDelegate newWindow;
        /// <summary>
        /// The document currently laid out; Clear sets it to null, and most helpers here read it
        /// without a null check.
        /// </summary>
        IAnalysis activeAnalysis;
        /// <summary>
        /// Tracks which report inside the document has the selection; it backs SelectedAnalysis and
        /// SelectedViewer and is updated by SolveOlapControlFocus.
        /// </summary>
        Calrivex.Lib.Core.IAnalysis lastSelectedReport;
        Calrivex.Lib.Extensions.IExecutableCommand deleteCommand;
        /// <summary>
        /// Filled when a report menu is built in InitalizeReportControl_Report, where the save
        /// command is shared between the viewer and this control.
        /// </summary>
        Calrivex.Lib.Extensions.IExecutableCommand saveCommand;
        Calrivex.Lib.Extensions.IExecutableCommand saveAsStaticCommand;
        /// <summary>
        /// Queued as is by the parameterless Execute method.
        /// </summary>
        Calrivex.Lib.Extensions.IExecutableCommand loadCommand;

        SortedList<string, IOlapControl> PreviousControls = new SortedList<string, IOlapControl>();
        /// <summary>
        /// Taken by CreateLayoutInternal. It is separate from locker, so ShowReportInternal can
        /// call CreateLayout while still holding locker.
        /// </summary>
        private object layout_locker = new object();
        private int lastSelectedGroup = -1;
        private int lastSelectedPanel = -1;

        private System.ComponentModel.IContainer components = null;
        private SimpleSplitter splitterTop;
        /// <summary>
        /// Strip docked above content that holds the linked-parameter grid or the top layout
        /// element; it stays hidden until one of them is placed in it.
        /// </summary>
        private Panel top;
        private SaveFileDialog dialogSave;
        /// <summary>
        /// Fills the area below top. It receives the dashboard groups, or a replacement control
        /// such as a folder view or control panel.
        /// </summary>
        private DashboardPanel content;

        /// <summary>
        /// Lets SetCaption call itself again on the UI thread through Invoke.
        /// </summary>
        private delegate void SetCaptionDelegate(string c);

        #region Constructors
        /// <summary>
        /// Calls CreateControl right after InitializeComponent so the handle is requested before a
        /// document is loaded. ShowReport throws without a handle, and CreateLayout uses Invoke.
        /// </summary>
        public AnalysisViewerControl()
        {
            InitializeComponent();
            CreateControl();
            GotFocus += ReportViewer_GotFocus;
            Resize += AnalysisViewerControl_Resize;
            // Only DragEnter and DragDrop are wired, so a drop is accepted or refused based on the
            // state at the moment the drag enters.
            AllowDrop = true;
            DragEnter += AnalysisViewerControl_DragEnter;
            DragDrop += AnalysisViewerControl_DragDrop;
        }

        private void AnalysisViewerControl_DragOver(object sender, DragEventArgs e)
        {
        }

        private void AnalysisViewerControl_DragLeave(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Accepts a drag only while a DashBoard is active. For any other document, or none, it
        /// shows the No cursor and returns early.
        /// </summary>
        private void AnalysisViewerControl_DragEnter(object sender, DragEventArgs e)
        {
            if (activeAnalysis == null || activeAnalysis is DashBoard == false)
            {
                Cursor.Current = Cursors.No;
                e.Effect = DragDropEffects.Move;
                return;
            }
            Cursor.Current = Cursors.Hand;
            e.Effect = e.AllowedEffect;
        }

        /// <summary>
        /// Accepts a drop only on a dashboard that receives exactly one file name in the FileNameW
        /// clipboard format. It loads that file on the UI thread and queues an ExecuteCommand for
        /// the first loaded document.
        /// </summary>
        public void AnalysisViewerControl_DragDrop(object sender, DragEventArgs e)
        {
            if (activeAnalysis != null && activeAnalysis is DashBoard)
            {
                Control c = GetChildAtPoint(MousePosition);

                List<string> list = new List<string>();
                list.AddRange(e.Data.GetFormats(true));
                // Data that carries no FileNameW format, such as dragged text, is ignored without
                // any message.
                if (list.Contains("FileNameW") == false) return;
                object data = e.Data.GetData("FileNameW");
                // A drop of two or more files is ignored, as is one whose data is not a string
                // array.
                if ((data is string[]) == false || ((string[])data).Length != 1) return;
                string fileName = ((string[])data)[0];

                LoadCommand l = null;

                // Load runs synchronously here, so a slow file blocks the UI thread until it
                // finishes.
                l = Calrivex.Lib.WinControls.Commands.LoadCommand.NewLoadCommand(fileName);
                l.Load();

                // Only Documents[0] is used, converted with as Report, and the command is handed
                // to the RENDARA queue.
                ExecuteCommand e1 = new ExecuteCommand((IExecutableObject)l.Documents[0] as Report);
                RENDARA.Enqueue(e1);
            }
        }

        /// <summary>
        /// Stretches each viewer to its parent's size whenever the two differ. A viewer without a
        /// parent is skipped. DoEvents after each resize processes pending messages before the next
        /// viewer is handled.
        /// </summary>
        private void AnalysisViewerControl_Resize(object sender, EventArgs e)
        {
            Control crv;
            foreach (object oi in reportControls.Values)
            {
                crv = (Control)oi;
                if (crv.Parent == null) continue;
                if (crv.Parent.Size != crv.Size)
                {
                    crv.Width = crv.Parent.Width;
                    crv.Height = crv.Parent.Height;
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            Control rvc;
            if (reportControls.Count > 0)
            {
                rvc = (Control)reportControls.Values[0];
            }
        }
        /// <summary>
        /// Stores newWindow before calling LoadDocument, so the delegate is already set while the
        /// document loads.
        /// </summary>
        public AnalysisViewerControl(NewWindowDelegate newWindow, IAnalysisDocumentAC d): this()
		{
            this.newWindow = newWindow;
            LoadDocument(d);
		}
		/// <summary>
		/// Creates an empty viewer that still opens new windows through the given delegate.
		/// </summary>
		public AnalysisViewerControl(NewWindowDelegate newWindow):this(newWindow, null)
		{
		}

        /// <summary>
        /// Loads the document with no new-window delegate, so OpenDocumentCommand entries get a
        /// null delegate.
        /// </summary>
        public AnalysisViewerControl(IAnalysisDocumentAC d)
            : this(null, d)
        {
        }
        #endregion

        /// <summary>
        /// Builds the info text from the selected viewer's table using last minus first data
        /// indices. For example, rows 2..12 and columns 1..5 give 10 rows, 4 columns and 40 cells.
        /// The result is an empty string when nothing is selected, no viewer matches, the viewer is
        /// not a ReportViewerControl or it has no table.
        /// </summary>
        public string GetTableInfoString()
        {
            string result = string.Empty;
            IAnalysis activeAnalysis2 = SelectedAnalysis;
            if (activeAnalysis2 != null)
            {
                if (reportControls.ContainsKey(activeAnalysis2.Identification.Key))
                {
                    IOlapControl ioc = reportControls[activeAnalysis2.Identification.Key];
                    if (ioc is ReportViewerControl)
                    {
                        ReportViewerControl rvc = (ReportViewerControl)ioc;
                        if (rvc.Table != null)
                        {
                            Calrivex.Lib.WinControls.Table.OlapTableControl otc = rvc.Table;
                            result = string.Format(Language.WINCTRL_AnalVwCtrl_InfoStr,
                                                   otc.RowsDataLast - otc.RowsDataFirst, otc.ColumnsDataLast - otc.ColumnsDataFirst,
                                                   (otc.RowsDataLast - otc.RowsDataFirst) *
                                                       (otc.ColumnsDataLast - otc.ColumnsDataFirst));
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Clears the current layout before anything else, so a null document leaves the control
        /// empty. Otherwise OlapCommandHandler.Load receives the document with this control as its
        /// window.
        /// </summary>
        protected void LoadDocument(IAnalysisDocumentAC d)
        {
            Clear();
            if (d == null) return;
            OlapCommandHandler.Load(d,this);
        }

        #region Properties

        #region IExecutableAndOID Members
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IPID Identification
        {
            get { return id; }
            set { id = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public string Key
        {
            get { return key; }
            set { key = value; }
        }
        /// <summary>
        /// Reads and writes the caption of the active analysis and copies a new value into Text.
        /// Either accessor throws NullReferenceException when no analysis is active.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public string Caption
        {
            get
            {
                return this.activeAnalysis.Caption;
            }
            set
            {
                this.activeAnalysis.Caption = value;
                Text = value;
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        #endregion
        #region Events
        /// <summary>
        /// Adds a handler without a lock. The loop reads the current delegate, builds a combined
        /// delegate and installs it with CompareExchange only if the field still holds the value it
        /// read. If another thread changed the field in between, it retries, so no concurrent
        /// subscription is lost.
        /// </summary>
        [Category("Report")]
        public event ActiveAnalysisChanged OnActiveAnalysisChanged
        {
            add
            {
                ActiveAnalysisChanged a, c;
                a = kz;
                do
                {
                    c = a;
                    ActiveAnalysisChanged b = (ActiveAnalysisChanged)System.Delegate.Combine(c, value);
                    a = System.Threading.Interlocked.CompareExchange(ref kz, b, c);
                } while (a != c);
            }
            // Removes a handler with the same compare-and-retry loop; removing a handler that was
            // never added leaves the delegate unchanged.
            remove
            {
                ActiveAnalysisChanged a, c;
                a = kz;
                do
                {
                    c = a;
                    ActiveAnalysisChanged b = (ActiveAnalysisChanged)System.Delegate.Remove(c, value
                        );
                    a = System.Threading.Interlocked.CompareExchange(ref kz, b, c);
                } while (a != c);
            }
        }
        /// <summary>
        /// Uses the same compare-and-retry pattern on la, so concurrent subscribers to selection
        /// changes are not lost.
        /// </summary>
        [Category("Report")]
        public event SelectedAnalysisChanged OnSelectedAnalysisChanged
        {
            add
            {
                SelectedAnalysisChanged a, c;
                a = la;
                do
                {
                    c = a;
                    SelectedAnalysisChanged b = (SelectedAnalysisChanged)System.Delegate.Combine(c, value);
                    a = System.Threading.Interlocked.CompareExchange(ref la, b, c);
                } while (a != c);
            }
            remove
            {
                SelectedAnalysisChanged a, c;
                a = la;
                do
                {
                    c = a;
                    SelectedAnalysisChanged b = (SelectedAnalysisChanged)System.Delegate.Remove(c, value);
                    a = System.Threading.Interlocked.CompareExchange(ref la, b, c);
                } while (a != c);
            }
        }
        /// <summary>
        /// Uses the same compare-and-retry pattern on lb for property-change subscribers.
        /// </summary>
        [Category("Report")]
        public event ActiveAnalysisPropertyChanged OnActiveAnalysisPropertyChanged
        {
            add
            {
                ActiveAnalysisPropertyChanged a, c;
                a = lb;
                do
                {
                    c = a;
                    ActiveAnalysisPropertyChanged b = (ActiveAnalysisPropertyChanged)System.Delegate.Combine(c, value);
                    a = System.Threading.Interlocked.CompareExchange(ref lb, b, c);
                } while (a != c);
            }
            remove
            {
                ActiveAnalysisPropertyChanged a, c;
                a = lb;
                do
                {
                    c = a;
                    ActiveAnalysisPropertyChanged b = (ActiveAnalysisPropertyChanged)System.Delegate.Remove(c, value);
                    a = System.Threading.Interlocked.CompareExchange(ref lb, b, c);
                } while (a != c);
            }
        }
        #endregion

        #region INewDocumentWindowProvider Members
        /// <summary>
        /// Changing this later does not touch OpenDocumentCommand entries already built into viewer
        /// menus; only menus and control panels created afterwards see the new delegate.
        /// </summary>
        public NewWindowDelegate NewWindow
        {
            get { return newWindow; }
            set { newWindow = value; }
        }
        #endregion


        /// <summary>
        /// Exposes the live dictionary. Replacing it does not wire or unwire any viewer event
        /// handlers.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SortedList<string, IOlapControl> ReportControls
        {
            get { return reportControls; }
            set { reportControls = value; }
        }

        /// <summary>
        /// Resets the control to an empty state. Viewer event handlers are unhooked before the
        /// viewers are dropped, so detached viewers no longer call back into this control. Any
        /// exception inside is swallowed, so activeAnalysis and lastSelectedReport are still reset.
        /// parameterGrids is not touched.
        /// </summary>
        public void Clear()
        {
            try
            {
                // Returns early only when everything is already empty and content exists with no
                // children; in every other state the full teardown runs.
                if (activeAnalysis == null && panels.Values.Count == 0 && reportControls.Values.Count == 0 &&
                    reportControls.Count == 0 && panels.Count == 0 && content != null && content.Controls.Count == 0)
                    return;
                // Each viewer has the same five handlers that CreateReportControl attached; they
                // are removed here.
                foreach (IOlapControl crv in reportControls.Values)
                {
                    crv.OnExecutionRequested -= PopMenu_OnExecutionRequested;
                    crv.OnActiveAnalysisChanged -= ReportViewer_OnActiveAnalysisChanged;
                    crv.OnActiveAnalysisPropertyChanged -= ReportViewer_OnActiveAnalysisPropertyChanged;
                    crv.OnSelectedAnalysisChanged -= ReportViewer_OnSelectedAnalysisChanged;
                    ((Control) crv).Enter -= ReportViewer_Enter;
                }
                // Children are detached from every panel before the dictionary is emptied, so
                // reused parameter grids can be placed in a new panel later.
                foreach (Panel p in panels.Values) p.Controls.Clear();
                panels.Clear();
                if (top != null) top.Controls.Clear();
                if (content != null) content.Controls.Clear();
                reportControls.Clear();
            }
            catch
            {
            }
            // Placed after the try block so a failed teardown still forgets the old document and
            // the old selection.
            activeAnalysis = null;
            lastSelectedReport = null;
        }
        /// <summary>
        /// The setter goes through ShowReport, so assigning it marshals onto the UI thread and
        /// throws if the handle is not created yet.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IAnalysis ActiveAnalysis
        {
            get { return activeAnalysis; }
            set
            {
                ShowReport(value);
            }
        }

		/// <summary>
		/// Returns the active analysis viewed as a report provider, or null when none is active;
		/// sub-report enumeration throughout the control goes through it.
		/// </summary>
		IReportProvider ActiveReportProvider
		{
			get
			{
			    return activeAnalysis != null && activeAnalysis != null ? activeAnalysis : null;
			}
		}

        /// <summary>
        /// Picks a command collection in this order: the selected viewer's, the active analysis's
        /// own viewer's, the first viewer's when a dashboard is active, otherwise null.
        /// </summary>
        internal CommandCollection SelectedReportCommands
        {
            get
            {
                if (SelectedAnalysis != null && reportControls.ContainsKey(SelectedAnalysis.Identification.Key))
                    return reportControls[SelectedAnalysis.Identification.Key].Commands;
                    
                if (activeAnalysis != null && reportControls.ContainsKey(activeAnalysis.Identification.Key))
                    return reportControls[activeAnalysis.Identification.Key].Commands;
                
                if (activeAnalysis is DashBoard)
                {
                    return reportControls.Values[0].Commands;
                }
                return null;

            }
        }

        /// <summary>
        /// Returns null both when no analysis is active and when the active one exposes no
        /// parameters.
        /// </summary>
        internal IParameterProvider ParameterProvider
        {
            get
            {
                if (activeAnalysis == null) return null;

                if (activeAnalysis is IParameterProvider)
                    return ((IParameterProvider)activeAnalysis);

                return null;
            }
        }
        /// <summary>
        /// Treats the active analysis as a PlayerReport; it is false when no analysis is active.
        /// </summary>
        internal bool HasLinkedParameters
        {
            get { return activeAnalysis != null ? ((PlayerReport)activeAnalysis).HasLinkedParameters : false; }
        }
        /// <summary>
        /// Like HasLinkedParameters, treats the active analysis as a PlayerReport; it is null when
        /// no analysis is active.
        /// </summary>
        internal IParameters LinkedParameters
        {
            get { return activeAnalysis != null ? ((PlayerReport)activeAnalysis).LinkedParameters : null; }
        }

        /// <summary>
        /// The setter only stores the value. Unlike SolveOlapControlFocus, it changes no caption
        /// highlight and raises no event.
        /// </summary>
        public IAnalysis SelectedAnalysis
        {
            get { return lastSelectedReport; }
            set
            {
                lastSelectedReport = value;
            }
        }
        #endregion


        /// <summary>
        /// Requires a window handle and throws otherwise. Invoke runs ShowReportInternal on the UI
        /// thread and blocks the caller until it returns.
        /// </summary>
        protected void ShowReport(IAnalysis a)
        {
            if (IsHandleCreated == false)
                throw new Exception("AnalysisViewerControl.ShowReport() - Handle is not created.");
            Invoke(new ShowAnalysisDelegate(ShowReportInternal), a);
        }
        /// <summary>
        /// Shows analysis a. A null value clears the control. A different analysis gets a fresh
        /// layout. Parameters are bound, and the reports are either run or, with linked parameters
        /// that do not run automatically, a parameter prompt opens first. Events and dashboard
        /// selection are updated at the end. Any exception goes to RENDARA.DispatchException.
        /// </summary>
        internal void ShowReportInternal(IAnalysis a)
        {
            lock (locker)
            {
                try
                {
                    // Passing null clears an existing document; with nothing shown, it does
                    // nothing.
                    if (a == null)
                    {
                        if (activeAnalysis != null) Clear();
                        return;
                    }
                    // True only for a non-dashboard with no sub-reports, that is a standalone
                    // report shown in its own viewer. A DashBoard, or a report that owns
                    // sub-reports, gives false.
                    bool showReport = !(a is DashBoard) &&
                                      ((a != null && ((IReportProvider) a).Reports.Cast<object>().Count() == 0) || a == null);

                    // Decides whether a is a top-level document. A Report counts when its Key
                    // equals its identification key; any other analysis counts when Key equals
                    // Group. Layout, execution and events run only in that case.
                    bool report;
                    if (a is Report)
                        report = a.Key == a.Identification.Key;
                    else
                        report = a.Key == a.Group;

                    // A rebuild is needed when switching to a different analysis, or on the first
                    // show when no viewer exists yet.
                    bool createLayout = (activeAnalysis != null && activeAnalysis != a) || reportControls.Count == 0 && a != null;
                    #region Set report
                    if (report)
                    {
                        bool analysisChanged = false;
                        if (createLayout)
                        {
                            #region Clear
                            // Requires a to implement ILayoutProvider. CreateLayout clears the
                            // control again inside CreateLayoutInternal, so both calls leave empty
                            // dictionaries behind.
                            Clear();
                            CreateLayout(((ILayoutProvider)a).Layout);
                            #endregion
                        }
                        // Computed before activeAnalysis is overwritten; afterwards the comparison
                        // would always be equal.
                        analysisChanged = createLayout || activeAnalysis != a;
                        activeAnalysis = a;
                        // activeAnalysis must already be set here, because InitializeParameters
                        // reads it through ActiveReportProvider and ParameterProvider.
                        InitializeContainer();
                        InitializeParameters();
                        // When linked parameters do not run automatically, a changed and
                        // initialized analysis opens the dialog for the first linked parameter
                        // instead of running. ChangeParameter refreshes only after the user
                        // confirms.
                        if (analysisChanged && a.IsInitialized && HasLinkedParameters && !LinkedParameters.AutoRun)
                        {
                            ChangeParameter((QueryParameter)LinkedParameters[0]);
                        }
                        else
                        {
                            if (ActiveReportProvider != null)
                            {
                                // Queues one ExecuteCommand per sub-report. Key carries the
                                // document key and Identification.Key the report's key, so each
                                // result reaches the viewer with that key. A report without
                                // sub-reports queues nothing here.
                                foreach (IExecutableObject r in ActiveReportProvider.Reports)
                                {
                                    ExecuteCommand e = new ExecuteCommand(r);
                                    e.Caption = r.Caption;
                                    e.Key = a.Key;
                                    e.Identification.Key = r.Identification.Key;
                                    e.Target = this;
                                    RENDARA.Enqueue(e);
                                }
                            }
                        }
                        if (activeAnalysis != null && activeAnalysis is IParameterProvider)
                        {
                            // The linked-parameter grid is built once per ID, and top is sized to
                            // it. Later it is rebound to the current parameters and moved back
                            // into its panel if a rebuild left it parented elsewhere.
                            if (HasLinkedParameters && a.IsInitialized)
                            {
                                PGrid pg;
                                if (!parameterGrids.ContainsKey(LinkedParameters.ID))
                                {
                                    // CreateParameters looks up panels by the parameters ID, so
                                    // the layout must already contain a panel with that key.
                                    pg = CreateParameters(LinkedParameters);
                                    top.Height = pg.GetExpectedHeight();
                                }
                                else
                                {
                                    pg = parameterGrids[(LinkedParameters.ID)];
                                    pg.Parameters = LinkedParameters;
                                    if (panels.ContainsKey(LinkedParameters.ID) && pg.Parent != panels[LinkedParameters.ID])
                                    {
                                        panels[LinkedParameters.ID].Controls.Clear();
                                        panels[LinkedParameters.ID].Controls.Add(pg);
                                    }
                                }
                                // top starts hidden from InitializeComponent and is shown only
                                // once a linked grid exists.
                                top.Visible = true;
                            }
                        }
                    }
                    #endregion
                    // InitiallizeReportControl indexes reportControls by the analysis key and
                    // throws when no viewer with that key was created.
                    if (showReport) InitiallizeReportControl(a);
                    if (report)
                    {
                        // Raised only for a top-level document, after the viewers and parameters
                        // are in place.
                        if (kz != null)
                            kz(this, activeAnalysis);
                        // Lets the first viewer, by sorted key, decide the initial selection from
                        // whatever it has selected itself.
                        if (reportControls.Count > 0)
                            SolveOlapControlFocus(reportControls.Values[0].SelectedAnalysis,
                                                  (ReportViewerControl) reportControls.Values[0]);
                        // In FormattedAndPrepare mode the report itself becomes the selection,
                        // overriding the choice made just above.
                        if (activeAnalysis != null && activeAnalysis is Report &&
                            ((Report)activeAnalysis).Mode == VisualizationModeEnum.FormattedAndPrepare)
                            SolveOlapControlFocus(activeAnalysis, (ReportViewerControl) reportControls.Values[0]);
                    }

                    // A dashboard shown with nothing selected defaults to group 0, panel 0. The
                    // viewer showing that report gets its caption highlighted, becomes the
                    // selection and raises la; every other ReportViewerControl is unhighlighted.
                    if (ActiveAnalysis!=null && ActiveAnalysis is DashBoard && SelectedAnalysis == null)
                    {
                        DashBoard db = ActiveAnalysis as DashBoard;
                        db.SelectedPanel = 0;
                        db.SelectedGroup = 0;
                        foreach (IOlapControl oc in reportControls.Values)
                        {
                            if (oc.ActiveAnalysis == db.SelectedReport)
                            {
                                if (oc is ReportViewerControl)
                                {
                                    ((ReportViewerControl)oc).CaptionHighlighted = true;
                                    SelectedAnalysis = db.SelectedReport;
                                }
                                if(la != null)
                                    la.Invoke(this, db.SelectedReport);
                            } else
                            {
                                if (oc is ReportViewerControl)
                                {
                                    ((ReportViewerControl) oc).CaptionHighlighted = false;
                                }
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Exceptions do not cross the Invoke boundary; they are handed to
                    // RENDARA.DispatchException.
                    RENDARA.DispatchException(ex, true);
                }
            }
        }

        /// <summary>
        /// Prepares viewer menus for analysis r between BeginInit and EndInit.
        /// SolveOlapControlFocus returns early while a viewer is initializing, so focus changes
        /// during setup are ignored. Cancel is switched off first, and the viewer takes focus only
        /// when this control itself has it.
        /// </summary>
        private void InitiallizeReportControl(IAnalysis r)
        {
            IOlapControl rv = reportControls[r.Identification.Key];
            rv.BeginInit();
            rv.AllowCancel = false;
            if (r is Report)
                InitalizeReportControl_Report(rv, (Report) r);
            else
                InitalizeReportControl_Analysis(rv, r);
            if (rv.ActiveAnalysis != r)
                rv.ActiveAnalysis = r;
            else
                rv.ActiveAnalysis = r;
            if (Focused)
                rv.Focus();
            rv.EndInit();
        }

        /// <summary>
        /// Fills the menu only while it is empty: open in new window, load here, export, export as
        /// static, and an Other options submenu with duplicate document. The two export commands
        /// also become the viewer's save commands.
        /// </summary>
        private void InitalizeReportControl_Analysis(IOlapControl ctrl, IAnalysis r)
        {
            System.Windows.Forms.Application.DoEvents();
            if (ctrl.Commands != null)
                if (ctrl.Commands.Count < 1)
                {
                    ctrl.Commands.Add(new OpenDocumentCommand(NewWindow, Language.WINCTRL_AnalVwCtrl_OpnDoc));
                    ctrl.Commands.Add(new OpenDocumentCommand(this, Language.WINCTRL_AnalVwCtrl_LdDoc));
                    ExportCommand x = new ExportCommand(this, ExportCommand.ExportTypeEnum.Any);
                    ctrl.Commands.Add(x);
                    ExportCommand y = new ExportCommand(this, ExportCommand.ExportTypeEnum.Any, true);
                    ctrl.Commands.Add(y);
                    CommandCollection misc = new CommandCollection(Language.WINCTRL_AnalVwCtrl_OtrOpt);
                    DuplicateDocumentCommand dup0 = new DuplicateDocumentCommand((IAnalysisDocumentAC)activeAnalysis, this);
                    misc.Add(dup0);
                    ctrl.Commands.DuplicateDocumentCommand = misc.DuplicateDocumentCommand = dup0;

                    ctrl.Commands.Add(misc);
                    ctrl.Commands.SaveCommand = x;
                    ctrl.Commands.SaveAsStaticCommand = y;
                }
        }

        /// <summary>
        /// Builds a report viewer's context menu and status image. Non-static reports get MDX
        /// operations; each restricted operation is offered when the report is not read-only, or
        /// when its own bool setting allows it. An Other options submenu and a properties entry
        /// follow. For ReportViewerControl, an image is chosen from the report type and whether the
        /// report sits in a dashboard.
        /// </summary>
        private void InitalizeReportControl_Report(IOlapControl ctrl, CP3.Report r)
        {
            Meta.Document.ReportTypeEnum rt = r != null ? r.ReportType : Meta.Document.ReportTypeEnum.Undefined;
            // A report counts as read-only when the setting sDoWeHaveRestrictions reads exactly
            // "1"; any other value, including a missing one, leaves every operation open.
            bool isReadOnly = ((PlayerReport) r).Settings.GetValue<string>("sDoWeHaveRestrictions") == "1";
            if (r != null && ctrl.ActiveAnalysis != null)
            {
                // When the viewer moves to a different Report, its commands are cleared so the
                // empty-menu check below rebuilds them for the new report.
                if (r != null && ctrl.ActiveAnalysis is CP3.Report && r != ((CP3.Report)ctrl.ActiveAnalysis))
                {
                    ctrl.ActiveAnalysis = r;
                    ctrl.Commands.Clear();
                }
            }
            // The menu is built only when empty, so an existing menu is kept as is on repeated
            // calls for the same report.
            if (ctrl.Commands != null)
                if (ctrl.Commands.Count < 1)
                {
                    ctrl.Commands.Add(new ShowSelectionAsGraph(ctrl));
                    ctrl.Commands.Add(new NoOperationCommand());
                    // Static reports skip every MDX transformation and get only the graph entry, a
                    // separator and the Other options menu.
                    if(r.ReportType!=Meta.Document.ReportTypeEnum.Static)
                    {

                        Mdx.MdxElementOperationCommand so = new Mdx.MdxElementOperationCommand(r, MdxElementTransformationType.SwapAxes,
                                                                                   Language.WINCTRL_AnalVwCtrl_SwpAxs);
                        ctrl.Commands.Add(so);
                        ctrl.Commands.SwapAxesCommand = so;
                        ctrl.Commands.Add(new NoOperationCommand());
                        // Remove is allowed when not read-only or when bRemove is set; the same
                        // pattern follows for bIsolate, bAddDimension, bRemoveDimension,
                        // bDrillDown and bDrillUp.
                        if (!isReadOnly || (isReadOnly && ((PlayerReport) r).Settings.GetValue<bool>("bRemove")))
                            ctrl.Commands.Add(new Mdx.MdxElementOperationCommand(r,
                                                                                 MdxElementTransformationType.
                                                                                     RemoveMember,
                                                                                 Language.WINCTRL_AnalVwCtrl_Rmv));
                        if (!isReadOnly || (isReadOnly && ((PlayerReport) r).Settings.GetValue<bool>("bIsolate")))
                            ctrl.Commands.Add(new Mdx.MdxElementOperationCommand(r,
                                                                                 MdxElementTransformationType.IsolateMember,
                                                                                 Language.WINCTRL_AnalVwCtrl_Islt));
                        // Adds a separator only when the last item is not already one. If both
                        // Remove and Isolate are denied, the separator after Swap axes is still
                        // last, so no second one is added.
                        if (ctrl.Commands[ctrl.Commands.Count - 1] as NoOperationCommand == null)
                            ctrl.Commands.Add(new NoOperationCommand());
                        if (!isReadOnly || (isReadOnly && ((PlayerReport) r).Settings.GetValue<bool>("bAddDimension")))
                            ctrl.Commands.Add(new Mdx.MdxElementOperationCommand(r,
                                                                                 MdxElementTransformationType.
                                                                                     AddElement,
                                                                                 Language.WINCTRL_AnalVwCtrl_AddCbEle));
                        // Offered on every non-static report, whatever the restrictions.
                        ctrl.Commands.Add(new DuplicateCommand((IAnalysisDocumentAC)ActiveAnalysis, this));

                        if (!isReadOnly || (isReadOnly && ((PlayerReport) r).Settings.GetValue<bool>("bRemoveDimension")))
                            ctrl.Commands.Add(new Mdx.MdxElementOperationCommand(r,
                                                                                 MdxElementTransformationType.RemoveDimension,
                                                                                 Language.WINCTRL_AnalVwCtrl_RmvDim)
                                );
                        if (ctrl.Commands[ctrl.Commands.Count - 1] as NoOperationCommand == null)
                            ctrl.Commands.Add(new NoOperationCommand());
                        // Push to filter has no setting override; read-only reports never get it.
                        if (!isReadOnly)
                            ctrl.Commands.Add(new Mdx.MdxElementOperationCommand(r, MdxElementTransformationType.PushToFilter,
                                                                                 Language.WINCTRL_AnalVwCtrl_PshToFltr));
                        if (ctrl.Commands[ctrl.Commands.Count - 1] as NoOperationCommand == null)
                            ctrl.Commands.Add(new NoOperationCommand());
                        // All three drill-down variants share the single bDrillDown switch.
                        if (!isReadOnly || (isReadOnly && ((PlayerReport) r).Settings.GetValue<bool>("bDrillDown")))
                        {
                            ctrl.Commands.Add(new Mdx.MdxElementOperationCommand(r,
                                                                                 MdxElementTransformationType.
                                                                                     DrillDownSet,
                                                                                 Language.WINCTRL_AnalVwCtrl_DrlDwnSt));
                            ctrl.Commands.Add(new Mdx.MdxElementOperationCommand(r,
                                                                                 MdxElementTransformationType.DrillDownLevel,
                                                                                 Language.WINCTRL_AnalVwCtrl_DrlDwnLvl));
                            ctrl.Commands.Add(new Mdx.MdxElementOperationCommand(r,
                                                                                 MdxElementTransformationType.
                                                                                     DrillDownMember,
                                                                                 Language.WINCTRL_AnalVwCtrl_DrlDwnMem));
                        }
                        // The drill-up group brings its own leading separator, added only when the
                        // group is allowed.
                        if (!isReadOnly || (isReadOnly && ((PlayerReport) r).Settings.GetValue<bool>("bDrillUp")))
                        {
                            ctrl.Commands.Add(new NoOperationCommand());
                            ctrl.Commands.Add(new Mdx.MdxElementOperationCommand(r,
                                                                                 MdxElementTransformationType.
                                                                                     DrillUpSet,
                                                                                 Language.WINCTRL_AnalVwCtrl_DrlUpSt));
                            ctrl.Commands.Add(new Mdx.MdxElementOperationCommand(r,
                                                                                 MdxElementTransformationType.DrillUpMember,
                                                                                 Language.WINCTRL_AnalVwCtrl_DrlUpMem));
                        }
                    }

                    // Configuration is both a menu item and a named property on the viewer and on
                    // the submenu, so other code can reach it without searching the list.
                    CommandCollection misc = new CommandCollection(Language.WINCTRL_AnalVwCtrl_OtrOpt);
                    ChangeReportConfigurationCommand cfg = new ChangeReportConfigurationCommand(this, r, Language.WINCTRL_AnalVwCtrl_Conf);
                    misc.Add(cfg);
                    ctrl.Commands.ConfigurationCommand = misc.ConfigurationCommand = cfg;
                    misc.Add(new OpenDocumentCommand(NewWindow, Language.WINCTRL_AnalVwCtrl_OpnDoc));
                    misc.Add(new OpenDocumentCommand(this, Language.WINCTRL_AnalVwCtrl_LdDoc));
                    ExportCommand save = new ExportCommand(this, ExportCommand.ExportTypeEnum.Any);
                    misc.Add(save);
                    // The same export command is stored in this control's field, the viewer
                    // collection and the submenu.
                    saveCommand = ctrl.Commands.SaveCommand = misc.SaveCommand = save;
                    
                    ExportCommand ss = new ExportCommand(this, ExportCommand.ExportTypeEnum.Any,true);
                    saveAsStaticCommand = ctrl.Commands.SaveAsStaticCommand = misc.SaveAsStaticCommand = ss;
                    PrintPreviewCommand print = new PrintPreviewCommand();
                    misc.Add(print);
                    ctrl.Commands.PrintCommand = misc.PrintCommand = print;
                    // Non-static reports also get duplicate, duplicate document, undo and redo,
                    // MDX edit and design, requery and cancel. Undo and redo are set as properties
                    // only and are not added as menu items.
                    if (r.ReportType!=Meta.Document.ReportTypeEnum.Static)
                    {
                        misc.Add(new NoOperationCommand());
                        DuplicateCommand dup = new DuplicateCommand(r, this);
                        misc.Add(dup);
                        ctrl.Commands.DuplicateCommand = misc.DuplicateCommand = dup;

                        DuplicateDocumentCommand dup0 = new DuplicateDocumentCommand((IAnalysisDocumentAC)activeAnalysis,this);
                        misc.Add(dup0);
                        ctrl.Commands.DuplicateDocumentCommand = misc.DuplicateDocumentCommand = dup0;
                        
                        HistoryCommand undo = new HistoryCommand(r, true);
                        ctrl.Commands.UndoCommand = undo;
                        HistoryCommand redo = new HistoryCommand(r, false);
                        ctrl.Commands.RedoCommand = redo;
                        misc.Add(new NoOperationCommand());
                        Mdx.EditCommand edit = new Mdx.EditCommand(r, this);
                        Mdx.DesignCommand design = new Mdx.DesignCommand(r, this);
                        ctrl.Commands.MdxEditCommand = misc.MdxEditCommand = edit;
                        ctrl.Commands.MdxDesignCommand = misc.MdxDesignCommand = design;
                        misc.Add(new RequeryCommand(r));
                        // Built with the report's Key. CancelExecution looks up the viewer by
                        // command.Key, so that key must match a viewer key for the cancel to reach
                        // it.
                        CancelExecutionCommand cancel = new CancelExecutionCommand(r.Key, r.Identification.Key);
                        ctrl.Commands.CancelCommand = cancel;
                        misc.Add(cancel);

                    }
                    try
                    {
                        // Makes sure a separator precedes the submenu; any failure while checking
                        // the last entry is ignored.
                        if (ctrl.Commands.Count > 0 && ctrl.Commands[ctrl.Commands.Count - 1].GetType() != typeof (NoOperationCommand))
                            ctrl.Commands.Add(new NoOperationCommand());
                    }
                    catch
                    {
                    }
                    ctrl.Commands.Add(misc);
                    ctrl.Commands.Add(new NoOperationCommand());
                    ctrl.Commands.Add(new ShowPropertiesCommand());
                    if (ctrl is ReportViewerControl)
                    {
                        ReportViewerControl rvc = (ReportViewerControl)ctrl;

                        Image trakica = null;
                        // True when the report owns sub-reports. When an analysis is active, it is
                        // replaced by whether that analysis is a dashboard; for example, a report
                        // inside a dashboard gives true.
                        bool showReport = (((CP3.PlayerReport)r).Reports.Cast<object>().Count() > 0);
                        if (activeAnalysis != null)
                            showReport = activeAnalysis is DashBoard;
                        // Inside a dashboard, a non-static report is switched to Preset both on
                        // the report and in rt, so the switch below takes the Preset branch.
                        if (showReport && r.ReportType != Meta.Document.ReportTypeEnum.Static)
                        {
                            r.ReportType = Meta.Document.ReportTypeEnum.Preset;
                            rt = Meta.Document.ReportTypeEnum.Preset;
                        }
                        switch (rt)
                        {
                            // Preset: inside a dashboard it uses one image with white text.
                            // Otherwise the design.elements.allow setting of the active analysis
                            // picks between two other images, with white or black text.
                            case Meta.Document.ReportTypeEnum.Preset:
                                trakica = showReport ?
                                    Resources.Media.trakica_plava
                                    : Resources.Media.trakica_zuta;
                                if (showReport == false)
                                {
                                    if (((ISettingsProvider)activeAnalysis).Settings.GetValue<bool>("design.elements.allow"))
                                    {
                                        trakica = Resources.Media.trakica_crvena;
                                        rvc.ForeColor = Color.White;
                                    }
                                    else
                                    {
                                        trakica = Resources.Media.trakica_zuta;
                                        rvc.ForeColor = Color.Black;
                                    }
                                }
                                else
                                {
                                    rvc.ForeColor = Color.White;
                                }
                                break;
                            // Static reports get the same image whether or not they are in a
                            // dashboard.
                            case Meta.Document.ReportTypeEnum.Static:
                                trakica = showReport ? Resources.Media.trakica_zelena
                                    : Resources.Media.trakica_zelena;
                                break;
                            // Application reports outside a dashboard get the same image and white
                            // text as the design-allowed Preset case.
                            case Meta.Document.ReportTypeEnum.Application:
                                trakica = showReport ? Resources.Media.trakica_plava
                                    : Resources.Media.trakica_crvena;
                                if (showReport == false)
                                {
                                    trakica = Resources.Media.trakica_crvena;
                                    rvc.ForeColor = Color.White;
                                }
                                break;
                            // Undefined reports get an image only outside a dashboard; inside one,
                            // trakica stays null.
                            case Meta.Document.ReportTypeEnum.Undefined:
                                if (showReport == false)
                                {
                                    trakica = Resources.Media.trakica_crvena;
                                    rvc.ForeColor = Color.White;
                                }
                                break;
                        }


                        // Both info panels get the same image.
                        rvc.InfoPanel1Image = trakica;
                        rvc.InfoPanel2Image = trakica;
                    }
                }
        }


        /// <summary>
        /// Returns the viewer for key, creating it only on first use. A new viewer fills its
        /// parent, is named by key, gets four viewer event handlers plus Enter, and is stored under
        /// its name. An existing viewer is returned unchanged, without taking the new caption.
        /// </summary>
        private IOlapControl CreateReportControl(string key, string caption, CP3.Report r=null)
        {
            IOlapControl rv;
            if (reportControls.ContainsKey(key) == false)
            {
                rv = new ReportViewerControl();
                rv.Caption = caption;
                ((Control)rv).BackColor = Color.White;
                rv.Dock = DockStyle.Fill;
                rv.Name = key;
                rv.OnExecutionRequested += PopMenu_OnExecutionRequested;
                rv.OnActiveAnalysisChanged += ReportViewer_OnActiveAnalysisChanged;
                rv.OnActiveAnalysisPropertyChanged += ReportViewer_OnActiveAnalysisPropertyChanged;
                rv.OnSelectedAnalysisChanged += ReportViewer_OnSelectedAnalysisChanged;
                ((Control)rv).Enter += ReportViewer_Enter;
                reportControls.Add(rv.Name, rv);
            }
            else
            {
                rv = reportControls[key];
            }
            return rv;
        }

        /// <summary>
        /// The sender must be a ReportViewerControl, since the cast throws for anything else.
        /// </summary>
        void ReportViewer_OnSelectedAnalysisChanged(object sender, IAnalysis analysis)
        {
            ReportViewerControl r=(ReportViewerControl)sender;
            SolveOlapControlFocus(analysis, r);
        }

        /// <summary>
        /// Rebuilds a single dashboard slot after report r changed. It finds the viewer if none is
        /// passed and rebinds an existing grid. The slot layout is rebuilt only when r has no grid
        /// yet. The report is then refreshed, and with more than one parameter the captions are
        /// reloaded and the grid is reinitialized.
        /// </summary>
        internal void UpdatePanel(CP3.Report r, IOlapControl rv = null)
        {


            if (rv == null)
                rv = ViewerFromReport(r);
            if (r.Parameters != null && parameterGrids.ContainsKey(r.Parameters.ID))
            {
                parameterGrids[r.Parameters.ID].Parameters = r.Parameters;

            }
            if (r.Parameters == null || parameterGrids.ContainsKey(r.Parameters.ID)==false)
            CreateLayout(r, (Control)rv);
            RefreshReport(r);
            // By this point CreateLayout has created the grid through CreateParameters, so the
            // lookup by r.Parameters.ID finds it.
            if (r.Parameters != null && r.Parameters.Count > 1)
            {
                r.Query.QueryCommand.Parameters.GetCaptions(r.Query.Connection as OlapConnection);
                parameterGrids[r.Parameters.ID].InitParams();
            }
        }
        /// <summary>
        /// Compares by reference against each viewer's ActiveAnalysis and returns the first match,
        /// or null.
        /// </summary>
        public IOlapControl ViewerFromReport(CP3.Report r)
        {
            IOlapControl rc = null;
            foreach (IOlapControl c in reportControls.Values)
                if (c.ActiveAnalysis == r)
                {
                    rc = c;
                    break;
                }
            return rc;
        }
        /// <summary>
        /// Puts a grid for parameter set pp into the panel with pp.ID as key, which must exist or
        /// the lookup throws. A new grid is wired to size, refresh and change events and sized from
        /// its parameters. Only the top strip is sized when linked parameters exist and pp is that
        /// set; without linked parameters the panel is sized. Existing grids are just rebound.
        /// </summary>
        private PGrid CreateParameters(IParameters pp)
        {
            PGrid pg;
            Panel parent = panels[pp.ID];
            if (!parameterGrids.ContainsKey(pp.ID))
            {
                pg = new PGrid();
                parameterGrids.Add(pp.ID, pg);
                pg.BorderStyle = BorderStyle.None;
                pg.Dock = DockStyle.Fill;
                pg.BackColor = Color.White;
                pg.SizeChanged += pg_SizeChanged;
                pg.OnRefresh += pg_OnRefresh;
                pg.OnChangeParameter += pg_OnChangeParameter;
                // With linked parameters present, a grid for some other set leaves its panel
                // height unchanged.
                if (LinkedParameters != null && LinkedParameters.Count > 0)
                {
                    if (pp.ID == LinkedParameters.ID)
                        top.Height = PGrid.CalculateHeight(LinkedParameters);
                }
                else
                {
                    parent.Height = PGrid.CalculateHeight(pp);
                }
                parent.Controls.Clear();
                parent.Controls.Add(pg);
            }
            else
                pg = parameterGrids[pp.ID];
            pg.Parameters = pp;
            return pg;
        }

        /// <summary>
        /// Creates grids for the active analysis unless linked parameters are in use, which
        /// ShowReportInternal handles. Each sub-report with parameters gets a grid, and its
        /// parameters' Parent is set to that report. A document without sub-reports uses its own
        /// parameters. Every sub-report is cast to IParameterProvider.
        /// </summary>
        private void InitializeParameters()
        {
            if (ActiveReportProvider == null || ParameterProvider == null) return;
            if (HasLinkedParameters) return;
            if (ActiveReportProvider.Reports.Cast<object>().Count() > 0)
                foreach (IParameterProvider pp in ActiveReportProvider.Reports)
                {
                    if (pp.Parameters != null)
                    {
                        // Parent is what ChangeParameter and ChangeReportParameter later refresh,
                        // so the grid must know its owning report.
                        pp.Parameters.Parent = (IExecutableObject)pp;
                        CreateParameters(pp.Parameters);
                    }
                }
            else
            {
                if (ParameterProvider.Parameters != null)
                    CreateParameters(ParameterProvider.Parameters);
            }
        }

        /// <summary>
        /// The sender is the changed parameter; the actual change runs later through the queue with
        /// this control as window.
        /// </summary>
        private void pg_OnChangeParameter(object sender, EventArgs e)
        {
            RENDARA.Enqueue(new ChangeParameterCommand((IQueryParameter)sender,this));
        }

        /// <summary>
        /// A grid can send either a command, which is executed at once, or an executable object.
        /// For an object, cancel is enabled and an ExecuteCommand is queued aimed at this control
        /// for a dashboard. Otherwise it aims at the viewer whose selection is that object; the
        /// last match wins, and the target is null when none matches.
        /// </summary>
        private void pg_OnRefresh(object sender, EventArgs e)
        {
            if (sender is IExecutableCommand)
                ExecuteCommand(this, (IExecutableCommand)sender);
            else
            {
                IExecutableObject o = sender as IExecutableObject;
                AllowCancel(o, true);
                ExecuteCommand r = new ExecuteCommand(o);
                r.Caption = ActiveAnalysis.Name;
                r.Key = o.Key;
                r.Identification.Key = o.Identification.Key;
                ReportViewerControl rvc=null;
                if (o is DashBoard)
                {
                    r.Target = this;
                }
                else
                {
                    // Every entry is cast to ReportViewerControl.
                    foreach (ReportViewerControl rc in reportControls.Values)
                        if (rc.SelectedAnalysis == o)rvc = rc;

                    r.Target = rvc;
                }

                RENDARA.Enqueue(r);
            }
        }

        /// <summary>
        /// Makes the grid's container follow its height: top when the grid sits in a panel inside
        /// top, otherwise the grid's own panel. A grid without a parent changes nothing.
        /// </summary>
        private void pg_SizeChanged(object sender, EventArgs e)
        {
            PGrid pg = (PGrid)sender;
            if (pg.Parent != null)
            {
                if (pg.Parent.Parent == top)
                {
                    top.Height = pg.Height;
                }
                else
                {
                    pg.Parent.Height = pg.Height;
                }
            }
        }

        private void PopMenu_OnExecutionRequested(object sender, Calrivex.Lib.Extensions.IExecutableCommand command)
        {
            ExecuteCommand(sender, command);
        }

        public void ExecuteCommand(Calrivex.Lib.Extensions.IExecutableCommand command)
        {
            ExecuteCommand(this, command);
        }

        /// <summary>
        /// Runs command on the UI thread, marshalling through Invoke when needed and passing back
        /// the inner result. The result is false only when the dispatcher itself throws. A
        /// cancelled dialog or a command that fails inside its own handler still gives true.
        /// </summary>
        public bool ExecuteCommand(object sender, Calrivex.Lib.Extensions.IExecutableCommand command)
        {
            bool r = false;

            if (InvokeRequired)
            {
                object o = Invoke(new Func<object, IExecutableCommand, bool>(ExecuteCommand), new object[] { sender, command });
                return (bool)o;
            }
            r = ExecuteCommand_Internal(sender, command);

            return r;
        }
        /// <summary>
        /// Chooses handling by command type, and the order of the checks matters. Requery
        /// refreshes; cancel goes to CancelExecution. MDX transforms are prepared, for AddElement
        /// through a picker dialog, then queued. Print, graph and load have dedicated paths.
        /// History commands and all others run directly, with failures sent to RENDARA.Notifier.
        /// </summary>
        private bool ExecuteCommand_Internal(object sender, Calrivex.Lib.Extensions.IExecutableCommand command)
        {
            bool r = false;
            try
            {
                if (command is RequeryCommand)
                {
                    // Requery re-executes the command's Executable through the same path as a
                    // parameter refresh.
                    RefreshReport(((IExecutableProvider)command).Executable);
                }
                else if (command is CancelExecutionCommand)
                {
                    CancelExecution(command);
                }
                else if (command is Mdx.MdxTransformCommandBase)
                {
                    bool allowCancel = true;
                    if (command is Mdx.MdxElementOperationCommand)
                    {
                        Mdx.MdxElementOperationCommand mc = (Mdx.MdxElementOperationCommand)command;
                        // Set when a dashboard table's report runs parameterized MDX; such a
                        // transformation is then pushed into a new window.
                        bool dashBoardPQ = false;
                        if (ActiveAnalysis is DashBoard)
                        {
                            if (sender is Table.OlapTableControl)
                                if (((Table.OlapTableControl)sender).ActiveAnalysis is Report)
                                {
                                    Report report = ((Table.OlapTableControl)sender).ActiveAnalysis as CP3.Report;
                                    if (((PlayerReport)report).Query.MDX is ParameterizedMdx) dashBoardPQ = true;
                                }
                        }

                        // Linked parameters force a new window on their own; otherwise the
                        // dashboard parameterized-query flag decides.
                        mc.ForceNewWindow = HasLinkedParameters?true:dashBoardPQ;
                        // When the result opens in a new window, cancel is not enabled on any
                        // viewer of this control.
                        allowCancel = !mc.NewWindow;

                        // Adding an element asks the user which cube elements to add. Their
                        // coordinates are built at the initiating cell, with the chosen
                        // destination, and become mc.Targets.
                        if (mc.TransformationType == MdxElementTransformationType.AddElement)
                        {
                            #region
                            var report = (CP3.Report)mc.Report;
                            var q = report.Query;
                            var s = (QueryStructure) ((PlayerReport) report).DataStructure;
                            var conn = q.Connection;
                            Cube currentCube = mc.Structure.GetValidElements(mc.Initiator.Surface);
                            string message = null;
                            // Warns in the dialog when the MDX WHERE clause has arguments but the
                            // structure has no filter elements.
                            if (q.MDX.MDXExpression.WhereExpression != null &&
                                ((ExpressionWithArguments) q.MDX.MDXExpression.WhereExpression).Arguments.Count > 0 &&
                                s.FilterElements.Count < 1)
                                message = string.Format(Language.WINCTRL_AnalVwCtrl_ExtWrCom,
                                                        ((Expression) q.MDX.MDXExpression.WhereExpression).Value);


                            FrmSelectElement f1 = new FrmSelectElement(this, message, true);
                            f1.setCube(((QueryStructure)((PlayerReport) report).DataStructure).Cube);
                            // Cancelling the dialog ends the command with a true result and
                            // nothing queued.
                            if (
                                f1.ShowDialog(FindForm()) !=
                                DialogResult.OK)
                                return true;

                            // With no elements selected, a selected level is used as the single
                            // target; with neither, the command ends without running.
                            if (f1.SelectedElements.Count < 1)
                            {
                                if (f1.SelectedL != null)
                                {
                                    mc.Targets = new Coords();
                                    IOlapElement l = f1.SelectedL;
                                    Coord w = l.ToCoord(mc.Initiator.Surface, mc.Initiator.AxisIndex,
                                                        mc.Initiator.Row, mc.Initiator.Column);
                                    w.Destination = mc.Initiator.Destination;
                                    w.UniqueName = w.UniqueName;
                                    mc.Targets.Add(w);
                                }
                                else
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                mc.Targets = new Coords();
                                foreach (object o in f1.SelectedElements)
                                {
                                    IOlapElement l = (IOlapElement) o;
                                    Coord w = l.ToCoord(mc.Initiator.Surface, mc.Initiator.AxisIndex, mc.Initiator.Row,
                                                        mc.Initiator.Column);
                                    w.Destination = mc.Initiator.Destination;
                                    mc.Targets.Add(w);
                                }
                            }
                            // Offers NON EMPTY when the new elements open an empty axis. For
                            // example, destination "to rows left" with zero Axis1Hierarchies
                            // prompts, and Yes sets IsUseNonEmpty. Destinations are compared as
                            // exact strings.
                            bool fuNonEmpty = false;
                            if (mc.Initiator.Destination == "to rows right" || mc.Initiator.Destination == "to rows left")
                            {
                                if (mc.Structure.Axis1Hierarchies.Count < 1) fuNonEmpty = true;
                            }
                            else if (mc.Initiator.Destination == "to columns right" || mc.Initiator.Destination == "to columns left")
                            {
                                if (mc.Structure.Axis0Hierarchies.Count < 1) fuNonEmpty = true;
                            }
                            if (fuNonEmpty) 
                                if (MessageBox.Show("Do you want to use NON EMPTY?", "bUsiness Insights", MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                                    DialogResult.Yes) mc.IsUseNonEmpty = true;

                            #endregion
                        }

                        // When designe.editor.visible is false, viewer.editor.visible is switched
                        // off before the transformation runs; both keys are used exactly as
                        // spelled.
                        if (mc != null && mc.Report != null && mc.Report is CP3.Report)
                        {
                            CP3.Report rep = mc.Report as CP3.Report;
                            if (!((PlayerReport)rep).Settings.GetValue<bool>("designe.editor.visible"))
                                ((PlayerReport)rep).Settings.SetValue("viewer.editor.visible", false);
                        }
                    }
                    // Transformations run through the queue with this control as target. Cancel is
                    // enabled on the viewer keyed by the command's identification key, or through
                    // the active-analysis fallback in AllowCancel.
                    command.Target = this;
                    RENDARA.Enqueue(command);
                    if (allowCancel)
                        AllowCancel(command.Identification.Key, true);
                }
                else if (command is PrintPreviewCommand)
                {
                    // The preview is built from the whole control; the sender does not affect it.
                    Print(sender);
                }
                else if (command is ShowSelectionAsGraph)
                {
                    ((Calrivex.Lib.WinControls.Table.OlapTableControl)sender).ShowGraphOfSelected();
                }
                else if (command is LoadCommand)
                {
                    // Load commands are redirected to this control before being queued.
                    LoadCommand lc = (LoadCommand)command;
                    lc.Target = this;
                    RENDARA.Enqueue(lc);
                }
                else if(command is HistoryCommand)
                {
                    // History commands run synchronously here instead of through the queue. A
                    // failure becomes a LiteralCommand for RENDARA.Notifier.
                    try
                    {
                        // Cancel is enabled before the undo or redo step runs.
                        AllowCancel(command.Identification.Key, true);
                        command.Execute(sender);
                    }
                    catch(Exception ex)
                    {RENDARA.Notifier.Enqueue(new LiteralCommand(ex));}
                }
                else
                {
                    try
                    {
                        // Any other command runs on the UI thread immediately; its exception does
                        // not change the true result.
                        command.Execute(sender);
                    }
                    catch (Exception ex)
                    { RENDARA.Notifier.Enqueue(new LiteralCommand(ex)); }
                }
                r = true;
            }
            catch (Exception ex)
            { RENDARA.Notifier.Enqueue(new LiteralCommand(ex)); }
            return r;
        }

        /// <summary>
        /// Acts only when a viewer has the command's Key. It clears that viewer's menu, which the
        /// builders refill only when empty, disables cancel, and then queues the cancel command
        /// itself.
        /// </summary>
        private void CancelExecution(IExecutableCommand command)
        {
            string key = command.Key;
            if (!reportControls.ContainsKey(key))
                return;
            reportControls[key].Commands.Clear();
            AllowCancel(key, false);
            RENDARA.Enqueue(command);
        }

        /// <summary>
        /// Opens a modeless preview owned by this control.
        /// </summary>
        private void Print(object sender)
        {
            Calrivex.Lib.WinControls.Printing.FrmPrintPreview pre = new Calrivex.Lib.WinControls.Printing.FrmPrintPreview(this);
            pre.Show(this);
        }
        private void Export(object sender)
        {
            SaveAs();
        }

        /// <summary>
        /// Offers the native .cpa format first, then the two Excel formats.
        /// </summary>
        internal void SaveAs()
        {
            SaveAs("Analysis|*.cpa|MS Excel 2007 files|*.xlsx|MS Excel 2003 files|*.xls");
        }

        /// <summary>
        /// Starts the save dialog in the document's current folder with its name minus extension,
        /// so Sales.cpa is offered as Sales. Without a configuration, the caption is used. After OK
        /// it updates the stored location. A .cpa name, in any letter case, saves the document
        /// itself. Any other name copies each viewer's table into its report data, writes an Excel
        /// file and starts a process for it.
        /// </summary>
        internal void SaveAs(string filter)
        {
            dialogSave.Filter = filter;
            if (((IAnalysisDocumentAC) activeAnalysis).DocumentConfiguration != null)
            {
                FileInfo fi = new FileInfo(((IAnalysisDocumentAC) activeAnalysis).DocumentConfiguration.Location);
                dialogSave.InitialDirectory = fi.Directory.FullName;
                dialogSave.FileName = fi.Name.Substring(0, fi.Name.Length - fi.Extension.Length);

            }
            else
            {
                dialogSave.FileName = activeAnalysis.Caption;
            }
            dialogSave.AddExtension = true;
            if (dialogSave.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    string fileName = dialogSave.FileName;
                    if (((IAnalysisDocumentAC) activeAnalysis).DocumentConfiguration != null)
                        ((IAnalysisDocumentAC) activeAnalysis).DocumentConfiguration.Location = fileName;
                    if (fileName.ToLower().EndsWith(".cpa"))
                    {
                        Poly.Save((object) activeAnalysis, fileName);
                    }
                    else
                    {
                        ReportViewerControl crv;
                        // Each sub-report needs a viewer under its identification key with a
                        // loaded table, since the current table contents are copied into the
                        // report's data source before writing.
                        if (ActiveReportProvider != null && ActiveReportProvider.Reports.Cast<object>().Count()>0)
                        {
                            foreach (IAnalysis r in ActiveReportProvider.Reports)
                            {
                                crv = (ReportViewerControl) reportControls[r.Identification.Key];
                                ((CP3.PlayerReport) r).Query.DataSource.Data = crv.Table.ToOlapTable();
                            }
                        }
                        else
                        {
                            crv = (ReportViewerControl)reportControls[activeAnalysis.Identification.Key];
                            ((CP3.PlayerReport)activeAnalysis).Query.DataSource.Data = crv.Table.ToOlapTable();
                            
                        }
                        CP3.ExcelWriter xw = new CP3.ExcelWriter();
                        xw.WriteToFile((IPlayerDocument)activeAnalysis, fileName);
                        new Process()
                            {
                                EnableRaisingEvents = false,
                                StartInfo = {FileName = fileName}
                            }.Start();
                    }
                }
                catch (Exception ex)
                {
                    // Both save paths report failures through RENDARA.DispatchException rather
                    // than to the caller.
                    RENDARA.DispatchException(ex, true);
                }
            }
        }

        /// <summary>
        /// Sets cancel on the viewer with this key. For an unknown key it falls back to the active
        /// analysis, which for a multi-report document switches every viewer at once.
        /// </summary>
        private void AllowCancel(string key, bool allowed)
        {
            if (reportControls.ContainsKey(key))
            {
                reportControls[key].AllowCancel = allowed;
            }
            else
            {
                AllowCancel(activeAnalysis, allowed);
            }
        }
        /// <summary>
        /// For the active analysis with sub-reports, every viewer gets the same cancel state.
        /// Otherwise only the viewer keyed by o's identification key is changed, and a missing key
        /// shows a message box.
        /// </summary>
        private void AllowCancel(IExecutableObject o, bool allowed)
        {
            if (o == activeAnalysis && ActiveReportProvider != null &&
                ActiveReportProvider.Reports.Cast<object>().Count() > 0)
                foreach (IOlapControl rv in reportControls.Values)
                    rv.AllowCancel = allowed;
            else
            {
                try
                {
                    reportControls[o.Identification.Key].AllowCancel = allowed;
                }
                catch (Exception ex)
                {MessageBox.Show("Allow cancel AVS\r\n" + ex.Message);}
            }
        }

        /// <summary>
        /// Commands go to ExecuteCommand. Any other object has cancel enabled and is queued as an
        /// ExecuteCommand aimed at this control; the caption is read from ActiveAnalysis.Name, so
        /// an analysis must be active.
        /// </summary>
        public void Execute(IExecutableObject o)
        {
            if (o is IExecutableCommand)
            {
                ExecuteCommand(this, (IExecutableCommand)o);
            }
            else
            {
                AllowCancel(o, true);
                RENDARA.Enqueue(new ExecuteCommand(o) {Caption = ActiveAnalysis.Name, Key = o.Key, Identification = {Key = o.Identification.Key}, Target = this});
            }
        }
        /// <summary>
        /// Marshals to the UI thread and opens a modal dialog listing all parameters of the
        /// parameter's parent, with this one preselected. OK refreshes the parent and reinitializes
        /// its grid if one exists. Cancel switches off cancel on every viewer. The parent must be
        /// an IParameterProvider and, after OK, an IPlayerDocument.
        /// </summary>
        internal void ChangeParameter(IQueryParameter parameter)
        {
            if (InvokeRequired)
            {
                ChangeParameterDelegate d = new ChangeParameterDelegate(ChangeParameter);
                Invoke(d, new object[]{parameter});
            }
            else
            {
                try
                {
                    FrmParameters f = new FrmParameters(((IParameterProvider)parameter.Parent).Parameters, parameter);
                    f.TopMost = true;
                    f.BringToFront();
                    if (f.ShowDialog(this) == DialogResult.OK)
                    {
                        RefreshReport(parameter.Parent);
                        if (parameterGrids.ContainsKey(((CP3.IPlayerDocument) parameter.Parent).Parameters.ID))
                            parameterGrids[((CP3.IPlayerDocument) parameter.Parent).Parameters.ID].InitParams();
                    }
                    else
                    {
                        foreach (IOlapControl c in reportControls.Values)
                            c.AllowCancel = false;
                    }
                }
                catch (Exception ex)
                {
                    RENDARA.DispatchException(ex, true);
                }
            }
        }

        /// <summary>
        /// Re-executes the whole active analysis through Execute.
        /// </summary>
        internal void RefreshReport()
        {
            Execute(ActiveAnalysis);
        }

        internal void RefreshReport(IExecutableObject d)
        {
            Execute(d);
        }

        /// <summary>
        /// Finds the owner of parameter d, either the active analysis or one of its sub-reports
        /// matched by reference, and opens the parameter dialog for it. OK refreshes that owner.
        /// d.Parent must be one of these, since the lookup result is used without a null check.
        /// </summary>
        internal void ChangeReportParameter(IQueryParameter d)
        {
            IParameterProvider pp = null;
            if (activeAnalysis == d.Parent)
            {
                pp = ParameterProvider;
            }
            else if(ActiveReportProvider!=null)
            {
                foreach (IReportDocument r in ActiveReportProvider.Reports)
                {
                    if (r == d.Parent)
                    {
                        pp = (IParameterProvider)r;
                        break;
                    }
                }
            }
            FrmParameters fp = new FrmParameters(pp.Parameters, d);
            if (fp.ShowDialog(this) == DialogResult.OK)
                RefreshReport(pp.Parameters.Parent);
       }
        /// <summary>
        /// Makes sure the control exists, then builds the layout synchronously on the UI thread
        /// through Invoke.
        /// </summary>
        public void CreateLayout(ILayout y)
        {
            if (IsHandleCreated == false) CreateControl();
            Invoke(new CreateLayoutDelegate(CreateLayoutInternal), new object[] { y });
        }

        /// <summary>
        /// Clears the control, and with a null layout leaves it empty. The first element of the
        /// first top group becomes a placeholder panel in top, with no viewer. The content groups
        /// are then built into content.
        /// </summary>
        private void CreateLayoutInternal(ILayout y)
        {
            lock (layout_locker)
            {
                try
                {
                    Clear();
                    if (y == null) return;

                    Panel pTemp;
                    if (y.Top.Count > 0)
                    {
                        // A grid placed later through CreateParameters finds this panel by its
                        // key, so the linked parameters ID has to equal this element key for the
                        // grid to appear in top.
                        pTemp = CreateLayout_PanelReport(y.Top[0].Elements[0].Key,
                                                         string.Format("{0}...", Language.WINCTRL_AnalVwCtrl_LdngRep),
                                                         false);
                        pTemp.Dock = DockStyle.Fill;
                        top.Controls.Add(pTemp);
                        top.Visible = true;
                    }
                    if (y.Content.Count > 0)
                        CreateLayout(y.Content, content, y.Content.Direction);
                }
                catch (Exception ex)
                {
                    RENDARA.DispatchException(ex, true);
                }
            }
        }

        private void InitializeContainer()
        {
        }
        /// <summary>
        /// Registers a panel under key; a duplicate key makes panels.Add throw. With createGrid,
        /// the viewer for the same key is created and put inside it.
        /// </summary>
        private Panel CreateLayout_PanelReport(string key, string caption, bool createGrid)
        {
            Panel p = new Panel();
            p.Tag = p.Name = key;
            panels.Add(p.Name, p);

            p.Dock = DockStyle.Fill;
            if (createGrid)
            {
                Control ctrl = (Control)CreateReportControl(key, caption);
                p.BorderStyle = BorderStyle.None;
                p.Controls.Add(ctrl);
            }
            return p;
        }

        /// <summary>
        /// Builds dashboard groups into destination, which must be a DashboardPanel. Horizontal
        /// orientation makes the holder a vertical group of horizontal groups, and vertical
        /// orientation swaps the two. Splitters go only between siblings, so three groups get two
        /// splitters. An element with children gets a top-docked parameter panel keyed by its first
        /// child's key.
        /// </summary>
        private void CreateLayout(ILayoutElements y, Control destination , LayoutOrientationEnum orientation)
        {
            Control c;
            DashboardPanel holder = destination as DashboardPanel;
            #region Variables
            ILayoutElement layout, element;
            DashboardPanel panel, subPanel;
            DashBoardPanelTypeEnum panelType, subPanelType;
            Cursor cvs, chs;
            Image iv, ih;
            #endregion
            #region Orientation
            if (orientation == LayoutOrientationEnum.Horizontal)
            {
                panelType = DashBoardPanelTypeEnum.GroupVertical;
                subPanelType = DashBoardPanelTypeEnum.GroupHorizontal;

                cvs = Cursors.VSplit;
                chs = Cursors.HSplit;
                iv = Resources.Media.splitter_vertical;
                ih = Resources.Media.splitter_horizontal;
            }
            else
            {
                subPanelType = DashBoardPanelTypeEnum.GroupVertical;
                panelType = DashBoardPanelTypeEnum.GroupHorizontal;
                cvs = Cursors.HSplit;
                chs = Cursors.VSplit;
                iv = Resources.Media.splitter_horizontal;
                ih = Resources.Media.splitter_vertical;
            }
            #endregion

            holder.PanelType = panelType;
            for (int i = 0; i < y.Count; i++)
            {
                layout = y[i];
                // Each group keeps the size stored in the layout; its own elements are arranged in
                // the sub-panel direction chosen above.
                panel = new DashboardPanel(layout.Size, subPanelType);
                holder.Controls.Add(panel);
                if (i + 1 < y.Count)
                    holder.Controls.Add(new DashBoardPanelSplitter(iv, cvs));
                for (int j = 0; j < layout.Elements.Count; j++)
                {
                    element = layout.Elements[j];
                    subPanel = new DashboardPanel(element.Size, DashBoardPanelTypeEnum.Panel);
                    panel.Controls.Add(subPanel);
                    // The viewer is keyed by the element's identification key, the same key that
                    // ShowReportInternal later uses to find it.
                    c = (Control)CreateReportControl(element.Identification.Key, element.Name);
                    c.Dock = DockStyle.Fill;
                    c.Size = subPanel.Size;
                    subPanel.Controls.Add(c);

                    if (j + 1 < layout.Elements.Count)
                        panel.Controls.Add(new DashBoardPanelSplitter(ih, chs));
                    if (element.Elements.Count > 0)
                    {
                        Panel pParameters = new Panel();
                        Label l = new Label();
                        pParameters.Dock = DockStyle.Top;
                        // A grid kept from an earlier layout is reused at its expected height;
                        // otherwise a bordered label shows the element name and its 1-based
                        // position, such as (2, 1) for the first element of the second group.
                        if (parameterGrids.ContainsKey(element.Elements[0].Identification.Key))
                        {
                            pParameters.Height = parameterGrids[element.Elements[0].Identification.Key].GetExpectedHeight();
                            pParameters.Controls.Add(parameterGrids[element.Elements[0].Identification.Key]);
                        }
                        else
                        {
                            l.Text = string.Format("{0} '{1}'.\r\n({2}, {3})", Language.WINCTRL_AnalVwCtrl_Ldng, element.Name, i + 1, j + 1);
                            l.AutoSize = false;
                            l.Dock = DockStyle.Fill;
                            l.BorderStyle = BorderStyle.FixedSingle;
                            l.TextAlign = ContentAlignment.MiddleCenter;
                            pParameters.Controls.Add(l);
                        }
                        pParameters.Tag = pParameters.Name = element.Elements[0].Identification.Key;
                        // Added with Add, so two elements sharing a first-child key throw;
                        // CreateLayoutInternal's catch dispatches the error.
                        panels.Add(pParameters.Name, pParameters);
                        subPanel.Controls.Add(pParameters);
                    }
                }
            }
        }


        /// <summary>
        /// Rebuilds only the dashboard slot that shows report r. ActiveAnalysis must be a DashBoard
        /// and destination's parent a DashboardPanel. The slot's holder is emptied and refilled
        /// with the viewer and, when the element has children, a parameter panel. A grid is then
        /// built from the query command's parameters.
        /// </summary>
        private void CreateLayout(CP3.Report r, Control destination)
        {
            LayoutOrientationEnum lt = ((PlayerReport) r).Orientation;
            Control c;
            DashboardPanel holder = destination.Parent as DashboardPanel;
            #region Variables
            ILayoutElement layout , element ;
            DashboardPanel panel, subPanel;
            DashBoardPanelTypeEnum panelType, subPanelType;
            Cursor cvs, chs;
            Image iv , ih ;
            #endregion
            #region Orientation
            if (lt == LayoutOrientationEnum.Horizontal)
            {
                panelType = DashBoardPanelTypeEnum.GroupVertical;
                subPanelType = DashBoardPanelTypeEnum.GroupHorizontal;

                cvs = Cursors.VSplit;
                chs = Cursors.HSplit;
                iv = Resources.Media.splitter_vertical;
                ih = Resources.Media.splitter_horizontal;
            }
            else
            {
                subPanelType = DashBoardPanelTypeEnum.GroupVertical;
                panelType = DashBoardPanelTypeEnum.GroupHorizontal;
                cvs = Cursors.HSplit;
                chs = Cursors.VSplit;
                iv = Resources.Media.splitter_horizontal;
                ih = Resources.Media.splitter_vertical;
            }
            #endregion

                // Searches the dashboard content for the element whose key equals r's
                // identification key; the report must be in the layout.
                ILayoutElements layouts = ((DashBoard) ActiveAnalysis).Layout.Content;

                bool foundLayout = false;
                int indexLayout = 0;
                int indexInner = 0;
                for (indexLayout = 0; indexLayout <layouts.Count; indexLayout++)
                {
                    layout = layouts[indexLayout];
                    for (indexInner = 0; indexInner < layout.Elements.Count; indexInner++)
                    {
                        if (layout.Elements[indexInner].Identification.Key != null && 
                            layout.Elements[indexInner].Identification.Key==r.Identification.Key)
                        {
                            foundLayout = true;
                            break;
                        }
                    }
                    if(foundLayout)
                    {
                        break;
                    }
                }
                // The break statements leave both indices on the matching element, which is then
                // reused for the viewer and the label position.
                layout = layouts[indexLayout];
                panel = new DashboardPanel(layout.Size, subPanelType);
                holder.Controls.Clear();

                element = layout.Elements[indexInner];
                subPanel = new DashboardPanel(element.Size, DashBoardPanelTypeEnum.Panel);
                c = (Control)CreateReportControl(element.Identification.Key, element.Name, r);
                c.Dock = DockStyle.Fill;
                c.Size = subPanel.Size;
                holder.Controls.Add(c);

                if (element.Elements.Count > 0)
                {
                    Panel pParameters = new Panel();
                    Label l = new Label();
                    pParameters.Dock = DockStyle.Top;
                    l.Text = string.Format("{0} '{1}'.\r\n({2}, {3})", Language.WINCTRL_AnalVwCtrl_Ldng, element.Name, indexLayout + 1, indexInner + 1);
                    l.AutoSize = false;
                    l.Dock = DockStyle.Fill;
                    l.BorderStyle = BorderStyle.FixedSingle;
                    l.TextAlign = ContentAlignment.MiddleCenter;
                    pParameters.Controls.Add(l);
                    pParameters.Tag = pParameters.Name = element.Elements[0].Identification.Key;
                    // Uses the indexer instead of Add, so rebuilding a slot replaces the old panel
                    // entry instead of throwing on the key.
                    panels[pParameters.Name] = pParameters;
                    holder.Controls.Add(pParameters);
                }
            // The grid is built from Query.QueryCommand.Parameters, while the null check above
            // looks at r.Parameters.
            if (((PlayerReport) r).Parameters != null)
                CreateParameters(((PlayerReport)r).Query.QueryCommand.Parameters);
        }

        #region IDocument Members
        /// <summary>
        /// The getter returns the active analysis. The setter checks the value type in order and
        /// takes the first match: control panel, analysis, repository object, then any Control.
        /// Anything else is ignored.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IExecutableObject Executable
        {
            get
            {
                return activeAnalysis;
            }
            set
            {
                if (value is ControlPanel)
                    ShowControlPanel((ControlPanel)value);
                else if (value is IAnalysis)
                    ShowReport((IAnalysis)value);
                else if (value is Calrivex.Lib.WinControls.Repository.Classes.Object)
                    ShowRepositoryObject((Calrivex.Lib.WinControls.Repository.Classes.Object)value);
                else if(value is Control)
                    ShowGenericControl((Control)value);
            }
        }

        /// <summary>
        /// Replaces content on the UI thread. Only a Folder gets a view; any other object returns
        /// false after content has already been cleared. An exception is dispatched and still
        /// returns true.
        /// </summary>
        internal bool ShowRepositoryObject(Calrivex.Lib.WinControls.Repository.Classes.Object obj)
        {
            if (InvokeRequired)
            {
                return (bool)Invoke(new Func<Calrivex.Lib.WinControls.Repository.Classes.Object, bool>(ShowRepositoryObject), new object[] { obj });
            }
            try
            {
                content.Controls.Clear();
                Control c=null;
                if(obj is Calrivex.Lib.WinControls.Repository.Classes.Folder)
                {
                    c = new  DesktopFolder() { Object = (Calrivex.Lib.WinControls.Repository.Classes.Folder)obj };
                }
                if (c == null) return false;
                c.Dock = DockStyle.Fill;
                content.Controls.Add(c);
            }
            catch (Exception ex)
            {
                RENDARA.DispatchException(ex, true);
            }
            return true;
        }

        /// <summary>
        /// Puts ctrl alone into content, docked to fill; this does not touch activeAnalysis or the
        /// dictionaries.
        /// </summary>
        internal bool ShowGenericControl(Control ctrl)
        {
            if (InvokeRequired)
            {
                return (bool)Invoke(new Func<Control, bool>(ShowGenericControl), new object[] { ctrl });
            }
            try
            {
                content.Controls.Clear();
                ctrl.Dock = DockStyle.Fill;
                content.Controls.Add(ctrl);
            }
            catch (Exception ex)
            {
                RENDARA.DispatchException(ex, true);
            }
            return true;
        }

		/// <summary>
		/// Shows a control panel in content and passes it this control's new-window delegate. A
		/// failure is shown in a message box and also dispatched.
		/// </summary>
		internal void ShowControlPanel(ControlPanel controlPanel)
        {
            if (InvokeRequired)
            {
                Invoke(new ShowControlPanelDelegate(ShowControlPanel), new object[] { controlPanel });
            }
            else
            {
                try
                {

                    content.Controls.Clear();
                    ControlPanelControl cpc = new ControlPanelControl(controlPanel);
                    cpc.NewWindow = newWindow;
                    cpc.Dock = DockStyle.Fill;
                    content.Controls.Add(cpc);
                }
                catch (Exception Ex)
                {
                    MessageBox.Show(Ex.ToString());
                    RENDARA.DispatchException(Ex, true);
                }
            }
       }

        #endregion
        #region IFile Members
        /// <summary>
        /// Queues loadCommand as it stands, without checking whether it has been set.
        /// </summary>
        public void Execute()
        {
            RENDARA.Enqueue(loadCommand);
        }
        /// <summary>
        /// Only Text changes; unlike the Caption setter, the active analysis caption stays as it
        /// is.
        /// </summary>
        public void SetCaption(string c)
        {
            if (InvokeRequired)
            {
                SetCaptionDelegate d = SetCaption;
                Invoke(d, new object[] { c });
            }
            else
                Text = c;
        }
        #endregion

        #region Commands

        /// <summary>
        /// Set by the property or when a report menu is built; the latest report menu built decides
        /// which export command is stored here.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Calrivex.Lib.Extensions.IExecutableCommand SaveCommand
        {
            get
            {
                return saveCommand;
            }
            set
            {
                saveCommand = value;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Calrivex.Lib.Extensions.IExecutableCommand SaveAsStaticCommand
        {
            get
            {
                return saveAsStaticCommand;
            }
            set
            {
                saveAsStaticCommand = value;
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Calrivex.Lib.Extensions.IExecutableCommand LoadCommand
        {
            get
            {
                return loadCommand;
            }
            set
            {
                loadCommand = value;
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Calrivex.Lib.Extensions.IExecutableCommand DeleteCommand
        {
            get
            {
                return deleteCommand;
            }
            set
            {
                deleteCommand = value;
            }
        }
        #endregion

        /// <summary>
        /// Returns null when nothing is selected or the selection has no viewer under its key.
        /// </summary>
        public IOlapControl SelectedViewer
        {
            get
            {
                if (lastSelectedReport != null && reportControls.ContainsKey(lastSelectedReport.Identification.Key))
                    return reportControls[lastSelectedReport.Identification.Key];
                return null;
            }
        }
        /// <summary>
        /// Moves the selection to a report and viewer c; it does nothing while disposing or while c
        /// is initializing. On a dashboard it records the report's group and panel, where the last
        /// match wins, and highlights viewers showing the selected report. If the selection
        /// changed, the previous viewer is unhighlighted, c is highlighted, and la fires. la fires
        /// only on a real change.
        /// </summary>
        private void SolveOlapControlFocus(IAnalysis activeReportProvider, ReportViewerControl c)
        {
            if (Disposing) return;
            if (c.IsInitializing) return;
            DashBoard db = activeAnalysis as DashBoard;

            if (activeAnalysis is DashBoard)
            {
                for (int groupIndex = 0; groupIndex < db.ReportGroups.Count; groupIndex++)
                {
                    for (int paneIndex = 0; paneIndex < db.ReportGroups[groupIndex].Count; paneIndex++)
                    {
                        if (db.ReportGroups[groupIndex][paneIndex] != null && db.ReportGroups[groupIndex][paneIndex] == activeReportProvider) 
                        {
                            db.SelectedGroup = groupIndex;
                            db.SelectedPanel = paneIndex;
                        }
                    }
                }
            }
            if (db != null)
            {
                // Every viewer is cast to ReportViewerControl while highlights are synchronized.
                foreach (ReportViewerControl oc in reportControls.Values)
                {
                    if (oc.ActiveAnalysis == db.SelectedReport)
                    {
                        oc.CaptionHighlighted = true;
                    }
                    else oc.CaptionHighlighted = false;
                }
            }

            if (lastSelectedReport != activeReportProvider)
            {
                if (lastSelectedReport != null)
                {
                    if(reportControls.ContainsKey(lastSelectedReport.Identification.Key))
                    ((ReportViewerControl)reportControls[lastSelectedReport.Identification.Key]).CaptionHighlighted =
                        false;
                }
                c.CaptionHighlighted =
                    true;
                lastSelectedReport = activeReportProvider;
                if (la != null)
                    la(this, lastSelectedReport);
            }
        }
        /// <summary>
        /// When a viewer switches analysis, its menus are rebuilt for the new one before the focus
        /// logic runs.
        /// </summary>
        private void ReportViewer_OnActiveAnalysisChanged(object sender, IAnalysis activeReportProvider)
        {
            InitiallizeReportControl(activeReportProvider);
            ReportViewerControl c=(ReportViewerControl)sender;
            SolveOlapControlFocus(activeReportProvider, c);
        }
        /// <summary>
        /// Whatever the property, the change is passed on unchanged to subscribers of lb.
        /// </summary>
        private void ReportViewer_OnActiveAnalysisPropertyChanged(IAnalysis activeReportProvider, string property)
        {
            if(activeReportProvider is IReport)
            {
                CP3.Report r = (CP3.Report)activeReportProvider;
                switch(property)
                {
                    case "QueryCommand":
                        break;
                }
            }
            if (lb != null)
                lb(activeReportProvider, property);
        }
        /// <summary>
        /// Entering a viewer makes its analysis the selection through SolveOlapControlFocus; the
        /// mode check calls it in both branches.
        /// </summary>
        private void ReportViewer_Enter(object sender, EventArgs e)
        {
            if (sender is ReportViewerControl)
            {
                ReportViewerControl c = (ReportViewerControl)sender;
                if (c.Mode != VisualizationModeEnum.FormattedAndPrepare)
                    SolveOlapControlFocus(c.ActiveAnalysis, c);
                else
                {
                    SolveOlapControlFocus(c.ActiveAnalysis, c);
                }
            }
        }

        private void ReportViewer_GotFocus(object sender, EventArgs e)
        {
        }
        private void ReportViewer_Leave(object sender, EventArgs e)
        {
            int x = 0;
        }

        /// <summary>
        /// Collects the matches from every viewer into a new collection; with no viewers the result
        /// is empty.
        /// </summary>
        public IExecutableObjectCollection Find(string key)
        {
            ExecutableObjectCollection l = new ExecutableObjectCollection();
            foreach (IOlapControl iol in reportControls.Values)
                l.AddRange(iol.Find(key));
            return l;
        }

        private void content_MouseDown(object sender, MouseEventArgs e)
        {
            int x = 0;
        }

        private void splitterTop_SplitterMoved(object sender, SplitterEventArgs e)
        {

        }

        private void splitterTop_SplitterMoving(object sender, SplitterEventArgs e)
        {
        }

        private void splitterTop_MouseDown(object sender, MouseEventArgs e)
        {
        }
        /// <summary>
        /// Removes the parameter with this ID from the active report, or from the selected report
        /// of a dashboard, and rebuilds the query. With none left, it switches to plain MDX and
        /// removes the grid and its panel; otherwise it builds and initializes a new parameterized
        /// query and recreates the grid. The report is then refreshed.
        /// </summary>
        internal void DeleteParameter(string parameterID)
        {
            Report r = null;
            if (ActiveAnalysis is Report)
                r = ActiveAnalysis as Report;
            else if (ActiveAnalysis is DashBoard)
                r = ((DashBoard) ActiveAnalysis).SelectedReport;
            foreach (QueryParameter p in r.Parameters)
            {
                if(p.ID==parameterID)
                {
                    r.Parameters.Remove(p);
                    ParameterizedMdx q = r.Query.QueryCommand as ParameterizedMdx;
                    // The last parameter gone means the query reverts to the default MDX without
                    // parameters.
                    if(r.Parameters.Count==0)
                    {
                        PGrid pg = parameterGrids[r.Parameters.ID];
                        parameterGrids.Remove(r.Parameters.ID);
                        panels[r.Parameters.ID].Parent.Controls.Remove(panels[r.Parameters.ID]);
                        r.Query.QueryCommand = new SimpleMdx(q.DefaultMdx);
                    }
                    else
                    {
                        r.Query.QueryCommand = new ParameterizedMdx(q.DefaultMdx, r.Parameters as QueryParameters);
                        ((ParameterizedMdx) r.Query.QueryCommand).Init();
                        // The old grid is dropped first so CreateParameters builds a new one in
                        // the same panel.
                        parameterGrids.Remove(r.Parameters.ID);
                        CreateParameters(r.Parameters);
                    }
                    RefreshReport(ActiveAnalysis);
                    // Stops enumerating right after Remove, so the changed collection is not
                    // iterated further.
                    break;
                }
            }
        }

        /// <summary>
        /// Clear runs here so viewer event handlers are unhooked even when the dialog components
        /// are already gone.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            Clear();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the designer layout. The add order matters: top, added last, is docked first at
        /// the top, splitterTop sits under it, and content fills the rest. top and splitterTop
        /// start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.top = new System.Windows.Forms.Panel();
            this.dialogSave = new System.Windows.Forms.SaveFileDialog();
            this.content = new Calrivex.Lib.WinControls.Containers.DashboardPanel();
            this.splitterTop = new Calrivex.Lib.WinControls.Containers.SimpleSplitter();
            this.SuspendLayout();
            this.top.Dock = System.Windows.Forms.DockStyle.Top;
            this.top.Location = new System.Drawing.Point(0, 0);
            this.top.Name = "top";
            this.top.Size = new System.Drawing.Size(537, 42);
            this.top.TabIndex = 7;
            this.top.Visible = false;
            this.content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.content.Location = new System.Drawing.Point(0, 47);
            this.content.Name = "content";
            this.content.PanelType = Calrivex.Lib.WinControls.Containers.DashBoardPanelTypeEnum.GroupHorizontal;
            this.content.Size = new System.Drawing.Size(537, 411);
            this.content.Spread = 100D;
            this.content.TabIndex = 13;
            this.content.MouseDown += new System.Windows.Forms.MouseEventHandler(this.content_MouseDown);
            this.splitterTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitterTop.Location = new System.Drawing.Point(0, 42);
            this.splitterTop.Name = "splitterTop";
            this.splitterTop.Size = new System.Drawing.Size(537, 5);
            this.splitterTop.TabIndex = 12;
            this.splitterTop.TabStop = false;
            this.splitterTop.Visible = false;
            this.splitterTop.SplitterMoving += new System.Windows.Forms.SplitterEventHandler(this.splitterTop_SplitterMoving);
            this.splitterTop.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitterTop_SplitterMoved);
            this.splitterTop.MouseDown += new System.Windows.Forms.MouseEventHandler(this.splitterTop_MouseDown);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.content);
            this.Controls.Add(this.splitterTop);
            this.Controls.Add(this.top);
            this.Name = "AnalysisViewerControl";
            this.Size = new System.Drawing.Size(537, 458);
            this.ResumeLayout(false);
        }
    }
}
