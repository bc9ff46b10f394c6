using System;
using System.Windows.Forms;

using Calrivex.i18n;

namespace Calrivex.MdxDesigner
{
    /// <summary>
    /// UI Control for displaying MDX designer and Flexcell reports.
    /// </summary>
    public partial class ReportDesignerControl : System.Windows.Forms.UserControl, ITranslatable
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportDesignerControl));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tbDesktop = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.mitsDesigner = new System.Windows.Forms.ToolStripSplitButton();
            this.mitbNewOnDefault = new System.Windows.Forms.ToolStripMenuItem();
            this.mitbNew = new System.Windows.Forms.ToolStripMenuItem();
            this.mitbConnection = new System.Windows.Forms.ToolStripMenuItem();
            this.mitbConfigureAnalysis = new System.Windows.Forms.ToolStripMenuItem();
            this.mitbDesign = new System.Windows.Forms.ToolStripMenuItem();
            this.rtMdxEditor = new System.Windows.Forms.ToolStripMenuItem();
            this.tbNewOnDefault = new System.Windows.Forms.ToolStripButton();
            this.tbNew = new System.Windows.Forms.ToolStripButton();
            this.tbConnection = new System.Windows.Forms.ToolStripButton();
            this.tbConfigureAnalysis = new System.Windows.Forms.ToolStripButton();
            this.tbDesign = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsFileAndPrint = new System.Windows.Forms.ToolStripSplitButton();
            this.mitbOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mitbSave = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToDiskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToRepositoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsStaticToDisk = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsStaticToRepository = new System.Windows.Forms.ToolStripMenuItem();
            this.mitbPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.mitbRepository = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.tsiAddParameter = new System.Windows.Forms.ToolStripMenuItem();
            this.rtMdxEditorDocuments = new System.Windows.Forms.ToolStripMenuItem();
            this.tbOpen = new System.Windows.Forms.ToolStripButton();
            this.tbSave = new System.Windows.Forms.ToolStripButton();
            this.SaveTo = new System.Windows.Forms.ToolStripSplitButton();
            this.SaveAsStatic = new System.Windows.Forms.ToolStripSplitButton();
            this.tsDashboard = new System.Windows.Forms.ToolStripSplitButton();
            this.misbnewDashboard = new System.Windows.Forms.ToolStripMenuItem();
            this.misbDash_Vertical = new System.Windows.Forms.ToolStripMenuItem();
            this.misbDash_Horizontal = new System.Windows.Forms.ToolStripMenuItem();
            this.groupsAndPanelsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.misbDash_AddGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.misbDash_RemoveGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.misbDash_AddPanel = new System.Windows.Forms.ToolStripMenuItem();
            this.misbDash_RemovePanel = new System.Windows.Forms.ToolStripMenuItem();
            this.misbDash_ChangeOrientation = new System.Windows.Forms.ToolStripMenuItem();
            this.tsiAddLinkedParameter = new System.Windows.Forms.ToolStripMenuItem();
            this.rtMdxEditorDashBoard = new System.Windows.Forms.ToolStripMenuItem();
            this.tbRepository = new System.Windows.Forms.ToolStripButton();
            this.tbSaveAll = new System.Windows.Forms.ToolStripButton();
            this.tbPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tbUndo = new System.Windows.Forms.ToolStripButton();
            this.tbRedo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.tbExecute = new System.Windows.Forms.ToolStripButton();
            this.tbDuplicate = new System.Windows.Forms.ToolStripButton();
            this.tbNewWindow = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tbHelp = new System.Windows.Forms.ToolStripButton();
            this.tbAbout = new System.Windows.Forms.ToolStripButton();
            this.tbAC = new System.Windows.Forms.ToolStripButton();
            this.tsTableZaSve = new System.Windows.Forms.ToolStripSplitButton();
            this.misbFormat = new System.Windows.Forms.ToolStripMenuItem();
            this.tbFormatLocal = new System.Windows.Forms.ToolStripMenuItem();
            this.tbFormatLocalShort = new System.Windows.Forms.ToolStripMenuItem();
            this.tbFormatLocalShortDecimal = new System.Windows.Forms.ToolStripMenuItem();
            this.tbFormatServer = new System.Windows.Forms.ToolStripMenuItem();
            this.misbTable = new System.Windows.Forms.ToolStripMenuItem();
            this.tbTableNormal = new System.Windows.Forms.ToolStripMenuItem();
            this.tbTableSum = new System.Windows.Forms.ToolStripMenuItem();
            this.tbTableSumRows = new System.Windows.Forms.ToolStripMenuItem();
            this.tbTableSumColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.tbTablePercentInSeries = new System.Windows.Forms.ToolStripMenuItem();
            this.tbTablePercentInSet = new System.Windows.Forms.ToolStripMenuItem();
            this.tbTableDifference = new System.Windows.Forms.ToolStripMenuItem();
            this.tbTableAvearge = new System.Windows.Forms.ToolStripMenuItem();
            this.tbTableRank = new System.Windows.Forms.ToolStripMenuItem();
            this.tbTableDissipation = new System.Windows.Forms.ToolStripMenuItem();
            this.tbTableSubTotals = new System.Windows.Forms.ToolStripMenuItem();
            this.tbTableNone = new System.Windows.Forms.ToolStripMenuItem();
            this.misbTableStyle = new System.Windows.Forms.ToolStripMenuItem();
            this.misbTableMax = new System.Windows.Forms.ToolStripMenuItem();
            this.misbTableMin = new System.Windows.Forms.ToolStripMenuItem();
            this.misbTableHotSpot = new System.Windows.Forms.ToolStripMenuItem();
            this.rtTableMerge = new System.Windows.Forms.ToolStripMenuItem();
            this.sbFormat = new System.Windows.Forms.ToolStripSplitButton();
            this.sbTable = new System.Windows.Forms.ToolStripSplitButton();
            this.sbTableStyle = new System.Windows.Forms.ToolStripSplitButton();
            this.tbTableMax = new System.Windows.Forms.ToolStripButton();
            this.tbTableMin = new System.Windows.Forms.ToolStripButton();
            this.tbTableHotSpot = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsChartZaSve = new System.Windows.Forms.ToolStripSplitButton();
            this.misbChart = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartBar = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartBarStacked = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartLine = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartPie = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartArea = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartRadar = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartPolar = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartNone = new System.Windows.Forms.ToolStripMenuItem();
            this.misbChartStyle = new System.Windows.Forms.ToolStripMenuItem();
            this.misbChartColors = new System.Windows.Forms.ToolStripMenuItem();
            this.misbChartLegend = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartNorth = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartLegend_Auto_North = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartLegend_Vertical_North = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartLegend_VerticalVariable_North = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartLegend_Horizontal_North = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartLegend_HorizontalVariable_North = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartSouth = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartLegend_Auto_South = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartLegend_Vertical_South = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartLegend_VerticalVariable_South = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartLegend_Horizontal_South = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartLegend_HorizontalVariable_South = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartEast = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartLegend_Auto_East = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartLegend_Vertical_East = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartLegend_VerticalVariable_East = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartLegend_Horizontal_East = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartLegend_HorizontalVariable_East = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartWest = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartLegend_Auto_West = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartLegend_Verical_West = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartLegend_VerticalVariable_West = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartLegend_Horizontal_West = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartLegend_HorizontalVariable_West = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartLegendOff = new System.Windows.Forms.ToolStripMenuItem();

            this.mitbChartStacked = new System.Windows.Forms.ToolStripMenuItem();
            this.mitbChartMax = new System.Windows.Forms.ToolStripMenuItem();
            this.mitbChartAvg = new System.Windows.Forms.ToolStripMenuItem();
            this.mitbChartMin = new System.Windows.Forms.ToolStripMenuItem();
            this.mitbChartColumnAsPoint = new System.Windows.Forms.ToolStripMenuItem();
            this.misbChartTrend = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartTrendPoly = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartTrendLog = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartTrendFourier = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartTrendExponent = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartTrendMovingAvg = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartTrendPower = new System.Windows.Forms.ToolStripMenuItem();
            this.tbChartTrendNone = new System.Windows.Forms.ToolStripMenuItem();
            this.sbChart = new System.Windows.Forms.ToolStripSplitButton();
            this.sbChartStyle = new System.Windows.Forms.ToolStripSplitButton();
            this.sbChartColors = new System.Windows.Forms.ToolStripSplitButton();
            this.sbChartLegend = new System.Windows.Forms.ToolStripSplitButton();
            this.tbChartStacked = new System.Windows.Forms.ToolStripButton();
            this.txtChartTrendPeriods = new System.Windows.Forms.ToolStripTextBox();
            this.tbChartValues = new System.Windows.Forms.ToolStripButton();
            this.tbChartMax = new System.Windows.Forms.ToolStripButton();
            this.tbChartAvg = new System.Windows.Forms.ToolStripButton();
            this.tbChartMin = new System.Windows.Forms.ToolStripButton();
            this.tbChartColumnAsPoint = new System.Windows.Forms.ToolStripButton();
            this.sbChartTrend = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripSeparator_Map = new System.Windows.Forms.ToolStripSeparator();

            this.tsbMap = new System.Windows.Forms.ToolStripDropDownButton();
            this.misDisplayMap = new System.Windows.Forms.ToolStripMenuItem();
            this.misMapMembers = new System.Windows.Forms.ToolStripMenuItem();
            this.misSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.misDisplayInDashboardVertical = new System.Windows.Forms.ToolStripMenuItem();
            this.misDisplayInDashboardHorizontal = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.misDiameter = new System.Windows.Forms.ToolStripMenuItem();
            this.misOverlapBubbles = new System.Windows.Forms.ToolStripMenuItem();
            this.misScaleByMeasure = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.misBubblesColors = new System.Windows.Forms.ToolStripMenuItem();
            this.misBubblesMeasures = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnPoligons = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbLayers = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbMiniGraph = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmiRemoveAllmgs = new System.Windows.Forms.ToolStripMenuItem();
            this.tssSepMainMenu = new System.Windows.Forms.ToolStripSeparator();
            this.tsApplicationConfiguration = new System.Windows.Forms.ToolStripButton();
            this.tsCbxLanguage = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.AliceBlue;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbDesktop,
            this.toolStripSeparator13,
            this.mitsDesigner,
            this.tbNewOnDefault,
            this.tbNew,
            this.tbConnection,
            this.tbConfigureAnalysis,
            this.tbDesign,
            this.toolStripSeparator3,
            this.tsFileAndPrint,
            this.tbOpen,
            this.tbSave,
            this.SaveTo,
            this.SaveAsStatic,
            this.tsDashboard,
            this.tbRepository,
            this.tbSaveAll,
            this.tbPrint,
            this.toolStripSeparator6,
            this.tbUndo,
            this.tbRedo,
            this.toolStripSeparator7,
            this.tbExecute,
            this.tbDuplicate,
            this.tbNewWindow,
            this.toolStripSeparator2,
            this.tbHelp,
            this.tbAbout,
            this.tbAC,
            this.tsTableZaSve,
            this.sbFormat,
            this.sbTable,
            this.sbTableStyle,
            this.tbTableMax,
            this.tbTableMin,
            this.tbTableHotSpot,
            this.toolStripSeparator5,
            this.tsChartZaSve,
            this.sbChart,
            this.sbChartStyle,
            this.sbChartColors,
            this.sbChartLegend,
            this.tbChartStacked,
            this.txtChartTrendPeriods,
            this.tbChartValues,
            this.tbChartMax,
            this.tbChartAvg,
            this.tbChartMin,
            this.tbChartColumnAsPoint,
            this.sbChartTrend,
            this.toolStripSeparator_Map,
            this.tsbMap,
            this.tsbMiniGraph,
            this.tsApplicationConfiguration,
            this.tsCbxLanguage,
            this.toolStripSeparator8});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(1814, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tbDesktop
            // 
            this.tbDesktop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbDesktop.Image = ((System.Drawing.Image)(resources.GetObject("tbDesktop.Image")));
            this.tbDesktop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbDesktop.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.tbDesktop.Name = "tbDesktop";
            this.tbDesktop.Size = new System.Drawing.Size(23, 22);
            this.tbDesktop.Text = "Analysis Desktop";
            this.tbDesktop.Click += new System.EventHandler(this.tb_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(6, 25);
            // 
            // mitsDesigner
            // 
            this.mitsDesigner.BackColor = System.Drawing.Color.White;
            this.mitsDesigner.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitbNewOnDefault,
            this.mitbNew,
            this.mitbConnection,
            this.mitbConfigureAnalysis,
            this.mitbDesign,
            this.rtMdxEditor});
            this.mitsDesigner.ForeColor = System.Drawing.Color.Black;
            this.mitsDesigner.Image = ((System.Drawing.Image)(resources.GetObject("mitsDesigner.Image")));
            this.mitsDesigner.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mitsDesigner.Name = "mitsDesigner";
            this.mitsDesigner.Size = new System.Drawing.Size(114, 22);
            this.mitsDesigner.Text = "MDX Designer";
            this.mitsDesigner.ButtonClick += new System.EventHandler(this.mitsDesigner_ButtonClick);
            // 
            // mitbNewOnDefault
            // 
            this.mitbNewOnDefault.BackColor = System.Drawing.Color.White;
            this.mitbNewOnDefault.Image = ((System.Drawing.Image)(resources.GetObject("mitbNewOnDefault.Image")));
            this.mitbNewOnDefault.Name = "mitbNewOnDefault";
            this.mitbNewOnDefault.Size = new System.Drawing.Size(240, 22);
            this.mitbNewOnDefault.Text = "Designer on default connection";
            this.mitbNewOnDefault.Click += new System.EventHandler(this.mitbNewOnDefault_Click);
            // 
            // mitbNew
            // 
            this.mitbNew.BackColor = System.Drawing.Color.White;
            this.mitbNew.Image = ((System.Drawing.Image)(resources.GetObject("mitbNew.Image")));
            this.mitbNew.Name = "mitbNew";
            this.mitbNew.Size = new System.Drawing.Size(240, 22);
            this.mitbNew.Text = "Designer on any connection";
            this.mitbNew.Click += new System.EventHandler(this.mitbNew_Click);
            // 
            // mitbConnection
            // 
            this.mitbConnection.BackColor = System.Drawing.Color.White;
            this.mitbConnection.Image = global::Calrivex.MdxDesigner.Properties.Resources.Cube_Connected;
            this.mitbConnection.Name = "mitbConnection";
            this.mitbConnection.Size = new System.Drawing.Size(240, 22);
            this.mitbConnection.Text = "Connections";
            this.mitbConnection.Click += new System.EventHandler(this.mitbConnection_Click);
            // 
            // mitbConfigureAnalysis
            // 
            this.mitbConfigureAnalysis.BackColor = System.Drawing.Color.White;
            this.mitbConfigureAnalysis.Image = ((System.Drawing.Image)(resources.GetObject("mitbConfigureAnalysis.Image")));
            this.mitbConfigureAnalysis.Name = "mitbConfigureAnalysis";
            this.mitbConfigureAnalysis.Size = new System.Drawing.Size(240, 22);
            this.mitbConfigureAnalysis.Text = "Configure analysis";
            this.mitbConfigureAnalysis.Click += new System.EventHandler(this.mitbConfigureAnalysis_Click);
            // 
            // mitbDesign
            // 
            this.mitbDesign.BackColor = System.Drawing.Color.White;
            this.mitbDesign.Image = ((System.Drawing.Image)(resources.GetObject("mitbDesign.Image")));
            this.mitbDesign.Name = "mitbDesign";
            this.mitbDesign.Size = new System.Drawing.Size(240, 22);
            this.mitbDesign.Text = "Show/Hide";
            this.mitbDesign.Click += new System.EventHandler(this.mitbDesign_Click);
            // 
            // rtMdxEditor
            // 
            this.rtMdxEditor.BackColor = System.Drawing.Color.White;
            this.rtMdxEditor.Image = ((System.Drawing.Image)(resources.GetObject("rtMdxEditor.Image")));
            this.rtMdxEditor.Name = "rtMdxEditor";
            this.rtMdxEditor.Size = new System.Drawing.Size(240, 22);
            this.rtMdxEditor.Text = "Edit";
            this.rtMdxEditor.Click += new System.EventHandler(this.rtMdxEditor_Click);
            // 
            // tbNewOnDefault
            // 
            this.tbNewOnDefault.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbNewOnDefault.Image = ((System.Drawing.Image)(resources.GetObject("tbNewOnDefault.Image")));
            this.tbNewOnDefault.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbNewOnDefault.Name = "tbNewOnDefault";
            this.tbNewOnDefault.Size = new System.Drawing.Size(23, 24);
            this.tbNewOnDefault.Text = "New analysis on default connection";
            this.tbNewOnDefault.Visible = false;
            this.tbNewOnDefault.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbNew
            // 
            this.tbNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbNew.Image = ((System.Drawing.Image)(resources.GetObject("tbNew.Image")));
            this.tbNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbNew.Name = "tbNew";
            this.tbNew.Size = new System.Drawing.Size(23, 24);
            this.tbNew.Text = "New analysis";
            this.tbNew.Visible = false;
            this.tbNew.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbConnection
            // 
            this.tbConnection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbConnection.Image = ((System.Drawing.Image)(resources.GetObject("tbConnection.Image")));
            this.tbConnection.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbConnection.Name = "tbConnection";
            this.tbConnection.Size = new System.Drawing.Size(23, 24);
            this.tbConnection.Text = "Configure default connection";
            this.tbConnection.Visible = false;
            this.tbConnection.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbConfigureAnalysis
            // 
            this.tbConfigureAnalysis.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbConfigureAnalysis.Image = ((System.Drawing.Image)(resources.GetObject("tbConfigureAnalysis.Image")));
            this.tbConfigureAnalysis.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbConfigureAnalysis.Name = "tbConfigureAnalysis";
            this.tbConfigureAnalysis.Size = new System.Drawing.Size(23, 22);
            this.tbConfigureAnalysis.Text = "Configure report";
            this.tbConfigureAnalysis.ToolTipText = "Configure analysis";
            this.tbConfigureAnalysis.Visible = false;
            this.tbConfigureAnalysis.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbDesign
            // 
            this.tbDesign.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbDesign.Image = ((System.Drawing.Image)(resources.GetObject("tbDesign.Image")));
            this.tbDesign.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbDesign.Name = "tbDesign";
            this.tbDesign.Size = new System.Drawing.Size(23, 22);
            this.tbDesign.Text = "Design";
            this.tbDesign.Visible = false;
            this.tbDesign.Click += new System.EventHandler(this.tb_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // tsFileAndPrint
            // 
            this.tsFileAndPrint.BackColor = System.Drawing.Color.White;
            this.tsFileAndPrint.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitbOpen,
            this.mitbSave,
            this.mitbPrint,
            this.mitbRepository,
            this.saveToExcel,
            this.tsiAddParameter,
            this.rtMdxEditorDocuments});
            this.tsFileAndPrint.ForeColor = System.Drawing.Color.Black;
            this.tsFileAndPrint.Image = ((System.Drawing.Image)(resources.GetObject("tsFileAndPrint.Image")));
            this.tsFileAndPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsFileAndPrint.Name = "tsFileAndPrint";
            this.tsFileAndPrint.Size = new System.Drawing.Size(100, 22);
            this.tsFileAndPrint.Text = "Documents";
            this.tsFileAndPrint.ButtonClick += new System.EventHandler(this.tsFileAndPrint_ButtonClick);
            // 
            // mitbOpen
            // 
            this.mitbOpen.BackColor = System.Drawing.Color.White;
            this.mitbOpen.Image = ((System.Drawing.Image)(resources.GetObject("mitbOpen.Image")));
            this.mitbOpen.Name = "mitbOpen";
            this.mitbOpen.Size = new System.Drawing.Size(167, 22);
            this.mitbOpen.Text = "Open";
            this.mitbOpen.Click += new System.EventHandler(this.mitbOpen_Click);
            // 
            // mitbSave
            // 
            this.mitbSave.BackColor = System.Drawing.Color.White;
            this.mitbSave.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToDiskToolStripMenuItem,
            this.saveToRepositoryToolStripMenuItem,
            this.saveAsStaticToDisk,
            this.saveAsStaticToRepository});
            this.mitbSave.Image = ((System.Drawing.Image)(resources.GetObject("mitbSave.Image")));
            this.mitbSave.Name = "mitbSave";
            this.mitbSave.Size = new System.Drawing.Size(167, 22);
            this.mitbSave.Text = "Save";
            // 
            // saveToDiskToolStripMenuItem
            // 
            this.saveToDiskToolStripMenuItem.BackColor = System.Drawing.Color.White;
            this.saveToDiskToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("saveToDiskToolStripMenuItem.Image")));
            this.saveToDiskToolStripMenuItem.Name = "saveToDiskToolStripMenuItem";
            this.saveToDiskToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
            this.saveToDiskToolStripMenuItem.Text = "Save to disk";
            this.saveToDiskToolStripMenuItem.Click += new System.EventHandler(this.tb_Click);
            // 
            // saveToRepositoryToolStripMenuItem
            // 
            this.saveToRepositoryToolStripMenuItem.BackColor = System.Drawing.Color.White;
            this.saveToRepositoryToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("saveToRepositoryToolStripMenuItem.Image")));
            this.saveToRepositoryToolStripMenuItem.Name = "saveToRepositoryToolStripMenuItem";
            this.saveToRepositoryToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
            this.saveToRepositoryToolStripMenuItem.Text = "Save to repository";
            this.saveToRepositoryToolStripMenuItem.Click += new System.EventHandler(this.tb_Click);
            // 
            // saveAsStaticToDisk
            // 
            this.saveAsStaticToDisk.BackColor = System.Drawing.Color.White;
            this.saveAsStaticToDisk.Image = ((System.Drawing.Image)(resources.GetObject("saveAsStaticToDisk.Image")));
            this.saveAsStaticToDisk.Name = "saveAsStaticToDisk";
            this.saveAsStaticToDisk.Size = new System.Drawing.Size(213, 22);
            this.saveAsStaticToDisk.Text = "Save as static to disk";
            this.saveAsStaticToDisk.Click += new System.EventHandler(this.tb_Click);
            // 
            // saveAsStaticToRepository
            // 
            this.saveAsStaticToRepository.BackColor = System.Drawing.Color.White;
            this.saveAsStaticToRepository.Image = ((System.Drawing.Image)(resources.GetObject("saveAsStaticToRepository.Image")));
            this.saveAsStaticToRepository.Name = "saveAsStaticToRepository";
            this.saveAsStaticToRepository.Size = new System.Drawing.Size(213, 22);
            this.saveAsStaticToRepository.Text = "Save as static to repository";
            this.saveAsStaticToRepository.Click += new System.EventHandler(this.tb_Click);
            // 
            // mitbPrint
            // 
            this.mitbPrint.BackColor = System.Drawing.Color.White;
            this.mitbPrint.Image = ((System.Drawing.Image)(resources.GetObject("mitbPrint.Image")));
            this.mitbPrint.Name = "mitbPrint";
            this.mitbPrint.Size = new System.Drawing.Size(167, 22);
            this.mitbPrint.Text = "Print";
            this.mitbPrint.Click += new System.EventHandler(this.mitbPrint_Click);
            // 
            // mitbRepository
            // 
            this.mitbRepository.BackColor = System.Drawing.Color.White;
            this.mitbRepository.Image = ((System.Drawing.Image)(resources.GetObject("mitbRepository.Image")));
            this.mitbRepository.Name = "mitbRepository";
            this.mitbRepository.Size = new System.Drawing.Size(167, 22);
            this.mitbRepository.Text = "Repository admin";
            this.mitbRepository.Click += new System.EventHandler(this.mitbRepository_Click);
            // 
            // saveToExcel
            // 
            this.saveToExcel.BackColor = System.Drawing.Color.White;
            this.saveToExcel.Image = ((System.Drawing.Image)(resources.GetObject("saveToExcel.Image")));
            this.saveToExcel.Name = "saveToExcel";
            this.saveToExcel.Size = new System.Drawing.Size(167, 22);
            this.saveToExcel.Text = "Excel";
            this.saveToExcel.Click += new System.EventHandler(this.saveToExcel_Click);
            // 
            // tsiAddParameter
            // 
            this.tsiAddParameter.BackColor = System.Drawing.Color.White;
            this.tsiAddParameter.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tsiAddParameter.Image = ((System.Drawing.Image)(resources.GetObject("tsiAddParameter.Image")));
            this.tsiAddParameter.Name = "tsiAddParameter";
            this.tsiAddParameter.Size = new System.Drawing.Size(167, 22);
            this.tsiAddParameter.Text = "Add parameter";
            this.tsiAddParameter.Click += new System.EventHandler(this.tb_Click);
            // 
            // rtMdxEditorDocuments
            // 
            this.rtMdxEditorDocuments.BackColor = System.Drawing.Color.White;
            this.rtMdxEditorDocuments.Image = ((System.Drawing.Image)(resources.GetObject("rtMdxEditorDocuments.Image")));
            this.rtMdxEditorDocuments.Name = "rtMdxEditorDocuments";
            this.rtMdxEditorDocuments.Size = new System.Drawing.Size(167, 22);
            this.rtMdxEditorDocuments.Text = "Edit";
            this.rtMdxEditorDocuments.Click += new System.EventHandler(this.rtMdxEditorDocuments_Click);
            // 
            // tbOpen
            // 
            this.tbOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbOpen.Image = ((System.Drawing.Image)(resources.GetObject("tbOpen.Image")));
            this.tbOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbOpen.Name = "tbOpen";
            this.tbOpen.Size = new System.Drawing.Size(23, 22);
            this.tbOpen.Text = "Open existing analysis";
            this.tbOpen.Visible = false;
            this.tbOpen.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbSave
            // 
            this.tbSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbSave.Enabled = false;
            this.tbSave.Image = ((System.Drawing.Image)(resources.GetObject("tbSave.Image")));
            this.tbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbSave.Name = "tbSave";
            this.tbSave.Size = new System.Drawing.Size(23, 22);
            this.tbSave.Text = "Save";
            this.tbSave.Visible = false;
            this.tbSave.Click += new System.EventHandler(this.tb_Click);
            // 
            // SaveTo
            // 
            this.SaveTo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SaveTo.Image = ((System.Drawing.Image)(resources.GetObject("SaveTo.Image")));
            this.SaveTo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SaveTo.Name = "SaveTo";
            this.SaveTo.Size = new System.Drawing.Size(32, 22);
            this.SaveTo.Text = "toolStripSplitButton1";
            this.SaveTo.Visible = false;
            // 
            // SaveAsStatic
            // 
            this.SaveAsStatic.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SaveAsStatic.Image = ((System.Drawing.Image)(resources.GetObject("SaveAsStatic.Image")));
            this.SaveAsStatic.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SaveAsStatic.Name = "SaveAsStatic";
            this.SaveAsStatic.Size = new System.Drawing.Size(32, 22);
            this.SaveAsStatic.Text = "toolStripSplitButton1";
            this.SaveAsStatic.Visible = false;
            this.SaveAsStatic.Click += new System.EventHandler(this.tb_Click);
            // 
            // tsDashboard
            // 
            this.tsDashboard.BackColor = System.Drawing.Color.White;
            this.tsDashboard.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.misbnewDashboard,
            this.groupsAndPanelsToolStripMenuItem,
            this.misbDash_ChangeOrientation,
            this.tsiAddLinkedParameter,
            this.rtMdxEditorDashBoard});
            this.tsDashboard.Image = ((System.Drawing.Image)(resources.GetObject("tsDashboard.Image")));
            this.tsDashboard.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsDashboard.Name = "tsDashboard";
            this.tsDashboard.Size = new System.Drawing.Size(96, 22);
            this.tsDashboard.Text = "Dashboard";
            // 
            // misbnewDashboard
            // 
            this.misbnewDashboard.BackColor = System.Drawing.Color.White;
            this.misbnewDashboard.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.misbDash_Vertical,
            this.misbDash_Horizontal});
            this.misbnewDashboard.Name = "misbnewDashboard";
            this.misbnewDashboard.Size = new System.Drawing.Size(188, 22);
            this.misbnewDashboard.Text = "New";
            // 
            // misbDash_Vertical
            // 
            this.misbDash_Vertical.BackColor = System.Drawing.Color.White;
            this.misbDash_Vertical.Image = ((System.Drawing.Image)(resources.GetObject("misbDash_Vertical.Image")));
            this.misbDash_Vertical.Name = "misbDash_Vertical";
            this.misbDash_Vertical.Size = new System.Drawing.Size(129, 22);
            this.misbDash_Vertical.Text = "Vertical";
            this.misbDash_Vertical.Click += new System.EventHandler(this.misbDash_Vertical_Click);
            // 
            // misbDash_Horizontal
            // 
            this.misbDash_Horizontal.BackColor = System.Drawing.Color.White;
            this.misbDash_Horizontal.Image = ((System.Drawing.Image)(resources.GetObject("misbDash_Horizontal.Image")));
            this.misbDash_Horizontal.Name = "misbDash_Horizontal";
            this.misbDash_Horizontal.Size = new System.Drawing.Size(129, 22);
            this.misbDash_Horizontal.Text = "Horizontal";
            this.misbDash_Horizontal.Click += new System.EventHandler(this.misbDash_Horizontal_Click);
            // 
            // groupsAndPanelsToolStripMenuItem
            // 
            this.groupsAndPanelsToolStripMenuItem.BackColor = System.Drawing.Color.White;
            this.groupsAndPanelsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.misbDash_AddGroup,
            this.misbDash_RemoveGroup,
            this.misbDash_AddPanel,
            this.misbDash_RemovePanel});
            this.groupsAndPanelsToolStripMenuItem.Name = "groupsAndPanelsToolStripMenuItem";
            this.groupsAndPanelsToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.groupsAndPanelsToolStripMenuItem.Text = "Groups and panels";
            // 
            // misbDash_AddGroup
            // 
            this.misbDash_AddGroup.BackColor = System.Drawing.Color.White;
            this.misbDash_AddGroup.Image = ((System.Drawing.Image)(resources.GetObject("misbDash_AddGroup.Image")));
            this.misbDash_AddGroup.Name = "misbDash_AddGroup";
            this.misbDash_AddGroup.Size = new System.Drawing.Size(152, 22);
            this.misbDash_AddGroup.Text = "Add group";
            this.misbDash_AddGroup.Click += new System.EventHandler(this.misbDash_AddGroup_Click);
            // 
            // misbDash_RemoveGroup
            // 
            this.misbDash_RemoveGroup.BackColor = System.Drawing.Color.White;
            this.misbDash_RemoveGroup.Image = ((System.Drawing.Image)(resources.GetObject("misbDash_RemoveGroup.Image")));
            this.misbDash_RemoveGroup.Name = "misbDash_RemoveGroup";
            this.misbDash_RemoveGroup.Size = new System.Drawing.Size(152, 22);
            this.misbDash_RemoveGroup.Text = "Remove group";
            this.misbDash_RemoveGroup.Click += new System.EventHandler(this.misbDash_RemoveGroup_Click);
            // 
            // misbDash_AddPanel
            // 
            this.misbDash_AddPanel.BackColor = System.Drawing.Color.White;
            this.misbDash_AddPanel.Image = ((System.Drawing.Image)(resources.GetObject("misbDash_AddPanel.Image")));
            this.misbDash_AddPanel.Name = "misbDash_AddPanel";
            this.misbDash_AddPanel.Size = new System.Drawing.Size(152, 22);
            this.misbDash_AddPanel.Text = "Add panel";
            this.misbDash_AddPanel.Click += new System.EventHandler(this.misbDash_AddPanel_Click);
            // 
            // misbDash_RemovePanel
            // 
            this.misbDash_RemovePanel.BackColor = System.Drawing.Color.White;
            this.misbDash_RemovePanel.Image = ((System.Drawing.Image)(resources.GetObject("misbDash_RemovePanel.Image")));
            this.misbDash_RemovePanel.Name = "misbDash_RemovePanel";
            this.misbDash_RemovePanel.Size = new System.Drawing.Size(152, 22);
            this.misbDash_RemovePanel.Text = "Remove panel";
            this.misbDash_RemovePanel.Click += new System.EventHandler(this.misbDash_RemovePanel_Click);
            // 
            // misbDash_ChangeOrientation
            // 
            this.misbDash_ChangeOrientation.BackColor = System.Drawing.Color.White;
            this.misbDash_ChangeOrientation.Image = ((System.Drawing.Image)(resources.GetObject("misbDash_ChangeOrientation.Image")));
            this.misbDash_ChangeOrientation.Name = "misbDash_ChangeOrientation";
            this.misbDash_ChangeOrientation.Size = new System.Drawing.Size(188, 22);
            this.misbDash_ChangeOrientation.Text = "Change orrientation";
            this.misbDash_ChangeOrientation.Click += new System.EventHandler(this.misbDash_ChangeOrientation_Click);
            // 
            // tsiAddLinkedParameter
            // 
            this.tsiAddLinkedParameter.BackColor = System.Drawing.Color.White;
            this.tsiAddLinkedParameter.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tsiAddLinkedParameter.Image = ((System.Drawing.Image)(resources.GetObject("tsiAddLinkedParameter.Image")));
            this.tsiAddLinkedParameter.Name = "tsiAddLinkedParameter";
            this.tsiAddLinkedParameter.Size = new System.Drawing.Size(188, 22);
            this.tsiAddLinkedParameter.Text = "Add linked parameter";
            this.tsiAddLinkedParameter.Click += new System.EventHandler(this.tb_Click);
            // 
            // rtMdxEditorDashBoard
            // 
            this.rtMdxEditorDashBoard.BackColor = System.Drawing.Color.White;
            this.rtMdxEditorDashBoard.Image = ((System.Drawing.Image)(resources.GetObject("rtMdxEditorDashBoard.Image")));
            this.rtMdxEditorDashBoard.Name = "rtMdxEditorDashBoard";
            this.rtMdxEditorDashBoard.Size = new System.Drawing.Size(188, 22);
            this.rtMdxEditorDashBoard.Text = "Edit";
            this.rtMdxEditorDashBoard.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
            // 
            // tbRepository
            // 
            this.tbRepository.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbRepository.Image = ((System.Drawing.Image)(resources.GetObject("tbRepository.Image")));
            this.tbRepository.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbRepository.Name = "tbRepository";
            this.tbRepository.Size = new System.Drawing.Size(23, 22);
            this.tbRepository.Text = "Open Repository";
            this.tbRepository.Visible = false;
            this.tbRepository.Click += new System.EventHandler(this.tb_Click);
            this.tbRepository.MouseEnter += new System.EventHandler(this.tbRepository_MouseEnter);
            // 
            // tbSaveAll
            // 
            this.tbSaveAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbSaveAll.Image = ((System.Drawing.Image)(resources.GetObject("tbSaveAll.Image")));
            this.tbSaveAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbSaveAll.Name = "tbSaveAll";
            this.tbSaveAll.Size = new System.Drawing.Size(23, 22);
            this.tbSaveAll.Text = "Save all";
            this.tbSaveAll.Visible = false;
            this.tbSaveAll.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbPrint
            // 
            this.tbPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbPrint.Image = ((System.Drawing.Image)(resources.GetObject("tbPrint.Image")));
            this.tbPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbPrint.Name = "tbPrint";
            this.tbPrint.Size = new System.Drawing.Size(23, 22);
            this.tbPrint.Text = "Print";
            this.tbPrint.Visible = false;
            this.tbPrint.Click += new System.EventHandler(this.tb_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // tbUndo
            // 
            this.tbUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbUndo.Enabled = false;
            this.tbUndo.Image = ((System.Drawing.Image)(resources.GetObject("tbUndo.Image")));
            this.tbUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbUndo.Name = "tbUndo";
            this.tbUndo.Size = new System.Drawing.Size(23, 22);
            this.tbUndo.Text = "toolStripButton2";
            this.tbUndo.Click += new System.EventHandler(this.tbUndo_Click);
            // 
            // tbRedo
            // 
            this.tbRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbRedo.Enabled = false;
            this.tbRedo.Image = ((System.Drawing.Image)(resources.GetObject("tbRedo.Image")));
            this.tbRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbRedo.Name = "tbRedo";
            this.tbRedo.Size = new System.Drawing.Size(23, 22);
            this.tbRedo.Text = "toolStripButton3";
            this.tbRedo.Click += new System.EventHandler(this.tbRedo_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
            // 
            // tbExecute
            // 
            this.tbExecute.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbExecute.Image = ((System.Drawing.Image)(resources.GetObject("tbExecute.Image")));
            this.tbExecute.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbExecute.Name = "tbExecute";
            this.tbExecute.Size = new System.Drawing.Size(23, 22);
            this.tbExecute.Text = "Execute";
            this.tbExecute.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbDuplicate
            // 
            this.tbDuplicate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbDuplicate.Image = ((System.Drawing.Image)(resources.GetObject("tbDuplicate.Image")));
            this.tbDuplicate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbDuplicate.Name = "tbDuplicate";
            this.tbDuplicate.Size = new System.Drawing.Size(23, 22);
            this.tbDuplicate.Text = "Duplicate";
            this.tbDuplicate.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbNewWindow
            // 
            this.tbNewWindow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbNewWindow.Image = ((System.Drawing.Image)(resources.GetObject("tbNewWindow.Image")));
            this.tbNewWindow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbNewWindow.Name = "tbNewWindow";
            this.tbNewWindow.Size = new System.Drawing.Size(23, 22);
            this.tbNewWindow.Text = "NewWidow";
            this.tbNewWindow.Click += new System.EventHandler(this.tb_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tbHelp
            // 
            this.tbHelp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tbHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbHelp.Image = ((System.Drawing.Image)(resources.GetObject("tbHelp.Image")));
            this.tbHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbHelp.Name = "tbHelp";
            this.tbHelp.Size = new System.Drawing.Size(23, 22);
            this.tbHelp.Text = "Help";
            this.tbHelp.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbAbout
            // 
            this.tbAbout.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tbAbout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbAbout.Image = ((System.Drawing.Image)(resources.GetObject("tbAbout.Image")));
            this.tbAbout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(23, 22);
            this.tbAbout.Text = "About";
            this.tbAbout.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbAC
            // 
            this.tbAC.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tbAC.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbAC.Image = ((System.Drawing.Image)(resources.GetObject("tbAC.Image")));
            this.tbAC.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbAC.Name = "tbAC";
            this.tbAC.Size = new System.Drawing.Size(23, 22);
            this.tbAC.Text = "Start Analysis Center";
            this.tbAC.Visible = false;
            this.tbAC.Click += new System.EventHandler(this.tb_Click);
            // 
            // tsTableZaSve
            // 
            this.tsTableZaSve.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.misbFormat,
            this.misbTable,
            this.misbTableStyle,
            this.misbTableMax,
            this.misbTableMin,
            this.misbTableHotSpot,
            this.rtTableMerge});
            this.tsTableZaSve.ForeColor = System.Drawing.Color.Black;
            this.tsTableZaSve.Image = ((System.Drawing.Image)(resources.GetObject("tsTableZaSve.Image")));
            this.tsTableZaSve.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsTableZaSve.Name = "tsTableZaSve";
            this.tsTableZaSve.Size = new System.Drawing.Size(112, 22);
            this.tsTableZaSve.Text = "Table settings";
            this.tsTableZaSve.ToolTipText = "Table menu";
            this.tsTableZaSve.ButtonClick += new System.EventHandler(this.tsTableZaSve_ButtonClick);
            // 
            // misbFormat
            // 
            this.misbFormat.BackColor = System.Drawing.Color.White;
            this.misbFormat.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbFormatLocal,
            this.tbFormatLocalShort,
            this.tbFormatLocalShortDecimal,
            this.tbFormatServer});
            this.misbFormat.Name = "misbFormat";
            this.misbFormat.Size = new System.Drawing.Size(183, 22);
            this.misbFormat.Text = "Data format";
            // 
            // tbFormatLocal
            // 
            this.tbFormatLocal.BackColor = System.Drawing.Color.White;
            this.tbFormatLocal.Image = ((System.Drawing.Image)(resources.GetObject("tbFormatLocal.Image")));
            this.tbFormatLocal.Name = "tbFormatLocal";
            this.tbFormatLocal.Size = new System.Drawing.Size(321, 22);
            this.tbFormatLocal.Text = "Use regional settings";
            this.tbFormatLocal.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbFormatLocalShort
            // 
            this.tbFormatLocalShort.BackColor = System.Drawing.Color.White;
            this.tbFormatLocalShort.Image = ((System.Drawing.Image)(resources.GetObject("tbFormatLocalShort.Image")));
            this.tbFormatLocalShort.Name = "tbFormatLocalShort";
            this.tbFormatLocalShort.Size = new System.Drawing.Size(321, 22);
            this.tbFormatLocalShort.Text = "Use regional settings (1{T}200{D}99 -> 1K)";
            this.tbFormatLocalShort.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbFormatLocalShortDecimal
            // 
            this.tbFormatLocalShortDecimal.BackColor = System.Drawing.Color.White;
            this.tbFormatLocalShortDecimal.Image = ((System.Drawing.Image)(resources.GetObject("tbFormatLocalShortDecimal.Image")));
            this.tbFormatLocalShortDecimal.Name = "tbFormatLocalShortDecimal";
            this.tbFormatLocalShortDecimal.Size = new System.Drawing.Size(321, 22);
            this.tbFormatLocalShortDecimal.Text = "Use regional settings (1{T}200{D}99 -> 1{D}23K)";
            this.tbFormatLocalShortDecimal.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbFormatServer
            // 
            this.tbFormatServer.BackColor = System.Drawing.Color.White;
            this.tbFormatServer.Image = ((System.Drawing.Image)(resources.GetObject("tbFormatServer.Image")));
            this.tbFormatServer.Name = "tbFormatServer";
            this.tbFormatServer.Size = new System.Drawing.Size(321, 22);
            this.tbFormatServer.Text = "Server formating";
            this.tbFormatServer.Click += new System.EventHandler(this.tb_Click);
            // 
            // misbTable
            // 
            this.misbTable.BackColor = System.Drawing.Color.White;
            this.misbTable.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbTableNormal,
            this.tbTableSum,
            this.tbTableSumRows,
            this.tbTableSumColumns,
            this.tbTablePercentInSeries,
            this.tbTablePercentInSet,
            this.tbTableDifference,
            this.tbTableAvearge,
            this.tbTableRank,
            this.tbTableDissipation,
            this.tbTableSubTotals,
            this.tbTableNone});
            this.misbTable.Name = "misbTable";
            this.misbTable.Size = new System.Drawing.Size(183, 22);
            this.misbTable.Text = "Table view";
            this.misbTable.Click += new System.EventHandler(this.misbTable_Click);
            // 
            // tbTableNormal
            // 
            this.tbTableNormal.BackColor = System.Drawing.Color.White;
            this.tbTableNormal.Image = ((System.Drawing.Image)(resources.GetObject("tbTableNormal.Image")));
            this.tbTableNormal.Name = "tbTableNormal";
            this.tbTableNormal.Size = new System.Drawing.Size(198, 22);
            this.tbTableNormal.Text = "Normal view";
            this.tbTableNormal.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbTableSum
            // 
            this.tbTableSum.BackColor = System.Drawing.Color.White;
            this.tbTableSum.Image = ((System.Drawing.Image)(resources.GetObject("tbTableSum.Image")));
            this.tbTableSum.Name = "tbTableSum";
            this.tbTableSum.Size = new System.Drawing.Size(198, 22);
            this.tbTableSum.Text = "Sum rows and columns";
            this.tbTableSum.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbTableSumRows
            // 
            this.tbTableSumRows.BackColor = System.Drawing.Color.White;
            this.tbTableSumRows.Image = ((System.Drawing.Image)(resources.GetObject("tbTableSumRows.Image")));
            this.tbTableSumRows.Name = "tbTableSumRows";
            this.tbTableSumRows.Size = new System.Drawing.Size(198, 22);
            this.tbTableSumRows.Text = "Sum rows";
            this.tbTableSumRows.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbTableSumColumns
            // 
            this.tbTableSumColumns.BackColor = System.Drawing.Color.White;
            this.tbTableSumColumns.Image = ((System.Drawing.Image)(resources.GetObject("tbTableSumColumns.Image")));
            this.tbTableSumColumns.Name = "tbTableSumColumns";
            this.tbTableSumColumns.Size = new System.Drawing.Size(198, 22);
            this.tbTableSumColumns.Text = "Sum columns";
            this.tbTableSumColumns.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbTablePercentInSeries
            // 
            this.tbTablePercentInSeries.BackColor = System.Drawing.Color.White;
            this.tbTablePercentInSeries.Image = ((System.Drawing.Image)(resources.GetObject("tbTablePercentInSeries.Image")));
            this.tbTablePercentInSeries.Name = "tbTablePercentInSeries";
            this.tbTablePercentInSeries.Size = new System.Drawing.Size(198, 22);
            this.tbTablePercentInSeries.Text = "Percent in series";
            this.tbTablePercentInSeries.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbTablePercentInSet
            // 
            this.tbTablePercentInSet.BackColor = System.Drawing.Color.White;
            this.tbTablePercentInSet.Image = ((System.Drawing.Image)(resources.GetObject("tbTablePercentInSet.Image")));
            this.tbTablePercentInSet.Name = "tbTablePercentInSet";
            this.tbTablePercentInSet.Size = new System.Drawing.Size(198, 22);
            this.tbTablePercentInSet.Text = "Percent in set";
            this.tbTablePercentInSet.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbTableDifference
            // 
            this.tbTableDifference.BackColor = System.Drawing.Color.White;
            this.tbTableDifference.Image = ((System.Drawing.Image)(resources.GetObject("tbTableDifference.Image")));
            this.tbTableDifference.Name = "tbTableDifference";
            this.tbTableDifference.Size = new System.Drawing.Size(198, 22);
            this.tbTableDifference.Text = "Difference";
            this.tbTableDifference.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbTableAvearge
            // 
            this.tbTableAvearge.BackColor = System.Drawing.Color.White;
            this.tbTableAvearge.Image = ((System.Drawing.Image)(resources.GetObject("tbTableAvearge.Image")));
            this.tbTableAvearge.Name = "tbTableAvearge";
            this.tbTableAvearge.Size = new System.Drawing.Size(198, 22);
            this.tbTableAvearge.Text = "Avearge";
            this.tbTableAvearge.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbTableRank
            // 
            this.tbTableRank.BackColor = System.Drawing.Color.White;
            this.tbTableRank.Image = ((System.Drawing.Image)(resources.GetObject("tbTableRank.Image")));
            this.tbTableRank.Name = "tbTableRank";
            this.tbTableRank.Size = new System.Drawing.Size(198, 22);
            this.tbTableRank.Text = "Rank";
            this.tbTableRank.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbTableDissipation
            // 
            this.tbTableDissipation.BackColor = System.Drawing.Color.White;
            this.tbTableDissipation.Image = ((System.Drawing.Image)(resources.GetObject("tbTableDissipation.Image")));
            this.tbTableDissipation.Name = "tbTableDissipation";
            this.tbTableDissipation.Size = new System.Drawing.Size(198, 22);
            this.tbTableDissipation.Text = "Dissipation";
            this.tbTableDissipation.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbTableSubTotals
            // 
            this.tbTableSubTotals.BackColor = System.Drawing.Color.White;
            this.tbTableSubTotals.Image = ((System.Drawing.Image)(resources.GetObject("tbTableSubTotals.Image")));
            this.tbTableSubTotals.Name = "tbTableSubTotals";
            this.tbTableSubTotals.Size = new System.Drawing.Size(198, 22);
            this.tbTableSubTotals.Text = "Sub Totals";
            this.tbTableSubTotals.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbTableNone
            // 
            this.tbTableNone.BackColor = System.Drawing.Color.LemonChiffon;
            this.tbTableNone.Image = ((System.Drawing.Image)(resources.GetObject("tbTableNone.Image")));
            this.tbTableNone.Name = "tbTableNone";
            this.tbTableNone.Size = new System.Drawing.Size(198, 22);
            this.tbTableNone.Text = "None";
            this.tbTableNone.Click += new System.EventHandler(this.tb_Click);
            // 
            // misbTableStyle
            // 
            this.misbTableStyle.BackColor = System.Drawing.Color.White;
            this.misbTableStyle.Name = "misbTableStyle";
            this.misbTableStyle.Size = new System.Drawing.Size(183, 22);
            this.misbTableStyle.Text = "Table style";
            // 
            // misbTableMax
            // 
            this.misbTableMax.BackColor = System.Drawing.Color.White;
            this.misbTableMax.Image = ((System.Drawing.Image)(resources.GetObject("misbTableMax.Image")));
            this.misbTableMax.Name = "misbTableMax";
            this.misbTableMax.Size = new System.Drawing.Size(183, 22);
            this.misbTableMax.Text = "Max values highlight";
            this.misbTableMax.Click += new System.EventHandler(this.mAxValuesHighlightToolStripMenuItem_Click);
            // 
            // misbTableMin
            // 
            this.misbTableMin.BackColor = System.Drawing.Color.White;
            this.misbTableMin.Image = ((System.Drawing.Image)(resources.GetObject("misbTableMin.Image")));
            this.misbTableMin.Name = "misbTableMin";
            this.misbTableMin.Size = new System.Drawing.Size(183, 22);
            this.misbTableMin.Text = "Min values highlight";
            this.misbTableMin.Click += new System.EventHandler(this.minValuesHighlightToolStripMenuItem_Click);
            // 
            // misbTableHotSpot
            // 
            this.misbTableHotSpot.BackColor = System.Drawing.Color.White;
            this.misbTableHotSpot.Name = "misbTableHotSpot";
            this.misbTableHotSpot.Size = new System.Drawing.Size(183, 22);
            this.misbTableHotSpot.Text = "Hot-Spot analysis";
            this.misbTableHotSpot.Click += new System.EventHandler(this.hotSpotAnalysisToolStripMenuItem_Click);
            // 
            // rtTableMerge
            // 
            this.rtTableMerge.BackColor = System.Drawing.Color.White;
            this.rtTableMerge.Image = ((System.Drawing.Image)(resources.GetObject("rtTableMerge.Image")));
            this.rtTableMerge.Name = "rtTableMerge";
            this.rtTableMerge.Size = new System.Drawing.Size(183, 22);
            this.rtTableMerge.Text = "Merge cells";
            this.rtTableMerge.Click += new System.EventHandler(this.rtTableMerge_Click);
            // 
            // sbFormat
            // 
            this.sbFormat.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.sbFormat.Image = ((System.Drawing.Image)(resources.GetObject("sbFormat.Image")));
            this.sbFormat.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sbFormat.Name = "sbFormat";
            this.sbFormat.Size = new System.Drawing.Size(32, 22);
            this.sbFormat.Text = "Value formating";
            this.sbFormat.Visible = false;
            this.sbFormat.ButtonClick += new System.EventHandler(this.tb_Click);
            // 
            // sbTable
            // 
            this.sbTable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.sbTable.Image = ((System.Drawing.Image)(resources.GetObject("sbTable.Image")));
            this.sbTable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sbTable.Name = "sbTable";
            this.sbTable.Size = new System.Drawing.Size(32, 22);
            this.sbTable.Text = "Table view";
            this.sbTable.Visible = false;
            this.sbTable.ButtonClick += new System.EventHandler(this.tb_Click);
            // 
            // sbTableStyle
            // 
            this.sbTableStyle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.sbTableStyle.Image = ((System.Drawing.Image)(resources.GetObject("sbTableStyle.Image")));
            this.sbTableStyle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sbTableStyle.Name = "sbTableStyle";
            this.sbTableStyle.Size = new System.Drawing.Size(32, 22);
            this.sbTableStyle.Text = "Table style";
            this.sbTableStyle.Visible = false;
            this.sbTableStyle.ButtonClick += new System.EventHandler(this.tb_Click);
            // 
            // tbTableMax
            // 
            this.tbTableMax.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbTableMax.Image = ((System.Drawing.Image)(resources.GetObject("tbTableMax.Image")));
            this.tbTableMax.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbTableMax.Name = "tbTableMax";
            this.tbTableMax.Size = new System.Drawing.Size(23, 22);
            this.tbTableMax.Text = "Maximum values highlighting";
            this.tbTableMax.Visible = false;
            this.tbTableMax.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbTableMin
            // 
            this.tbTableMin.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbTableMin.Image = ((System.Drawing.Image)(resources.GetObject("tbTableMin.Image")));
            this.tbTableMin.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbTableMin.Name = "tbTableMin";
            this.tbTableMin.Size = new System.Drawing.Size(23, 22);
            this.tbTableMin.Text = "Minimum values highlighting";
            this.tbTableMin.Visible = false;
            this.tbTableMin.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbTableHotSpot
            // 
            this.tbTableHotSpot.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbTableHotSpot.Image = ((System.Drawing.Image)(resources.GetObject("tbTableHotSpot.Image")));
            this.tbTableHotSpot.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbTableHotSpot.Name = "tbTableHotSpot";
            this.tbTableHotSpot.Size = new System.Drawing.Size(23, 22);
            this.tbTableHotSpot.Text = "Hot Spot";
            this.tbTableHotSpot.Visible = false;
            this.tbTableHotSpot.Click += new System.EventHandler(this.tb_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // tsChartZaSve
            // 
            this.tsChartZaSve.BackColor = System.Drawing.Color.White;
            this.tsChartZaSve.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.misbChart,
            this.misbChartStyle,
            this.misbChartColors,
            this.misbChartLegend,
            this.mitbChartStacked,
            this.mitbChartMax,
            this.mitbChartAvg,
            this.mitbChartMin,
            this.mitbChartColumnAsPoint,
            this.misbChartTrend});
            this.tsChartZaSve.ForeColor = System.Drawing.Color.Black;
            this.tsChartZaSve.Image = ((System.Drawing.Image)(resources.GetObject("tsChartZaSve.Image")));
            this.tsChartZaSve.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsChartZaSve.Name = "tsChartZaSve";
            this.tsChartZaSve.Size = new System.Drawing.Size(115, 22);
            this.tsChartZaSve.Text = "Graph settings";
            this.tsChartZaSve.ButtonClick += new System.EventHandler(this.tsChartZaSve_ButtonClick);
            // 
            // misbChart
            // 
            this.misbChart.BackColor = System.Drawing.Color.White;
            this.misbChart.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbChartBar,
            this.tbChartBarStacked,
            this.tbChartLine,
            this.tbChartPie,
            this.tbChartArea,
            this.tbChartRadar,
            this.tbChartPolar,
            this.tbChartNone});
            this.misbChart.Name = "misbChart";
            this.misbChart.Size = new System.Drawing.Size(171, 22);
            this.misbChart.Text = "Graph type";
            // 
            // tbChartBar
            // 
            this.tbChartBar.BackColor = System.Drawing.Color.White;
            this.tbChartBar.Image = ((System.Drawing.Image)(resources.GetObject("tbChartBar.Image")));
            this.tbChartBar.Name = "tbChartBar";
            this.tbChartBar.Size = new System.Drawing.Size(135, 22);
            this.tbChartBar.Text = "Bar";
            this.tbChartBar.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartBarStacked
            // 
            this.tbChartBarStacked.BackColor = System.Drawing.Color.White;
            this.tbChartBarStacked.Image = ((System.Drawing.Image)(resources.GetObject("tbChartBarStacked.Image")));
            this.tbChartBarStacked.Name = "tbChartBarStacked";
            this.tbChartBarStacked.Size = new System.Drawing.Size(135, 22);
            this.tbChartBarStacked.Text = "Stacked bar";
            this.tbChartBarStacked.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartLine
            // 
            this.tbChartLine.BackColor = System.Drawing.Color.White;
            this.tbChartLine.Image = ((System.Drawing.Image)(resources.GetObject("tbChartLine.Image")));
            this.tbChartLine.Name = "tbChartLine";
            this.tbChartLine.Size = new System.Drawing.Size(135, 22);
            this.tbChartLine.Text = "Line";
            this.tbChartLine.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartPie
            // 
            this.tbChartPie.BackColor = System.Drawing.Color.White;
            this.tbChartPie.Image = ((System.Drawing.Image)(resources.GetObject("tbChartPie.Image")));
            this.tbChartPie.Name = "tbChartPie";
            this.tbChartPie.Size = new System.Drawing.Size(135, 22);
            this.tbChartPie.Text = "Pie";
            this.tbChartPie.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartArea
            // 
            this.tbChartArea.BackColor = System.Drawing.Color.White;
            this.tbChartArea.Image = ((System.Drawing.Image)(resources.GetObject("tbChartArea.Image")));
            this.tbChartArea.Name = "tbChartArea";
            this.tbChartArea.Size = new System.Drawing.Size(135, 22);
            this.tbChartArea.Text = "Area";
            this.tbChartArea.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartRadar
            // 
            this.tbChartRadar.BackColor = System.Drawing.Color.White;
            this.tbChartRadar.Image = ((System.Drawing.Image)(resources.GetObject("tbChartRadar.Image")));
            this.tbChartRadar.Name = "tbChartRadar";
            this.tbChartRadar.Size = new System.Drawing.Size(135, 22);
            this.tbChartRadar.Text = "Radar";
            this.tbChartRadar.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartPolar
            // 
            this.tbChartPolar.BackColor = System.Drawing.Color.White;
            this.tbChartPolar.Image = ((System.Drawing.Image)(resources.GetObject("tbChartPolar.Image")));
            this.tbChartPolar.Name = "tbChartPolar";
            this.tbChartPolar.Size = new System.Drawing.Size(135, 22);
            this.tbChartPolar.Text = "Polar";
            this.tbChartPolar.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartNone
            // 
            this.tbChartNone.BackColor = System.Drawing.Color.LemonChiffon;
            this.tbChartNone.Image = ((System.Drawing.Image)(resources.GetObject("tbChartNone.Image")));
            this.tbChartNone.Name = "tbChartNone";
            this.tbChartNone.Size = new System.Drawing.Size(135, 22);
            this.tbChartNone.Text = "None";
            this.tbChartNone.Click += new System.EventHandler(this.tb_Click);
            // 
            // misbChartStyle
            // 
            this.misbChartStyle.BackColor = System.Drawing.Color.White;
            this.misbChartStyle.Name = "misbChartStyle";
            this.misbChartStyle.Size = new System.Drawing.Size(171, 22);
            this.misbChartStyle.Text = "Graph style";
            // 
            // misbChartColors
            // 
            this.misbChartColors.BackColor = System.Drawing.Color.White;
            this.misbChartColors.Name = "misbChartColors";
            this.misbChartColors.Size = new System.Drawing.Size(171, 22);
            this.misbChartColors.Text = "Color schema";
            // 
            // misbChartLegend
            // 
            this.misbChartLegend.BackColor = System.Drawing.Color.White;
            this.misbChartLegend.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbChartNorth,
            this.tbChartSouth,
            this.tbChartEast,
            this.tbChartWest,
            this.tbChartLegendOff});
            this.misbChartLegend.Image = ((System.Drawing.Image)(resources.GetObject("misbChartLegend.Image")));
            this.misbChartLegend.Name = "misbChartLegend";
            this.misbChartLegend.Size = new System.Drawing.Size(171, 22);
            this.misbChartLegend.Text = "Legend";
            // 
            // tbChartNorth
            // 
            this.tbChartNorth.BackColor = System.Drawing.Color.White;
            this.tbChartNorth.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbChartLegend_Auto_North,
            this.tbChartLegend_Vertical_North,
            this.tbChartLegend_VerticalVariable_North,
            this.tbChartLegend_Horizontal_North,
            this.tbChartLegend_HorizontalVariable_North});
            this.tbChartNorth.Name = "tbChartNorth";
            this.tbChartNorth.Size = new System.Drawing.Size(129, 22);
            this.tbChartNorth.Text = "North";
            // 
            // tbChartLegend_Auto_North
            // 
            this.tbChartLegend_Auto_North.BackColor = System.Drawing.Color.White;
            this.tbChartLegend_Auto_North.Name = "tbChartLegend_Auto_North";
            this.tbChartLegend_Auto_North.Size = new System.Drawing.Size(209, 22);
            this.tbChartLegend_Auto_North.Text = "Auto";
            this.tbChartLegend_Auto_North.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartLegend_Vertical_North
            // 
            this.tbChartLegend_Vertical_North.BackColor = System.Drawing.Color.White;
            this.tbChartLegend_Vertical_North.Name = "tbChartLegend_Vertical_North";
            this.tbChartLegend_Vertical_North.Size = new System.Drawing.Size(209, 22);
            this.tbChartLegend_Vertical_North.Text = "Vertical";
            this.tbChartLegend_Vertical_North.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartLegend_VerticalVariable_North
            // 
            this.tbChartLegend_VerticalVariable_North.BackColor = System.Drawing.Color.White;
            this.tbChartLegend_VerticalVariable_North.Name = "tbChartLegend_VerticalVariable_North";
            this.tbChartLegend_VerticalVariable_North.Size = new System.Drawing.Size(209, 22);
            this.tbChartLegend_VerticalVariable_North.Text = "Vertical Variable Height";
            this.tbChartLegend_VerticalVariable_North.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartLegend_Horizontal_North
            // 
            this.tbChartLegend_Horizontal_North.BackColor = System.Drawing.Color.White;
            this.tbChartLegend_Horizontal_North.Name = "tbChartLegend_Horizontal_North";
            this.tbChartLegend_Horizontal_North.Size = new System.Drawing.Size(209, 22);
            this.tbChartLegend_Horizontal_North.Text = "Horizontal";
            this.tbChartLegend_Horizontal_North.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartLegend_HorizontalVariable_North
            // 
            this.tbChartLegend_HorizontalVariable_North.BackColor = System.Drawing.Color.White;
            this.tbChartLegend_HorizontalVariable_North.Name = "tbChartLegend_HorizontalVariable_North";
            this.tbChartLegend_HorizontalVariable_North.Size = new System.Drawing.Size(209, 22);
            this.tbChartLegend_HorizontalVariable_North.Text = "Horizontal Variable Width";
            this.tbChartLegend_HorizontalVariable_North.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartSouth
            // 
            this.tbChartSouth.BackColor = System.Drawing.Color.White;
            this.tbChartSouth.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbChartLegend_Auto_South,
            this.tbChartLegend_Vertical_South,
            this.tbChartLegend_VerticalVariable_South,
            this.tbChartLegend_Horizontal_South,
            this.tbChartLegend_HorizontalVariable_South});
            this.tbChartSouth.Name = "tbChartSouth";
            this.tbChartSouth.Size = new System.Drawing.Size(129, 22);
            this.tbChartSouth.Text = "South";
            // 
            // tbChartLegend_Auto_South
            // 
            this.tbChartLegend_Auto_South.BackColor = System.Drawing.Color.White;
            this.tbChartLegend_Auto_South.Name = "tbChartLegend_Auto_South";
            this.tbChartLegend_Auto_South.Size = new System.Drawing.Size(209, 22);
            this.tbChartLegend_Auto_South.Text = "Auto";
            this.tbChartLegend_Auto_South.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartLegend_Vertical_South
            // 
            this.tbChartLegend_Vertical_South.BackColor = System.Drawing.Color.White;
            this.tbChartLegend_Vertical_South.Name = "tbChartLegend_Vertical_South";
            this.tbChartLegend_Vertical_South.Size = new System.Drawing.Size(209, 22);
            this.tbChartLegend_Vertical_South.Text = "Vertical";
            this.tbChartLegend_Vertical_South.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartLegend_VerticalVariable_South
            // 
            this.tbChartLegend_VerticalVariable_South.BackColor = System.Drawing.Color.White;
            this.tbChartLegend_VerticalVariable_South.Name = "tbChartLegend_VerticalVariable_South";
            this.tbChartLegend_VerticalVariable_South.Size = new System.Drawing.Size(209, 22);
            this.tbChartLegend_VerticalVariable_South.Text = "Vertical Variable Height";
            this.tbChartLegend_VerticalVariable_South.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartLegend_Horizontal_South
            // 
            this.tbChartLegend_Horizontal_South.BackColor = System.Drawing.Color.White;
            this.tbChartLegend_Horizontal_South.Name = "tbChartLegend_Horizontal_South";
            this.tbChartLegend_Horizontal_South.Size = new System.Drawing.Size(209, 22);
            this.tbChartLegend_Horizontal_South.Text = "Horizontal";
            this.tbChartLegend_Horizontal_South.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartLegend_HorizontalVariable_South
            // 
            this.tbChartLegend_HorizontalVariable_South.BackColor = System.Drawing.Color.White;
            this.tbChartLegend_HorizontalVariable_South.Name = "tbChartLegend_HorizontalVariable_South";
            this.tbChartLegend_HorizontalVariable_South.Size = new System.Drawing.Size(209, 22);
            this.tbChartLegend_HorizontalVariable_South.Text = "Horizontal Variable Width";
            this.tbChartLegend_HorizontalVariable_South.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartEast
            // 
            this.tbChartEast.BackColor = System.Drawing.Color.White;
            this.tbChartEast.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbChartLegend_Auto_East,
            this.tbChartLegend_Vertical_East,
            this.tbChartLegend_VerticalVariable_East,
            this.tbChartLegend_Horizontal_East,
            this.tbChartLegend_HorizontalVariable_East});
            this.tbChartEast.Name = "tbChartEast";
            this.tbChartEast.Size = new System.Drawing.Size(129, 22);
            this.tbChartEast.Text = "East";
            // 
            // tbChartLegend_Auto_East
            // 
            this.tbChartLegend_Auto_East.BackColor = System.Drawing.Color.White;
            this.tbChartLegend_Auto_East.Name = "tbChartLegend_Auto_East";
            this.tbChartLegend_Auto_East.Size = new System.Drawing.Size(209, 22);
            this.tbChartLegend_Auto_East.Text = "Auto";
            this.tbChartLegend_Auto_East.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartLegend_Vertical_East
            // 
            this.tbChartLegend_Vertical_East.BackColor = System.Drawing.Color.White;
            this.tbChartLegend_Vertical_East.Name = "tbChartLegend_Vertical_East";
            this.tbChartLegend_Vertical_East.Size = new System.Drawing.Size(209, 22);
            this.tbChartLegend_Vertical_East.Text = "Vertical";
            this.tbChartLegend_Vertical_East.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartLegend_VerticalVariable_East
            // 
            this.tbChartLegend_VerticalVariable_East.BackColor = System.Drawing.Color.White;
            this.tbChartLegend_VerticalVariable_East.Name = "tbChartLegend_VerticalVariable_East";
            this.tbChartLegend_VerticalVariable_East.Size = new System.Drawing.Size(209, 22);
            this.tbChartLegend_VerticalVariable_East.Text = "Vertical Variable Height";
            this.tbChartLegend_VerticalVariable_East.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartLegend_Horizontal_East
            // 
            this.tbChartLegend_Horizontal_East.BackColor = System.Drawing.Color.White;
            this.tbChartLegend_Horizontal_East.Name = "tbChartLegend_Horizontal_East";
            this.tbChartLegend_Horizontal_East.Size = new System.Drawing.Size(209, 22);
            this.tbChartLegend_Horizontal_East.Text = "Horizontal";
            this.tbChartLegend_Horizontal_East.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartLegend_HorizontalVariable_East
            // 
            this.tbChartLegend_HorizontalVariable_East.BackColor = System.Drawing.Color.White;
            this.tbChartLegend_HorizontalVariable_East.Name = "tbChartLegend_HorizontalVariable_East";
            this.tbChartLegend_HorizontalVariable_East.Size = new System.Drawing.Size(209, 22);
            this.tbChartLegend_HorizontalVariable_East.Text = "Horizontal Variable Width";
            this.tbChartLegend_HorizontalVariable_East.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartWest
            // 
            this.tbChartWest.BackColor = System.Drawing.Color.White;
            this.tbChartWest.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbChartLegend_Auto_West,
            this.tbChartLegend_Verical_West,
            this.tbChartLegend_VerticalVariable_West,
            this.tbChartLegend_Horizontal_West,
            this.tbChartLegend_HorizontalVariable_West});
            this.tbChartWest.Name = "tbChartWest";
            this.tbChartWest.Size = new System.Drawing.Size(129, 22);
            this.tbChartWest.Text = "West";
            // 
            // tbChartLegend_Auto_West
            // 
            this.tbChartLegend_Auto_West.BackColor = System.Drawing.Color.White;
            this.tbChartLegend_Auto_West.Name = "tbChartLegend_Auto_West";
            this.tbChartLegend_Auto_West.Size = new System.Drawing.Size(209, 22);
            this.tbChartLegend_Auto_West.Text = "Auto";
            this.tbChartLegend_Auto_West.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartLegend_Verical_West
            // 
            this.tbChartLegend_Verical_West.BackColor = System.Drawing.Color.White;
            this.tbChartLegend_Verical_West.Name = "tbChartLegend_Vertical_West";
            this.tbChartLegend_Verical_West.Size = new System.Drawing.Size(209, 22);
            this.tbChartLegend_Verical_West.Text = "Vertical";
            this.tbChartLegend_Verical_West.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartLegend_VerticalVariable_West
            // 
            this.tbChartLegend_VerticalVariable_West.BackColor = System.Drawing.Color.White;
            this.tbChartLegend_VerticalVariable_West.Name = "tbChartLegend_VerticalVariable_West";
            this.tbChartLegend_VerticalVariable_West.Size = new System.Drawing.Size(209, 22);
            this.tbChartLegend_VerticalVariable_West.Text = "Vertical Variable Height";
            this.tbChartLegend_VerticalVariable_West.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartLegend_Horizontal_West
            // 
            this.tbChartLegend_Horizontal_West.BackColor = System.Drawing.Color.White;
            this.tbChartLegend_Horizontal_West.Name = "tbChartLegend_Horizontal_West";
            this.tbChartLegend_Horizontal_West.Size = new System.Drawing.Size(209, 22);
            this.tbChartLegend_Horizontal_West.Text = "Horizontal";
            this.tbChartLegend_Horizontal_West.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartLegend_HorizontalVariable_West
            // 
            this.tbChartLegend_HorizontalVariable_West.BackColor = System.Drawing.Color.White;
            this.tbChartLegend_HorizontalVariable_West.Name = "tbChartLegend_HorizontalVariable_West";
            this.tbChartLegend_HorizontalVariable_West.Size = new System.Drawing.Size(209, 22);
            this.tbChartLegend_HorizontalVariable_West.Text = "Horizontal Variable Width";
            this.tbChartLegend_HorizontalVariable_West.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartLegendOff
            // 
            this.tbChartLegendOff.BackColor = System.Drawing.Color.LemonChiffon;
            this.tbChartLegendOff.Name = "tbChartLegendOff";
            this.tbChartLegendOff.Size = new System.Drawing.Size(129, 22);
            this.tbChartLegendOff.Text = "No legend";
            this.tbChartLegendOff.Click += new System.EventHandler(this.tb_Click);

            // 
            // mitbChartStacked
            // 
            this.mitbChartStacked.BackColor = System.Drawing.Color.White;
            this.mitbChartStacked.Image = ((System.Drawing.Image)(resources.GetObject("mitbChartStacked.Image")));
            this.mitbChartStacked.Name = "mitbChartStacked";
            this.mitbChartStacked.Size = new System.Drawing.Size(171, 22);
            this.mitbChartStacked.Text = "Stacked";
            this.mitbChartStacked.Click += new System.EventHandler(this.mitbChartStacked_Click);
            // 
            // mitbChartMax
            // 
            this.mitbChartMax.BackColor = System.Drawing.Color.White;
            this.mitbChartMax.Image = ((System.Drawing.Image)(resources.GetObject("mitbChartMax.Image")));
            this.mitbChartMax.Name = "mitbChartMax";
            this.mitbChartMax.Size = new System.Drawing.Size(171, 22);
            this.mitbChartMax.Text = "Max values";
            this.mitbChartMax.Click += new System.EventHandler(this.mitbChartMax_Click);
            // 
            // mitbChartAvg
            // 
            this.mitbChartAvg.BackColor = System.Drawing.Color.White;
            this.mitbChartAvg.Image = ((System.Drawing.Image)(resources.GetObject("mitbChartAvg.Image")));
            this.mitbChartAvg.Name = "mitbChartAvg";
            this.mitbChartAvg.Size = new System.Drawing.Size(171, 22);
            this.mitbChartAvg.Text = "Average";
            this.mitbChartAvg.Click += new System.EventHandler(this.mitbChartAvg_Click);
            // 
            // mitbChartMin
            // 
            this.mitbChartMin.BackColor = System.Drawing.Color.White;
            this.mitbChartMin.Image = ((System.Drawing.Image)(resources.GetObject("mitbChartMin.Image")));
            this.mitbChartMin.Name = "mitbChartMin";
            this.mitbChartMin.Size = new System.Drawing.Size(171, 22);
            this.mitbChartMin.Text = "Min values";
            this.mitbChartMin.Click += new System.EventHandler(this.mitbChartMin_Click);
            // 
            // mitbChartColumnAsPoint
            // 
            this.mitbChartColumnAsPoint.BackColor = System.Drawing.Color.White;
            this.mitbChartColumnAsPoint.Image = ((System.Drawing.Image)(resources.GetObject("mitbChartColumnAsPoint.Image")));
            this.mitbChartColumnAsPoint.Name = "mitbChartColumnAsPoint";
            this.mitbChartColumnAsPoint.Size = new System.Drawing.Size(171, 22);
            this.mitbChartColumnAsPoint.Text = "Show as one point";
            this.mitbChartColumnAsPoint.Click += new System.EventHandler(this.mitbChartColumnAsPoint_Click);
            // 
            // misbChartTrend
            // 
            this.misbChartTrend.BackColor = System.Drawing.Color.White;
            this.misbChartTrend.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbChartTrendPoly,
            this.tbChartTrendLog,
            this.tbChartTrendFourier,
            this.tbChartTrendExponent,
            this.tbChartTrendMovingAvg,
            this.tbChartTrendPower,
            this.tbChartTrendNone});
            this.misbChartTrend.Image = ((System.Drawing.Image)(resources.GetObject("misbChartTrend.Image")));
            this.misbChartTrend.Name = "misbChartTrend";
            this.misbChartTrend.Size = new System.Drawing.Size(171, 22);
            this.misbChartTrend.Text = "Trend";
            this.misbChartTrend.Click += new System.EventHandler(this.misbChartTrend_Click);
            // 
            // tbChartTrendPoly
            // 
            this.tbChartTrendPoly.BackColor = System.Drawing.Color.White;
            this.tbChartTrendPoly.Name = "tbChartTrendPoly";
            this.tbChartTrendPoly.Size = new System.Drawing.Size(161, 22);
            this.tbChartTrendPoly.Text = "Ploynom";
            this.tbChartTrendPoly.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartTrendLog
            // 
            this.tbChartTrendLog.BackColor = System.Drawing.Color.White;
            this.tbChartTrendLog.Name = "tbChartTrendLog";
            this.tbChartTrendLog.Size = new System.Drawing.Size(161, 22);
            this.tbChartTrendLog.Text = "Logarithmic";
            this.tbChartTrendLog.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartTrendFourier
            // 
            this.tbChartTrendFourier.BackColor = System.Drawing.Color.White;
            this.tbChartTrendFourier.Name = "tbChartTrendFourier";
            this.tbChartTrendFourier.Size = new System.Drawing.Size(161, 22);
            this.tbChartTrendFourier.Text = "Fourier";
            this.tbChartTrendFourier.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartTrendExponent
            // 
            this.tbChartTrendExponent.BackColor = System.Drawing.Color.White;
            this.tbChartTrendExponent.Name = "tbChartTrendExponent";
            this.tbChartTrendExponent.Size = new System.Drawing.Size(161, 22);
            this.tbChartTrendExponent.Text = "Exponent";
            this.tbChartTrendExponent.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartTrendMovingAvg
            // 
            this.tbChartTrendMovingAvg.BackColor = System.Drawing.Color.White;
            this.tbChartTrendMovingAvg.Name = "tbChartTrendMovingAvg";
            this.tbChartTrendMovingAvg.Size = new System.Drawing.Size(161, 22);
            this.tbChartTrendMovingAvg.Text = "Moving Avearge";
            this.tbChartTrendMovingAvg.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartTrendPower
            // 
            this.tbChartTrendPower.BackColor = System.Drawing.Color.White;
            this.tbChartTrendPower.Name = "tbChartTrendPower";
            this.tbChartTrendPower.Size = new System.Drawing.Size(161, 22);
            this.tbChartTrendPower.Text = "Power";
            this.tbChartTrendPower.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartTrendNone
            // 
            this.tbChartTrendNone.BackColor = System.Drawing.Color.LemonChiffon;
            this.tbChartTrendNone.Name = "tbChartTrendNone";
            this.tbChartTrendNone.Size = new System.Drawing.Size(161, 22);
            this.tbChartTrendNone.Text = "No trend line";
            this.tbChartTrendNone.Click += new System.EventHandler(this.tb_Click);
            // 
            // sbChart
            // 
            this.sbChart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.sbChart.Image = ((System.Drawing.Image)(resources.GetObject("sbChart.Image")));
            this.sbChart.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sbChart.Name = "sbChart";
            this.sbChart.Size = new System.Drawing.Size(32, 22);
            this.sbChart.Text = "Chart view";
            this.sbChart.Visible = false;
            this.sbChart.ButtonClick += new System.EventHandler(this.tb_Click);
            // 
            // sbChartStyle
            // 
            this.sbChartStyle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.sbChartStyle.Image = ((System.Drawing.Image)(resources.GetObject("sbChartStyle.Image")));
            this.sbChartStyle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sbChartStyle.Name = "sbChartStyle";
            this.sbChartStyle.Size = new System.Drawing.Size(32, 22);
            this.sbChartStyle.Text = "Chart style";
            this.sbChartStyle.Visible = false;
            this.sbChartStyle.ButtonClick += new System.EventHandler(this.tb_Click);
            // 
            // sbChartColors
            // 
            this.sbChartColors.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.sbChartColors.Image = ((System.Drawing.Image)(resources.GetObject("sbChartColors.Image")));
            this.sbChartColors.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sbChartColors.Name = "sbChartColors";
            this.sbChartColors.Size = new System.Drawing.Size(32, 22);
            this.sbChartColors.Text = "Chart colors";
            this.sbChartColors.Visible = false;
            this.sbChartColors.ButtonClick += new System.EventHandler(this.tb_Click);
            // 
            // sbChartLegend
            // 
            this.sbChartLegend.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.sbChartLegend.Image = ((System.Drawing.Image)(resources.GetObject("sbChartLegend.Image")));
            this.sbChartLegend.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sbChartLegend.Name = "sbChartLegend";
            this.sbChartLegend.Size = new System.Drawing.Size(32, 22);
            this.sbChartLegend.Text = "Chart legend";
            this.sbChartLegend.Visible = false;
            this.sbChartLegend.ButtonClick += new System.EventHandler(this.tb_Click);
            // 
            // tbChartStacked
            // 
            this.tbChartStacked.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbChartStacked.Image = ((System.Drawing.Image)(resources.GetObject("tbChartStacked.Image")));
            this.tbChartStacked.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbChartStacked.Name = "tbChartStacked";
            this.tbChartStacked.Size = new System.Drawing.Size(23, 22);
            this.tbChartStacked.Text = "Stacked";
            this.tbChartStacked.Visible = false;
            this.tbChartStacked.Click += new System.EventHandler(this.tb_Click);
            // 
            // txtChartTrendPeriods
            // 
            this.txtChartTrendPeriods.Name = "txtChartTrendPeriods";
            this.txtChartTrendPeriods.Size = new System.Drawing.Size(50, 25);
            this.txtChartTrendPeriods.ToolTipText = "Trend period";
            this.txtChartTrendPeriods.Leave += new System.EventHandler(this.txtChartTrendPeriods_Leave);
            this.txtChartTrendPeriods.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtChartTrendPeriods_KeyDown);
            // 
            // tbChartValues
            // 
            this.tbChartValues.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbChartValues.Image = ((System.Drawing.Image)(resources.GetObject("tbChartValues.Image")));
            this.tbChartValues.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbChartValues.Name = "tbChartValues";
            this.tbChartValues.Size = new System.Drawing.Size(23, 22);
            this.tbChartValues.Text = "Show values";
            this.tbChartValues.Visible = false;
            this.tbChartValues.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartMax
            // 
            this.tbChartMax.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbChartMax.Image = ((System.Drawing.Image)(resources.GetObject("tbChartMax.Image")));
            this.tbChartMax.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbChartMax.Name = "tbChartMax";
            this.tbChartMax.Size = new System.Drawing.Size(23, 22);
            this.tbChartMax.Text = "Maximum values highlighting";
            this.tbChartMax.Visible = false;
            this.tbChartMax.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartAvg
            // 
            this.tbChartAvg.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbChartAvg.Image = ((System.Drawing.Image)(resources.GetObject("tbChartAvg.Image")));
            this.tbChartAvg.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbChartAvg.Name = "tbChartAvg";
            this.tbChartAvg.Size = new System.Drawing.Size(23, 22);
            this.tbChartAvg.Text = "Avearge values highlighting";
            this.tbChartAvg.Visible = false;
            this.tbChartAvg.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartMin
            // 
            this.tbChartMin.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbChartMin.Image = ((System.Drawing.Image)(resources.GetObject("tbChartMin.Image")));
            this.tbChartMin.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbChartMin.Name = "tbChartMin";
            this.tbChartMin.Size = new System.Drawing.Size(23, 22);
            this.tbChartMin.Text = "Minimum values highlighting";
            this.tbChartMin.Visible = false;
            this.tbChartMin.Click += new System.EventHandler(this.tb_Click);
            // 
            // tbChartColumnAsPoint
            // 
            this.tbChartColumnAsPoint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbChartColumnAsPoint.Image = ((System.Drawing.Image)(resources.GetObject("tbChartColumnAsPoint.Image")));
            this.tbChartColumnAsPoint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbChartColumnAsPoint.Name = "tbChartColumnAsPoint";
            this.tbChartColumnAsPoint.Size = new System.Drawing.Size(23, 22);
            this.tbChartColumnAsPoint.Text = "Column as point";
            this.tbChartColumnAsPoint.Visible = false;
            this.tbChartColumnAsPoint.Click += new System.EventHandler(this.tb_Click);
            // 
            // sbChartTrend
            // 
            this.sbChartTrend.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.sbChartTrend.Image = ((System.Drawing.Image)(resources.GetObject("sbChartTrend.Image")));
            this.sbChartTrend.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sbChartTrend.Name = "sbChartTrend";
            this.sbChartTrend.Size = new System.Drawing.Size(54, 22);
            this.sbChartTrend.Text = "Trend";
            this.sbChartTrend.Visible = false;
            this.sbChartTrend.ButtonClick += new System.EventHandler(this.tb_Click);
            // 
            // toolStripSeparator_Map
            // 
            this.toolStripSeparator_Map.Name = "toolStripSeparator_Map";
            this.toolStripSeparator_Map.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbMap
            // 
            this.tsbMap.BackColor = System.Drawing.Color.White;
            this.tsbMap.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbMap.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.misDisplayMap,
            this.misMapMembers,
            this.misSelectAll,
            this.toolStripSeparator9,
            this.misDisplayInDashboardVertical,
            this.misDisplayInDashboardHorizontal,
            this.toolStripMenuItem1,
            this.misDiameter,
            this.misOverlapBubbles,
            this.misScaleByMeasure,
            this.toolStripMenuItem2,
            this.misBubblesColors,
            this.misBubblesMeasures,
            this.toolStripSeparator1,
            this.btnPoligons,
            this.tsbLayers});
            this.tsbMap.Image = ((System.Drawing.Image)(resources.GetObject("tsbMap.Image")));
            this.tsbMap.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMap.Name = "tsbMap";
            this.tsbMap.Size = new System.Drawing.Size(29, 22);
            this.tsbMap.Text = "Map";
            this.tsbMap.Click += new System.EventHandler(this.tsbMap_Click);
            // 
            // misDisplayMap
            // 
            this.misDisplayMap.BackColor = System.Drawing.Color.White;
            this.misDisplayMap.Image = ((System.Drawing.Image)(resources.GetObject("misDisplayMap.Image")));
            this.misDisplayMap.Name = "misDisplayMap";
            this.misDisplayMap.Size = new System.Drawing.Size(225, 22);
            this.misDisplayMap.Text = "Display map";
            this.misDisplayMap.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // misMapMembers
            // 
            this.misMapMembers.BackColor = System.Drawing.Color.White;
            this.misMapMembers.Image = ((System.Drawing.Image)(resources.GetObject("misMapMembers.Image")));
            this.misMapMembers.Name = "misMapMembers";
            this.misMapMembers.Size = new System.Drawing.Size(225, 22);
            this.misMapMembers.Text = "Map members";
            this.misMapMembers.Click += new System.EventHandler(this.tb_Click);
            // 
            // misSelectAll
            // 
            this.misSelectAll.BackColor = System.Drawing.Color.White;
            this.misSelectAll.Image = ((System.Drawing.Image)(resources.GetObject("misSelectAll.Image")));
            this.misSelectAll.Name = "misSelectAll";
            this.misSelectAll.Size = new System.Drawing.Size(225, 22);
            this.misSelectAll.Text = "Select all items";
            this.misSelectAll.Click += new System.EventHandler(this.tb_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.BackColor = System.Drawing.Color.White;
            this.toolStripSeparator9.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(222, 6);
            // 
            // misDisplayInDashboardVertical
            // 
            this.misDisplayInDashboardVertical.BackColor = System.Drawing.Color.White;
            this.misDisplayInDashboardVertical.Image = ((System.Drawing.Image)(resources.GetObject("misDisplayInDashboardVertical.Image")));
            this.misDisplayInDashboardVertical.Name = "misDisplayInDashboardVertical";
            this.misDisplayInDashboardVertical.Size = new System.Drawing.Size(225, 22);
            this.misDisplayInDashboardVertical.Text = "Display in dashboard vertical";
            this.misDisplayInDashboardVertical.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // misDisplayInDashboardHorizontal
            // 
            this.misDisplayInDashboardHorizontal.BackColor = System.Drawing.Color.White;
            this.misDisplayInDashboardHorizontal.Image = ((System.Drawing.Image)(resources.GetObject("misDisplayInDashboardHorizontal.Image")));
            this.misDisplayInDashboardHorizontal.Name = "misDisplayInDashboardHorizontal";
            this.misDisplayInDashboardHorizontal.Size = new System.Drawing.Size(225, 22);
            this.misDisplayInDashboardHorizontal.Text = "Display in dash horizontal";
            this.misDisplayInDashboardHorizontal.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.BackColor = System.Drawing.Color.White;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(222, 6);
            // 
            // misDiameter
            // 
            this.misDiameter.BackColor = System.Drawing.Color.White;
            this.misDiameter.Name = "misDiameter";
            this.misDiameter.Size = new System.Drawing.Size(225, 22);
            this.misDiameter.Text = "Bubbles diameter";
            // 
            // misOverlapBubbles
            // 
            this.misOverlapBubbles.BackColor = System.Drawing.Color.White;
            this.misOverlapBubbles.Name = "misOverlapBubbles";
            this.misOverlapBubbles.Size = new System.Drawing.Size(225, 22);
            this.misOverlapBubbles.Text = "Overlap bubbles";
            this.misOverlapBubbles.Click += new System.EventHandler(this.tb_Click);
            // 
            // misScaleByMeasure
            // 
            this.misScaleByMeasure.BackColor = System.Drawing.Color.White;
            this.misScaleByMeasure.Name = "misScaleByMeasure";
            this.misScaleByMeasure.Size = new System.Drawing.Size(225, 22);
            this.misScaleByMeasure.Text = "Scale by measure";
            this.misScaleByMeasure.Click += new System.EventHandler(this.tb_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.BackColor = System.Drawing.Color.White;
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(222, 6);
            // 
            // misBubblesColors
            // 
            this.misBubblesColors.BackColor = System.Drawing.Color.White;
            this.misBubblesColors.Name = "misBubblesColors";
            this.misBubblesColors.Size = new System.Drawing.Size(225, 22);
            this.misBubblesColors.Text = "Bubbles colors";
            // 
            // misBubblesMeasures
            // 
            this.misBubblesMeasures.BackColor = System.Drawing.Color.White;
            this.misBubblesMeasures.Name = "misBubblesMeasures";
            this.misBubblesMeasures.Size = new System.Drawing.Size(225, 22);
            this.misBubblesMeasures.Text = "Display measures";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(222, 6);
            // 
            // btnPoligons
            // 
            this.btnPoligons.BackColor = System.Drawing.Color.White;
            this.btnPoligons.Image = ((System.Drawing.Image)(resources.GetObject("btnPoligons.Image")));
            this.btnPoligons.Name = "btnPoligons";
            this.btnPoligons.Size = new System.Drawing.Size(225, 22);
            this.btnPoligons.Text = "Polis";
            this.btnPoligons.Click += new System.EventHandler(this.btnPoligons_Click);
            // 
            // tsbLayers
            // 
            this.tsbLayers.BackColor = System.Drawing.Color.White;
            this.tsbLayers.Image = ((System.Drawing.Image)(resources.GetObject("tsbLayers.Image")));
            this.tsbLayers.Name = "tsbLayers";
            this.tsbLayers.Size = new System.Drawing.Size(225, 22);
            this.tsbLayers.Text = "Layers";
            this.tsbLayers.Click += new System.EventHandler(this.tsbLayers_Click);
            // 
            // tsbMiniGraph
            // 
            this.tsbMiniGraph.BackColor = System.Drawing.Color.White;
            this.tsbMiniGraph.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbMiniGraph.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiRemoveAllmgs,
            this.tssSepMainMenu});
            this.tsbMiniGraph.Image = ((System.Drawing.Image)(resources.GetObject("tsbMiniGraph.Image")));
            this.tsbMiniGraph.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMiniGraph.Name = "tsbMiniGraph";
            this.tsbMiniGraph.Size = new System.Drawing.Size(29, 22);
            this.tsbMiniGraph.Text = "toolStripDropDownButton1";
            // 
            // tsmiRemoveAllmgs
            // 
            this.tsmiRemoveAllmgs.BackColor = System.Drawing.Color.White;
            this.tsmiRemoveAllmgs.Image = ((System.Drawing.Image)(resources.GetObject("tsmiRemoveAllmgs.Image")));
            this.tsmiRemoveAllmgs.Name = "tsmiRemoveAllmgs";
            this.tsmiRemoveAllmgs.Size = new System.Drawing.Size(195, 22);
            this.tsmiRemoveAllmgs.Text = "Remove all minigraphs";
            // 
            // tssSepMainMenu
            // 
            this.tssSepMainMenu.BackColor = System.Drawing.Color.White;
            this.tssSepMainMenu.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.tssSepMainMenu.Name = "tssSepMainMenu";
            this.tssSepMainMenu.Size = new System.Drawing.Size(192, 6);
            // 
            // tsApplicationConfiguration
            // 
            this.tsApplicationConfiguration.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsApplicationConfiguration.BackColor = System.Drawing.Color.White;
            this.tsApplicationConfiguration.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsApplicationConfiguration.Image = ((System.Drawing.Image)(resources.GetObject("tsApplicationConfiguration.Image")));
            this.tsApplicationConfiguration.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsApplicationConfiguration.Name = "tsApplicationConfiguration";
            this.tsApplicationConfiguration.Size = new System.Drawing.Size(23, 22);
            this.tsApplicationConfiguration.Text = "toolStripButton2";
            this.tsApplicationConfiguration.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // tsCbxLanguage
            // 
            this.tsCbxLanguage.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsCbxLanguage.BackColor = System.Drawing.Color.White;
            this.tsCbxLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsCbxLanguage.DropDownWidth = 160;
            this.tsCbxLanguage.Name = "tsCbxLanguage";
            this.tsCbxLanguage.Size = new System.Drawing.Size(121, 25);
            this.tsCbxLanguage.SelectedIndexChanged += new System.EventHandler(this.tsCbxLanguage_SelectedIndexChanged);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 25);
            // 
            // ReportDesignerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.Controls.Add(this.toolStrip1);
            this.Name = "ReportDesignerControl";
            this.Size = new System.Drawing.Size(1814, 583);
            this.Load += new System.EventHandler(this.ReportDesignerControl_Load_1);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

}
