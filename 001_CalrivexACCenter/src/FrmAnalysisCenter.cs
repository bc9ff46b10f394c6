/*
 * Sets up the main window of the application: a partial ribbon form that also implements
 * ITranslatable and holds one field for each ribbon tab, group, button, nav-bar panel and hosted
 * control it uses. The constructor runs in a fixed order. It calls ShowSplash and
 * Application.DoEvents first, then InitializeComponent, and only after that fills the language
 * combo box and attaches the load, closing, closed and key handlers. The language list and the
 * handlers touch controls that are null before InitializeComponent runs. Besides the controls, the
 * form keeps a few fields of its own state: a style name, close and shutdown flags, a splash form
 * reference, and a dictionary of opened documents keyed by Node.
 */
namespace Calrivex.AC.Center
{
    using C1.Win.C1Command;
    using C1.Win.C1Ribbon;
    using Lib;
    using Calrivex.i18n;
    using Lib.Map;
    using Lib.WinControls;
    using Lib.WinControls.DocumentBrowser;
    using Lib.WinControls.Editors;
    using Lib.WinControls.Finders;
    using Lib.WinControls.Viewers;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.Remoting;
    using System.Windows.Forms;
    using System.Runtime.Remoting.Channels;
    using System.Runtime.Remoting.Channels.Tcp;
    using System.Resources;
    using Microsoft.AnalysisServices;
    using System.Data.OleDb;
    using Calrivex.Merlin;

    public partial class FrmAnalysisCenter : C1RibbonForm, ITranslatable
    {
        /// <summary>
        /// Plain string with a default value; the compiler does not check it, so a misspelled style
        /// name is only caught by whatever code reads the field.
        /// </summary>
        private string applicationStyle = "Office2010Blue";
        /// <summary>
        /// Starts false, so any check of this flag sees false until some code sets it to true.
        /// </summary>
        private bool allowFormClose = false;

        /// <summary>
        /// Internal, so any class in the assembly can read and change it. Keys are compared with
        /// Node's own Equals and GetHashCode, and Add with an existing key throws
        /// ArgumentException, while the indexer setter overwrites. Values are typed as object, so
        /// callers must cast them back to the document type they expect.
        /// </summary>
        internal Dictionary<Node, object> OpenedDocuments = new Dictionary<Node, object>();

        /// <summary>
        /// Starts false and is changed only by code that assigns it.
        /// </summary>
        bool shutdownDone = false;
        /// <summary>
        /// Null until assigned; code that uses it must allow for the null case.
        /// </summary>
        FrmSplash frmSplash;
        bool ignoreToogle = false;

