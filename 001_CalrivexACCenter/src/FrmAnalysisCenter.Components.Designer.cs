namespace Calrivex.AC.Center
{
    partial class FrmAnalysisCenter
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAnalysisCenter));
            ribbonConfigToolBar1 = new C1.Win.C1Ribbon.RibbonConfigToolBar();
            this.ribbon = new C1.Win.C1Ribbon.C1Ribbon();
            this.ram = new C1.Win.C1Ribbon.RibbonApplicationMenu();
            this.rbExit = new C1.Win.C1Ribbon.RibbonButton();
            this.ramNew = new C1.Win.C1Ribbon.RibbonButton();
            this.ramNewDashboard = new C1.Win.C1Ribbon.RibbonButton();
            this.ramOpen = new C1.Win.C1Ribbon.RibbonButton();
            this.ramSplitSave = new C1.Win.C1Ribbon.RibbonSplitButton();
            this.ramSaveToDisk = new C1.Win.C1Ribbon.RibbonButton();
            this.ramSaveToRepository = new C1.Win.C1Ribbon.RibbonButton();
            this.ramSaveToDiskStatic = new C1.Win.C1Ribbon.RibbonButton();
            this.ramSaveToRepositoryStatic = new C1.Win.C1Ribbon.RibbonButton();
            this.ramPrint = new C1.Win.C1Ribbon.RibbonButton();
            this.ramExportToExcel = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonSeparator4 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ramFavorites = new C1.Win.C1Ribbon.RibbonSplitButton();
            this.rtConfigToolbar = new C1.Win.C1Ribbon.RibbonConfigToolBar();
            this.rcbLang = new C1.Win.C1Ribbon.RibbonComboBox();
            this.rbApplicationConfiguration = new C1.Win.C1Ribbon.RibbonButton();
            this.rbInfo = new C1.Win.C1Ribbon.RibbonButton();
            this.rbHelp = new C1.Win.C1Ribbon.RibbonButton();
            this.qat = new C1.Win.C1Ribbon.RibbonQat();
            this.rtHome = new C1.Win.C1Ribbon.RibbonTab();
            this.rgDocument = new C1.Win.C1Ribbon.RibbonGroup();
            this.rsbNew = new C1.Win.C1Ribbon.RibbonSplitButton();
            this.rbOpen = new C1.Win.C1Ribbon.RibbonButton();
            this.rbSave = new C1.Win.C1Ribbon.RibbonButton();
            this.rbSaveTo = new C1.Win.C1Ribbon.RibbonSplitButton();
            this.rbSave_ToDisk = new C1.Win.C1Ribbon.RibbonButton();
            this.rbSave_ToRepository = new C1.Win.C1Ribbon.RibbonButton();
            this.rbSaveStatic_ToDisk = new C1.Win.C1Ribbon.RibbonButton();
            this.rbSaveStatic_Repository = new C1.Win.C1Ribbon.RibbonButton();
            this.rbSaveExcel = new C1.Win.C1Ribbon.RibbonButton();
            this.rbExport = new C1.Win.C1Ribbon.RibbonButton();
            this.rbPrint = new C1.Win.C1Ribbon.RibbonButton();
            this.rbMail = new C1.Win.C1Ribbon.RibbonButton();
            this.rbSaveDashboard = new C1.Win.C1Ribbon.RibbonButton();
            this.rgScenario = new C1.Win.C1Ribbon.RibbonGroup();
            this.rbScenarioNew = new C1.Win.C1Ribbon.RibbonButton();
            this.rbScenarioEdit = new C1.Win.C1Ribbon.RibbonButton();
            this.rgDesktop = new C1.Win.C1Ribbon.RibbonGroup();
            this.rbDesktop = new C1.Win.C1Ribbon.RibbonButton();
            this.rbDesktopPrev = new C1.Win.C1Ribbon.RibbonButton();
            this.rbDesktopHome = new C1.Win.C1Ribbon.RibbonButton();
            this.rbDesktopNext = new C1.Win.C1Ribbon.RibbonButton();
            this.rtSidebar = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.rgControlPanel = new C1.Win.C1Ribbon.RibbonGroup();
            this.rbEditor = new C1.Win.C1Ribbon.RibbonButton();
            this.rsbControlPanel = new C1.Win.C1Ribbon.RibbonSplitButton();
            this.ribbonGroup1 = new C1.Win.C1Ribbon.RibbonGroup();
            this.rbSearchReport = new C1.Win.C1Ribbon.RibbonButton();
            this.DocumentAttributesButton = new C1.Win.C1Ribbon.RibbonButton();
            this.rbPlan = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton1 = new C1.Win.C1Ribbon.RibbonButton();
            this.rcmbTheme = new C1.Win.C1Ribbon.RibbonComboBox();
            this.rbDashboard = new C1.Win.C1Ribbon.RibbonButton();
            this.rbgStyle = new C1.Win.C1Ribbon.RibbonGroup();
            this.rsbApplicationStyle = new C1.Win.C1Ribbon.RibbonSplitButton();
            this.rTBOfficeWhite = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonSeparator8 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.rTBOffice2010Blue = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.rTBOffice2010Black = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.rTBOffice2010Silver = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonSeparator7 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.rTBOffice2007Blue = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.rTBOffice2007Black = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.rTBOffice2007Silver = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.rtAnalysis = new C1.Win.C1Ribbon.RibbonTab();
            this.rgView = new C1.Win.C1Ribbon.RibbonGroup();
            this.rsbTableView = new C1.Win.C1Ribbon.RibbonSplitButton();
            this.rbTableViewNormal = new C1.Win.C1Ribbon.RibbonButton();
            this.rbTableViewSum = new C1.Win.C1Ribbon.RibbonButton();
            this.rbTableViewSumRow = new C1.Win.C1Ribbon.RibbonButton();
            this.rbTableViewSumColumn = new C1.Win.C1Ribbon.RibbonButton();
            this.rbTableViewPercentInSeries = new C1.Win.C1Ribbon.RibbonButton();
            this.rbTableViewPercentInSet = new C1.Win.C1Ribbon.RibbonButton();
            this.rbTableViewDifference = new C1.Win.C1Ribbon.RibbonButton();
            this.rbTableViewAvearge = new C1.Win.C1Ribbon.RibbonButton();
            this.rbTableViewRank = new C1.Win.C1Ribbon.RibbonButton();
            this.rbTableViewDissipation = new C1.Win.C1Ribbon.RibbonButton();
            this.rbTableViewSubtotals = new C1.Win.C1Ribbon.RibbonButton();
            this.rbTableViewNone = new C1.Win.C1Ribbon.RibbonButton();
            this.rsbChartView = new C1.Win.C1Ribbon.RibbonSplitButton();
            this.rbChartBar = new C1.Win.C1Ribbon.RibbonButton();
            this.rbChartBarStacked = new C1.Win.C1Ribbon.RibbonButton();
            this.rbChartLine = new C1.Win.C1Ribbon.RibbonButton();
            this.rbChartPie = new C1.Win.C1Ribbon.RibbonButton();
            this.rbChartArea = new C1.Win.C1Ribbon.RibbonButton();
            this.rbChartRadar = new C1.Win.C1Ribbon.RibbonButton();
            this.rbChartPolar = new C1.Win.C1Ribbon.RibbonButton();
            this.rbChartNone = new C1.Win.C1Ribbon.RibbonButton();
            this.rtDesigner = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.rtMdxEditor = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.rgAnalysis = new C1.Win.C1Ribbon.RibbonGroup();
            this.rbExecute = new C1.Win.C1Ribbon.RibbonButton();
            this.rbDuplicate = new C1.Win.C1Ribbon.RibbonButton();
            this.rbNewWindow = new C1.Win.C1Ribbon.RibbonButton();
            this.rgHistory_1 = new C1.Win.C1Ribbon.RibbonGroup();
            this.rsbSnapshoot = new C1.Win.C1Ribbon.RibbonSplitButton();
            this.rsbRedo = new C1.Win.C1Ribbon.RibbonSplitButton();
            this.rsbUndo = new C1.Win.C1Ribbon.RibbonSplitButton();
            this.rsbUndoSingle = new C1.Win.C1Ribbon.RibbonButton();
            this.rsbRedoSingle = new C1.Win.C1Ribbon.RibbonButton();
            this.rgConnection = new C1.Win.C1Ribbon.RibbonGroup();
            this.rbReportConfiguration = new C1.Win.C1Ribbon.RibbonButton();
            this.rbConnectionProperties = new C1.Win.C1Ribbon.RibbonButton();
            this.rtTableTooltip = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.rgAnalysisParmeters = new C1.Win.C1Ribbon.RibbonGroup();
            this.rbAddParameter = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonSeparator6 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.CopyParametersButton1 = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonTab1 = new C1.Win.C1Ribbon.RibbonTab();
            this.ribbonGroup2 = new C1.Win.C1Ribbon.RibbonGroup();
            this.rtTable = new C1.Win.C1Ribbon.RibbonTab();
            this.rgTable_1 = new C1.Win.C1Ribbon.RibbonGroup();
            this.rsbTableView1 = new C1.Win.C1Ribbon.RibbonSplitButton();
            this.rbTableViewNormal1 = new C1.Win.C1Ribbon.RibbonButton();
            this.rbTableViewSum1 = new C1.Win.C1Ribbon.RibbonButton();
            this.rbTableViewSumRow1 = new C1.Win.C1Ribbon.RibbonButton();
            this.rbTableViewSumColumn1 = new C1.Win.C1Ribbon.RibbonButton();
            this.rbTableViewPercentInSeries1 = new C1.Win.C1Ribbon.RibbonButton();
            this.rbTableViewPercentInSet1 = new C1.Win.C1Ribbon.RibbonButton();
            this.rbTableViewDifference1 = new C1.Win.C1Ribbon.RibbonButton();
            this.rbTableViewAvearge1 = new C1.Win.C1Ribbon.RibbonButton();
            this.rbTableViewRank1 = new C1.Win.C1Ribbon.RibbonButton();
            this.rbTableViewDissipation1 = new C1.Win.C1Ribbon.RibbonButton();
            this.rbTableViewSubtotals1 = new C1.Win.C1Ribbon.RibbonButton();
            this.rbTableViewNone1 = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonSeparator2 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.rtTableMerge = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.rsbTableFormat = new C1.Win.C1Ribbon.RibbonSplitButton();
            this.rbTableFormatLocal = new C1.Win.C1Ribbon.RibbonButton();
            this.rbTableFormatShort = new C1.Win.C1Ribbon.RibbonButton();
            this.rbTableFormatShortDecimal = new C1.Win.C1Ribbon.RibbonButton();
            this.rbTableFormatServer = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonSeparator = new C1.Win.C1Ribbon.RibbonSeparator();
            this.rtTableMax = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.rtTableMin = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.rbTableHotSpot = new C1.Win.C1Ribbon.RibbonButton();
            this.rgTableSetting = new C1.Win.C1Ribbon.RibbonGroup();
            this.rsbTableStyle = new C1.Win.C1Ribbon.RibbonSplitButton();
            this.ribbonSeparator5 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.rbReportConfigurationTable = new C1.Win.C1Ribbon.RibbonButton();
            this.rtGraph = new C1.Win.C1Ribbon.RibbonTab();
            this.rgChart_1 = new C1.Win.C1Ribbon.RibbonGroup();
            this.rsbChartView1 = new C1.Win.C1Ribbon.RibbonSplitButton();
            this.rbChartBar1 = new C1.Win.C1Ribbon.RibbonButton();
            this.rbChartBarStacked1 = new C1.Win.C1Ribbon.RibbonButton();
            this.rbChartLine1 = new C1.Win.C1Ribbon.RibbonButton();
            this.rbChartPie1 = new C1.Win.C1Ribbon.RibbonButton();
            this.rbChartArea1 = new C1.Win.C1Ribbon.RibbonButton();
            this.rbChartRadar1 = new C1.Win.C1Ribbon.RibbonButton();
            this.rbChartPolar1 = new C1.Win.C1Ribbon.RibbonButton();
            this.rbChartNone1 = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonSeparator1 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.rtLegend = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.rtStacked = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.rtDataValues = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonSeparator361 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.rtMaximum = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.rtAvearge = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.rtMinimum = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonSeparator36 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.rtColumnAsPoint = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.rsbTrend = new C1.Win.C1Ribbon.RibbonSplitButton();
            this.rbNoTrend = new C1.Win.C1Ribbon.RibbonButton();
            this.rbPolynom = new C1.Win.C1Ribbon.RibbonButton();
            this.rbLogarithmic = new C1.Win.C1Ribbon.RibbonButton();
            this.rbFourier = new C1.Win.C1Ribbon.RibbonButton();
            this.rbExponent = new C1.Win.C1Ribbon.RibbonButton();
            this.rbMovingAverage = new C1.Win.C1Ribbon.RibbonButton();
            this.rbPower = new C1.Win.C1Ribbon.RibbonButton();
            this.numPeriods = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.rgGraphSettings = new C1.Win.C1Ribbon.RibbonGroup();
            this.rbsChartStyle = new C1.Win.C1Ribbon.RibbonSplitButton();
            this.rbsChartColors = new C1.Win.C1Ribbon.RibbonSplitButton();
            this.ribbonSeparator3 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.rbReportConfigurationGraph = new C1.Win.C1Ribbon.RibbonButton();
            this.DashboardRibbonTab = new C1.Win.C1Ribbon.RibbonTab();
            this.DashboardNewGroup = new C1.Win.C1Ribbon.RibbonGroup();
            this.rbDash_Vertical = new C1.Win.C1Ribbon.RibbonButton();
            this.rbDash_Horizontal = new C1.Win.C1Ribbon.RibbonButton();
            this.DashboardAddGroupsGroup = new C1.Win.C1Ribbon.RibbonGroup();
            this.rbDash_AddGroup = new C1.Win.C1Ribbon.RibbonButton();
            this.rbDash_RemoveGroup = new C1.Win.C1Ribbon.RibbonButton();
            this.DashboardAddPanelsGroup = new C1.Win.C1Ribbon.RibbonGroup();
            this.rbDash_AddPanel = new C1.Win.C1Ribbon.RibbonButton();
            this.rbDash_RemovePanel = new C1.Win.C1Ribbon.RibbonButton();
            this.DashboardOrientationGroup = new C1.Win.C1Ribbon.RibbonGroup();
            this.rbDash_ChangeOrientation = new C1.Win.C1Ribbon.RibbonButton();
            this.rgDashboardParmeters = new C1.Win.C1Ribbon.RibbonGroup();
            this.LinkParametersButton = new C1.Win.C1Ribbon.RibbonButton();
            this.CopyParametersButton = new C1.Win.C1Ribbon.RibbonButton();
            this.rtMiniGraph = new C1.Win.C1Ribbon.RibbonTab();
            this.rbngrpResetMiniGraphs = new C1.Win.C1Ribbon.RibbonGroup();
            this.rbtnResetMiniGraphs = new C1.Win.C1Ribbon.RibbonButton();
            this.MapTab = new C1.Win.C1Ribbon.RibbonTab();
            this.MapGroup = new C1.Win.C1Ribbon.RibbonGroup();
            this.DisplayOnMap = new C1.Win.C1Ribbon.RibbonButton();
            this.rb_MapMembers = new C1.Win.C1Ribbon.RibbonButton();
            this.SelectAllMapItems = new C1.Win.C1Ribbon.RibbonButton();
            this.DashboardNewGroup_Map = new C1.Win.C1Ribbon.RibbonGroup();
            this.rbDash_Vertical_Map = new C1.Win.C1Ribbon.RibbonButton();
            this.rbDash_Horizontal_Map = new C1.Win.C1Ribbon.RibbonButton();
            this.MapViewGroup = new C1.Win.C1Ribbon.RibbonGroup();
            this.MapViewType = new C1.Win.C1Ribbon.RibbonSplitButton();
            this.ribbonSeparator10 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.rbsBubblesSchema = new C1.Win.C1Ribbon.RibbonSplitButton();
            this.ribbonSeparator9 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ScalePerMeasureCb = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.rbc_OverlapBubbles = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.DisplayLowValues = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonSeparator11 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.rsb_BubbleDiameter = new C1.Win.C1Ribbon.RibbonSplitButton();
            this.BubbleMeasuresGroup = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonGroup3 = new C1.Win.C1Ribbon.RibbonGroup();
            this.Map_ShowTableToggle = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.Map_ShowChartToggle = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.Map_ShowMiniChartToggle = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.rbgPolis = new C1.Win.C1Ribbon.RibbonGroup();
            this.btnPoligons = new C1.Win.C1Ribbon.RibbonButton();
            this.rbLayersAndPolygons = new C1.Win.C1Ribbon.RibbonButton();
            this.rTBOffice2010Silver1 = new C1.Win.C1Ribbon.RibbonButton();
            this.rgTable = new C1.Win.C1Ribbon.RibbonGroup();
            this.rgChart = new C1.Win.C1Ribbon.RibbonGroup();
            this.c1NavBar1 = new C1.Win.C1Command.C1NavBar();
            this.navRepository = new C1.Win.C1Command.C1NavBarPanel();
            this.repositoryExplorerControl1 = new Calrivex.Lib.WinControls.Finders.RepositoryExplorerControl();
            this.navControlPanel = new C1.Win.C1Command.C1NavBarPanel();
            this.controlPanelControl1 = new Calrivex.Lib.WinControls.Viewers.ControlPanelControl();
            this.c1NavBarPanel1 = new C1.Win.C1Command.C1NavBarPanel();
            this.c1StatusBar1 = new C1.Win.C1Ribbon.C1StatusBar();
            this.rlReportInfo1 = new C1.Win.C1Ribbon.RibbonLabel();
            this.splitter1 = new global::System.Windows.Forms.Splitter();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.rgHistory = new C1.Win.C1Ribbon.RibbonGroup();
            this.analysisCenterControl1 = new global::Calrivex.Lib.WinControls.AnalysisCenterControl();
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1NavBar1)).BeginInit();
            this.c1NavBar1.SuspendLayout();
            this.navRepository.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryExplorerControl1)).BeginInit();
            this.navControlPanel.SuspendLayout();
            this.c1NavBarPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1StatusBar1)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonConfigToolBar1
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(ribbonConfigToolBar1)).Name = "ribbonConfigToolBar1";
            // 
            // ribbon
            // 
            this.ribbon.ApplicationMenuHolder = this.ram;
            this.ribbon.ConfigToolBarHolder = this.rtConfigToolbar;
            this.ribbon.Location = new System.Drawing.Point(0, 0);
            this.ribbon.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.ribbon.Name = "ribbon";
            this.ribbon.QatHolder = this.qat;
            this.ribbon.Size = new System.Drawing.Size(1034, 153);
            this.ribbon.Tabs.Add(this.rtHome);
            this.ribbon.Tabs.Add(this.rtAnalysis);
            this.ribbon.Tabs.Add(this.ribbonTab1);
            this.ribbon.Tabs.Add(this.rtTable);
            this.ribbon.Tabs.Add(this.rtGraph);
            this.ribbon.Tabs.Add(this.DashboardRibbonTab);
            this.ribbon.Tabs.Add(this.rtMiniGraph);
            this.ribbon.Tabs.Add(this.MapTab);
            this.ribbon.DragDrop += new System.Windows.Forms.DragEventHandler(this.ribbon_DragDrop);
            // 
            // ram
            // 
            this.ram.BottomPaneItems.Add(this.rbExit);
            this.ram.ColoredButton = C1.Win.C1Ribbon.ColoredButton.Backstage;
            this.ram.DropDownWidth = 550;
            this.ram.LeftPaneItems.Add(this.ramNew);
            this.ram.LeftPaneItems.Add(this.ramNewDashboard);
            this.ram.LeftPaneItems.Add(this.ramOpen);
            this.ram.LeftPaneItems.Add(this.ramSplitSave);
            this.ram.LeftPaneItems.Add(this.ramPrint);
            this.ram.LeftPaneItems.Add(this.ramExportToExcel);
            this.ram.LeftPaneItems.Add(this.ribbonSeparator4);
            this.ram.LeftPaneItems.Add(this.ramFavorites);
            ((C1.Win.C1Ribbon.RibbonItem)(this.ram)).Name = "ram";
            this.ram.Text = "Business Insights 2";
            ((C1.Win.C1Ribbon.RibbonItem)(this.ram)).ToolTip = "Business Insights 2";
            this.ram.Win7Look = true;
            // 
            // rbExit
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbExit)).Description = "Exit";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbExit)).Name = "rbExit";
            this.rbExit.Text = "Exit Analysis Center";
            this.rbExit.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // ramNew
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.ramNew)).CanBeAddedToQat = false;
            ((C1.Win.C1Ribbon.RibbonItem)(this.ramNew)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("ramNew.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.ramNew)).Name = "ramNew";
            this.ramNew.SelectableInListItem = true;
            ((C1.Win.C1Ribbon.RibbonItem)(this.ramNew)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("ramNew.SmallImage")));
            this.ramNew.Text = "New";
            ((C1.Win.C1Ribbon.RibbonItem)(this.ramNew)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            this.ramNew.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // ramNewDashboard
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.ramNewDashboard)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("ramNewDashboard.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.ramNewDashboard)).Name = "ramNewDashboard";
            this.ramNewDashboard.Text = "New dashboard";
            this.ramNewDashboard.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // ramOpen
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.ramOpen)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("ramOpen.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.ramOpen)).Name = "ramOpen";
            ((C1.Win.C1Ribbon.RibbonItem)(this.ramOpen)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("ramOpen.SmallImage")));
            this.ramOpen.Text = "Open";
            this.ramOpen.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // ramSplitSave
            // 
            this.ramSplitSave.DropDownAlign = C1.Win.C1Ribbon.DropDownAlignment.Right;
            this.ramSplitSave.Items.Add(this.ramSaveToDisk);
            this.ramSplitSave.Items.Add(this.ramSaveToRepository);
            this.ramSplitSave.Items.Add(this.ramSaveToDiskStatic);
            this.ramSplitSave.Items.Add(this.ramSaveToRepositoryStatic);
            ((C1.Win.C1Ribbon.RibbonItem)(this.ramSplitSave)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("ramSplitSave.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.ramSplitSave)).Name = "ramSplitSave";
            ((C1.Win.C1Ribbon.RibbonItem)(this.ramSplitSave)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("ramSplitSave.SmallImage")));
            this.ramSplitSave.Text = "Save";
            ((C1.Win.C1Ribbon.RibbonItem)(this.ramSplitSave)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            this.ramSplitSave.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // ramSaveToDisk
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.ramSaveToDisk)).LargeImage = global::Calrivex.AC.Properties.Resources.Save32new;
            ((C1.Win.C1Ribbon.RibbonItem)(this.ramSaveToDisk)).Name = "ramSaveToDisk";
            this.ramSaveToDisk.Text = "Save to disk";
            this.ramSaveToDisk.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // ramSaveToRepository
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.ramSaveToRepository)).LargeImage = global::Calrivex.AC.Properties.Resources.Save32new;
            ((C1.Win.C1Ribbon.RibbonItem)(this.ramSaveToRepository)).Name = "ramSaveToRepository";
            this.ramSaveToRepository.Text = "Save to repository";
            this.ramSaveToRepository.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // ramSaveToDiskStatic
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.ramSaveToDiskStatic)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("ramSaveToDiskStatic.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.ramSaveToDiskStatic)).Name = "ramSaveToDiskStatic";
            this.ramSaveToDiskStatic.Text = "Save static to disk";
            this.ramSaveToDiskStatic.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // ramSaveToRepositoryStatic
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.ramSaveToRepositoryStatic)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("ramSaveToRepositoryStatic.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.ramSaveToRepositoryStatic)).Name = "ramSaveToRepositoryStatic";
            this.ramSaveToRepositoryStatic.Text = "Save static to repository";
            this.ramSaveToRepositoryStatic.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // ramPrint
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.ramPrint)).CanBeAddedToQat = false;
            ((C1.Win.C1Ribbon.RibbonItem)(this.ramPrint)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("ramPrint.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.ramPrint)).Name = "ramPrint";
            this.ramPrint.SelectableInListItem = true;
            ((C1.Win.C1Ribbon.RibbonItem)(this.ramPrint)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("ramPrint.SmallImage")));
            this.ramPrint.Text = "Print";
            ((C1.Win.C1Ribbon.RibbonItem)(this.ramPrint)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            this.ramPrint.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // ramExportToExcel
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.ramExportToExcel)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("ramExportToExcel.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.ramExportToExcel)).Name = "ramExportToExcel";
            this.ramExportToExcel.Text = "Export to MS Excel";
            ((C1.Win.C1Ribbon.RibbonItem)(this.ramExportToExcel)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            this.ramExportToExcel.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // ribbonSeparator4
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.ribbonSeparator4)).Name = "ribbonSeparator4";
            // 
            // ramFavorites
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.ramFavorites)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("ramFavorites.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.ramFavorites)).Name = "ramFavorites";
            ((C1.Win.C1Ribbon.RibbonItem)(this.ramFavorites)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("ramFavorites.SmallImage")));
            this.ramFavorites.Text = "Favorites";
            // 
            // rtConfigToolbar
            // 
            this.rtConfigToolbar.Items.Add(this.rcbLang);
            this.rtConfigToolbar.Items.Add(this.rbApplicationConfiguration);
            this.rtConfigToolbar.Items.Add(this.rbInfo);
            this.rtConfigToolbar.Items.Add(this.rbHelp);
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtConfigToolbar)).Name = "rtConfigToolbar";
            // 
            // rcbLang
            // 
            this.rcbLang.DropDownStyle = C1.Win.C1Ribbon.RibbonComboBoxStyle.DropDownList;
            ((C1.Win.C1Ribbon.RibbonItem)(this.rcbLang)).Name = "rcbLang";
            this.rcbLang.TextAreaWidth = 160;
            this.rcbLang.SelectedIndexChanged += new System.EventHandler(this.rcbLang_SelectedIndexChanged);
            // 
            // rbApplicationConfiguration
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbApplicationConfiguration)).Name = "rbApplicationConfiguration";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbApplicationConfiguration)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbApplicationConfiguration.SmallImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbApplicationConfiguration)).ToolTip = "Application configuration";
            this.rbApplicationConfiguration.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbInfo
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbInfo)).Name = "rbInfo";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbInfo)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbInfo.SmallImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbInfo)).ToolTip = "About Business Insights";
            this.rbInfo.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbHelp
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbHelp)).Name = "rbHelp";
            this.rbHelp.ShortcutKeyDisplayString = "F1";
            this.rbHelp.ShortcutKeys = System.Windows.Forms.Keys.F1;
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbHelp)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbHelp.SmallImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbHelp)).ToolTip = "Help";
            this.rbHelp.Click += new System.EventHandler(this.ribbonButton2_Click);
            // 
            // qat
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.qat)).Name = "qat";
            // 
            // rtHome
            // 
            this.rtHome.Groups.Add(this.rgDocument);
            this.rtHome.Groups.Add(this.rgScenario);
            this.rtHome.Groups.Add(this.rgDesktop);
            this.rtHome.Groups.Add(this.rgControlPanel);
            this.rtHome.Groups.Add(this.ribbonGroup1);
            this.rtHome.Groups.Add(this.rbgStyle);
            this.rtHome.Name = "rtHome";
            this.rtHome.Text = "Main";
            // 
            // rgDocument
            // 
            this.rgDocument.Items.Add(this.rsbNew);
            this.rgDocument.Items.Add(this.rbOpen);
            this.rgDocument.Items.Add(this.rbSave);
            this.rgDocument.Items.Add(this.rbSaveTo);
            this.rgDocument.Items.Add(this.rbExport);
            this.rgDocument.Items.Add(this.rbPrint);
            this.rgDocument.Items.Add(this.rbMail);
            this.rgDocument.Items.Add(this.rbSaveDashboard);
            this.rgDocument.Name = "rgDocument";
            this.rgDocument.Text = "Document";
            this.rgDocument.DialogLauncherClick += new System.EventHandler(this.rgDocument_DialogLauncherClick);
            // 
            // rsbNew
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbNew)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rsbNew.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbNew)).Name = "rsbNew";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbNew)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rsbNew.SmallImage")));
            this.rsbNew.Text = "New";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbNew)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            this.rsbNew.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbOpen
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbOpen)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbOpen.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbOpen)).Name = "rbOpen";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbOpen)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbOpen.SmallImage")));
            this.rbOpen.Text = "Open";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbOpen)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            this.rbOpen.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbSave
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbSave)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbSave.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbSave)).Name = "rbSave";
            this.rbSave.Text = "Save";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbSave)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbSave)).Visible = false;
            this.rbSave.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbSaveTo
            // 
            this.rbSaveTo.Items.Add(this.rbSave_ToDisk);
            this.rbSaveTo.Items.Add(this.rbSave_ToRepository);
            this.rbSaveTo.Items.Add(this.rbSaveStatic_ToDisk);
            this.rbSaveTo.Items.Add(this.rbSaveStatic_Repository);
            this.rbSaveTo.Items.Add(this.rbSaveExcel);
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbSaveTo)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbSaveTo.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbSaveTo)).Name = "rbSaveTo";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbSaveTo)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbSaveTo.SmallImage")));
            this.rbSaveTo.Text = "Save";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbSaveTo)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            this.rbSaveTo.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbSave_ToDisk
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbSave_ToDisk)).Name = "rbSave_ToDisk";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbSave_ToDisk)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbSave_ToDisk.SmallImage")));
            this.rbSave_ToDisk.Text = "Save analysis to disk";
            this.rbSave_ToDisk.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbSave_ToRepository
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbSave_ToRepository)).Name = "rbSave_ToRepository";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbSave_ToRepository)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbSave_ToRepository.SmallImage")));
            this.rbSave_ToRepository.Text = "Save analysis to repository";
            this.rbSave_ToRepository.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbSaveStatic_ToDisk
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbSaveStatic_ToDisk)).Name = "rbSaveStatic_ToDisk";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbSaveStatic_ToDisk)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbSaveStatic_ToDisk.SmallImage")));
            this.rbSaveStatic_ToDisk.Text = "Save analysis with result to disk";
            this.rbSaveStatic_ToDisk.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbSaveStatic_Repository
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbSaveStatic_Repository)).Name = "rbSaveStatic_Repository";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbSaveStatic_Repository)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbSaveStatic_Repository.SmallImage")));
            this.rbSaveStatic_Repository.Text = "Save analysis with result to repository";
            this.rbSaveStatic_Repository.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbSaveExcel
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbSaveExcel)).Name = "rbSaveExcel";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbSaveExcel)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbSaveExcel.SmallImage")));
            this.rbSaveExcel.Text = "Save as excel";
            this.rbSaveExcel.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbExport
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbExport)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbExport.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbExport)).Name = "rbExport";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbExport)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbExport)).Visible = false;
            this.rbExport.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbPrint
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbPrint)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbPrint.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbPrint)).Name = "rbPrint";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbPrint)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbPrint.SmallImage")));
            this.rbPrint.Text = "Print";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbPrint)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            this.rbPrint.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbMail
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbMail)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbMail.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbMail)).Name = "rbMail";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbMail)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbMail)).Visible = false;
            this.rbMail.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbSaveDashboard
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbSaveDashboard)).Name = "rbSaveDashboard";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbSaveDashboard)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbSaveDashboard.SmallImage")));
            this.rbSaveDashboard.Text = "Button";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbSaveDashboard)).Visible = false;
            this.rbSaveDashboard.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rgScenario
            // 
            this.rgScenario.Items.Add(this.rbScenarioNew);
            this.rgScenario.Items.Add(this.rbScenarioEdit);
            this.rgScenario.Name = "rgScenario";
            this.rgScenario.Text = "Scenario";
            this.rgScenario.Visible = false;
            // 
            // rbScenarioNew
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbScenarioNew)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbScenarioNew.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbScenarioNew)).Name = "rbScenarioNew";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbScenarioNew)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbScenarioNew.SmallImage")));
            this.rbScenarioNew.Text = "Create";
            this.rbScenarioNew.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbScenarioEdit
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbScenarioEdit)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbScenarioEdit.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbScenarioEdit)).Name = "rbScenarioEdit";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbScenarioEdit)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbScenarioEdit.SmallImage")));
            this.rbScenarioEdit.Text = "Edit";
            this.rbScenarioEdit.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rgDesktop
            // 
            this.rgDesktop.Items.Add(this.rbDesktop);
            this.rgDesktop.Items.Add(this.rbDesktopPrev);
            this.rgDesktop.Items.Add(this.rbDesktopHome);
            this.rgDesktop.Items.Add(this.rbDesktopNext);
            this.rgDesktop.Items.Add(this.rtSidebar);
            this.rgDesktop.Name = "rgDesktop";
            this.rgDesktop.Text = "Desktop";
            // 
            // rbDesktop
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDesktop)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbDesktop.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDesktop)).Name = "rbDesktop";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDesktop)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbDesktop.SmallImage")));
            this.rbDesktop.Text = "Desktop";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDesktop)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            this.rbDesktop.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbDesktopPrev
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDesktopPrev)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbDesktopPrev.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDesktopPrev)).Name = "rbDesktopPrev";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDesktopPrev)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbDesktopPrev.SmallImage")));
            this.rbDesktopPrev.Text = "Previous";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDesktopPrev)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            this.rbDesktopPrev.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbDesktopHome
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDesktopHome)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbDesktopHome.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDesktopHome)).Name = "rbDesktopHome";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDesktopHome)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbDesktopHome.SmallImage")));
            this.rbDesktopHome.Text = "Home";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDesktopHome)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            this.rbDesktopHome.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbDesktopNext
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDesktopNext)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbDesktopNext.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDesktopNext)).Name = "rbDesktopNext";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDesktopNext)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbDesktopNext.SmallImage")));
            this.rbDesktopNext.Text = "Next";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDesktopNext)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            this.rbDesktopNext.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rtSidebar
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtSidebar)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rtSidebar.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtSidebar)).Name = "rtSidebar";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtSidebar)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rtSidebar.SmallImage")));
            ((C1.Win.C1Ribbon.RibbonButton)(this.rtSidebar)).Text = "Sidebar";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtSidebar)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            ((C1.Win.C1Ribbon.RibbonButton)(this.rtSidebar)).Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rgControlPanel
            // 
            this.rgControlPanel.Items.Add(this.rbEditor);
            this.rgControlPanel.Items.Add(this.rsbControlPanel);
            this.rgControlPanel.Name = "rgControlPanel";
            this.rgControlPanel.Text = "Control panel";
            // 
            // rbEditor
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbEditor)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbEditor.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbEditor)).LargeImageKey = "Editor";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbEditor)).Name = "rbEditor";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbEditor)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbEditor)).Visible = false;
            this.rbEditor.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rsbControlPanel
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbControlPanel)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rsbControlPanel.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbControlPanel)).LargeImageKey = "CubePlayerIcon";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbControlPanel)).Name = "rsbControlPanel";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbControlPanel)).SupportedGroupSizing = C1.Win.C1Ribbon.SupportedGroupSizing.Large;
            this.rsbControlPanel.Text = "Control panel";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbControlPanel)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            // 
            // ribbonGroup1
            // 
            this.ribbonGroup1.Items.Add(this.rbSearchReport);
            this.ribbonGroup1.Items.Add(this.DocumentAttributesButton);
            this.ribbonGroup1.Items.Add(this.rbPlan);
            this.ribbonGroup1.Items.Add(this.ribbonButton1);
            this.ribbonGroup1.Items.Add(this.rcmbTheme);
            this.ribbonGroup1.Items.Add(this.rbDashboard);
            this.ribbonGroup1.Name = "ribbonGroup1";
            this.ribbonGroup1.Text = "TEST";
            this.ribbonGroup1.Visible = false;
            // 
            // rbSearchReport
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbSearchReport)).Name = "rbSearchReport";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbSearchReport)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbSearchReport.SmallImage")));
            this.rbSearchReport.Text = "Search for report";
            this.rbSearchReport.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // DocumentAttributesButton
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.DocumentAttributesButton)).Name = "DocumentAttributesButton";
            ((C1.Win.C1Ribbon.RibbonItem)(this.DocumentAttributesButton)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("DocumentAttributesButton.SmallImage")));
            this.DocumentAttributesButton.Text = "Attributes";
            this.DocumentAttributesButton.Click += new System.EventHandler(this.DocumentAttributesButton_Click);
            // 
            // rbPlan
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbPlan)).Name = "rbPlan";
            this.rbPlan.Text = "PLAN";
            this.rbPlan.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // ribbonButton1
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.ribbonButton1)).Name = "ribbonButton1";
            ((C1.Win.C1Ribbon.RibbonItem)(this.ribbonButton1)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("ribbonButton1.SmallImage")));
            this.ribbonButton1.Text = "Button";
            this.ribbonButton1.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rcmbTheme
            // 
            this.rcmbTheme.DropDownStyle = C1.Win.C1Ribbon.RibbonComboBoxStyle.DropDownList;
            this.rcmbTheme.Label = "Theme:";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rcmbTheme)).Name = "rcmbTheme";
            this.rcmbTheme.TextAreaWidth = 100;
            ((C1.Win.C1Ribbon.RibbonItem)(this.rcmbTheme)).Visible = false;
            this.rcmbTheme.ChangeCommitted += new System.EventHandler(this.rcmbTheme_ChangeCommitted);
            this.rcmbTheme.DropDown += new System.EventHandler(this.rcmbTheme_DropDown);
            // 
            // rbDashboard
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDashboard)).Name = "rbDashboard";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDashboard)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbDashboard.SmallImage")));
            this.rbDashboard.Text = "New dashboard";
            this.rbDashboard.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbgStyle
            // 
            this.rbgStyle.Items.Add(this.rsbApplicationStyle);
            this.rbgStyle.Name = "rbgStyle";
            this.rbgStyle.Text = "Style";
            // 
            // rsbApplicationStyle
            // 
            this.rsbApplicationStyle.Items.Add(this.rTBOfficeWhite);
            this.rsbApplicationStyle.Items.Add(this.ribbonSeparator8);
            this.rsbApplicationStyle.Items.Add(this.rTBOffice2010Blue);
            this.rsbApplicationStyle.Items.Add(this.rTBOffice2010Black);
            this.rsbApplicationStyle.Items.Add(this.rTBOffice2010Silver);
            this.rsbApplicationStyle.Items.Add(this.ribbonSeparator7);
            this.rsbApplicationStyle.Items.Add(this.rTBOffice2007Blue);
            this.rsbApplicationStyle.Items.Add(this.rTBOffice2007Black);
            this.rsbApplicationStyle.Items.Add(this.rTBOffice2007Silver);
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbApplicationStyle)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rsbApplicationStyle.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbApplicationStyle)).Name = "rsbApplicationStyle";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbApplicationStyle)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rsbApplicationStyle.SmallImage")));
            this.rsbApplicationStyle.Text = "New";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbApplicationStyle)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            // 
            // rTBOfficeWhite
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rTBOfficeWhite)).CanBeAddedToQat = false;
            ((C1.Win.C1Ribbon.RibbonItem)(this.rTBOfficeWhite)).Name = "rTBOfficeWhite";
            ((C1.Win.C1Ribbon.RibbonButton)(this.rTBOfficeWhite)).Text = "Office White";
            ((C1.Win.C1Ribbon.RibbonButton)(this.rTBOfficeWhite)).Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // ribbonSeparator8
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.ribbonSeparator8)).Name = "ribbonSeparator8";
            // 
            // rTBOffice2010Blue
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rTBOffice2010Blue)).CanBeAddedToQat = false;
            ((C1.Win.C1Ribbon.RibbonItem)(this.rTBOffice2010Blue)).Name = "rTBOffice2010Blue";
            ((C1.Win.C1Ribbon.RibbonButton)(this.rTBOffice2010Blue)).Text = "Office 2010 Blue";
            ((C1.Win.C1Ribbon.RibbonButton)(this.rTBOffice2010Blue)).Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rTBOffice2010Black
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rTBOffice2010Black)).CanBeAddedToQat = false;
            ((C1.Win.C1Ribbon.RibbonItem)(this.rTBOffice2010Black)).Name = "rTBOffice2010Black";
            ((C1.Win.C1Ribbon.RibbonButton)(this.rTBOffice2010Black)).Text = "Office 2010 Black";
            ((C1.Win.C1Ribbon.RibbonButton)(this.rTBOffice2010Black)).Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rTBOffice2010Silver
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rTBOffice2010Silver)).CanBeAddedToQat = false;
            ((C1.Win.C1Ribbon.RibbonItem)(this.rTBOffice2010Silver)).Name = "rTBOffice2010Silver";
            ((C1.Win.C1Ribbon.RibbonButton)(this.rTBOffice2010Silver)).Text = "Office 2010 Silver";
            ((C1.Win.C1Ribbon.RibbonButton)(this.rTBOffice2010Silver)).Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // ribbonSeparator7
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.ribbonSeparator7)).Name = "ribbonSeparator7";
            // 
            // rTBOffice2007Blue
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rTBOffice2007Blue)).CanBeAddedToQat = false;
            ((C1.Win.C1Ribbon.RibbonItem)(this.rTBOffice2007Blue)).Name = "rTBOffice2007Blue";
            ((C1.Win.C1Ribbon.RibbonButton)(this.rTBOffice2007Blue)).Text = "Office 2007 Blue";
            ((C1.Win.C1Ribbon.RibbonButton)(this.rTBOffice2007Blue)).Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rTBOffice2007Black
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rTBOffice2007Black)).CanBeAddedToQat = false;
            ((C1.Win.C1Ribbon.RibbonItem)(this.rTBOffice2007Black)).Name = "rTBOffice2007Black";
            ((C1.Win.C1Ribbon.RibbonButton)(this.rTBOffice2007Black)).Text = "Office 2007 Black";
            ((C1.Win.C1Ribbon.RibbonButton)(this.rTBOffice2007Black)).Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rTBOffice2007Silver
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rTBOffice2007Silver)).CanBeAddedToQat = false;
            ((C1.Win.C1Ribbon.RibbonItem)(this.rTBOffice2007Silver)).Name = "rTBOffice2007Silver";
            ((C1.Win.C1Ribbon.RibbonButton)(this.rTBOffice2007Silver)).Text = "Office 2007 Silver";
            ((C1.Win.C1Ribbon.RibbonButton)(this.rTBOffice2007Silver)).Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rtAnalysis
            // 
            this.rtAnalysis.Groups.Add(this.rgView);
            this.rtAnalysis.Groups.Add(this.rgAnalysis);
            this.rtAnalysis.Groups.Add(this.rgHistory_1);
            this.rtAnalysis.Groups.Add(this.rgConnection);
            this.rtAnalysis.Groups.Add(this.rgAnalysisParmeters);
            this.rtAnalysis.Name = "rtAnalysis";
            this.rtAnalysis.Text = "Analysis";
            // 
            // rgView
            // 
            this.rgView.Items.Add(this.rsbTableView);
            this.rgView.Items.Add(this.rsbChartView);
            this.rgView.Items.Add(this.rtDesigner);
            this.rgView.Items.Add(this.rtMdxEditor);
            this.rgView.Name = "rgView";
            this.rgView.Text = "View";
            // 
            // rsbTableView
            // 
            this.rsbTableView.Items.Add(this.rbTableViewNormal);
            this.rsbTableView.Items.Add(this.rbTableViewSum);
            this.rsbTableView.Items.Add(this.rbTableViewSumRow);
            this.rsbTableView.Items.Add(this.rbTableViewSumColumn);
            this.rsbTableView.Items.Add(this.rbTableViewPercentInSeries);
            this.rsbTableView.Items.Add(this.rbTableViewPercentInSet);
            this.rsbTableView.Items.Add(this.rbTableViewDifference);
            this.rsbTableView.Items.Add(this.rbTableViewAvearge);
            this.rsbTableView.Items.Add(this.rbTableViewRank);
            this.rsbTableView.Items.Add(this.rbTableViewDissipation);
            this.rsbTableView.Items.Add(this.rbTableViewSubtotals);
            this.rsbTableView.Items.Add(this.rbTableViewNone);
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbTableView)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rsbTableView.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbTableView)).Name = "rsbTableView";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbTableView)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rsbTableView.SmallImage")));
            this.rsbTableView.Text = "Table";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbTableView)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbTableView)).ToolTip = "Table view";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbTableView)).Visible = false;
            this.rsbTableView.Click += new System.EventHandler(this.rsbDropDown_Click);
            // 
            // rbTableViewNormal
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewNormal)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewNormal.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewNormal)).Name = "rbTableViewNormal";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewNormal)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewNormal.SmallImage")));
            this.rbTableViewNormal.Text = "Normal view";
            this.rbTableViewNormal.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbTableViewSum
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewSum)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewSum.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewSum)).Name = "rbTableViewSum";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewSum)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewSum.SmallImage")));
            this.rbTableViewSum.Text = "Sum row(s) and column(s)";
            this.rbTableViewSum.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbTableViewSumRow
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewSumRow)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewSumRow.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewSumRow)).Name = "rbTableViewSumRow";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewSumRow)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewSumRow.SmallImage")));
            this.rbTableViewSumRow.Text = "Sum row(s)";
            this.rbTableViewSumRow.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbTableViewSumColumn
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewSumColumn)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewSumColumn.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewSumColumn)).Name = "rbTableViewSumColumn";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewSumColumn)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewSumColumn.SmallImage")));
            this.rbTableViewSumColumn.Text = "Sum column(s)";
            this.rbTableViewSumColumn.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbTableViewPercentInSeries
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewPercentInSeries)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewPercentInSeries.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewPercentInSeries)).Name = "rbTableViewPercentInSeries";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewPercentInSeries)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewPercentInSeries.SmallImage")));
            this.rbTableViewPercentInSeries.Text = "Percent in series";
            this.rbTableViewPercentInSeries.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbTableViewPercentInSet
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewPercentInSet)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewPercentInSet.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewPercentInSet)).Name = "rbTableViewPercentInSet";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewPercentInSet)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewPercentInSet.SmallImage")));
            this.rbTableViewPercentInSet.Text = "Percent in set";
            this.rbTableViewPercentInSet.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbTableViewDifference
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewDifference)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewDifference.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewDifference)).Name = "rbTableViewDifference";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewDifference)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewDifference.SmallImage")));
            this.rbTableViewDifference.Text = "Difference";
            this.rbTableViewDifference.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbTableViewAvearge
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewAvearge)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewAvearge.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewAvearge)).Name = "rbTableViewAvearge";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewAvearge)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewAvearge.SmallImage")));
            this.rbTableViewAvearge.Text = "Average";
            this.rbTableViewAvearge.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbTableViewRank
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewRank)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewRank.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewRank)).Name = "rbTableViewRank";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewRank)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewRank.SmallImage")));
            this.rbTableViewRank.Text = "Rank";
            this.rbTableViewRank.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbTableViewDissipation
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewDissipation)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewDissipation.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewDissipation)).Name = "rbTableViewDissipation";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewDissipation)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewDissipation.SmallImage")));
            this.rbTableViewDissipation.Text = "Dissipation";
            this.rbTableViewDissipation.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbTableViewSubtotals
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewSubtotals)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewSubtotals.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewSubtotals)).Name = "rbTableViewSubtotals";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewSubtotals)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewSubtotals.SmallImage")));
            this.rbTableViewSubtotals.Text = "Sub Totals";
            this.rbTableViewSubtotals.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbTableViewNone
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewNone)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewNone.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewNone)).Name = "rbTableViewNone";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewNone)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewNone.SmallImage")));
            this.rbTableViewNone.Text = "None";
            this.rbTableViewNone.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rsbChartView
            // 
            this.rsbChartView.Items.Add(this.rbChartBar);
            this.rsbChartView.Items.Add(this.rbChartBarStacked);
            this.rsbChartView.Items.Add(this.rbChartLine);
            this.rsbChartView.Items.Add(this.rbChartPie);
            this.rsbChartView.Items.Add(this.rbChartArea);
            this.rsbChartView.Items.Add(this.rbChartRadar);
            this.rsbChartView.Items.Add(this.rbChartPolar);
            this.rsbChartView.Items.Add(this.rbChartNone);
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbChartView)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rsbChartView.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbChartView)).Name = "rsbChartView";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbChartView)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rsbChartView.SmallImage")));
            this.rsbChartView.Text = "Chart";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbChartView)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbChartView)).ToolTip = "Chart";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbChartView)).Visible = false;
            this.rsbChartView.Click += new System.EventHandler(this.rsbDropDown_Click);
            // 
            // rbChartBar
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartBar)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbChartBar.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartBar)).Name = "rbChartBar";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartBar)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbChartBar.SmallImage")));
            this.rbChartBar.Text = "Bar";
            this.rbChartBar.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbChartBarStacked
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartBarStacked)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbChartBarStacked.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartBarStacked)).Name = "rbChartBarStacked";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartBarStacked)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbChartBarStacked.SmallImage")));
            this.rbChartBarStacked.Text = "Stacked bar";
            this.rbChartBarStacked.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbChartLine
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartLine)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbChartLine.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartLine)).Name = "rbChartLine";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartLine)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbChartLine.SmallImage")));
            this.rbChartLine.Text = "Line";
            this.rbChartLine.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbChartPie
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartPie)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbChartPie.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartPie)).Name = "rbChartPie";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartPie)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbChartPie.SmallImage")));
            this.rbChartPie.Text = "Pie";
            this.rbChartPie.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbChartArea
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartArea)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbChartArea.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartArea)).Name = "rbChartArea";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartArea)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbChartArea.SmallImage")));
            this.rbChartArea.Text = "Area";
            this.rbChartArea.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbChartRadar
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartRadar)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbChartRadar.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartRadar)).Name = "rbChartRadar";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartRadar)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbChartRadar.SmallImage")));
            this.rbChartRadar.Text = "Radar";
            this.rbChartRadar.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbChartPolar
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartPolar)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbChartPolar.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartPolar)).Name = "rbChartPolar";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartPolar)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbChartPolar.SmallImage")));
            this.rbChartPolar.Text = "Polar";
            this.rbChartPolar.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbChartNone
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartNone)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbChartNone.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartNone)).Name = "rbChartNone";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartNone)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbChartNone.SmallImage")));
            this.rbChartNone.Text = "None";
            this.rbChartNone.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rtDesigner
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtDesigner)).LargeImage = global::Calrivex.AC.Properties.Resources.Designer_32;
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtDesigner)).LargeImageKey = "Designer";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtDesigner)).Name = "rtDesigner";
            ((C1.Win.C1Ribbon.RibbonButton)(this.rtDesigner)).Text = "Design";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtDesigner)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            ((C1.Win.C1Ribbon.RibbonButton)(this.rtDesigner)).Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rtMdxEditor
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtMdxEditor)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rtMdxEditor.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtMdxEditor)).LargeImageKey = "MDX editor";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtMdxEditor)).Name = "rtMdxEditor";
            ((C1.Win.C1Ribbon.RibbonButton)(this.rtMdxEditor)).Text = "Edit";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtMdxEditor)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            ((C1.Win.C1Ribbon.RibbonButton)(this.rtMdxEditor)).Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rgAnalysis
            // 
            this.rgAnalysis.HasLauncherButton = true;
            this.rgAnalysis.Items.Add(this.rbExecute);
            this.rgAnalysis.Items.Add(this.rbDuplicate);
            this.rgAnalysis.Items.Add(this.rbNewWindow);
            this.rgAnalysis.Name = "rgAnalysis";
            this.rgAnalysis.Text = "Analysis";
            this.rgAnalysis.DialogLauncherClick += new System.EventHandler(this.rgExecute_DialogLauncherClick);
            // 
            // rbExecute
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbExecute)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbExecute.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbExecute)).Name = "rbExecute";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbExecute)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbExecute.SmallImage")));
            this.rbExecute.Text = "Execute";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbExecute)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            this.rbExecute.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbDuplicate
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDuplicate)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbDuplicate.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDuplicate)).Name = "rbDuplicate";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDuplicate)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbDuplicate.SmallImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDuplicate)).SmallImageKey = "(none)";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDuplicate)).SupportedGroupSizing = C1.Win.C1Ribbon.SupportedGroupSizing.Large;
            this.rbDuplicate.Text = "Duplicate";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDuplicate)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            this.rbDuplicate.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbNewWindow
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbNewWindow)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbNewWindow.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbNewWindow)).Name = "rbNewWindow";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbNewWindow)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbNewWindow.SmallImage")));
            this.rbNewWindow.Text = "New window";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbNewWindow)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            this.rbNewWindow.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rgHistory_1
            // 
            this.rgHistory_1.Items.Add(this.rsbSnapshoot);
            this.rgHistory_1.Items.Add(this.rsbRedo);
            this.rgHistory_1.Items.Add(this.rsbUndo);
            this.rgHistory_1.Items.Add(this.rsbUndoSingle);
            this.rgHistory_1.Items.Add(this.rsbRedoSingle);
            this.rgHistory_1.Name = "rgHistory_1";
            this.rgHistory_1.Text = "History";
            // 
            // rsbSnapshoot
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbSnapshoot)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rsbSnapshoot.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbSnapshoot)).Name = "rsbSnapshoot";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbSnapshoot)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbSnapshoot)).Visible = false;
            // 
            // rsbRedo
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbRedo)).Name = "rsbRedo";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbRedo)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rsbRedo.SmallImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbRedo)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbRedo)).Visible = false;
            this.rsbRedo.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rsbUndo
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbUndo)).Name = "rsbUndo";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbUndo)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rsbUndo.SmallImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbUndo)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.ImageAboveText;
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbUndo)).Visible = false;
            this.rsbUndo.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rsbUndoSingle
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbUndoSingle)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rsbUndoSingle.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbUndoSingle)).Name = "rsbUndoSingle";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbUndoSingle)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rsbUndoSingle.SmallImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbUndoSingle)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            this.rsbUndoSingle.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rsbRedoSingle
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbRedoSingle)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rsbRedoSingle.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbRedoSingle)).Name = "rsbRedoSingle";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbRedoSingle)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rsbRedoSingle.SmallImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbRedoSingle)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            this.rsbRedoSingle.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rgConnection
            // 
            this.rgConnection.Items.Add(this.rbReportConfiguration);
            this.rgConnection.Items.Add(this.rbConnectionProperties);
            this.rgConnection.Items.Add(this.rtTableTooltip);
            this.rgConnection.Name = "rgConnection";
            this.rgConnection.Text = "Settings";
            // 
            // rbReportConfiguration
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbReportConfiguration)).Name = "rbReportConfiguration";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbReportConfiguration)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbReportConfiguration.SmallImage")));
            this.rbReportConfiguration.Text = "Report";
            this.rbReportConfiguration.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbConnectionProperties
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbConnectionProperties)).Name = "rbConnectionProperties";
            this.rbConnectionProperties.Text = "Connection";
            this.rbConnectionProperties.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rtTableTooltip
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtTableTooltip)).Name = "rtTableTooltip";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtTableTooltip)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rtTableTooltip.SmallImage")));
            ((C1.Win.C1Ribbon.RibbonButton)(this.rtTableTooltip)).Text = "Tooltip";
            ((C1.Win.C1Ribbon.RibbonButton)(this.rtTableTooltip)).Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rgAnalysisParmeters
            // 
            this.rgAnalysisParmeters.Items.Add(this.rbAddParameter);
            this.rgAnalysisParmeters.Items.Add(this.ribbonSeparator6);
            this.rgAnalysisParmeters.Items.Add(this.CopyParametersButton1);
            this.rgAnalysisParmeters.Name = "rgAnalysisParmeters";
            this.rgAnalysisParmeters.Text = "Parameters";
            // 
            // rbAddParameter
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbAddParameter)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbAddParameter.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbAddParameter)).Name = "rbAddParameter";
            this.rbAddParameter.Text = "Add parameter";
            this.rbAddParameter.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // ribbonSeparator6
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.ribbonSeparator6)).Name = "ribbonSeparator6";
            // 
            // CopyParametersButton1
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.CopyParametersButton1)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("CopyParametersButton1.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.CopyParametersButton1)).Name = "CopyParametersButton1";
            ((C1.Win.C1Ribbon.RibbonItem)(this.CopyParametersButton1)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("CopyParametersButton1.SmallImage")));
            this.CopyParametersButton1.Text = "Copy  parameters";
            // 
            // ribbonTab1
            // 
            this.ribbonTab1.Groups.Add(this.ribbonGroup2);
            this.ribbonTab1.Name = "ribbonTab1";
            this.ribbonTab1.Text = "Theme";
            this.ribbonTab1.Visible = false;
            // 
            // ribbonGroup2
            // 
            this.ribbonGroup2.Name = "ribbonGroup2";
            this.ribbonGroup2.Text = "Group";
            // 
            // rtTable
            // 
            this.rtTable.Groups.Add(this.rgTable_1);
            this.rtTable.Groups.Add(this.rgTableSetting);
            this.rtTable.Name = "rtTable";
            this.rtTable.Text = "Table";
            // 
            // rgTable_1
            // 
            this.rgTable_1.HasLauncherButton = true;
            this.rgTable_1.Items.Add(this.rsbTableView1);
            this.rgTable_1.Items.Add(this.ribbonSeparator2);
            this.rgTable_1.Items.Add(this.rtTableMerge);
            this.rgTable_1.Items.Add(this.rsbTableFormat);
            this.rgTable_1.Items.Add(this.ribbonSeparator);
            this.rgTable_1.Items.Add(this.rtTableMax);
            this.rgTable_1.Items.Add(this.rtTableMin);
            this.rgTable_1.Items.Add(this.rbTableHotSpot);
            this.rgTable_1.Name = "rgTable_1";
            this.rgTable_1.Text = "Table";
            this.rgTable_1.DialogLauncherClick += new System.EventHandler(this.rgTable_DialogLauncherClick);
            // 
            // rsbTableView1
            // 
            this.rsbTableView1.Items.Add(this.rbTableViewNormal1);
            this.rsbTableView1.Items.Add(this.rbTableViewSum1);
            this.rsbTableView1.Items.Add(this.rbTableViewSumRow1);
            this.rsbTableView1.Items.Add(this.rbTableViewSumColumn1);
            this.rsbTableView1.Items.Add(this.rbTableViewPercentInSeries1);
            this.rsbTableView1.Items.Add(this.rbTableViewPercentInSet1);
            this.rsbTableView1.Items.Add(this.rbTableViewDifference1);
            this.rsbTableView1.Items.Add(this.rbTableViewAvearge1);
            this.rsbTableView1.Items.Add(this.rbTableViewRank1);
            this.rsbTableView1.Items.Add(this.rbTableViewDissipation1);
            this.rsbTableView1.Items.Add(this.rbTableViewSubtotals1);
            this.rsbTableView1.Items.Add(this.rbTableViewNone1);
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbTableView1)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rsbTableView1.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbTableView1)).Name = "rsbTableView1";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbTableView1)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rsbTableView1.SmallImage")));
            this.rsbTableView1.Text = "View";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbTableView1)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbTableView1)).ToolTip = "Table view";
            this.rsbTableView1.Click += new System.EventHandler(this.rsbDropDown_Click);
            // 
            // rbTableViewNormal1
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewNormal1)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewNormal1.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewNormal1)).Name = "rbTableViewNormal1";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewNormal1)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewNormal1.SmallImage")));
            this.rbTableViewNormal1.Text = "Normal view";
            this.rbTableViewNormal1.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbTableViewSum1
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewSum1)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewSum1.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewSum1)).Name = "rbTableViewSum1";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewSum1)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewSum1.SmallImage")));
            this.rbTableViewSum1.Text = "Sum row(s) and column(s)";
            this.rbTableViewSum1.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbTableViewSumRow1
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewSumRow1)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewSumRow1.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewSumRow1)).Name = "rbTableViewSumRow1";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewSumRow1)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewSumRow1.SmallImage")));
            this.rbTableViewSumRow1.Text = "Sum row(s)";
            this.rbTableViewSumRow1.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbTableViewSumColumn1
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewSumColumn1)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewSumColumn1.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewSumColumn1)).Name = "rbTableViewSumColumn1";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewSumColumn1)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewSumColumn1.SmallImage")));
            this.rbTableViewSumColumn1.Text = "Sum column(s)";
            this.rbTableViewSumColumn1.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbTableViewPercentInSeries1
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewPercentInSeries1)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewPercentInSeries1.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewPercentInSeries1)).Name = "rbTableViewPercentInSeries1";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewPercentInSeries1)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewPercentInSeries1.SmallImage")));
            this.rbTableViewPercentInSeries1.Text = "Percent in series";
            this.rbTableViewPercentInSeries1.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbTableViewPercentInSet1
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewPercentInSet1)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewPercentInSet1.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewPercentInSet1)).Name = "rbTableViewPercentInSet1";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewPercentInSet1)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewPercentInSet1.SmallImage")));
            this.rbTableViewPercentInSet1.Text = "Percent in set";
            this.rbTableViewPercentInSet1.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbTableViewDifference1
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewDifference1)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewDifference1.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewDifference1)).Name = "rbTableViewDifference1";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewDifference1)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewDifference1.SmallImage")));
            this.rbTableViewDifference1.Text = "Difference";
            this.rbTableViewDifference1.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbTableViewAvearge1
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewAvearge1)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewAvearge1.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewAvearge1)).Name = "rbTableViewAvearge1";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewAvearge1)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewAvearge1.SmallImage")));
            this.rbTableViewAvearge1.Text = "Avearge";
            this.rbTableViewAvearge1.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbTableViewRank1
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewRank1)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewRank1.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewRank1)).Name = "rbTableViewRank1";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewRank1)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewRank1.SmallImage")));
            this.rbTableViewRank1.Text = "Rank";
            this.rbTableViewRank1.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbTableViewDissipation1
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewDissipation1)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewDissipation1.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewDissipation1)).Name = "rbTableViewDissipation1";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewDissipation1)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewDissipation1.SmallImage")));
            this.rbTableViewDissipation1.Text = "Dissipation";
            this.rbTableViewDissipation1.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbTableViewSubtotals1
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewSubtotals1)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewSubtotals1.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewSubtotals1)).Name = "rbTableViewSubtotals1";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewSubtotals1)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewSubtotals1.SmallImage")));
            this.rbTableViewSubtotals1.Text = "Sub Totals";
            this.rbTableViewSubtotals1.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbTableViewNone1
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewNone1)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewNone1.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewNone1)).Name = "rbTableViewNone1";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableViewNone1)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableViewNone1.SmallImage")));
            this.rbTableViewNone1.Text = "None";
            this.rbTableViewNone1.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // ribbonSeparator2
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.ribbonSeparator2)).Name = "ribbonSeparator2";
            // 
            // rtTableMerge
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtTableMerge)).Name = "rtTableMerge";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtTableMerge)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rtTableMerge.SmallImage")));
            ((C1.Win.C1Ribbon.RibbonButton)(this.rtTableMerge)).Text = "Merge";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtTableMerge)).ToolTip = "Merge cells";
            ((C1.Win.C1Ribbon.RibbonButton)(this.rtTableMerge)).Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rsbTableFormat
            // 
            this.rsbTableFormat.Items.Add(this.rbTableFormatLocal);
            this.rsbTableFormat.Items.Add(this.rbTableFormatShort);
            this.rsbTableFormat.Items.Add(this.rbTableFormatShortDecimal);
            this.rsbTableFormat.Items.Add(this.rbTableFormatServer);
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbTableFormat)).Name = "rsbTableFormat";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbTableFormat)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rsbTableFormat.SmallImage")));
            this.rsbTableFormat.Text = "Format";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbTableFormat)).ToolTip = "Number format in cells";
            this.rsbTableFormat.Click += new System.EventHandler(this.rsbDropDown_Click);
            // 
            // rbTableFormatLocal
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableFormatLocal)).Name = "rbTableFormatLocal";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableFormatLocal)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableFormatLocal.SmallImage")));
            this.rbTableFormatLocal.Text = "Regional";
            this.rbTableFormatLocal.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbTableFormatShort
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableFormatShort)).Name = "rbTableFormatShort";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableFormatShort)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableFormatShort.SmallImage")));
            this.rbTableFormatShort.Text = "1{T}200{D}99 -> 1K";
            this.rbTableFormatShort.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbTableFormatShortDecimal
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableFormatShortDecimal)).Name = "rbTableFormatShortDecimal";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableFormatShortDecimal)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableFormatShortDecimal.SmallImage")));
            this.rbTableFormatShortDecimal.Text = "1{T}230{D}99 -> 1{D}23K";
            this.rbTableFormatShortDecimal.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbTableFormatServer
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableFormatServer)).Name = "rbTableFormatServer";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableFormatServer)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableFormatServer.SmallImage")));
            this.rbTableFormatServer.Text = "Server";
            this.rbTableFormatServer.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // ribbonSeparator
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.ribbonSeparator)).Name = "ribbonSeparator";
            // 
            // rtTableMax
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtTableMax)).Name = "rtTableMax";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtTableMax)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rtTableMax.SmallImage")));
            ((C1.Win.C1Ribbon.RibbonButton)(this.rtTableMax)).Text = "Maximum";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtTableMax)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            ((C1.Win.C1Ribbon.RibbonButton)(this.rtTableMax)).Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rtTableMin
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtTableMin)).Name = "rtTableMin";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtTableMin)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rtTableMin.SmallImage")));
            ((C1.Win.C1Ribbon.RibbonButton)(this.rtTableMin)).Text = "Minimum";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtTableMin)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            ((C1.Win.C1Ribbon.RibbonButton)(this.rtTableMin)).Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbTableHotSpot
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableHotSpot)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbTableHotSpot.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbTableHotSpot)).Name = "rbTableHotSpot";
            this.rbTableHotSpot.Text = "Hot Spot";
            this.rbTableHotSpot.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rgTableSetting
            // 
            this.rgTableSetting.Items.Add(this.rsbTableStyle);
            this.rgTableSetting.Items.Add(this.ribbonSeparator5);
            this.rgTableSetting.Items.Add(this.rbReportConfigurationTable);
            this.rgTableSetting.Name = "rgTableSetting";
            this.rgTableSetting.Text = "Settings";
            // 
            // rsbTableStyle
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbTableStyle)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rsbTableStyle.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbTableStyle)).Name = "rsbTableStyle";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbTableStyle)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rsbTableStyle.SmallImage")));
            this.rsbTableStyle.Text = "Colors";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbTableStyle)).ToolTip = "Style";
            this.rsbTableStyle.Click += new System.EventHandler(this.rsbDropDown_Click);
            // 
            // ribbonSeparator5
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.ribbonSeparator5)).Name = "ribbonSeparator5";
            // 
            // rbReportConfigurationTable
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbReportConfigurationTable)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbReportConfigurationTable.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbReportConfigurationTable)).Name = "rbReportConfigurationTable";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbReportConfigurationTable)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbReportConfigurationTable.SmallImage")));
            this.rbReportConfigurationTable.Text = "Report";
            this.rbReportConfigurationTable.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rtGraph
            // 
            this.rtGraph.Groups.Add(this.rgChart_1);
            this.rtGraph.Groups.Add(this.rgGraphSettings);
            this.rtGraph.Name = "rtGraph";
            this.rtGraph.Text = "Graph";
            // 
            // rgChart_1
            // 
            this.rgChart_1.HasLauncherButton = true;
            this.rgChart_1.Items.Add(this.rsbChartView1);
            this.rgChart_1.Items.Add(this.ribbonSeparator1);
            this.rgChart_1.Items.Add(this.rtLegend);
            this.rgChart_1.Items.Add(this.rtStacked);
            this.rgChart_1.Items.Add(this.rtDataValues);
            this.rgChart_1.Items.Add(this.ribbonSeparator361);
            this.rgChart_1.Items.Add(this.rtMaximum);
            this.rgChart_1.Items.Add(this.rtAvearge);
            this.rgChart_1.Items.Add(this.rtMinimum);
            this.rgChart_1.Items.Add(this.ribbonSeparator36);
            this.rgChart_1.Items.Add(this.rtColumnAsPoint);
            this.rgChart_1.Items.Add(this.rsbTrend);
            this.rgChart_1.Items.Add(this.numPeriods);
            this.rgChart_1.Name = "rgChart_1";
            this.rgChart_1.Text = "Chart";
            this.rgChart_1.DialogLauncherClick += new System.EventHandler(this.rgGraph_DialogLauncherClick);
            // 
            // rsbChartView1
            // 
            this.rsbChartView1.Items.Add(this.rbChartBar1);
            this.rsbChartView1.Items.Add(this.rbChartBarStacked1);
            this.rsbChartView1.Items.Add(this.rbChartLine1);
            this.rsbChartView1.Items.Add(this.rbChartPie1);
            this.rsbChartView1.Items.Add(this.rbChartArea1);
            this.rsbChartView1.Items.Add(this.rbChartRadar1);
            this.rsbChartView1.Items.Add(this.rbChartPolar1);
            this.rsbChartView1.Items.Add(this.rbChartNone1);
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbChartView1)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rsbChartView1.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbChartView1)).Name = "rsbChartView1";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbChartView1)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rsbChartView1.SmallImage")));
            this.rsbChartView1.Text = "View";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbChartView1)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbChartView1)).ToolTip = "Chart view";
            this.rsbChartView1.Click += new System.EventHandler(this.rsbDropDown_Click);
            // 
            // rbChartBar1
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartBar1)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbChartBar1.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartBar1)).Name = "rbChartBar1";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartBar1)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbChartBar1.SmallImage")));
            this.rbChartBar1.Text = "Bar";
            this.rbChartBar1.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbChartBarStacked1
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartBarStacked1)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbChartBarStacked1.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartBarStacked1)).Name = "rbChartBarStacked1";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartBarStacked1)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbChartBarStacked1.SmallImage")));
            this.rbChartBarStacked1.Text = "Stacked bar";
            this.rbChartBarStacked1.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbChartLine1
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartLine1)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbChartLine1.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartLine1)).Name = "rbChartLine1";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartLine1)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbChartLine1.SmallImage")));
            this.rbChartLine1.Text = "Line";
            this.rbChartLine1.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbChartPie1
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartPie1)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbChartPie1.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartPie1)).Name = "rbChartPie1";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartPie1)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbChartPie1.SmallImage")));
            this.rbChartPie1.Text = "Pie";
            this.rbChartPie1.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbChartArea1
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartArea1)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbChartArea1.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartArea1)).Name = "rbChartArea1";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartArea1)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbChartArea1.SmallImage")));
            this.rbChartArea1.Text = "Area";
            this.rbChartArea1.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbChartRadar1
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartRadar1)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbChartRadar1.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartRadar1)).Name = "rbChartRadar1";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartRadar1)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbChartRadar1.SmallImage")));
            this.rbChartRadar1.Text = "Radar";
            this.rbChartRadar1.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbChartPolar1
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartPolar1)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbChartPolar1.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartPolar1)).Name = "rbChartPolar1";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartPolar1)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbChartPolar1.SmallImage")));
            this.rbChartPolar1.Text = "Polar";
            this.rbChartPolar1.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbChartNone1
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartNone1)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbChartNone1.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartNone1)).Name = "rbChartNone1";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbChartNone1)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbChartNone1.SmallImage")));
            this.rbChartNone1.Text = "None";
            this.rbChartNone1.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // ribbonSeparator1
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.ribbonSeparator1)).Name = "ribbonSeparator1";
            // 
            // rtLegend
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtLegend)).Name = "rtLegend";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtLegend)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rtLegend.SmallImage")));
            ((C1.Win.C1Ribbon.RibbonButton)(this.rtLegend)).Text = "Legend";
            this.rtLegend.ToggleGroupName = "graph_legend";
            ((C1.Win.C1Ribbon.RibbonButton)(this.rtLegend)).Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rtStacked
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtStacked)).Name = "rtStacked";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtStacked)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rtStacked.SmallImage")));
            ((C1.Win.C1Ribbon.RibbonButton)(this.rtStacked)).Text = "Stacked";
            this.rtStacked.ToggleGroupName = "graph_stacked";
            ((C1.Win.C1Ribbon.RibbonButton)(this.rtStacked)).Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rtDataValues
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtDataValues)).Name = "rtDataValues";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtDataValues)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rtDataValues.SmallImage")));
            ((C1.Win.C1Ribbon.RibbonButton)(this.rtDataValues)).Text = "Data values";
            this.rtDataValues.ToggleGroupName = "graph_values";
            ((C1.Win.C1Ribbon.RibbonButton)(this.rtDataValues)).Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // ribbonSeparator361
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.ribbonSeparator361)).Name = "ribbonSeparator361";
            // 
            // rtMaximum
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtMaximum)).Name = "rtMaximum";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtMaximum)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rtMaximum.SmallImage")));
            ((C1.Win.C1Ribbon.RibbonButton)(this.rtMaximum)).Text = "Maximum";
            ((C1.Win.C1Ribbon.RibbonButton)(this.rtMaximum)).Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rtAvearge
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtAvearge)).Name = "rtAvearge";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtAvearge)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rtAvearge.SmallImage")));
            ((C1.Win.C1Ribbon.RibbonButton)(this.rtAvearge)).Text = "Avearge";
            ((C1.Win.C1Ribbon.RibbonButton)(this.rtAvearge)).Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rtMinimum
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtMinimum)).Name = "rtMinimum";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtMinimum)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rtMinimum.SmallImage")));
            ((C1.Win.C1Ribbon.RibbonButton)(this.rtMinimum)).Text = "Minimum";
            ((C1.Win.C1Ribbon.RibbonButton)(this.rtMinimum)).Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // ribbonSeparator36
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.ribbonSeparator36)).Name = "ribbonSeparator36";
            // 
            // rtColumnAsPoint
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtColumnAsPoint)).Name = "rtColumnAsPoint";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rtColumnAsPoint)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rtColumnAsPoint.SmallImage")));
            ((C1.Win.C1Ribbon.RibbonButton)(this.rtColumnAsPoint)).Text = "Column as point";
            ((C1.Win.C1Ribbon.RibbonButton)(this.rtColumnAsPoint)).Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rsbTrend
            // 
            this.rsbTrend.Items.Add(this.rbNoTrend);
            this.rsbTrend.Items.Add(this.rbPolynom);
            this.rsbTrend.Items.Add(this.rbLogarithmic);
            this.rsbTrend.Items.Add(this.rbFourier);
            this.rsbTrend.Items.Add(this.rbExponent);
            this.rsbTrend.Items.Add(this.rbMovingAverage);
            this.rsbTrend.Items.Add(this.rbPower);
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbTrend)).Name = "rsbTrend";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsbTrend)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rsbTrend.SmallImage")));
            this.rsbTrend.Text = "No trend line";
            this.rsbTrend.Click += new System.EventHandler(this.rsbDropDown_Click);
            // 
            // rbNoTrend
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbNoTrend)).Name = "rbNoTrend";
            this.rbNoTrend.Text = "No trend line";
            this.rbNoTrend.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbPolynom
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbPolynom)).Name = "rbPolynom";
            this.rbPolynom.Text = "Polynom";
            this.rbPolynom.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbLogarithmic
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbLogarithmic)).Name = "rbLogarithmic";
            this.rbLogarithmic.Text = "Logarithmic";
            this.rbLogarithmic.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbFourier
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbFourier)).Name = "rbFourier";
            this.rbFourier.Text = "Fourier";
            this.rbFourier.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbExponent
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbExponent)).Name = "rbExponent";
            this.rbExponent.Text = "Exponent";
            this.rbExponent.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbMovingAverage
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbMovingAverage)).Name = "rbMovingAverage";
            this.rbMovingAverage.Text = "Moving Average";
            this.rbMovingAverage.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbPower
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbPower)).Name = "rbPower";
            this.rbPower.Text = "Power";
            this.rbPower.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // numPeriods
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.numPeriods)).Enabled = false;
            this.numPeriods.Label = "Periods:";
            ((C1.Win.C1Ribbon.RibbonItem)(this.numPeriods)).Name = "numPeriods";
            this.numPeriods.TextAreaWidth = 30;
            this.numPeriods.ValueChanged += new System.EventHandler(this.numPeriods_ValueChanged);
            // 
            // rgGraphSettings
            // 
            this.rgGraphSettings.Items.Add(this.rbsChartStyle);
            this.rgGraphSettings.Items.Add(this.rbsChartColors);
            this.rgGraphSettings.Items.Add(this.ribbonSeparator3);
            this.rgGraphSettings.Items.Add(this.rbReportConfigurationGraph);
            this.rgGraphSettings.Name = "rgGraphSettings";
            this.rgGraphSettings.Text = "Settings";
            // 
            // rbsChartStyle
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbsChartStyle)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbsChartStyle.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbsChartStyle)).Name = "rbsChartStyle";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbsChartStyle)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbsChartStyle.SmallImage")));
            this.rbsChartStyle.Text = "Style";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbsChartStyle)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            this.rbsChartStyle.Click += new System.EventHandler(this.rsbDropDown_Click);
            // 
            // rbsChartColors
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbsChartColors)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbsChartColors.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbsChartColors)).Name = "rbsChartColors";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbsChartColors)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbsChartColors.SmallImage")));
            this.rbsChartColors.Text = "Colors";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbsChartColors)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            this.rbsChartColors.Click += new System.EventHandler(this.rsbDropDown_Click);
            // 
            // ribbonSeparator3
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.ribbonSeparator3)).Name = "ribbonSeparator3";
            // 
            // rbReportConfigurationGraph
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbReportConfigurationGraph)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbReportConfigurationGraph.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbReportConfigurationGraph)).Name = "rbReportConfigurationGraph";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbReportConfigurationGraph)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbReportConfigurationGraph.SmallImage")));
            this.rbReportConfigurationGraph.Text = "Report";
            this.rbReportConfigurationGraph.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // DashboardRibbonTab
            // 
            this.DashboardRibbonTab.Groups.Add(this.DashboardNewGroup);
            this.DashboardRibbonTab.Groups.Add(this.DashboardAddGroupsGroup);
            this.DashboardRibbonTab.Groups.Add(this.DashboardAddPanelsGroup);
            this.DashboardRibbonTab.Groups.Add(this.DashboardOrientationGroup);
            this.DashboardRibbonTab.Groups.Add(this.rgDashboardParmeters);
            this.DashboardRibbonTab.Name = "DashboardRibbonTab";
            this.DashboardRibbonTab.Text = "Dashboard";
            // 
            // DashboardNewGroup
            // 
            this.DashboardNewGroup.Items.Add(this.rbDash_Vertical);
            this.DashboardNewGroup.Items.Add(this.rbDash_Horizontal);
            this.DashboardNewGroup.Name = "DashboardNewGroup";
            this.DashboardNewGroup.Text = "New dashboard";
            // 
            // rbDash_Vertical
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDash_Vertical)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbDash_Vertical.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDash_Vertical)).Name = "rbDash_Vertical";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDash_Vertical)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbDash_Vertical.SmallImage")));
            this.rbDash_Vertical.Text = "Vertical orientation";
            this.rbDash_Vertical.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbDash_Horizontal
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDash_Horizontal)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbDash_Horizontal.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDash_Horizontal)).Name = "rbDash_Horizontal";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDash_Horizontal)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbDash_Horizontal.SmallImage")));
            this.rbDash_Horizontal.Text = "Horizontal orientation";
            this.rbDash_Horizontal.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // DashboardAddGroupsGroup
            // 
            this.DashboardAddGroupsGroup.Items.Add(this.rbDash_AddGroup);
            this.DashboardAddGroupsGroup.Items.Add(this.rbDash_RemoveGroup);
            this.DashboardAddGroupsGroup.Name = "DashboardAddGroupsGroup";
            this.DashboardAddGroupsGroup.Text = "Groups";
            // 
            // rbDash_AddGroup
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDash_AddGroup)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbDash_AddGroup.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDash_AddGroup)).Name = "rbDash_AddGroup";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDash_AddGroup)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbDash_AddGroup.SmallImage")));
            this.rbDash_AddGroup.Text = "Add group";
            this.rbDash_AddGroup.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbDash_RemoveGroup
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDash_RemoveGroup)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbDash_RemoveGroup.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDash_RemoveGroup)).Name = "rbDash_RemoveGroup";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDash_RemoveGroup)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbDash_RemoveGroup.SmallImage")));
            this.rbDash_RemoveGroup.Text = "Remove group";
            this.rbDash_RemoveGroup.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // DashboardAddPanelsGroup
            // 
            this.DashboardAddPanelsGroup.Items.Add(this.rbDash_AddPanel);
            this.DashboardAddPanelsGroup.Items.Add(this.rbDash_RemovePanel);
            this.DashboardAddPanelsGroup.Name = "DashboardAddPanelsGroup";
            this.DashboardAddPanelsGroup.Text = "Panels";
            // 
            // rbDash_AddPanel
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDash_AddPanel)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbDash_AddPanel.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDash_AddPanel)).Name = "rbDash_AddPanel";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDash_AddPanel)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbDash_AddPanel.SmallImage")));
            this.rbDash_AddPanel.Text = "Add panel";
            this.rbDash_AddPanel.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbDash_RemovePanel
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDash_RemovePanel)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbDash_RemovePanel.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDash_RemovePanel)).Name = "rbDash_RemovePanel";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDash_RemovePanel)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbDash_RemovePanel.SmallImage")));
            this.rbDash_RemovePanel.Text = "Remove panel";
            this.rbDash_RemovePanel.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // DashboardOrientationGroup
            // 
            this.DashboardOrientationGroup.Items.Add(this.rbDash_ChangeOrientation);
            this.DashboardOrientationGroup.Name = "DashboardOrientationGroup";
            this.DashboardOrientationGroup.Text = "Orientation";
            // 
            // rbDash_ChangeOrientation
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDash_ChangeOrientation)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbDash_ChangeOrientation.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDash_ChangeOrientation)).Name = "rbDash_ChangeOrientation";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDash_ChangeOrientation)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbDash_ChangeOrientation.SmallImage")));
            this.rbDash_ChangeOrientation.Text = "Change orientation";
            this.rbDash_ChangeOrientation.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rgDashboardParmeters
            // 
            this.rgDashboardParmeters.Items.Add(this.LinkParametersButton);
            this.rgDashboardParmeters.Items.Add(this.CopyParametersButton);
            this.rgDashboardParmeters.Name = "rgDashboardParmeters";
            this.rgDashboardParmeters.Text = "Parmeters";
            // 
            // LinkParametersButton
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.LinkParametersButton)).CanBeAddedToQat = false;
            ((C1.Win.C1Ribbon.RibbonItem)(this.LinkParametersButton)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("LinkParametersButton.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.LinkParametersButton)).Name = "LinkParametersButton";
            ((C1.Win.C1Ribbon.RibbonItem)(this.LinkParametersButton)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("LinkParametersButton.SmallImage")));
            this.LinkParametersButton.Text = "Link parameters";
            this.LinkParametersButton.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // CopyParametersButton
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.CopyParametersButton)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("CopyParametersButton.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.CopyParametersButton)).Name = "CopyParametersButton";
            ((C1.Win.C1Ribbon.RibbonItem)(this.CopyParametersButton)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("CopyParametersButton.SmallImage")));
            this.CopyParametersButton.Text = "Copy  parameters";
            this.CopyParametersButton.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rtMiniGraph
            // 
            this.rtMiniGraph.Groups.Add(this.rbngrpResetMiniGraphs);
            this.rtMiniGraph.Name = "rtMiniGraph";
            this.rtMiniGraph.Text = "MiniGraph";
            // 
            // rbngrpResetMiniGraphs
            // 
            this.rbngrpResetMiniGraphs.Items.Add(this.rbtnResetMiniGraphs);
            this.rbngrpResetMiniGraphs.Name = "rbngrpResetMiniGraphs";
            this.rbngrpResetMiniGraphs.Text = "Measures";
            // 
            // rbtnResetMiniGraphs
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbtnResetMiniGraphs)).Name = "rbtnResetMiniGraphs";
            this.rbtnResetMiniGraphs.Text = "Reset";
            this.rbtnResetMiniGraphs.Click += new System.EventHandler(this.rbtnResetMiniGraphs_Click);
            // 
            // MapTab
            // 
            this.MapTab.Groups.Add(this.MapGroup);
            this.MapTab.Groups.Add(this.DashboardNewGroup_Map);
            this.MapTab.Groups.Add(this.MapViewGroup);
            this.MapTab.Groups.Add(this.BubbleMeasuresGroup);
            this.MapTab.Groups.Add(this.ribbonGroup3);
            this.MapTab.Groups.Add(this.rbgPolis);
            this.MapTab.Name = "MapTab";
            this.MapTab.Text = "Map";
            // 
            // MapGroup
            // 
            this.MapGroup.Items.Add(this.DisplayOnMap);
            this.MapGroup.Items.Add(this.rb_MapMembers);
            this.MapGroup.Items.Add(this.SelectAllMapItems);
            this.MapGroup.Name = "MapGroup";
            this.MapGroup.Text = "Map";
            // 
            // DisplayOnMap
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.DisplayOnMap)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("DisplayOnMap.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.DisplayOnMap)).Name = "DisplayOnMap";
            ((C1.Win.C1Ribbon.RibbonItem)(this.DisplayOnMap)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("DisplayOnMap.SmallImage")));
            this.DisplayOnMap.Text = "Display";
            this.DisplayOnMap.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rb_MapMembers
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rb_MapMembers)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rb_MapMembers.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rb_MapMembers)).Name = "rb_MapMembers";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rb_MapMembers)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rb_MapMembers.SmallImage")));
            this.rb_MapMembers.Text = "Map members";
            this.rb_MapMembers.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // SelectAllMapItems
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.SelectAllMapItems)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("SelectAllMapItems.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.SelectAllMapItems)).Name = "SelectAllMapItems";
            ((C1.Win.C1Ribbon.RibbonItem)(this.SelectAllMapItems)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("SelectAllMapItems.SmallImage")));
            this.SelectAllMapItems.Text = "Select all";
            this.SelectAllMapItems.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // DashboardNewGroup_Map
            // 
            this.DashboardNewGroup_Map.Items.Add(this.rbDash_Vertical_Map);
            this.DashboardNewGroup_Map.Items.Add(this.rbDash_Horizontal_Map);
            this.DashboardNewGroup_Map.Name = "DashboardNewGroup_Map";
            this.DashboardNewGroup_Map.Text = "New dashboard";
            // 
            // rbDash_Vertical_Map
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDash_Vertical_Map)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbDash_Vertical_Map.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDash_Vertical_Map)).Name = "rbDash_Vertical_Map";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDash_Vertical_Map)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbDash_Vertical_Map.SmallImage")));
            this.rbDash_Vertical_Map.Text = "Vertical orientation";
            this.rbDash_Vertical_Map.Click += new System.EventHandler(this.rbDash_Vertical_Map_Click);
            // 
            // rbDash_Horizontal_Map
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDash_Horizontal_Map)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbDash_Horizontal_Map.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDash_Horizontal_Map)).Name = "rbDash_Horizontal_Map";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbDash_Horizontal_Map)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbDash_Horizontal_Map.SmallImage")));
            this.rbDash_Horizontal_Map.Text = "Horizontal orientation";
            this.rbDash_Horizontal_Map.Click += new System.EventHandler(this.rbDash_Horizontal_Map_Click);
            // 
            // MapViewGroup
            // 
            this.MapViewGroup.Items.Add(this.MapViewType);
            this.MapViewGroup.Items.Add(this.ribbonSeparator10);
            this.MapViewGroup.Items.Add(this.rbsBubblesSchema);
            this.MapViewGroup.Items.Add(this.ribbonSeparator9);
            this.MapViewGroup.Items.Add(this.ScalePerMeasureCb);
            this.MapViewGroup.Items.Add(this.rbc_OverlapBubbles);
            this.MapViewGroup.Items.Add(this.DisplayLowValues);
            this.MapViewGroup.Items.Add(this.ribbonSeparator11);
            this.MapViewGroup.Items.Add(this.rsb_BubbleDiameter);
            this.MapViewGroup.Name = "MapViewGroup";
            this.MapViewGroup.Text = "View";
            // 
            // MapViewType
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.MapViewType)).Name = "MapViewType";
            ((C1.Win.C1Ribbon.RibbonItem)(this.MapViewType)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("MapViewType.SmallImage")));
            this.MapViewType.Text = "Type";
            ((C1.Win.C1Ribbon.RibbonItem)(this.MapViewType)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            // 
            // ribbonSeparator10
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.ribbonSeparator10)).Name = "ribbonSeparator10";
            // 
            // rbsBubblesSchema
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbsBubblesSchema)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbsBubblesSchema.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbsBubblesSchema)).Name = "rbsBubblesSchema";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbsBubblesSchema)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbsBubblesSchema.SmallImage")));
            this.rbsBubblesSchema.Text = "Colors";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbsBubblesSchema)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            // 
            // ribbonSeparator9
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.ribbonSeparator9)).Name = "ribbonSeparator9";
            // 
            // ScalePerMeasureCb
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.ScalePerMeasureCb)).Name = "ScalePerMeasureCb";
            ((C1.Win.C1Ribbon.RibbonButton)(this.ScalePerMeasureCb)).Text = "Scale per measure";
            this.ScalePerMeasureCb.CheckedChanged += new System.EventHandler(this.ScalePerMeasureCb_CheckedChanged);
            // 
            // rbc_OverlapBubbles
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbc_OverlapBubbles)).Name = "rbc_OverlapBubbles";
            ((C1.Win.C1Ribbon.RibbonButton)(this.rbc_OverlapBubbles)).Text = "Overlap bubbles";
            this.rbc_OverlapBubbles.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // DisplayLowValues
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.DisplayLowValues)).Name = "DisplayLowValues";
            ((C1.Win.C1Ribbon.RibbonButton)(this.DisplayLowValues)).Text = "Display low values";
            this.DisplayLowValues.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // ribbonSeparator11
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.ribbonSeparator11)).Name = "ribbonSeparator11";
            // 
            // rsb_BubbleDiameter
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsb_BubbleDiameter)).LargeImage = global::Calrivex.AC.Properties.Resources.dimdia_32;
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsb_BubbleDiameter)).Name = "rsb_BubbleDiameter";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsb_BubbleDiameter)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rsb_BubbleDiameter.SmallImage")));
            this.rsb_BubbleDiameter.Text = "Diameter";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rsb_BubbleDiameter)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            this.rsb_BubbleDiameter.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // BubbleMeasuresGroup
            // 
            this.BubbleMeasuresGroup.Name = "BubbleMeasuresGroup";
            this.BubbleMeasuresGroup.Text = "View measures";
            this.BubbleMeasuresGroup.DialogLauncherClick += new System.EventHandler(this.ribbonGroup4_DialogLauncherClick);
            // 
            // ribbonGroup3
            // 
            this.ribbonGroup3.Items.Add(this.Map_ShowTableToggle);
            this.ribbonGroup3.Items.Add(this.Map_ShowChartToggle);
            this.ribbonGroup3.Items.Add(this.Map_ShowMiniChartToggle);
            this.ribbonGroup3.Name = "ribbonGroup3";
            this.ribbonGroup3.Text = "Display";
            // 
            // Map_ShowTableToggle
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.Map_ShowTableToggle)).Name = "Map_ShowTableToggle";
            ((C1.Win.C1Ribbon.RibbonItem)(this.Map_ShowTableToggle)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("Map_ShowTableToggle.SmallImage")));
            ((C1.Win.C1Ribbon.RibbonButton)(this.Map_ShowTableToggle)).Text = "Table";
            ((C1.Win.C1Ribbon.RibbonButton)(this.Map_ShowTableToggle)).Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // Map_ShowChartToggle
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.Map_ShowChartToggle)).Name = "Map_ShowChartToggle";
            ((C1.Win.C1Ribbon.RibbonItem)(this.Map_ShowChartToggle)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("Map_ShowChartToggle.SmallImage")));
            ((C1.Win.C1Ribbon.RibbonButton)(this.Map_ShowChartToggle)).Text = "Chart";
            ((C1.Win.C1Ribbon.RibbonButton)(this.Map_ShowChartToggle)).Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // Map_ShowMiniChartToggle
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.Map_ShowMiniChartToggle)).Name = "Map_ShowMiniChartToggle";
            ((C1.Win.C1Ribbon.RibbonItem)(this.Map_ShowMiniChartToggle)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("Map_ShowMiniChartToggle.SmallImage")));
            ((C1.Win.C1Ribbon.RibbonButton)(this.Map_ShowMiniChartToggle)).Text = "Mini-chart";
            ((C1.Win.C1Ribbon.RibbonButton)(this.Map_ShowMiniChartToggle)).Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbgPolis
            // 
            this.rbgPolis.Items.Add(this.btnPoligons);
            this.rbgPolis.Items.Add(this.rbLayersAndPolygons);
            this.rbgPolis.Name = "rbgPolis";
            this.rbgPolis.Text = "Poligons";
            // 
            // btnPoligons
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.btnPoligons)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("btnPoligons.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.btnPoligons)).Name = "btnPoligons";
            ((C1.Win.C1Ribbon.RibbonItem)(this.btnPoligons)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("btnPoligons.SmallImage")));
            this.btnPoligons.Text = "Polis";
            this.btnPoligons.Click += new System.EventHandler(this.RibbonButtonCommand_Click);
            // 
            // rbLayersAndPolygons
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbLayersAndPolygons)).LargeImage = ((global::System.Drawing.Image)(resources.GetObject("rbLayersAndPolygons.LargeImage")));
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbLayersAndPolygons)).Name = "rbLayersAndPolygons";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbLayersAndPolygons)).SmallImage = ((global::System.Drawing.Image)(resources.GetObject("rbLayersAndPolygons.SmallImage")));
            this.rbLayersAndPolygons.Text = "Layers";
            ((C1.Win.C1Ribbon.RibbonItem)(this.rbLayersAndPolygons)).TextImageRelation = C1.Win.C1Ribbon.TextImageRelation.TextBelowImage;
            this.rbLayersAndPolygons.Click += new System.EventHandler(this.rbLayersAndPolygons_Click);
            // 
            // rTBOffice2010Silver1
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rTBOffice2010Silver1)).CanBeAddedToQat = false;
            ((C1.Win.C1Ribbon.RibbonItem)(this.rTBOffice2010Silver1)).Name = "rTBOffice2010Silver1";
            this.rTBOffice2010Silver1.Text = "Office 2010 Silver";
            // 
            // rgTable
            // 
            this.rgTable.Name = "rgTable";
            // 
            // rgChart
            // 
            this.rgChart.Name = "rgChart";
            // 
            // c1NavBar1
            // 
            this.c1NavBar1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(207)))), ((int)(((byte)(221)))), ((int)(((byte)(238)))));
            this.c1NavBar1.ButtonMargins = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.c1NavBar1.Collapsed = false;
            this.c1NavBar1.Controls.Add(this.navRepository);
            this.c1NavBar1.Controls.Add(this.navControlPanel);
            this.c1NavBar1.Controls.Add(this.c1NavBarPanel1);
            this.c1NavBar1.Dock = System.Windows.Forms.DockStyle.Right;
            this.c1NavBar1.GripMargins = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.c1NavBar1.ImageScalingSize = new System.Drawing.Size(16, 16);
            this.c1NavBar1.Location = new System.Drawing.Point(833, 153);
            this.c1NavBar1.Name = "c1NavBar1";
            this.c1NavBar1.PanelHeaderFont = new System.Drawing.Font("Tahoma", 8F);
            this.c1NavBar1.PanelHeaderHeight = 20;
            this.c1NavBar1.ShowOptionsMenu = false;
            this.c1NavBar1.ShowVerticalTextOnCollapse = true;
            this.c1NavBar1.Size = new System.Drawing.Size(201, 436);
            this.c1NavBar1.StackButtonCount = 2;
            this.c1NavBar1.StripHeight = 22;
            this.c1NavBar1.VisualStyle = C1.Win.C1Command.VisualStyle.Custom;
            this.c1NavBar1.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.c1NavBar1.CloseButtonClick += new System.ComponentModel.CancelEventHandler(this.c1NavBar1_CloseButtonClick);
            // 
            // navRepository
            // 
            this.navRepository.BackColor = System.Drawing.Color.DimGray;
            this.navRepository.Button.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image")));
            this.navRepository.Button.PanelHeader = "Repository";
            this.navRepository.Button.SmallImage = ((System.Drawing.Image)(resources.GetObject("resource.SmallImage")));
            this.navRepository.Button.Text = "Repository";
            this.navRepository.Controls.Add(this.repositoryExplorerControl1);
            this.navRepository.ID = 2;
            this.navRepository.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.navRepository.Name = "navRepository";
            this.navRepository.Size = new System.Drawing.Size(199, 318);
            // 
            // repositoryExplorerControl1
            // 
            this.repositoryExplorerControl1.BackColor = System.Drawing.Color.White;
            this.repositoryExplorerControl1.DefaultRepositorySettings = null;
            this.repositoryExplorerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.repositoryExplorerControl1.Location = new System.Drawing.Point(0, 0);
            this.repositoryExplorerControl1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.repositoryExplorerControl1.Name = "repositoryExplorerControl1";
            this.repositoryExplorerControl1.NewRepository = null;
            this.repositoryExplorerControl1.Size = new System.Drawing.Size(199, 318);
            this.repositoryExplorerControl1.TabIndex = 0;
            this.repositoryExplorerControl1.OnExecutionRequested += new Calrivex.Lib.Extensions.ExecutionRequestedDelegate(this.repositoryExplorerControl1_OnExecutionRequested);
            this.repositoryExplorerControl1.OnRepositoriesChanged += new Calrivex.Lib.WinControls.RepositoriesChangedDelegate(this.repositoryExplorerControl1_OnRepositoriesChanged);
            this.repositoryExplorerControl1.OnShowAnalysisRequest += new Calrivex.Lib.WinControls.ShowAnalysisDelegateDenis(this.repositoryExplorerControl1_OnShowAnalysisRequest);
            this.repositoryExplorerControl1.OnShowAnalysisWithNodeRequest += new Calrivex.Lib.WinControls.ShowAnalysisAndProapagateNode(this.repositoryExplorerControl1_OnShowAnalysisWithNodeRequest);
            this.repositoryExplorerControl1.OnSaveAnalysisToRepo += new Calrivex.Lib.WinControls.GetAnalysisNodeDelegate(this.repositoryExplorerControl1_OnGetAnalysisNodeRequest);
            this.repositoryExplorerControl1.OnRequestContentForNode += new Calrivex.Lib.WinControls.GetNodeContentDelegate(this.repositoryExplorerControl1_OnGetNodeContentRequest);
            // 
            // navControlPanel
            // 
            this.navControlPanel.BackColor = System.Drawing.Color.DimGray;
            this.navControlPanel.Button.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image1")));
            this.navControlPanel.Button.PanelHeader = "Control Panel";
            this.navControlPanel.Button.SmallImage = ((System.Drawing.Image)(resources.GetObject("resource.SmallImage1")));
            this.navControlPanel.Button.Text = "Control Panel";
            this.navControlPanel.Controls.Add(this.controlPanelControl1);
            this.navControlPanel.ID = 4;
            this.navControlPanel.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.navControlPanel.Name = "navControlPanel";
            this.navControlPanel.Size = new System.Drawing.Size(199, 318);
            // 
            // controlPanelControl1
            // 
            this.controlPanelControl1.ActiveControlPanel = null;
            this.controlPanelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlPanelControl1.Location = new System.Drawing.Point(0, 0);
            this.controlPanelControl1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.controlPanelControl1.Name = "controlPanelControl1";
            this.controlPanelControl1.NewWindow = null;
            this.controlPanelControl1.Size = new System.Drawing.Size(199, 318);
            this.controlPanelControl1.TabIndex = 0;
            this.controlPanelControl1.OnExecutionRequested += new Calrivex.Lib.Extensions.ExecutionRequestedDelegate(this.controlPanelControl1_ExecutionRequested);
            // 
            // c1NavBarPanel1
            // 
            this.c1NavBarPanel1.BackColor = System.Drawing.Color.DimGray;
            this.c1NavBarPanel1.Button.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image2")));
            this.c1NavBarPanel1.Button.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.c1NavBarPanel1.Button.PanelHeader = "Opened documents";
            this.c1NavBarPanel1.Button.SmallImage = ((System.Drawing.Image)(resources.GetObject("resource.SmallImage2")));
            this.c1NavBarPanel1.Button.Text = "Opened documents";
            CreateDocumentBrowser();
            this.c1NavBarPanel1.ID = 5;
            this.c1NavBarPanel1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.c1NavBarPanel1.Name = "c1NavBarPanel1";
            this.c1NavBarPanel1.PanelVisible = false;
            this.c1NavBarPanel1.Size = new System.Drawing.Size(199, 318);
            // 
            // c1StatusBar1
            // 
            this.c1StatusBar1.LeftPaneItems.Add(this.rlReportInfo1);
            this.c1StatusBar1.Location = new System.Drawing.Point(0, 589);
            this.c1StatusBar1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.c1StatusBar1.Name = "c1StatusBar1";
            this.c1StatusBar1.Size = new System.Drawing.Size(1034, 23);
            // 
            // rlReportInfo1
            // 
            ((C1.Win.C1Ribbon.RibbonItem)(this.rlReportInfo1)).Name = "rlReportInfo1";
            this.rlReportInfo1.Text = " ";
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter1.Location = new System.Drawing.Point(828, 153);
            this.splitter1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(5, 436);
            this.splitter1.TabIndex = 36;
            this.splitter1.TabStop = false;
            // 
            // rgHistory
            // 
            this.rgHistory.Name = "rgHistory";
            // 
            // analysisCenterControl1
            // 
            this.analysisCenterControl1.BackColor = System.Drawing.Color.White;
            this.analysisCenterControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.analysisCenterControl1.Location = new System.Drawing.Point(0, 153);
            this.analysisCenterControl1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.analysisCenterControl1.Name = "analysisCenterControl1";
            this.analysisCenterControl1.Size = new System.Drawing.Size(828, 436);
            this.analysisCenterControl1.TabIndex = 35;
            this.analysisCenterControl1.OnActiveAnalysisChanged += new Calrivex.Lib.Core.ActiveAnalysisChanged(this.analysisCenterControl1_ActiveReportChanged);
            this.analysisCenterControl1.OnActiveAnalysisPropertyChanged += new Calrivex.Lib.Core.ActiveAnalysisPropertyChanged(this.analysisCenterControl1_OnActiveAnalysisPropertyChanged);
            this.analysisCenterControl1.OnSelectedAnalysisChanged += new Calrivex.Lib.Core.SelectedAnalysisChanged(this.analysisCenterControl1_OnSelectedAnalysisChanged);
            this.analysisCenterControl1.Load += new System.EventHandler(this.analysisCenterControl1_Load);
            // 
            // FrmAnalysisCenter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1034, 612);
            this.Controls.Add(this.analysisCenterControl1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.c1NavBar1);
            this.Controls.Add(this.c1StatusBar1);
            this.Controls.Add(this.ribbon);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.Name = "FrmAnalysisCenter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Business Insights 2";
            this.VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Office2010Silver;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.FrmAnalysisCenter_DragDrop);
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1NavBar1)).EndInit();
            this.c1NavBar1.ResumeLayout(false);
            this.navRepository.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.repositoryExplorerControl1)).EndInit();
            this.navControlPanel.ResumeLayout(false);
            this.c1NavBarPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1StatusBar1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
