/*
 * Drives the toolbar and menus of a report designer hosted through Visual Studio automation
 * objects (EnvDTE). It keeps their check and visibility states in step with the node selected in
 * the MDX editor, and writes user choices back into that node's configuration. SetupControl stores
 * the selection service, runs ProcessConnectionStringChangeToolbar to set visibility and checks
 * from the selected node, the report type and the connection, and then sets up the panel. WndProc
 * reacts to the editor's MDX-changed message by syncing member selection on the map query and
 * refreshing the table and chart buttons. The legend, color scheme and mini-graph handlers write
 * string values into a configuration and pass it to NotifyConfigurationChanged, and
 * InitializeToolStripHandlers attaches the menu handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Linq;
using System.Drawing;
using Calrivex.i18n;
using Calrivex.Lib;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Core;
using Calrivex.Lib.WinControls;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Map;
using EnvDTE80;
using CP3 = Calrivex.Lib.CP3;

namespace Calrivex.MdxDesigner
{
    public partial class ReportDesignerControl : System.Windows.Forms.UserControl, Calrivex.i18n.ITranslatable
    {
        #region variables

        /// <summary>
        /// Set by SetupControl each time the control is set up for a report type.
        /// </summary>
        ISelectionService selectionService;
        /// <summary>
        /// connectionChanged casts this field to OlapConnectionDataRow and treats any other
        /// implementation as having no row, so nothing is written then.
        /// </summary>
        public Calrivex.Lib.Core.IConnectionData connectionData;

        #endregion variables

        /// <summary>
        /// Tool window created by SetWindows. Its Object supplies the control whose ParentControl
        /// becomes xMdxEditorControl.
        /// </summary>
        EnvDTE.Window winMdxEditor;
        Control dwWindow;

        /// <summary>
        /// Holds the active and selected analyses. The mini-graph menu, the map member selection,
        /// the geo measures and the resize handler all read its ActiveAnalysis or SelectedAnalysis.
        /// </summary>
        private Calrivex.Lib.WinControls.AnalysisCenterControl analysisCenterControl;

        #region Designer fields

        /// <summary>
        /// Toolbar buttons, split buttons and menu items. ProcessConnectionStringChangeToolbar,
        /// WndProc and the two Visibility helpers set their check and visibility states, and
        /// InitializeToolStripHandlers attaches their Click and DropDownOpened handlers.
        /// </summary>
        private ToolStrip toolStrip1;
        private ToolStripButton tbConnection;
        private ToolStripButton tbNewOnDefault;
        private ToolStripButton tbOpen;
        private ToolStripButton tbSave;
        private ToolStripButton tbExecute;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton tbDuplicate;
        private ToolStripButton tbDesign;
        private ToolStripButton tbSaveAll;
        private ToolStripButton tbNew;
        private ToolStripButton tbConfigureAnalysis;
        private ToolStripButton tbAC;
        /// <summary>
        /// Shown only for local Essbase connections whose editor text lacks the "&lt;common a "
        /// text, as decided in ProcessConnectionStringChangeToolbar.
        /// </summary>
        private ToolStripSplitButton sbFormat;
        /// <summary>
        /// The four format items correspond to the leading character "0" to "3" of the selected
        /// node's ServerFormat.
        /// </summary>
        private ToolStripMenuItem tbFormatServer;
        private ToolStripMenuItem tbFormatLocal;
        private ToolStripMenuItem tbFormatLocalShort;
        private ToolStripMenuItem tbFormatLocalShortDecimal;
        private ToolStripSplitButton sbTable;
        private ToolStripMenuItem tbTableNormal;
        private ToolStripMenuItem tbTableSum;
        private ToolStripMenuItem tbTableSumRows;
        private ToolStripMenuItem tbTableSumColumns;
        private ToolStripMenuItem tbTablePercentInSeries;
        private ToolStripMenuItem tbTableDifference;
        private ToolStripMenuItem tbTableAvearge;
        private ToolStripMenuItem tbTableRank;
        private ToolStripMenuItem tbTableDissipation;
        private ToolStripMenuItem tbTableSubTotals;
        private ToolStripMenuItem tbTableNone;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripSplitButton sbChart;
        private ToolStripMenuItem tbChartBar;
        private ToolStripMenuItem tbChartBarStacked;
        private ToolStripMenuItem tbChartLine;
        private ToolStripMenuItem tbChartPie;
        private ToolStripMenuItem tbChartArea;
        private ToolStripMenuItem tbChartRadar;
        private ToolStripMenuItem tbChartPolar;
        private ToolStripMenuItem tbChartNone;
        private ToolStripMenuItem tbTablePercentInSet;
        private ToolStripSplitButton sbTableStyle;
        private ToolStripButton tbTableMax;
        private ToolStripButton tbTableMin;
        private ToolStripButton tbTableHotSpot;
        private ToolStripButton tbChartStacked;
        private ToolStripButton tbChartValues;
        private ToolStripButton tbChartMax;
        private ToolStripButton tbChartAvg;
        private ToolStripButton tbChartMin;
        private ToolStripButton tbChartColumnAsPoint;
        private ToolStripSplitButton sbChartTrend;
        private ToolStripMenuItem tbChartTrendNone;
        private ToolStripMenuItem tbChartTrendPoly;
        private ToolStripMenuItem tbChartTrendLog;
        private ToolStripMenuItem tbChartTrendFourier;
        private ToolStripMenuItem tbChartTrendExponent;
        private ToolStripMenuItem tbChartTrendMovingAvg;
        private ToolStripMenuItem tbChartTrendPower;
        private ToolStripTextBox txtChartTrendPeriods;
        private ToolStripSplitButton sbChartColors;
        private ToolStripSplitButton sbChartStyle;
        private ToolStripButton tbAbout;
        private ToolStripButton tbPrint;
        private ToolStripSplitButton sbChartLegend;
        private ToolStripMenuItem tbChartNorth;
        private ToolStripMenuItem tbChartLegend_Auto_North;
        private ToolStripMenuItem tbChartLegend_Vertical_North;
        private ToolStripMenuItem tbChartLegend_Horizontal_North;
        private ToolStripMenuItem tbChartLegend_VerticalVariable_North;
        private ToolStripMenuItem tbChartLegend_HorizontalVariable_North;
        private ToolStripMenuItem tbChartSouth;
        private ToolStripMenuItem tbChartLegend_Auto_South;
        private ToolStripMenuItem tbChartLegend_Vertical_South;
        private ToolStripMenuItem tbChartLegend_VerticalVariable_South;
        private ToolStripMenuItem tbChartLegend_Horizontal_South;
        private ToolStripMenuItem tbChartLegend_HorizontalVariable_South;
        private ToolStripMenuItem tbChartEast;
        private ToolStripMenuItem tbChartLegend_Auto_East;
        private ToolStripMenuItem tbChartLegend_Vertical_East;
        private ToolStripMenuItem tbChartLegend_VerticalVariable_East;
        private ToolStripMenuItem tbChartLegend_Horizontal_East;
        private ToolStripMenuItem tbChartLegend_HorizontalVariable_East;
        private ToolStripMenuItem tbChartWest;
        private ToolStripMenuItem tbChartLegend_Auto_West;
        private ToolStripMenuItem tbChartLegend_Verical_West;
        private ToolStripMenuItem tbChartLegend_VerticalVariable_West;
        private ToolStripMenuItem tbChartLegend_Horizontal_West;
        private ToolStripMenuItem tbChartLegend_HorizontalVariable_West;
        private ToolStripButton tbDesktop;
        private ToolStripMenuItem tbChartLegendOff;
        private ToolStripButton tbHelp;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton tbNewWindow;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripButton tbRepository;
        private ToolStripButton tbUndo;
        private ToolStripButton tbRedo;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripSplitButton SaveAsStatic;
        private ToolStripMenuItem saveAsStaticToDisk;
        private ToolStripMenuItem saveAsStaticToRepository;
        private ToolStripSplitButton SaveTo;
        private ToolStripMenuItem saveToDiskToolStripMenuItem;
        private ToolStripMenuItem saveToRepositoryToolStripMenuItem;
        private ToolStripComboBox tsCbxLanguage;
        private ToolStripSplitButton tsTableZaSve;
        private ToolStripMenuItem misbFormat;
        private ToolStripMenuItem misbTable;
        private ToolStripMenuItem misbTableStyle;
        private ToolStripMenuItem misbTableMax;
        private ToolStripMenuItem misbTableMin;
        private ToolStripMenuItem misbTableHotSpot;
        private ToolStripSplitButton tsChartZaSve;
        private ToolStripMenuItem misbChart;
        private ToolStripMenuItem misbChartStyle;
        private ToolStripMenuItem misbChartColors;
        private ToolStripMenuItem misbChartLegend;
        private ToolStripMenuItem mitbChartStacked;
        private ToolStripMenuItem mitbChartMax;
        private ToolStripMenuItem mitbChartAvg;
        private ToolStripMenuItem mitbChartMin;
        private ToolStripMenuItem mitbChartColumnAsPoint;
        private ToolStripMenuItem misbChartTrend;
        private ToolStripSplitButton tsFileAndPrint;
        private ToolStripMenuItem mitbOpen;
        private ToolStripMenuItem mitbSave;
        private ToolStripMenuItem mitbPrint;
        private ToolStripMenuItem mitbRepository;
        private ToolStripSplitButton mitsDesigner;
        private ToolStripMenuItem mitbNewOnDefault;
        private ToolStripMenuItem mitbNew;
        private ToolStripMenuItem mitbConnection;
        private ToolStripMenuItem mitbConfigureAnalysis;
        private ToolStripMenuItem mitbDesign;
        private ToolStripMenuItem saveToExcel;
        private ToolStripSplitButton tsDashboard;
        private ToolStripMenuItem misbnewDashboard;
        private ToolStripMenuItem misbDash_Vertical;
        private ToolStripMenuItem misbDash_Horizontal;
        private ToolStripSeparator toolStripSeparator_Map;
        private ToolStripMenuItem groupsAndPanelsToolStripMenuItem;
        private ToolStripMenuItem misbDash_AddGroup;
        private ToolStripMenuItem misbDash_RemoveGroup;
        private ToolStripMenuItem misbDash_AddPanel;
        private ToolStripMenuItem misbDash_RemovePanel;
        private ToolStripMenuItem misbDash_ChangeOrientation;
        private ToolStripButton tsApplicationConfiguration;
        private ToolStripMenuItem tsiAddParameter;
        private ToolStripMenuItem tsiAddLinkedParameter;
        private ToolStripDropDownButton tsbMap;
        private ToolStripMenuItem misDisplayMap;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem misDisplayInDashboardVertical;
        private ToolStripMenuItem misDisplayInDashboardHorizontal;
        /// <summary>
        /// Drop-down rebuilt by SyncMenu_MiniGraph: the remove-all item, a separator, then one
        /// submenu per measure of the chosen player report.
        /// </summary>
        private ToolStripDropDownButton tsbMiniGraph;
        private ToolStripSeparator toolStripSeparator8;
        /// <summary>
        /// Enabled only when the current report stores at least one mini-chart configuration.
        /// </summary>
        private ToolStripMenuItem tsmiRemoveAllmgs;
        private ToolStripSeparator tssSepMainMenu;
        private ToolStripMenuItem misMapMembers;
        private ToolStripMenuItem misSelectAll;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem misDiameter;
        private ToolStripMenuItem misOverlapBubbles;
        private ToolStripMenuItem misScaleByMeasure;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem misBubblesColors;
        private ToolStripMenuItem misBubblesMeasures;
        private ToolStripMenuItem rtTableMerge;
        private ToolStripMenuItem rtMdxEditor;
        private ToolStripMenuItem rtMdxEditorDocuments;
        private ToolStripMenuItem rtMdxEditorDashBoard;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem btnPoligons;
        private ToolStripMenuItem tsbLayers;

        #endregion Designer fields

        #region Events
        #region CalrivexEvents

        /// <summary>
        /// Shows the generated query text in the "Result Window" pane when Settings.UseVS2008 is
        /// set; with no such pane nothing happens. A null or empty query is replaced with a
        /// placeholder on the event args themselves, so any later reader of e sees the placeholder
        /// too.
        /// </summary>
        public void OnPlayerReportSetModifiedEvent(EventArgsSQLQuery e)
        {
            if (Settings.UseVS2008)
            {
                EnvDTE.OutputWindowPane pane = VS2008.GetCalrivexTabOrNull("Result Window");
                if (pane != null)
                {
                    // Clearing first leaves only the latest query in the pane instead of a running
                    // history.
                    pane.Clear();
                    if ((e.QueryText == null) || (e.QueryText.Length <= 0))
                        e.QueryText = "No query generated...";

                    pane.OutputString(e.QueryText);
                    // Activating the pane brings it to the front, so the new query is visible
                    // right after each change.
                    pane.Activate();
                }
            }
        }
        #endregion CalrivexEvents

        #endregion

        #region Methods

        /// <summary>
        /// Method that creates and initializes all toolwindows
        /// </summary>
        protected void SetWindows()
        {
            #region Output Window
            // The Calrivex output window is created through the ToolWindowManager before the MDX
            // editor tool window.
            ToolWindowManager manager = ToolWindowManager.GetInstance();
            manager.CreateCalrivexOutput();
            #endregion

            #region MdxEditor
            // Creates the MDX editor as a Visual Studio tool window hosting the control type given
            // by its full name. The window's Object is the hosted control instance.
            this.winMdxEditor = ActionsHandler.DTE.Windows.CreateToolWindow(ActionsHandler.CalrivexAddInInstance, "Calrivex.MdxDesigner.MdxEditorControl", "MdxEditor", "", null);
            // xMdxEditorControl is set here from the hosted control. The toolbar sync, the
            // handlers and WndProc all read it, so this step has to run before any of them.
            xMdxEditorControl = ((XodIntegrationElements.MdxEditorControl)winMdxEditor.Object).ParentControl;
            #endregion
        }

        #endregion

        #region Connection

        /// <summary>
        /// Wraps the editor document and its selected node into a new Arguments object. The node is
        /// null when it is not an AttributeItemElement. A fresh object is built on every call, so
        /// callers that read many flags fetch it once and keep it.
        /// </summary>
        Arguments getSelectedArgs()
        {
            var argsElement = this.xMdxEditorControl.GetSelectedNode() as AttributeItemElement;
            return new Arguments()
            {
                Document = xMdxEditorControl,
                Element = argsElement
            };
        }


        /// <summary>
        /// Partial method declaration. Its body, further down in this class, copies the current
        /// connection string into the selected element's table configuration.
        /// </summary>
        partial void connectionChanged(IConnectionData cd);

        /// <summary>
        /// Brings toolbar visibility and check states in line with the report type, the connection
        /// type and the editor's selected node, so the result depends on which node is selected
        /// when it runs. The format and table items are only ever set to true here, so earlier
        /// checks survive. The legend items are each set to true or false.
        /// </summary>
        private void ProcessConnectionStringChangeToolbar(XodIntegrationElements.ReportDesignerTypeEnum iReportType)
        {
            var mdxTextEditor = this.xMdxEditorControl.GetMDXEditorControl();
            // The connection type and the EssbaseLocal constant are both lowercased, and the text
            // search ignores case. A local Essbase connection whose editor text has no "<common a
            // " shows sbFormat; every other case hides it.
            if ((this.General.connectionData.ConnectionType.ToLower() == OlapConnectionDataRow.EssbaseLocal.ToLower()) &&
                   (mdxTextEditor.Text.IndexOf("<common a ", StringComparison.OrdinalIgnoreCase) < 0))
                sbFormat.Visible = true;
            else
                sbFormat.Visible = false;

            // The separator is visible only for table reports.
            toolStripSeparator5.Visible = (iReportType == XodIntegrationElements.ReportDesignerTypeEnum.RD_TABLE);

            // The table and chart analysis items are shown only for dashboard reports and hidden
            // for every other report type.
            bool analysisYes = (iReportType == XodIntegrationElements.ReportDesignerTypeEnum.RD_DASH_BOARD);
            this.TableAnalysisItems_Visibility(analysisYes);
            this.ChartAnalysisItems_Visibility(analysisYes);
            sbTableStyle.Visible = analysisYes;

            // The first character of ServerFormat picks the item: "0" server, "1" local, "2" local
            // short, "3" local short decimal. Any other leading character checks nothing, and an
            // empty format falls back to server. For example, a ServerFormat starting with "2"
            // checks tbFormatLocalShort only.
            EssbaseArgs essbaseArgs = getSelectedArgs().asEssbaseArgs();
            if (essbaseArgs.ServerFormat.Length > 0)
            {
                if (essbaseArgs.ServerFormat.StartsWith("0"))
                    tbFormatServer.Checked = true;
                if (essbaseArgs.ServerFormat.StartsWith("1"))
                    tbFormatLocal.Checked = true;
                if (essbaseArgs.ServerFormat.StartsWith("2"))
                    tbFormatLocalShort.Checked = true;
                if (essbaseArgs.ServerFormat.StartsWith("3"))
                    tbFormatLocalShortDecimal.Checked = true;
            }
            else
                tbFormatServer.Checked = true;

            // A second Arguments object, used by the table math checks and the chart flags below.
            var arguments = getSelectedArgs();
            #region Set the combobox (Tables analysis) state by reading from the MDX code

            // When the selected node is no AttributeItemElement, an empty one stands in, so no
            // item is checked. The checks are independent, so a math object matching several
            // types checks every matching item, and no item is ever unchecked.
            var selected = arguments.Element as AttributeItemElement ?? new AttributeItemElement("");
            if (selected.math is CP3.TableNormal)
                tbTableNormal.Checked = true;
            if (selected.math is CP3.TableDissipartion)
                tbTableDissipation.Checked = true;
            if (selected.math is CP3.TableSum)
                tbTableSum.Checked = true;
            if (selected.math is CP3.TableSumColumns)
                tbTableSumColumns.Checked = true;
            if (selected.math is CP3.TableSumRows)
                tbTableSumRows.Checked = true;
            if (selected.math is CP3.TablePercentInSerie)
                tbTablePercentInSeries.Checked = true;
            if (selected.math is CP3.TableDifference)
                tbTableDifference.Checked = true;
            if (selected.math is CP3.TableSabsent)
                tbTableAvearge.Checked = true;
            if (selected.math is CP3.TableRank)
                tbTableRank.Checked = true;
            if (selected.math is CP3.TableSubTotalRow)
                tbTableSubTotals.Checked = true;
            if (selected.math is CP3.TableNormal)
                tbTableNormal.Checked = true;
            if (selected.math is CP3.TablePercentInSet)
                tbTablePercentInSet.Checked = true;
            // The merge math sets rtTableMerge, a menu item outside the tb table items.
            if (selected.math is CP3.TableMerge)
                rtTableMerge.Checked = true;

            #endregion
            #region Set the state for tables style

            xMdxEditorControl.MoveCaretTo(0);

            RadioButton_Style(tbTableMax, "max_symbol=");
            RadioButton_Style(tbTableMin, "min_symbol=");
            // This runs after the visibility assignments above, so sbTableStyle ends up hidden
            // whatever the report type.
            sbTableStyle.Visible = false;

            #endregion

            onChartStylePopupClick(null, null, false);

            // The trend split button needs both a trend hit in the selected node and a dashboard
            // report.
            sbChartTrend.Visible = 
                arguments.is_trend_hit &&
                analysisYes;


            // Sets the same value that ChartAnalysisItems_Visibility already gave sbChartColors
            // above.
            sbChartColors.Visible = analysisYes;

            #region Set the state from charts legend

            // Each legend item maps to conditions that must all hold for it to be checked; a
            // trailing true makes an item depend on its first condition alone. For example, with
            // auto and north set but is_legend_hit false, tbChartLegend_Auto_North stays
            // unchecked. The plain vertical and horizontal items of every position are also
            // checked whenever the matching variable flag is set, whatever the position. With
            // vertical-variable and north set, the Vertical items of all four positions and
            // VerticalVariable_North are checked.
            var isSelected = new Dictionary<ToolStripMenuItem, bool[]> {
                { tbChartLegend_Auto_North, new[] { 
                    arguments.is_legend_auto, arguments.is_legend_hit, 
                    arguments.is_legend_position_north }},
                { tbChartLegend_Vertical_North, new[] {
                    arguments.is_legend_vertical_variabel || 
                    (arguments.is_legend_vertical && arguments.is_legend_position_north), true }},
                { tbChartLegend_Horizontal_North, new [] {
                    arguments.is_legend_horizontal_variabel || 
                    (arguments.is_legend_horizontal && arguments.is_legend_position_north), true }},
                { tbChartLegend_VerticalVariable_North, new[] {
                    arguments.is_legend_vertical_variabel && 
                    arguments.is_legend_position_north, true }},
                { tbChartLegend_HorizontalVariable_North, new[] {
                    arguments.is_legend_horizontal_variabel &&
                    arguments.is_legend_position_north, true }},
                { tbChartLegend_Auto_South, new[] {
                    arguments.is_legend_position_south && 
                    arguments.is_legend_auto, true }},
                { tbChartLegend_Vertical_South, new[] {
                    arguments.is_legend_vertical_variabel ||
                    (arguments.is_legend_position_south &&
                    arguments.is_legend_vertical), true }},
                { tbChartLegend_VerticalVariable_South, new[] {
                    arguments.is_legend_vertical_variabel &&
                    arguments.is_legend_position_south, true }},
                { tbChartLegend_Horizontal_South, new[] {
                    arguments.is_legend_horizontal_variabel ||
                    (arguments.is_legend_position_south &&
                    arguments.is_legend_horizontal), true }},
                { tbChartLegend_HorizontalVariable_South, new[] {
                    arguments.is_legend_horizontal_variabel &&
                    arguments.is_legend_position_south, true }},
                { tbChartLegend_Auto_East, new[] {
                    arguments.is_legend_position_east &&
                    arguments.is_legend_auto, true }},
                { tbChartLegend_Vertical_East, new[] {
                    arguments.is_legend_vertical_variabel ||
                    (arguments.is_legend_position_east &&
                    arguments.is_legend_vertical), true }},
                { tbChartLegend_VerticalVariable_East, new[] {
                    arguments.is_legend_vertical_variabel &&
                    arguments.is_legend_position_east, true }},
                { tbChartLegend_Horizontal_East, new[] { 
                    arguments.is_legend_horizontal_variabel ||
                    (arguments.is_legend_position_east &&
                    arguments.is_legend_horizontal), true }},
                { tbChartLegend_HorizontalVariable_East, new[] {
                    arguments.is_legend_horizontal_variabel &&
                    arguments.is_legend_position_east, true }},
                { tbChartLegend_Auto_West, new[] {
                    arguments.is_legend_position_west &&
                    arguments.is_legend_auto, true }},
                { tbChartLegend_Verical_West, new[] {
                    arguments.is_legend_vertical_variabel ||
                    (arguments.is_legend_position_west &&
                    arguments.is_legend_vertical), true }},
                { tbChartLegend_VerticalVariable_West, new[] {
                    arguments.is_legend_vertical_variabel &&
                    arguments.is_legend_position_west, true }},
                { tbChartLegend_Horizontal_West, new[] {
                    arguments.is_legend_horizontal_variabel ||
                    (arguments.is_legend_position_west &&
                    arguments.is_legend_horizontal), true }},
                { tbChartLegend_HorizontalVariable_West, new[] {
                    arguments.is_legend_horizontal_variabel &&
                    arguments.is_legend_position_west, true }},
                { tbChartLegendOff, new[] {
                    arguments.is_legend_off, 
                    arguments.is_legend_hit }}
            };

            // All(b => b) turns each condition list into its Checked value. Every legend item is
            // assigned here, so stale checks are cleared, unlike the format and table items above.
            foreach(var item in isSelected)
                item.Key.Checked = item.Value.All(b => b);

            #endregion
        }

        /// <summary>
        /// Configures the control for a report type. It stores the selection service, syncs the
        /// toolbar from the current selection and connection, then sets up the panel with the
        /// module's options. The toolbar step reads xMdxEditorControl and General.connectionData,
        /// so both must be ready before this is called.
        /// </summary>
        public void SetupControl(XodIntegrationElements.ReportDesignerTypeEnum iReportType, ModuleWinForms iCurrentModuleWinForms, System.ComponentModel.Design.ISelectionService iSelectionService)
        {
            // Debug.WriteLine calls are compiled out of builds without the DEBUG symbol, so this
            // trace appears only in debug builds.
            Debug.WriteLine(String.Format("setup control for {0}", iReportType));

            selectionService = iSelectionService;

            ProcessConnectionStringChangeToolbar(iReportType);

            SetupXodPanel(iReportType, iCurrentModuleWinForms.Options);
        }

        partial void connectionChanged(IConnectionData cd)
        {
            // The row comes from the connectionData field, not from the cd parameter.
            OlapConnectionDataRow connectionDataRow = this.connectionData as OlapConnectionDataRow;
            Common common = ((analysisCenterControl.ActiveAnalysis as CP3.PlayerReport)?.GeoQuery as GeoQuery)?.GeoCommon;
            var selectedElement = this.xMdxEditorControl.GetSelectedNode() as AttributeItemElement;
            var args = selectedElement?.math as CP3.Args;
            // With no element holding table arguments selected, there is no setting to store.
            if (args == null)
                return;
            // The connection info is read and written through this configuration object, which is
            // built from the selected element's Args.
            var tableConfiguration = TabularConfiguration.FromArgs(args);

            // failOnUnset is true only when the setting is unset and a row exists. With a row, an
            // unset setting or one that differs from the row's connection string is stored;
            // without a row nothing is.
            var failOnUnset = (tableConfiguration.IsUnset(CommonProp.ConnectionInfo) && connectionDataRow != null);
            // The stored value is cast to String and compared by ordinal inequality, so a stored
            // value of another type makes the cast throw. For example, stored "Src1" with row
            // string "Src2" writes "Src2", while a stored "Src2" leaves the configuration as it
            // is.
            if (connectionDataRow != null && (failOnUnset || (String)tableConfiguration[CommonProp.ConnectionInfo] != connectionDataRow.ConnectionString))
            {
                var message = string.Format("datasource changed from [{0}] to [{1}]", 
                      tableConfiguration[CommonProp.ConnectionInfo], connectionDataRow.ConnectionString);
                tableConfiguration[CommonProp.ConnectionInfo] = connectionDataRow.ConnectionString;
            }
        }

        #endregion

        #region Add-In's message loop
        #region InvokeMethod
        /// <summary>
        /// InvokeMethod enables invoke methods on remote peer machine. 
        /// It is using for example in IPC calss, when Sedna modules are connecting.
        /// </summary>
        /// <param name="strInvokeAction">The name of the method. Must be contained in ActionsForInvoke enum. This parameter is required.</param>
        /// <param name="parameters">The string instance that contains parameters for the method. If this value is null, no parameters are specified. </param>
        
        public void InvokeMethod(String strInvokeAction, String parameters)
        {
            ActionsForInvoke eInvokeAction;
            try
            {
                // Enum.Parse is case-sensitive here and also accepts numeric text, which can yield
                // a value no branch lists and so falls to default. An unknown name or null text
                // throws, and the catch below drops the request silently.
                eInvokeAction = (ActionsForInvoke)Enum.Parse(typeof(ActionsForInvoke), strInvokeAction);
            }
            catch
            {
                return;// Specified strInvokeAction no contained in ActionsForInvoke enum                
            }

            // PING and unlisted actions do nothing. ADDIN_EXIT and DESIGNER_CLOSING both call
            // ExitDesigners in the same way.
            switch (eInvokeAction)
            {
                case ActionsForInvoke.PING:
                    break;

                case ActionsForInvoke.ADDIN_EXIT:
                    this.ExitDesigners();
                    break;

                case ActionsForInvoke.DESIGNER_CLOSING:
                    this.ExitDesigners();

                    break;

                case ActionsForInvoke.DthemeColorChanged:
                    // No branch reads the parameters string, and the theme branch always passes
                    // the Custom theme color as an int.
                    ThemeColorChanged((int)C1.Win.C1Command.ThemeColor.Custom);
                    break;

                default:
                    break;
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Handles the editor's MDX-changed message: it syncs map member selection for the members
        /// node around the selection and refreshes the table and chart buttons. fCallDefProc stays
        /// true, so every message, including this one, then goes to the base WndProc.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            bool fCallDefProc = true;

            switch (m.Msg) {
                case (int)XODVMsgs.ID_MSG_MDX_CHANGED:
                    {
                        // GetParentOf finds the MembersElement enclosing the selected node. With
                        // none, member selection is skipped, but the toolbar refresh still runs.
                        MembersElement members =
                            this.xMdxEditorControl.GetParentOf<MembersElement>(
                                this.xMdxEditorControl.GetSelectedNode());

                        if (members != null) {
                            // resetSelections is true here, so the reset path runs and
                            // selectVisible, true only when Status is -1, has no effect on it.
                            SelectMembersOnSilder(members, true, members.Status == -1);
                        }

                        #region Refresh toolbar items

                        // sbTable and sbChart follow whether the selected node hits a table or a
                        // graph.
                        var args = getSelectedArgs();
                        this.sbTable.Visible = args.is_table_hit;
                        this.sbChart.Visible = args.is_graph_hit;
                        #endregion
                        break;
                    }
            }


            if (fCallDefProc)
                base.WndProc(ref m);

        }

        /// <summary>
        /// Mirrors the editor's members node onto the geo members of the active report's map query.
        /// With resetSelections, for each hierarchy of the node's member ids, it unselects every
        /// selected geo member of that hierarchy and then raises select on the members whose ids
        /// match. Otherwise it walks all geo members, skipping handled ones and those without a
        /// MemberId, and raises select or unselect on each member matching any id.
        /// </summary>
        private void SelectMembersOnSilder(MembersElement items, bool resetSelections = false, bool selectVisible = false)
        {
            Calrivex.Lib.Core.ModuleWinForms mr = (Calrivex.Lib.Core.ModuleWinForms)this.ModuleReport;
            // Members are selected on the map query of the active report; with no such query
            // there is nothing to select.
            Common common = ((analysisCenterControl.ActiveAnalysis as CP3.PlayerReport)?.GeoQuery as GeoQuery)?.GeoCommon;
            if (common == null)
                return;

            // The member ids are looked up in the editor from the node's Id.
            MemberId[] memberIds = this.xMdxEditorControl.GetMemberIdFromGuid(items.Id);

            // Other code that locks the same common object waits until this whole selection update
            // is finished.
            lock (common) {
                if (resetSelections) {
                    // A hierarchy appearing in several member ids is processed once per
                    // occurrence, and each repeat unselects and reselects the same members.
                    foreach(string hierarchy in memberIds.Select(mi => mi.Hierarchy)) {
                        // Only geo members whose MemberId is a MemberId take part. The query is
                        // deferred, so each of the two loops below re-runs it over common.
                        var members = (from GeoMember gm in common select gm).Where(gm => gm.MemberId is MemberId);
                        // ToList copies the matches before UnSelect runs, so the loop does not
                        // enumerate common while the members change.
                        foreach(var m in members
                                    .Where(g => g.IsSelected 
                                        && (g.MemberId as MemberId).Hierarchy == hierarchy)
                                    .ToList())
                        {
                            m.UnSelect();
                        }
                        // Join pairs each id of this hierarchy with the geo members whose MemberId
                        // equals it by MemberId's own Equals and GetHashCode, and yields the geo
                        // member. An id that matches no member yields nothing.
                        foreach(var m in memberIds
                                    .Where(mi => mi.Hierarchy == hierarchy)
                                    .Join(members,
                                      mi => mi, 
                                      m => (m.MemberId as MemberId),
                                      (memberId, germember) => germember))
                        {
                            m.RaiseSelectMember(new GeoMemberEventArgs(true));
                        }
                    }
                } else {
                    foreach (GeoMember m in common) {
                        // Members flagged Handled keep their current selection.
                        if (m.Handled)
                            continue;

                        if (!(m.MemberId is MemberId))
                            continue;

                        if (m.Parent != null) {
                            var itemParentMemberId = m.Parent.MemberId as MemberId;
                            if (itemParentMemberId == null)
                                Debugger.Break();
                        }


                        // Matching uses GeoQuery.MemberCompare rather than Equals. The loop
                        // carries on after a hit, but a single match is enough to act on.
                        bool foundMatch = false;
                        foreach (MemberId memberid in memberIds) {
                            if (GeoQuery.MemberCompare(m.MemberId as MemberId, memberid)) {
                                foundMatch = true;
                            }
                        }

                        if (foundMatch) {
                            // Select when Status is 1 and selectVisible is false, or when
                            // selectVisible is true and Status is -1; every other combination
                            // unselects. For example, Status 0 with selectVisible false unselects
                            // a matching member.
                            if (((items.Status == 1) && (selectVisible == false)) || ((selectVisible == true) && (items.Status == -1))) {
                                //select
                                m.RaiseSelectMember(new GeoMemberEventArgs(true));
                            } else {
                                //unselect                            
                                m.RaiseSelectMember(new GeoMemberEventArgs(false));
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Replaces the map's geo measures with one GeoMeasure per navigation menu measure, then
        /// refreshes the map. It returns without change when the editor has no MapControl. The
        /// measure type comes from Type.GetType on the measure's Type text, which yields null for a
        /// name it cannot resolve.
        /// </summary>
        protected void CollectGeoMeasures(System.Collections.Generic.List<string> navigationMenuMeasures)
        {
            var mapControl = (xMdxEditorControl.getMapControl() as MapControl);
            if (mapControl == null)
                return;

            // The chain needs the active analysis to be a PlayerReport whose GeoQuery is a
            // GeoQuery with a Global that is a GeoMeasureManager; a null anywhere along it throws
            // a NullReferenceException.
            var geoMeasureManager = (
                ((analysisCenterControl.ActiveAnalysis as CP3.PlayerReport).GeoQuery
                    as GeoQuery)
                        .GeoCommon.Global as Global
                        as CP3.GeoMeasureManager);

            // Clearing first makes the list match the input exactly, so an empty input leaves the
            // map with no measures.
            geoMeasureManager.Measures.Clear();

            foreach (NavigationMenuMeasure navigationMenuMeasure in navigationMenuMeasures) {
                geoMeasureManager.Measures.Add(new GeoMeasure(navigationMenuMeasure.UniqueName, Type.GetType(navigationMenuMeasure.Type)));
            }

            // The refresh runs after the list is rebuilt, so the map shows the new measures.
            mapControl.RefreshMapData();
        }

        #region WindowsEvents

        /// <summary>
        /// Shows the text of the C1 command that raised the event in a message box owned by this
        /// control. The sender must be a C1Command.
        /// </summary>
        void rbColorScheme_ItemChanged(object sender, EventArgs e) {
            MessageBox.Show(this, ((C1.Win.C1Command.C1Command)sender).Text);
        }

        #region OnResize

        /// <summary>
        /// When the analysis center is visible, fits it below the execution-time box with 4-pixel
        /// side margins. The sender must be a UserControl, and its size, not this control's, drives
        /// the layout. For example, a 600×400 sender with txtExecTime at Top 10 and Height 20 gives
        /// bounds (4, 31, 592, 367).
        /// </summary>
        public void PanelContextual_Resize(object sender, EventArgs e)
        {
            Size bCapitoll = new System.Drawing.Size();

            UserControl uc = (UserControl)sender;
            System.Drawing.Rectangle UcRect = new System.Drawing.Rectangle();
            UcRect.Height = uc.Height;
            UcRect.Width = uc.Width;

            int offset = 1;
            bCapitoll.Height = 21;
            bCapitoll.Width = 50;

            int numOfButons = 0;

            if ((analysisCenterControl != null) &&
                    (analysisCenterControl as AnalysisCenterControl).Visible == true) {

                analysisCenterControl.Bounds = new System.Drawing.Rectangle(
                    4, txtExecTime.Top + txtExecTime.Height + 1,
                    UcRect.Width - 8,
                    UcRect.Height - txtExecTime.Top - txtExecTime.Height - 3);
            }


        }

        #endregion OnResize

        #endregion WindowsEvents

        #region Custom method
        /// <summary>
        /// Attaches Click, DropDownOpening and DropDownOpened handlers to the map, dashboard,
        /// table, chart, file and designer menu items. Every handler is added with +=, so calling
        /// this twice makes each handler fire twice per event.
        /// </summary>
        public void InitializeToolStripHandlers()
        {
            #region Mid menu

            #region Map
            misDisplayMap.Click += misDisplayMap_Click;
            misDisplayInDashboardHorizontal.Click += new EventHandler(misDisplayInDashboardHorizontal_Click);
            misDisplayInDashboardVertical.Click += new EventHandler(misDisplayInDashboardVertical_Click);

            // Converts the selected args to a table, then inserts a global complex parameter with
            // fixed placeholder name, title and description and a fresh GUID right after the
            // selected node.
            tsiAddParameter.Click += ((sender, e) => {
                  getSelectedArgs().ConvertToTable();
                  var xmlElement = new Parameter(
                                        Parameter.ValueTypeEnum.COMPLEX,
                                        "New_Parameter",
                                        "Title for New_Parameter",
                                        "Description for New_Parameter",
                                        Parameter.ParameterClassEnum.GLOBAL,
                                        Guid.NewGuid().ToString()).ToXmlElement();
                  xMdxEditorControl.InsertNodeAfter(
                      this.xMdxEditorControl.GetSelectedNode(),
                      xmlElement);
            });

			// Asks for name, title and description in turn, and any prompt not closed with OK ends
			// the handler with nothing inserted. ConvertToTable has already run by then. Otherwise
			// a global single-value parameter with a fresh GUID is inserted after the selected
			// node.
			tsiAddLinkedParameter.Click += ((sender, e) => {
				  getSelectedArgs().ConvertToTable();
				  var parameterName = ""; 
				  if (InputBox.Show("Create Linked parameter:", "Enter parameter name:", ref parameterName, true) != DialogResult.OK)
				      return;

				  var title = "";
				  if (InputBox.Show("Create Linked parameter:", "Enter parameter title:", ref title, true) != DialogResult.OK)
				      return;

				  var description = "";
				  if (InputBox.Show("Create Linked parameter:", "Enter parameter description:", ref description, true) != DialogResult.OK)
				      return;
				  
			      var xmlElement = new Parameter(
			              Parameter.ValueTypeEnum.SINGLE,
			              parameterName,
			              title,
			              description,
			              Parameter.ParameterClassEnum.GLOBAL,
			              Guid.NewGuid().ToString()).ToXmlElement();
			      xMdxEditorControl.InsertNodeAfter(
			          this.xMdxEditorControl.GetSelectedNode(),
                      xmlElement);
			 
			 });


            misMapMembers.DropDownOpening += new EventHandler(misMapMembers_DropDownOpening);
            misMapMembers.DropDownOpened += new EventHandler(misMapMembers_DropDownOpened);

            #region Map items

            misSelectAll.Click += new EventHandler(misSelectAll_Click);
            misDiameter.Click += new EventHandler(misDiameter_Click);
            misOverlapBubbles.Click += new EventHandler(misOverlapBubbles_Click);
            misBubblesColors.Click += new EventHandler(misBubblesColors_Click);
            #endregion Map items

			btnPoligons.Click += new EventHandler(btnPoligons_Click);

			#endregion Map
            #region DashBoard
            misbnewDashboard.Click += misbnewDashboard_Click;

            misbDash_Vertical.Click += misbDash_Vertical_Click;
            misbDash_Horizontal.Click += misbDash_Horizontal_Click;
            misbDash_ChangeOrientation.Click += misbDash_ChangeOrientation_Click;
            misbDash_RemoveGroup.Click += misbDash_RemoveGroup_Click;
            misbDash_RemovePanel.Click += misbDash_RemovePanel_Click;
            misbDash_AddGroup.Click += misbDash_AddGroup_Click;
            misbDash_AddPanel.Click += misbDash_AddPanel_Click;
            #endregion DashBoard

            // sbTable shares tsTableZaSve's DropDownOpened handler, so both menus are prepared the
            // same way when they open.
            sbTable.DropDownOpened += new EventHandler(tsTableZaSve_DropDownOpened);
            tsTableZaSve.DropDownOpened += new EventHandler(tsTableZaSve_DropDownOpened);
            tsChartZaSve.DropDownOpened += new EventHandler(tsChartZaSve_DropDownOpened);
            tsFileAndPrint.DropDownOpened += new EventHandler(tsFileAndPrint_DropDownOpened);
            tsDashboard.DropDownOpened += new EventHandler(tsDashboard_DropDownOpened);

            misbFormat.DropDownOpened += new EventHandler(misbFormat_DropDownOpened);
            misbTable.DropDownOpened += new EventHandler(misbTable_DropDownOpened);
            misbTableMax.Click += new EventHandler(misbTableMax_Click);
            misbTableMin.Click += new EventHandler(misbTableMin_Click);
            misbTableHotSpot.Click += new EventHandler(misbTableHotSpot_Click);
            misbChart.DropDownOpened += new EventHandler(misbChart_DropDownOpened);
            misbChartStyle.DropDownOpened += new EventHandler(misbChartStyle_DropDownOpened);
            misbChartColors.DropDownOpened += new EventHandler(misbChartColors_DropDownOpened);
            misbChartLegend.DropDownOpened += new EventHandler(misbChartLegend_DropDownOpened);
            mitbChartStacked.Click += new EventHandler(mitbChartStacked_Click);
            mitbChartMax.Click += new EventHandler(mitbChartMax_Click);
            mitbChartAvg.Click += new EventHandler(mitbChartAvg_Click);
            mitbChartMin.Click += new EventHandler(mitbChartMin_Click);
            mitbChartColumnAsPoint.Click += new EventHandler(mitbChartColumnAsPoint_Click);
            misbChartTrend.DropDownOpened += new EventHandler(misbChartTrend_DropDownOpened);
            tbChartTrendNone.Click += new EventHandler(tbChartTrendNone_Click);
            tbChartTrendPoly.Click += new EventHandler(tbChartTrendPoly_Click);
            tbChartTrendLog.Click += new EventHandler(tbChartTrendLog_Click);
            tbChartTrendFourier.Click += new EventHandler(tbChartTrendFourier_Click);
            tbChartTrendExponent.Click += new EventHandler(tbChartTrendExponent_Click);
            tbChartTrendMovingAvg.Click += new EventHandler(tbChartTrendMovingAvg_Click);
            tbChartTrendPower.Click += new EventHandler(tbChartTrendPower_Click);
            mitbOpen.Click += new EventHandler(mitbOpen_Click);
            mitbSave.Click += new EventHandler(mitbSave_Click);
            mitbPrint.Click += new EventHandler(mitbPrint_Click);
            mitbRepository.Click += new EventHandler(mitbRepository_Click);
            mitsDesigner.DropDownOpened += new EventHandler(mitsDesigner_DropDownOpened);
            mitbNewOnDefault.Click += new EventHandler(mitbNewOnDefault_Click);
            mitbNew.Click += new EventHandler(mitbNew_Click);
            mitbConnection.Click += new EventHandler(mitbConnection_Click);
            mitbConfigureAnalysis.Click += new EventHandler(mitbConfigureAnalysis_Click);
            mitbDesign.Click += new EventHandler(mitbDesign_Click);
            rtTableMerge.Click += new EventHandler(rtTableMerge_Click);
            rtMdxEditor.DropDownOpened += new EventHandler(rtMdxEditor_DropDownOpened);
            rtMdxEditorDocuments.Click += new EventHandler(rtMdxEditorDocuments_Click);
            rtMdxEditorDashBoard.Click += new EventHandler(rtMdxEditorDashBoard_Click);
            #endregion

            #region TopMenu bar events
            // Of the top toolbar buttons, only tbConfigureAnalysis is wired in this method.
            tbConfigureAnalysis.Click += new EventHandler(tbConfigureAnalysis_Click);
            #endregion TopMenu bar events
        }

        /// <summary>
        /// Shows or hides the chart analysis buttons together: colors, stacked, style, values and
        /// column-as-point. The max, avg, min and trend items are left unchanged.
        /// </summary>
        public void ChartAnalysisItems_Visibility(bool iYesOrNo)
        {
            sbChartColors.Visible = iYesOrNo;
            tbChartStacked.Visible = iYesOrNo;

            sbChartStyle.Visible = iYesOrNo;
            tbChartValues.Visible = iYesOrNo;
            tbChartColumnAsPoint.Visible = iYesOrNo;
        }

        /// <summary>
        /// Shows or hides the table style, max, min and hot-spot items together.
        /// </summary>
        public void TableAnalysisItems_Visibility(bool iYesOrNo)
        {
            sbTableStyle.Visible = iYesOrNo;
            tbTableMax.Visible = iYesOrNo;
            tbTableMin.Visible = iYesOrNo;
            tbTableHotSpot.Visible = iYesOrNo;
        }


        /// <summary>
        /// Partial method declarations for map and dashboard handlers. Partial methods return void
        /// and are implicitly private, and a partial method used to create a delegate, as in
        /// InitializeToolStripHandlers, must have an implementing part.
        /// </summary>
        partial void misDisplayMap_Click(object sender, EventArgs e);
        partial void misbnewDashboard_Click(object sender, EventArgs e);
		partial void btnPoligons_Click(object sender, EventArgs e);

        #region Map event

		#region DegreeSlider events
		/// <summary>
		/// The horizontal and vertical dashboard-map items both end in the same call, which asks
		/// the editor's parent for a new OLAP report of the Map type.
		/// </summary>
		private void misDisplayInDashboardHorizontal_Click(object sender, EventArgs e)
        {
            var arguments = new Dictionary<string, dynamic> {
                {"element", xMdxEditorControl.GetSelectedNode()},
                {"document", xMdxEditorControl },
                {"config", DefaultMapOptions}
            };
            xMdxEditorControl.parent.NewOlapReport(OlapReportType.Map);
            return;
        }

        private void misDisplayInDashboardVertical_Click(object sender, EventArgs e)
        {
            var arguments = new Dictionary<string, dynamic> {
                {"element", xMdxEditorControl.GetSelectedNode()},
                {"document", xMdxEditorControl },
                {"config", DefaultMapOptions}
            };
            xMdxEditorControl.parent.NewOlapReport(OlapReportType.Map);
            return;
        }
		#endregion

		#region Members events
		partial void misMapMembers_DropDownOpening(object sender, EventArgs e);
		partial void misMapMembers_DropDownOpened(object sender, EventArgs e);
		#endregion

		#region Mithelpers side menu
		partial void misSelectAll_Click(object sender, EventArgs e);
        partial void misDiameter_Click(object sender, EventArgs e);
        partial void misOverlapBubbles_Click(object sender, EventArgs e);
        partial void misScaleByMeasure_Click(object sender, EventArgs e);
        partial void misBubblesColors_Click(object sender, EventArgs e);
        partial void misBubblesMeasures_Click(object sender, EventArgs e);
        #endregion Mithelpers side menu

        #endregion Map event

        #region Dashboards

        partial void misbAddGeoMeasureClick(object sender, EventArgs e);
        partial void misbDash_Vertical_Click(object sender, EventArgs e);
        partial void misbDash_Horizontal_Click(object sender, EventArgs e);
        partial void misbDash_ChangeOrientation_Click(object sender, EventArgs e);
        partial void misbDash_RemoveGroup_Click(object sender, EventArgs e);
        partial void misbDash_RemovePanel_Click(object sender, EventArgs e);
        partial void misbDash_AddGroup_Click(object sender, EventArgs e);
        partial void misbDash_AddPanel_Click(object sender, EventArgs e);

        #endregion Dashboards

        #region Table event
        partial void rtTableMerge_Click(object sender, EventArgs e);

        #endregion Table event

        #region Chart event

        partial void rtMdxEditor_DropDownOpened(object sender, EventArgs e);
        partial void rtMdxEditorDocuments_Click(object sender, EventArgs e);
        partial void rtMdxEditorDashBoard_Click(object sender, EventArgs e);

        partial void tsbLayers_Click(object sender, EventArgs e);

        partial void tbChartColorsChooser_Click(object sender, EventArgs e);

        partial void tmiColorSchema_Click(object sender, EventArgs e);

        partial void tbChartColors_Click(object sender, EventArgs e);

        /// <summary>
        /// Sets the legend value of the current node's configuration from the clicked item, as
        /// "position,layout" with "(v)" marking the variable-size layouts, or "off", and then
        /// reports the change. For example, the South vertical-variable item stores
        /// "south,vertical(v)". A sender that matches no legend item leaves the value as it was but
        /// still triggers NotifyConfigurationChanged.
        /// </summary>
        void tbChartLegend_Click(object sender, EventArgs e)
        {
            const string key = ("legend_position");

            // The configuration is fetched once, before the sender is matched, and the same object
            // is passed to NotifyConfigurationChanged.
            var config = xMdxEditorControl.GetConfigOfCurrentNode();

            if (sender == tbChartLegend_Auto_North)
            {
                config.SetValue(key, "north,automatic");
            }
            else if (sender == tbChartLegend_Vertical_North)
            {
                config.SetValue(key, "north,vertical");

            }
            else if (sender == tbChartLegend_Horizontal_North)
            {
                config.SetValue(key, "north,horizontal");

            }
            else if (sender == tbChartLegend_VerticalVariable_North)
            {
                config.SetValue(key, "north,vertical(v)");

            }
            else if (sender == tbChartLegend_HorizontalVariable_North)
            {
                config.SetValue(key, "north,horizontal(v)");

            }
            else if (sender == tbChartLegend_Auto_South)
            {
                config.SetValue(key, "south,automatic");

            }
            else if (sender == tbChartLegend_Vertical_South)
            {
                config.SetValue(key, "south,vertical");

            }
            else if (sender == tbChartLegend_VerticalVariable_South)
            {
                config.SetValue(key, "south,vertical(v)");

            }
            else if (sender == tbChartLegend_Horizontal_South)
            {
                config.SetValue(key, "south,horizontal");

            }
            else if (sender == tbChartLegend_HorizontalVariable_South)
            {
                config.SetValue(key, "south,horizontal(v)");

            }
            else if (sender == tbChartLegend_Auto_East)
            {
                config.SetValue(key, "east,automatic");

            }
            else if (sender == tbChartLegend_Vertical_East)
            {
                config.SetValue(key, "east,vertical");

            }
            else if (sender == tbChartLegend_VerticalVariable_East)
            {
                config.SetValue(key, "east,vertical(v)");

            }
            else if (sender == tbChartLegend_Horizontal_East)
            {
                config.SetValue(key, "east,horizontal");

            }
            else if (sender == tbChartLegend_HorizontalVariable_East)
            {
                config.SetValue(key, "east,horizontal(v)");

            }
            else if (sender == tbChartLegend_Auto_West)
            {
                config.SetValue(key, "west,automatic");

            }
            else if (sender == tbChartLegend_Verical_West)
            {
                config.SetValue(key, "west,vertical");

            }
            else if (sender == tbChartLegend_VerticalVariable_West)
            {
                config.SetValue(key, "west,vertical(v)");

            }
            else if (sender == tbChartLegend_Horizontal_West)
            {
                config.SetValue(key, "west,horizontal");

            }
            else if (sender == tbChartLegend_HorizontalVariable_West)
            {
                config.SetValue(key, "west,horizontal(v)");
            }
            else if (sender == tbChartLegendOff)
            {
                // "off" carries no position part.
                config.SetValue(key, "off");
            }

            NotifyConfigurationChanged(config);
        }

        /// <summary>
        /// Stores the clicked item's text as the color_schema of the current node and reports the
        /// change. The sender must be a MenuItem. Unlike rb_Click, which stores encoded colors,
        /// this stores the scheme name itself.
        /// </summary>
        void mit_Click(object sender, EventArgs e)
        {
            var config = this.xMdxEditorControl.GetConfigOfCurrentNode();
            var mi = sender as MenuItem;

            config.SetValue("color_schema", mi.Text);
            NotifyConfigurationChanged(config);
        }

        #endregion Chart event

        /// <summary>
        /// Rebuilds the mini-graph drop-down for the current analysis. It is hidden when there is
        /// no active analysis; otherwise it is cleared down to the remove-all item and the
        /// separator, followed by one submenu per measure of the chosen player report.
        /// Configurations come from the "MiniChart" setting of the selected analysis, the active
        /// analysis, or a dashboard's selected report, depending on type and mode.
        /// </summary>
        private void SyncMenu_MiniGraph()
        {
            var toolStrip = this.tsbMiniGraph;
            var mgRemoveAll = this.tsmiRemoveAllmgs;
            var tssSepMainMenu = this.tssSepMainMenu;
            // Removing before adding keeps exactly one mgRemoveAll_Click subscription however
            // often the menu is rebuilt; removing a handler that is not attached does nothing.
            mgRemoveAll.Click -= mgRemoveAll_Click;
            mgRemoveAll.Click += mgRemoveAll_Click;
            List<C1ChartConfiguration> mgConfs = null;
            PlayerReport playerReport = null;
            toolStrip.Visible = false;
            bool playerUrl = false;

            if (analysisCenterControl.ActiveAnalysis != null)
            {
                toolStrip.Visible = true;
                // Clear drops the previous measure submenus, and the remove-all item and separator
                // are re-added first so they stay at the top.
                toolStrip.DropDownItems.Clear();
                toolStrip.DropDownItems.Add(mgRemoveAll);
                toolStrip.DropDownItems.Add(tssSepMainMenu);
                if (analysisCenterControl.ActiveAnalysis is CP3.Report)
                {
                    // In map mode the settings come from the selected analysis but the measures
                    // from the active one. With no selected analysis, playerUrl is set and no
                    // measure submenus are built.
                    if ((analysisCenterControl.ActiveAnalysis as Report).Mode == VisualizationModeEnum.Map)
                    {
                        if (analysisCenterControl.SelectedAnalysis != null)
                        {
                            mgConfs = analysisCenterControl.SelectedAnalysis.Settings.GetValue<List<C1ChartConfiguration>>("MiniChart");
                            playerReport = analysisCenterControl.ActiveAnalysis as PlayerReport;
                        }
                        else
                        {
                            playerUrl = true;
                        }
                    }
                    else
                    {
                        // Outside map mode, settings and measures both come from the selected
                        // analysis when there is one, and otherwise from the active analysis.
                        if (analysisCenterControl.SelectedAnalysis != null)
                        {
                            mgConfs = analysisCenterControl.SelectedAnalysis.Settings.GetValue<List<C1ChartConfiguration>>("MiniChart");
                            playerReport = analysisCenterControl.SelectedAnalysis as PlayerReport;
                        }
                        else
                        {
                            mgConfs = analysisCenterControl.ActiveAnalysis.Settings.GetValue<List<C1ChartConfiguration>>("MiniChart");
                            playerReport = analysisCenterControl.ActiveAnalysis as PlayerReport;
                        }
                    }
                }
                else if (analysisCenterControl.ActiveAnalysis is CP3.DashBoard)
                {
                    // For a dashboard, settings and measures both come from its SelectedReport.
                    mgConfs = (analysisCenterControl.ActiveAnalysis as DashBoard).SelectedReport.Settings.GetValue<List<C1ChartConfiguration>>("MiniChart");
                    playerReport = (analysisCenterControl.ActiveAnalysis as DashBoard).SelectedReport;
                }

                // A missing MiniChart setting counts as an empty list, so every measure gets a
                // fresh configuration.
                if (mgConfs == null)
                    mgConfs = new List<C1ChartConfiguration>();
                if (!playerUrl)
                {
                    // AllMeasureNames and AllMeasureUniqueNames are read at the same index, so
                    // they are taken as parallel lists of equal length.
                    for (int i = 0; i < playerReport.AllMeasureUniqueNames.Count; i++)
                    {
                        try
                        {
                            C1ChartConfiguration mgConfOfMeasure = null;

                            // SingleOrDefault returns null when no configuration matches but
                            // throws when two share a unique measure name. The catch then reports
                            // the error through RENDARA.DispatchException, and the loop moves on,
                            // leaving that measure without a submenu.
                            mgConfOfMeasure = mgConfs
                                .Where(c => c.MeasureIdentity.UniqueMeasureName
                                    == playerReport.AllMeasureUniqueNames[i])
                                .SingleOrDefault();
                            GenerateMeasureMiniGraphSubMenu(
                                playerReport.AllMeasureNames[i],
                                playerReport.AllMeasureUniqueNames[i],
                                mgConfOfMeasure);
                        }
                        catch (Exception error)
                        {
                            RENDARA.DispatchException(error, true);
                        }
                    }
                }

                // mgConfs is never null at this point, so the remove-all item is enabled exactly
                // when at least one stored configuration exists.
                if ((mgConfs != null) && (mgConfs.Count > 0))
                {
                    mgRemoveAll.Enabled = true;
                }
                else
                {
                    mgRemoveAll.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Clears the MiniChart setting of the current player report: a dashboard's selected
        /// report, or the selected analysis for a report. In map mode the MiniChart setting of each
        /// geo member's report is cleared first. The final write is wrapped in BeginInit and
        /// EndInit on the player report.
        /// </summary>
        void mgRemoveAll_Click(object sender, EventArgs e)
        {
            PlayerReport playerReport = null;
            if ((analysisCenterControl.ActiveAnalysis as CP3.DashBoard) != null)
            {
                playerReport = (analysisCenterControl.ActiveAnalysis as DashBoard).SelectedReport;
            }
            else if (analysisCenterControl.ActiveAnalysis as CP3.Report != null)
            {
                if ((analysisCenterControl.ActiveAnalysis as CP3.Report).Mode == VisualizationModeEnum.Map)
                {
                    foreach (GeoMember tempMeasure in (analysisCenterControl.ActiveAnalysis as Report).GeoQuery)
                    {
                        // Geo members without a report are skipped.
                        if (tempMeasure.Report != null) (tempMeasure.Report as PlayerReport).Settings.SetValue("MiniChart", null);
                    }
                }
                playerReport = analysisCenterControl.SelectedAnalysis as PlayerReport;
            }
            playerReport.BeginInit();
            playerReport.Settings.SetValue("MiniChart", null);
            playerReport.EndInit();
        }

        /// <summary>
        /// Builds one measure's submenu and appends it to tsbMiniGraph. The submenu holds a Graph
        /// Type list, five toggles, a separator, all settings, color scheme and reset. Every item
        /// carries the same config in its Tag, so all of them act on one shared configuration
        /// object. A null config is replaced by a new one, and a config with no measure identity
        /// gets one built from the two names.
        /// </summary>
        void GenerateMeasureMiniGraphSubMenu(
            string measureName, string measureUniqueName, C1ChartConfiguration config = null)
        {
            if (config == null)
                config = new C1ChartConfiguration();

            if (config.MeasureIdentity == null)
                config.MeasureIdentity = new MeasureIdentity(measureName, measureUniqueName);

            var measureMG = new ToolStripMenuItem();

            measureMG.Text = measureName;
            measureMG.Tag = config;
            measureMG.BackColor = Color.White;

            var tsmiGraphType = new ToolStripMenuItem();
            tsmiGraphType.Text = "Graph Type";
            tsmiGraphType.Tag = config;
            tsmiGraphType.BackColor = Color.White;
            // Each graph type item pairs a MiniChartType with a key text, and several keys share
            // one type. Bar and bar_horizontal both use C1GraphBar, line and pin both use
            // C1GraphLine, and both data bar items use DataBar, so only the key tells them apart.
            var tsmiNone = new WrappedToolStripMenuItem(MiniChartType.None, "none");
            tsmiNone.Text = "None";
            tsmiNone.Click += new EventHandler(tsmiChangeGraphType_Click);
            tsmiNone.Tag = config;
            tsmiNone.BackColor = Color.White;
            var tsmiNumeric = new WrappedToolStripMenuItem(MiniChartType.Numeric, "numeric");
            tsmiNumeric.Text = "Numeric";
            tsmiNumeric.Click += new EventHandler(tsmiChangeGraphType_Click);
            tsmiNumeric.Tag = config;
            tsmiNumeric.BackColor = Color.White;
            var tsmiBar = new WrappedToolStripMenuItem(MiniChartType.C1GraphBar, "bar");
            tsmiBar.Text = "Bar";
            tsmiBar.Click += new EventHandler(tsmiChangeGraphType_Click);
            tsmiBar.Tag = config;
            tsmiBar.BackColor = Color.White;
            var tsmiBarHorizontal = new WrappedToolStripMenuItem(MiniChartType.C1GraphBar, "bar_horizontal");
            tsmiBarHorizontal.Text = "Bar horizontal";
            tsmiBarHorizontal.Click += new EventHandler(tsmiChangeGraphType_Click);
            tsmiBarHorizontal.Tag = config;
            tsmiBarHorizontal.BackColor = Color.White;
            var tsmiArea = new WrappedToolStripMenuItem(MiniChartType.C1GraphArea, "area");
            tsmiArea.Text = "Area";
            tsmiArea.Click += new EventHandler(tsmiChangeGraphType_Click);
            tsmiArea.Tag = config;
            tsmiArea.BackColor = Color.White;
            var tsmiLine = new WrappedToolStripMenuItem(MiniChartType.C1GraphLine, "line");
            tsmiLine.Text = "Line";
            tsmiLine.Click += new EventHandler(tsmiChangeGraphType_Click);
            tsmiLine.Tag = config;
            tsmiLine.BackColor = Color.White;
            var tsmiPin = new WrappedToolStripMenuItem(MiniChartType.C1GraphLine, "pin");
            tsmiPin.Text = "Pin";
            tsmiPin.Click += new EventHandler(tsmiChangeGraphType_Click);
            tsmiPin.Tag = config;
            tsmiPin.BackColor = Color.White;
            var tsmiDataBar = new WrappedToolStripMenuItem(MiniChartType.DataBar, "data_bar");
            tsmiDataBar.Text = "Data bar numeric";
            tsmiDataBar.Click += new EventHandler(tsmiChangeGraphType_Click);
            tsmiDataBar.Tag = config;
            tsmiDataBar.BackColor = Color.White;
            var tsmiDataBarPercent = new WrappedToolStripMenuItem(MiniChartType.DataBar, "data_bar_percent");
            tsmiDataBarPercent.Text = "Data bar percent";
            tsmiDataBarPercent.Click += new EventHandler(tsmiChangeGraphType_Click);
            tsmiDataBarPercent.Tag = config;
            tsmiDataBarPercent.BackColor = Color.White;
            tsmiGraphType.DropDownItems.Add(tsmiNone);
            tsmiGraphType.DropDownItems.Add(tsmiNumeric);
            tsmiGraphType.DropDownItems.Add(tsmiBar);
            tsmiGraphType.DropDownItems.Add(tsmiBarHorizontal);
            tsmiGraphType.DropDownItems.Add(tsmiArea);
            tsmiGraphType.DropDownItems.Add(tsmiLine);
            tsmiGraphType.DropDownItems.Add(tsmiPin);
            tsmiGraphType.DropDownItems.Add(tsmiDataBar);
            tsmiGraphType.DropDownItems.Add(tsmiDataBarPercent);

            var tsmiToggleMinMaxY = new ToolStripMenuItem();
            tsmiToggleMinMaxY.Text = "Toggle MinMaxY";
            tsmiToggleMinMaxY.Click += new EventHandler(tsmiToggleMinMaxY_Click);
            tsmiToggleMinMaxY.Tag = config;
            tsmiToggleMinMaxY.BackColor = Color.White;
            var tsmiToggleMergeRows = new ToolStripMenuItem();
            tsmiToggleMergeRows.Text = "Toggle merge rows";
            tsmiToggleMergeRows.Click += new EventHandler(tsmiToggleMergeRows_Click);
            tsmiToggleMergeRows.Tag = config;
            tsmiToggleMergeRows.BackColor = Color.White;
            var tsmiToggleMergeColumns = new ToolStripMenuItem();
            tsmiToggleMergeColumns.Text = "Toggle merge columns";
            tsmiToggleMergeColumns.Click += new EventHandler(tsmiToggleMergeColumns_Click);
            tsmiToggleMergeColumns.Tag = config;
            tsmiToggleMergeColumns.BackColor = Color.White;
            var tsmiToggleShowStacked = new ToolStripMenuItem();
            tsmiToggleShowStacked.Text = "Toggle show stacked";
            tsmiToggleShowStacked.Click += new EventHandler(tsmiToggleShowStacked_Click);
            tsmiToggleShowStacked.Tag = config;
            tsmiToggleShowStacked.BackColor = Color.White;
            var tsmiToggleShowInverted = new ToolStripMenuItem();
            tsmiToggleShowInverted.Text = "Toggle show inverted";
            tsmiToggleShowInverted.Click += new EventHandler(tsmiToggleShowInverted_Click);
            tsmiToggleShowInverted.Tag = config;
            tsmiToggleShowInverted.BackColor = Color.White;
            var tsmiToggleSeparator = new ToolStripSeparator();
            tsmiToggleSeparator.BackColor = Color.White;
            var tsmiAllSettings = new ToolStripMenuItem();
            tsmiAllSettings.Text = "All settings";
            tsmiAllSettings.Click += new EventHandler(tsmiAllSettings_Click);
            tsmiAllSettings.Tag = config;
            tsmiAllSettings.BackColor = Color.White;

            var tsmiColorScheme = new ToolStripMenuItem();
            tsmiColorScheme.Text = "Color scheme";
            tsmiColorScheme.Click += new EventHandler(tsmiColorScheme_Click);
            tsmiColorScheme.Tag = config;
            tsmiColorScheme.BackColor = Color.White;

            // Fills the color scheme submenu with one item per available scheme, each tagged with
            // this config.
            GenerateElementsForColorSchemeMenu(tsmiColorScheme, config);

            var tsmiResetGraph = new ToolStripMenuItem();
            tsmiResetGraph.Text = "Reset graph";
            tsmiResetGraph.Click += new EventHandler(tsmiResetGraph_Click);
            tsmiResetGraph.Tag = config;
            tsmiResetGraph.BackColor = Color.White;


            measureMG.DropDownItems.Add(tsmiGraphType);

            measureMG.DropDownItems.Add(tsmiToggleMinMaxY);
            measureMG.DropDownItems.Add(tsmiToggleMergeRows);
            measureMG.DropDownItems.Add(tsmiToggleMergeColumns);
            measureMG.DropDownItems.Add(tsmiToggleShowStacked);
            measureMG.DropDownItems.Add(tsmiToggleShowInverted);
            measureMG.DropDownItems.Add(tsmiToggleSeparator);

            measureMG.DropDownItems.Add(tsmiAllSettings);
            measureMG.DropDownItems.Add(tsmiColorScheme);
            measureMG.DropDownItems.Add(tsmiResetGraph);


            // The submenu is appended after the remove-all item, the separator and any earlier
            // measures, so submenus appear in measure order.
            tsbMiniGraph.DropDownItems.Add(measureMG);
        }

        /// <summary>
        /// Adds one item per scheme name of a new ColorSchemaManager, each with the book image and
        /// the given config as Tag. Clicks on these items go to rb_Click.
        /// </summary>
        private void GenerateElementsForColorSchemeMenu(ToolStripMenuItem tsmiColorScheme, C1ChartConfiguration config)
        {
            var csm = new CP3.ColorSchemaManager();

            foreach (string s in csm.AvailableSchemes)
            {
                var tsmi = new ToolStripMenuItem(s, Calrivex.Lib.Resources.Media.book);
                tsmiColorScheme.DropDownItems.Add(tsmi);
                tsmi.Tag = config;
                tsmi.BackColor = Color.White;
                tsmi.Click += rb_Click;
            }

        }

        /// <summary>
        /// Turns the clicked scheme name into an encoded color string, stores it as color_schema on
        /// the item's tagged configuration, and reports the change. The string lists the plot area
        /// and background colors, then each series color under its 1-based index, each as a
        /// name=ARGB pair ending in a semicolon. For example, a two-color scheme yields
        /// "PlotAreaColor=p;BackgroundColor=b;1=c1;2=c2;", with each value an Int32 from ToArgb.
        /// </summary>
        void rb_Click(object sender, EventArgs e)
        {
            var rb = sender as ToolStripMenuItem;

            var config = rb.Tag as C1ChartConfiguration;
            var col = rb.Text;

            var mappedGrap = new CP3.ColorSchemaManager().GetSchema(col);
            string colStr = string.Empty;

            // When GetSchema returns null, no pairs are added and the starting string.Empty is
            // what gets stored.
            if (mappedGrap != null)
            {
                colStr += string.Format("PlotAreaColor={0};", mappedGrap.PlotAreaColor.ToArgb());
                colStr += string.Format("BackgroundColor={0};", mappedGrap.BackgroundColor.ToArgb());

                var counter = 1;
                foreach (var c in mappedGrap.Colors)
                    colStr += string.Format("{0}={1};", counter++, c.ToArgb());
            }



            // config is the object shared through Tag by the measure's whole submenu, so the new
            // scheme applies to that measure's mini-chart configuration.
            config.SetValue("color_schema", colStr);
            NotifyConfigurationChanged(config);
        }
    }
}
#endregion