        /// <summary>
        /// Designer-style container for non-visual components; like the control fields below it has
        /// no initializer and stays null until assigned.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// None of the control fields from here on has an initializer, so each is null until
        /// assigned. Constructor code that reads them, such as PopulateLanguageSelection reading
        /// rcbLang, must run after InitializeComponent.
        /// </summary>
        private C1.Win.C1Ribbon.C1Ribbon ribbon;
        private C1.Win.C1Ribbon.RibbonButton rbExit;
        private C1.Win.C1Ribbon.RibbonConfigToolBar rtConfigToolbar;
        private C1.Win.C1Ribbon.RibbonQat qat;
        private C1.Win.C1Ribbon.RibbonTab rtHome;
        private C1.Win.C1Ribbon.RibbonGroup rgDocument;
        private C1.Win.C1Ribbon.RibbonButton rbDuplicate;
        private C1.Win.C1Ribbon.RibbonButton rbNewWindow;
        private C1.Win.C1Ribbon.RibbonButton rbPrint;
        private C1.Win.C1Ribbon.RibbonSplitButton rsbNew;
        private C1.Win.C1Ribbon.RibbonButton rbOpen;
        private C1.Win.C1Ribbon.RibbonButton rbSave;
        private C1.Win.C1Ribbon.RibbonSplitButton rbSaveTo;
        private C1.Win.C1Ribbon.RibbonGroup rgAnalysis;
        private C1.Win.C1Ribbon.RibbonButton rbExecute;
        private C1.Win.C1Ribbon.RibbonButton rbMail;
        private C1.Win.C1Ribbon.RibbonTab rtAnalysis;
        private C1.Win.C1Ribbon.RibbonGroup rgTable;
        private C1.Win.C1Ribbon.RibbonToggleButton rtTableMax;
        private C1.Win.C1Ribbon.RibbonButton rbTableHotSpot;
        private C1.Win.C1Ribbon.RibbonToggleButton rtTableMin;
        private C1.Win.C1Ribbon.RibbonSeparator ribbonSeparator;
        private C1.Win.C1Ribbon.RibbonToggleButton rtTableMerge;
        private C1.Win.C1Ribbon.RibbonSplitButton rsbTableFormat;
        private C1.Win.C1Ribbon.RibbonButton rbTableFormatLocal;
        private C1.Win.C1Ribbon.RibbonButton rbTableFormatShort;
        private C1.Win.C1Ribbon.RibbonButton rbTableFormatShortDecimal;
        private C1.Win.C1Ribbon.RibbonButton rbTableFormatServer;
        private C1.Win.C1Ribbon.RibbonSplitButton rsbTableStyle;
        private C1.Win.C1Ribbon.RibbonGroup rgView;
        private C1.Win.C1Ribbon.RibbonSplitButton rsbTableView;
        private C1.Win.C1Ribbon.RibbonButton rbTableViewNormal;
        private C1.Win.C1Ribbon.RibbonButton rbTableViewSum;
        private C1.Win.C1Ribbon.RibbonButton rbTableViewSumRow;
        private C1.Win.C1Ribbon.RibbonButton rbTableViewSumColumn;
        private C1.Win.C1Ribbon.RibbonButton rbTableViewPercentInSeries;
        private C1.Win.C1Ribbon.RibbonButton rbTableViewPercentInSet;
        private C1.Win.C1Ribbon.RibbonButton rbTableViewDifference;
        private C1.Win.C1Ribbon.RibbonButton rbTableViewAvearge;
        private C1.Win.C1Ribbon.RibbonButton rbTableViewRank;
        private C1.Win.C1Ribbon.RibbonButton rbTableViewDissipation;
        private C1.Win.C1Ribbon.RibbonButton rbTableViewSubtotals;
        private C1.Win.C1Ribbon.RibbonButton rbTableViewNone;
        private C1.Win.C1Ribbon.RibbonSplitButton rsbChartView;
        private C1.Win.C1Ribbon.RibbonButton rbChartBar;
        private C1.Win.C1Ribbon.RibbonButton rbChartBarStacked;
        private C1.Win.C1Ribbon.RibbonButton rbChartLine;
        private C1.Win.C1Ribbon.RibbonButton rbChartPie;
        private C1.Win.C1Ribbon.RibbonButton rbChartArea;
        private C1.Win.C1Ribbon.RibbonButton rbChartRadar;
        private C1.Win.C1Ribbon.RibbonButton rbChartPolar;
        private C1.Win.C1Ribbon.RibbonButton rbChartNone;
        private C1.Win.C1Ribbon.RibbonGroup rgControlPanel;
        private C1.Win.C1Ribbon.RibbonButton rbEditor;
        private C1.Win.C1Ribbon.RibbonToggleButton rtDesigner;
        private C1.Win.C1Ribbon.RibbonToggleButton rtMdxEditor;
        private C1.Win.C1Ribbon.RibbonButton rbInfo;
        /// <summary>
        /// Navigation bar and its panels, with the repository explorer and control panel controls
        /// they hold, kept next to the ribbon fields.
        /// </summary>
        private C1.Win.C1Command.C1NavBar c1NavBar1;
        private C1.Win.C1Command.C1NavBarPanel navRepository;
        private Calrivex.Lib.WinControls.Finders.RepositoryExplorerControl repositoryExplorerControl1;
        private C1.Win.C1Command.C1NavBarPanel navControlPanel;
        private Calrivex.Lib.WinControls.Viewers.ControlPanelControl controlPanelControl1;
        private C1.Win.C1Ribbon.C1StatusBar c1StatusBar1;
        private C1.Win.C1Ribbon.RibbonLabel rlReportInfo1;
        private Calrivex.Lib.WinControls.AnalysisCenterControl analysisCenterControl1;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        /// <summary>
        /// This second group of table view buttons has the same names as the first group plus a 1
        /// suffix. Each field is its own object, so setting the state of one button does not change
        /// its twin unless code does both.
        /// </summary>
        private C1.Win.C1Ribbon.RibbonSplitButton rsbTableView1;
        private C1.Win.C1Ribbon.RibbonButton rbTableViewNormal1;
        private C1.Win.C1Ribbon.RibbonButton rbTableViewSum1;
        private C1.Win.C1Ribbon.RibbonButton rbTableViewSumRow1;
        private C1.Win.C1Ribbon.RibbonButton rbTableViewSumColumn1;
        private C1.Win.C1Ribbon.RibbonButton rbTableViewPercentInSeries1;
        private C1.Win.C1Ribbon.RibbonButton rbTableViewPercentInSet1;
        private C1.Win.C1Ribbon.RibbonButton rbTableViewDifference1;
        private C1.Win.C1Ribbon.RibbonButton rbTableViewAvearge1;
        private C1.Win.C1Ribbon.RibbonButton rbTableViewRank1;
        private C1.Win.C1Ribbon.RibbonButton rbTableViewDissipation1;
        private C1.Win.C1Ribbon.RibbonButton rbTableViewSubtotals1;
        private C1.Win.C1Ribbon.RibbonButton rbTableViewNone1;
        private C1.Win.C1Ribbon.RibbonToggleButton rtSidebar;
        private C1.Win.C1Ribbon.RibbonButton rbDesktop;
        private C1.Win.C1Ribbon.RibbonGroup rgDesktop;
        private C1.Win.C1Ribbon.RibbonButton rbDesktopPrev;
        private C1.Win.C1Ribbon.RibbonButton rbDesktopHome;
        private C1.Win.C1Ribbon.RibbonButton rbDesktopNext;
        private C1.Win.C1Ribbon.RibbonSplitButton rsbControlPanel;
        private C1.Win.C1Ribbon.RibbonButton rbExport;
        private C1.Win.C1Ribbon.RibbonGroup ribbonGroup1;
        private C1.Win.C1Ribbon.RibbonButton ribbonButton1;
        private C1.Win.C1Ribbon.RibbonButton rbPlan;
        private C1.Win.C1Command.C1NavBarPanel c1NavBarPanel1;
        private C1.Win.C1Ribbon.RibbonConfigToolBar ribbonConfigToolBar1;
        private C1.Win.C1Ribbon.RibbonComboBox rcmbTheme;
        private C1.Win.C1Ribbon.RibbonTab ribbonTab1;
        private C1.Win.C1Ribbon.RibbonButton rbSearchReport;
        private C1.Win.C1Ribbon.RibbonButton DocumentAttributesButton;
        private C1.Win.C1Ribbon.RibbonGroup rgConnection;
        private C1.Win.C1Ribbon.RibbonButton rbConnectionProperties;
        private C1.Win.C1Ribbon.RibbonButton rbSave_ToDisk;
        private C1.Win.C1Ribbon.RibbonButton rbSave_ToRepository;
        private C1.Win.C1Ribbon.RibbonButton rbDashboard;
        private C1.Win.C1Ribbon.RibbonGroup ribbonGroup2;
        private C1.Win.C1Ribbon.RibbonButton rbSaveDashboard;
        private C1.Win.C1Ribbon.RibbonSeparator ribbonSeparator2;
        private C1.Win.C1Ribbon.RibbonGroup rgChart;
        /// <summary>
        /// Chart type buttons with a 1 suffix, mirroring rsbChartView and its buttons the same way
        /// the table view buttons do.
        /// </summary>
        private C1.Win.C1Ribbon.RibbonSplitButton rsbChartView1;
        private C1.Win.C1Ribbon.RibbonButton rbChartBar1;
        private C1.Win.C1Ribbon.RibbonButton rbChartBarStacked1;
        private C1.Win.C1Ribbon.RibbonButton rbChartLine1;
        private C1.Win.C1Ribbon.RibbonButton rbChartPie1;
        private C1.Win.C1Ribbon.RibbonButton rbChartArea1;
        private C1.Win.C1Ribbon.RibbonButton rbChartRadar1;
        private C1.Win.C1Ribbon.RibbonButton rbChartPolar1;
        private C1.Win.C1Ribbon.RibbonButton rbChartNone1;
        private C1.Win.C1Ribbon.RibbonSeparator ribbonSeparator3;
        private C1.Win.C1Ribbon.RibbonSplitButton rbsChartColors;
        private C1.Win.C1Ribbon.RibbonSplitButton rbsChartStyle;
        private C1.Win.C1Ribbon.RibbonSeparator ribbonSeparator1;
        private C1.Win.C1Ribbon.RibbonToggleButton rtLegend;
        private C1.Win.C1Ribbon.RibbonToggleButton rtStacked;
        private C1.Win.C1Ribbon.RibbonToggleButton rtDataValues;
        private C1.Win.C1Ribbon.RibbonSeparator ribbonSeparator361;
        private C1.Win.C1Ribbon.RibbonToggleButton rtMaximum;
        private C1.Win.C1Ribbon.RibbonToggleButton rtAvearge;
        private C1.Win.C1Ribbon.RibbonToggleButton rtMinimum;
        private C1.Win.C1Ribbon.RibbonSeparator ribbonSeparator36;
        private C1.Win.C1Ribbon.RibbonToggleButton rtColumnAsPoint;
        private C1.Win.C1Ribbon.RibbonSplitButton rsbTrend;
        private C1.Win.C1Ribbon.RibbonButton rbNoTrend;
        private C1.Win.C1Ribbon.RibbonButton rbPolynom;
        private C1.Win.C1Ribbon.RibbonButton rbLogarithmic;
        private C1.Win.C1Ribbon.RibbonButton rbFourier;
        private C1.Win.C1Ribbon.RibbonButton rbExponent;
        private C1.Win.C1Ribbon.RibbonButton rbMovingAverage;
        private C1.Win.C1Ribbon.RibbonButton rbPower;
        private C1.Win.C1Ribbon.RibbonNumericBox numPeriods;
        private C1.Win.C1Ribbon.RibbonGroup rgScenario;
        private C1.Win.C1Ribbon.RibbonButton rbScenarioNew;
        private C1.Win.C1Ribbon.RibbonButton rbScenarioEdit;
        private C1.Win.C1Ribbon.RibbonButton rbSaveStatic_ToDisk;
        private C1.Win.C1Ribbon.RibbonButton rbSaveStatic_Repository;
        private C1.Win.C1Ribbon.RibbonButton rbReportConfiguration;
        private C1.Win.C1Ribbon.RibbonToggleButton rtTableTooltip;
        /// <summary>
        /// Gets one text item per entry of LanguageCollection.Cultures, added by
        /// PopulateLanguageSelection in the order that collection yields them.
        /// </summary>
        private C1.Win.C1Ribbon.RibbonComboBox rcbLang;
        private C1.Win.C1Ribbon.RibbonButton rbSaveExcel;
        private C1.Win.C1Ribbon.RibbonTab DashboardRibbonTab;
        private C1.Win.C1Ribbon.RibbonGroup DashboardAddGroupsGroup;
        private C1.Win.C1Ribbon.RibbonButton rbDash_AddGroup;
        private C1.Win.C1Ribbon.RibbonButton rbDash_RemoveGroup;
        private C1.Win.C1Ribbon.RibbonGroup DashboardAddPanelsGroup;
        private C1.Win.C1Ribbon.RibbonButton rbDash_AddPanel;
        private C1.Win.C1Ribbon.RibbonButton rbDash_RemovePanel;
        private C1.Win.C1Ribbon.RibbonGroup DashboardOrientationGroup;
        private C1.Win.C1Ribbon.RibbonButton rbDash_ChangeOrientation;
        private C1.Win.C1Ribbon.RibbonButton rbHelp;
        private C1.Win.C1Ribbon.RibbonTab rtTable;
        private C1.Win.C1Ribbon.RibbonGroup rgTable_1;
        private C1.Win.C1Ribbon.RibbonTab rtGraph;
        private C1.Win.C1Ribbon.RibbonGroup rgChart_1;
        private C1.Win.C1Ribbon.RibbonGroup rgHistory;
        private C1.Win.C1Ribbon.RibbonSplitButton rsbSnapshoot;
        private C1.Win.C1Ribbon.RibbonSplitButton rsbRedo;
        private C1.Win.C1Ribbon.RibbonSplitButton rsbUndo;
        private C1.Win.C1Ribbon.RibbonButton rsbUndoSingle;
        private C1.Win.C1Ribbon.RibbonButton rsbRedoSingle;
        private C1.Win.C1Ribbon.RibbonGroup rgHistory_1;
        private C1.Win.C1Ribbon.RibbonTab rtMiniGraph;
        private C1.Win.C1Ribbon.RibbonGroup rbngrpResetMiniGraphs;
        private C1.Win.C1Ribbon.RibbonButton rbtnResetMiniGraphs;
        private C1.Win.C1Ribbon.RibbonGroup DashboardNewGroup;
        private C1.Win.C1Ribbon.RibbonButton rbDash_Vertical;
        private C1.Win.C1Ribbon.RibbonButton rbDash_Horizontal;
        private C1.Win.C1Ribbon.RibbonGroup rgTableSetting;
        private C1.Win.C1Ribbon.RibbonSeparator ribbonSeparator5;
        private C1.Win.C1Ribbon.RibbonButton rbReportConfigurationTable;
        private C1.Win.C1Ribbon.RibbonGroup rgGraphSettings;
        private C1.Win.C1Ribbon.RibbonButton rbReportConfigurationGraph;
        private C1.Win.C1Ribbon.RibbonButton ramNew;
        private C1.Win.C1Ribbon.RibbonButton ramPrint;
        private C1.Win.C1Ribbon.RibbonSplitButton ramSplitSave;
        private C1.Win.C1Ribbon.RibbonButton ramSaveToDisk;
        private C1.Win.C1Ribbon.RibbonButton ramSaveToRepository;
        private C1.Win.C1Ribbon.RibbonButton ramSaveToDiskStatic;
        private C1.Win.C1Ribbon.RibbonButton ramSaveToRepositoryStatic;
        /// <summary>
        /// Application menu fields; they sit beside the ribbon buttons with similar names (new,
        /// print, save, open), and each is a separate object.
        /// </summary>
        private C1.Win.C1Ribbon.RibbonApplicationMenu ram;
        private C1.Win.C1Ribbon.RibbonButton ramNewDashboard;
        private C1.Win.C1Ribbon.RibbonButton ramOpen;
        private C1.Win.C1Ribbon.RibbonButton ramExportToExcel;
        private C1.Win.C1Ribbon.RibbonGroup rgAnalysisParmeters;
        private C1.Win.C1Ribbon.RibbonButton rbAddParameter;
        private C1.Win.C1Ribbon.RibbonSeparator ribbonSeparator4;
        private C1.Win.C1Ribbon.RibbonSplitButton ramFavorites;
        private C1.Win.C1Ribbon.RibbonGroup rgDashboardParmeters;
        private C1.Win.C1Ribbon.RibbonButton LinkParametersButton;
        private C1.Win.C1Ribbon.RibbonButton CopyParametersButton;
        private C1.Win.C1Ribbon.RibbonButton rbApplicationConfiguration;
        private C1.Win.C1Ribbon.RibbonTab MapTab;
        private C1.Win.C1Ribbon.RibbonGroup MapGroup;
        private C1.Win.C1Ribbon.RibbonButton DisplayOnMap;
        private C1.Win.C1Ribbon.RibbonSeparator ribbonSeparator6;
        private C1.Win.C1Ribbon.RibbonButton CopyParametersButton1;
        private C1.Win.C1Ribbon.RibbonGroup rbgStyle;
        private C1.Win.C1Ribbon.RibbonSplitButton rsbApplicationStyle;
        private C1.Win.C1Ribbon.RibbonToggleButton rTBOffice2010Blue;
        private C1.Win.C1Ribbon.RibbonToggleButton rTBOffice2010Black;
        private C1.Win.C1Ribbon.RibbonButton rTBOffice2010Silver1;
        private C1.Win.C1Ribbon.RibbonToggleButton rTBOfficeWhite;
        private C1.Win.C1Ribbon.RibbonToggleButton rTBOffice2007Blue;
        private C1.Win.C1Ribbon.RibbonToggleButton rTBOffice2007Black;
        private C1.Win.C1Ribbon.RibbonToggleButton rTBOffice2007Silver;
        private C1.Win.C1Ribbon.RibbonSeparator ribbonSeparator8;
        private C1.Win.C1Ribbon.RibbonSeparator ribbonSeparator7;
        private C1.Win.C1Ribbon.RibbonToggleButton rTBOffice2010Silver;
        private C1.Win.C1Ribbon.RibbonGroup DashboardNewGroup_Map;
        private C1.Win.C1Ribbon.RibbonButton rbDash_Vertical_Map;
        private C1.Win.C1Ribbon.RibbonButton rbDash_Horizontal_Map;
        private C1.Win.C1Ribbon.RibbonButton rb_MapMembers;
        private C1.Win.C1Ribbon.RibbonGroup BubbleMeasuresGroup;
        private C1.Win.C1Ribbon.RibbonGroup MapViewGroup;
        private C1.Win.C1Ribbon.RibbonCheckBox rbc_OverlapBubbles;
        private C1.Win.C1Ribbon.RibbonSplitButton rbsBubblesSchema;
        private C1.Win.C1Ribbon.RibbonSeparator ribbonSeparator9;
        private C1.Win.C1Ribbon.RibbonSplitButton rsb_BubbleDiameter;
        private C1.Win.C1Ribbon.RibbonCheckBox ScalePerMeasureCb;
        private C1.Win.C1Ribbon.RibbonButton SelectAllMapItems;
        private C1.Win.C1Ribbon.RibbonSplitButton MapViewType;
        private C1.Win.C1Ribbon.RibbonSeparator ribbonSeparator10;
        private C1.Win.C1Ribbon.RibbonCheckBox DisplayLowValues;
        private C1.Win.C1Ribbon.RibbonSeparator ribbonSeparator11;
        private C1.Win.C1Ribbon.RibbonGroup ribbonGroup3;
        private C1.Win.C1Ribbon.RibbonToggleButton Map_ShowTableToggle;
        private C1.Win.C1Ribbon.RibbonToggleButton Map_ShowChartToggle;
        private C1.Win.C1Ribbon.RibbonToggleButton Map_ShowMiniChartToggle;
        private C1.Win.C1Ribbon.RibbonGroup rbgPolis;
        private C1.Win.C1Ribbon.RibbonButton btnPoligons;
        private C1.Win.C1Ribbon.RibbonButton rbLayersAndPolygons;

        /// <summary>
        /// The order of the steps in the constructor matters: splash, message pump, control
        /// creation, language list, event wiring, then the input and scaling settings.
        /// </summary>
        public FrmAnalysisCenter()
        {
            // Runs before InitializeComponent, so whatever ShowSplash does happens while none of
            // this form's controls exist yet.
            ShowSplash();
            // Processes pending window messages once, so any window opened by ShowSplash can paint
            // before the blocking InitializeComponent call.
            System.Windows.Forms.Application.DoEvents();
            this.InitializeComponent();
            // Must follow InitializeComponent. Called earlier, rcbLang would still be null and the
            // call would throw NullReferenceException.
            PopulateLanguageSelection();
            // Load is raised later, when the form is first shown, so attaching it here puts the
            // handler in place before that happens.
            this.Load += new System.EventHandler(this.FrmAnalysisCenter_Load);
            // FormClosed is raised after FormClosing and only if closing was not cancelled.
            this.FormClosed += new FormClosedEventHandler(FrmAnalysisCenter_FormClosed);
            // FormClosing is raised before the form closes, and its handler can cancel the close
            // by setting e.Cancel.
            this.FormClosing += new FormClosingEventHandler(FrmAnalysisCenter_FormClosing);
            // With KeyPreview on, the form's KeyDown is raised before the focused child control
            // gets the key, so shortcuts are seen even when a child control has focus.
            this.KeyPreview = true;
            this.PreviewKeyDown += new PreviewKeyDownEventHandler(FrmAnalysisCenter_PreviewKeyDown);
            this.KeyDown += new KeyEventHandler(FrmAnalysisCenter_KeyDown);
            // Assigned last, so it replaces any AutoScaleMode value set during
            // InitializeComponent; with Dpi, scaling follows the display's DPI instead of font
            // size.
            this.AutoScaleMode = AutoScaleMode.Dpi;
        }

        /// <summary>
        /// Appends the culture names to rcbLang without clearing the list first. Calling it a
        /// second time would list every name twice. If Cultures is empty, the combo box keeps
        /// whatever items it already had.
        /// </summary>
        private void PopulateLanguageSelection()
        {
            // Enumerates LanguageCollection.Cultures as is; the combo box order matches the
            // enumeration order. For example, cultures named A and then B show up as items A, B.
            foreach (Culture c in LanguageCollection.Cultures)
            {
                // Only the name string is stored, not the Culture object, so code that handles a
                // selection has to look the culture up again by name.
                this.rcbLang.Items.Add(c.Name);
            }
        }
    }
}
