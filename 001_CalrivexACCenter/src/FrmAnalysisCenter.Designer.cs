using System.Drawing;

namespace Calrivex.AC.Center
{

    public partial class FrmAnalysisCenter : C1.Win.C1Ribbon.C1RibbonForm, Calrivex.i18n.ITranslatable
    {
        /// <summary>
        /// Builds all the labels of the Objects contained within this class.
        /// </summary>

        public void ApplyTranslations(string regionCode = "")
        {
            if (!string.IsNullOrEmpty(regionCode)) Calrivex.i18n.Language.Culture = new System.Globalization.CultureInfo(regionCode);

            this.rbInfo.ToolTip = Calrivex.i18n.Language.AC_ACApp_RB_Info_ToolTip;
            this.rbApplicationConfiguration.ToolTip = Calrivex.i18n.Language.AC_ACApp_RB_Application_configuration;
            this.rbHelp.ToolTip = Calrivex.i18n.Language.MDXDsgn_RprtDsgnCtrl_Help;

            this.repositoryExplorerControl1.ApplyTranslations(regionCode);

            // FrmAnalysisCenter
            this.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Title;
            // ram
            this.ram.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Ram_Txt;
            this.ram.ToolTip = Calrivex.i18n.Language.AC_FrmAnalCent_Ram_TTTxt;
            // ramNew
            this.ramNew.Text = Calrivex.i18n.Language.AC_FrmAnalCent_ram_NEW;
            // ramFavorites
            this.ramFavorites.Text = Calrivex.i18n.Language.AC_FrmAnalCent_ram_Favorites;
            // rtHome
            this.rtHome.Text = Calrivex.i18n.Language.GLBL_Home;
            // rtAnalysis
            this.rtAnalysis.Text = Calrivex.i18n.Language.GLBL_Analysis;
            // rsbNew
            this.rsbNew.Text = Calrivex.i18n.Language.AC_FrmAnalCent_btnNew;
            // rgDocument
            this.rgDocument.Text = Calrivex.i18n.Language.AC_FrmAnalCent_rgDoc;
            // rbScenarioNew
            this.rbScenarioNew.Text = Calrivex.i18n.Language.GLBL_Create;
            // rbScenarioEdit
            this.rbScenarioEdit.Text = Calrivex.i18n.Language.GLBL_Edit;
            // rgScenario
            this.rgScenario.Text = Calrivex.i18n.Language.AC_FrmAnalCent_rgScen;
            // rgHistory
            this.rgHistory.Text = Calrivex.i18n.Language.AC_FrmAnalCent_rgHstry;
            // rgHistory_1
            this.rgHistory_1.Text = Calrivex.i18n.Language.AC_FrmAnalCent_rgHstry;
            // rgDesktop
            this.rgDesktop.Text = Calrivex.i18n.Language.GLBL_Desktop;
            this.rbDesktop.Text = Calrivex.i18n.Language.GLBL_Desktop;
            this.rbDesktopPrev.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Prev;
            this.rbDesktopHome.Text = "";
            this.rbDesktopNext.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Nxt;
            // rtSidebar
            this.rtSidebar.Text = Calrivex.i18n.Language.AC_FrmAnalCent_SdBr;
            // rgControlPanel
            this.rgControlPanel.Text = Calrivex.i18n.Language.AC_FrmAnalCent_CtrlPnl;
            this.rsbControlPanel.Text = Calrivex.i18n.Language.AC_FrmAnalCent_CtrlPnl;
            // rbExit
            this.rbExit.Description = Calrivex.i18n.Language.GLBL_Exit;
            this.rbExit.Text = Calrivex.i18n.Language.AC_FrmAnalCent_rbExit;
            // rbExecute
            this.rbExecute.Text = Calrivex.i18n.Language.GLBL_Execute;
            // rbSave_ToRepository
            this.rbSave_ToRepository.Text = Calrivex.i18n.Language.AC_FrmAnalCent_btnSvRepo;
            // rbSave_ToDisk
            this.rbSave_ToDisk.Text = Calrivex.i18n.Language.AC_FrmAnalCent_btnSvDsk;
            // rbOpen
            this.rbOpen.Text = Calrivex.i18n.Language.GLBL_Open;
            // rbSave
            this.rbSave.Text = Calrivex.i18n.Language.GLBL_Save;
            // rbSaveStatic_ToDisk
            this.rbSaveStatic_ToDisk.Text = Calrivex.i18n.Language.AC_FrmAnalCent_SvStatDsk;
            // rbSaveStatic_Repository
            this.rbSaveStatic_Repository.Text = Calrivex.i18n.Language.AC_FrmAnalCent_SvStatRepo;
            // rbSaveDashboard
            this.rbSaveDashboard.Text = Calrivex.i18n.Language.AC_FrmAnalCent_saveDshbrd;
            // rbSearchReport
            this.rbSearchReport.Text = Calrivex.i18n.Language.AC_FrmAnalCent_SrcRep;
            // DocumentAttributesButton
            this.DocumentAttributesButton.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Attrbts;
            // rbPlan
            this.rbPlan.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Plan;
            // ribbonButton1
            this.ribbonButton1.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Btn;
            // rcmbTheme
            this.rcmbTheme.Label = Calrivex.i18n.Language.AC_FrmAnalCent_Thm;
            // rbDashboard
            this.rbDashboard.Text = Calrivex.i18n.Language.AC_FrmAnalCent_newDshbrd;
            // rgAnalysis
            this.rgAnalysis.Text = Calrivex.i18n.Language.GLBL_Analysis;
            // rbDuplicate
            this.rbDuplicate.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Duplicate;
            // rbNewWindow
            this.rbNewWindow.Text = Calrivex.i18n.Language.AC_FrmAnalCent_NewWndw;
            // rgView
            this.rgView.Text = Calrivex.i18n.Language.AC_FrmAnalCent_View;
            // rsbTableView
            this.rsbTableView.Text = Calrivex.i18n.Language.GLBL_Table;
            this.rsbTableView.ToolTip = Calrivex.i18n.Language.AC_FrmAnalCent_TTTabVw;
            // rbTableViewNormal
            this.rbTableViewNormal.Text = Calrivex.i18n.Language.AC_FrmAnalCent_TblVwNrm;
            // rbTableViewSum
            this.rbTableViewSum.Text = Calrivex.i18n.Language.AC_FrmAnalCent_TabVwSum;
            // rbTableViewSumRow
            this.rbTableViewSumRow.Text = Calrivex.i18n.Language.AC_FrmAnalCent_TblVwSmRw;
            // rbTableViewSumColumn
            this.rbTableViewSumColumn.Text = Calrivex.i18n.Language.AC_FrmAnalCent_TblVwSmClm;
            // rbTableViewPercentInSeries
            this.rbTableViewPercentInSeries.Text = Calrivex.i18n.Language.AC_FrmAnalCent_TblVwPrcSer;
            // rbTableViewPercentInSet
            this.rbTableViewPercentInSet.Text = Calrivex.i18n.Language.AC_FrmAnalCent_TblVwPrcSet;
            // rbTableViewDifference
            this.rbTableViewDifference.Text = Calrivex.i18n.Language.AC_FrmAnalCent_TblVwDiff;
            // rbTableViewAvearge
            this.rbTableViewAvearge.Text = Calrivex.i18n.Language.AC_FrmAnalCent_TblVwAvg;
            // rbTableViewRank
            this.rbTableViewRank.Text = Calrivex.i18n.Language.AC_FrmAnalCent_TblVwRnk;
            // rbTableViewDissipation
            this.rbTableViewDissipation.Text = Calrivex.i18n.Language.AC_FrmAnalCent_TblVwDsp;
            // rbTableViewSubtotals
            this.rbTableViewSubtotals.Text = Calrivex.i18n.Language.AC_FrmAnalCent_TblVwSbTtl;
            // rbTableViewNone
            this.rbTableViewNone.Text = Calrivex.i18n.Language.AC_FrmAnalCent_TblVwNone;
            // rsbChartView
            this.rsbChartView.Text = Calrivex.i18n.Language.GLBL_Chart;
            this.rsbChartView.ToolTip = Calrivex.i18n.Language.GLBL_Chart;
            // rbChartBar
            this.rbChartBar.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Bar;
            // rbChartBarStacked
            this.rbChartBarStacked.Text = Calrivex.i18n.Language.AC_FrmAnalCent_StckBar;
            // rbChartLine
            this.rbChartLine.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Line;
            // rbChartPie
            this.rbChartPie.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Pie;
            // rbChartArea
            this.rbChartArea.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Area;
            // rbChartRadar
            this.rbChartRadar.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Radar;
            // rbChartPolar
            this.rbChartPolar.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Polar;
            // rbChartNone
            this.rbChartNone.Text = Calrivex.i18n.Language.GLBL_None;
            // rtMdxEditor
            this.rtMdxEditor.Text = Calrivex.i18n.Language.GLBL_Edit;
            // rtDesigner
            this.rtDesigner.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Design;
            // rgTable
            this.rgTable.Text = Calrivex.i18n.Language.GLBL_Table;
            // rsbTableView1
            this.rsbTableView1.Text = Calrivex.i18n.Language.AC_FrmAnalCent_View;
            this.rsbTableView1.ToolTip = Calrivex.i18n.Language.AC_FrmAnalCent_TTTabVw;
            // rbTableViewNormal1
            this.rbTableViewNormal1.Text = Calrivex.i18n.Language.AC_FrmAnalCent_TblVwNrm;
            // rbTableViewSum1
            this.rbTableViewSum1.Text = Calrivex.i18n.Language.AC_FrmAnalCent_TabVwSum;
            // rbTableViewSumRow1
            this.rbTableViewSumRow1.Text = Calrivex.i18n.Language.AC_FrmAnalCent_TblVwSmRw;
            // rbTableViewSumColumn1
            this.rbTableViewSumColumn1.Text = Calrivex.i18n.Language.AC_FrmAnalCent_TblVwSmClm;
            // rbTableViewPercentInSeries1
            this.rbTableViewPercentInSeries1.Text = Calrivex.i18n.Language.AC_FrmAnalCent_TblVwPrcSer;
            // rbTableViewPercentInSet1
            this.rbTableViewPercentInSet1.Text = Calrivex.i18n.Language.AC_FrmAnalCent_TblVwPrcSet;
            // rbTableViewDifference1
            this.rbTableViewDifference1.Text = Calrivex.i18n.Language.AC_FrmAnalCent_TblVwDiff;
            // rbTableViewAvearge1
            this.rbTableViewAvearge1.Text = Calrivex.i18n.Language.AC_FrmAnalCent_TblVwAvg;
            // rbTableViewRank1
            this.rbTableViewRank1.Text = Calrivex.i18n.Language.AC_FrmAnalCent_TblVwRnk;
            // rbTableViewDissipation1
            this.rbTableViewDissipation1.Text = Calrivex.i18n.Language.AC_FrmAnalCent_TblVwDsp;
            // rbTableViewSubtotals1
            this.rbTableViewSubtotals1.Text = Calrivex.i18n.Language.AC_FrmAnalCent_TblVwSbTtl;
            // rbTableViewNone1
            this.rbTableViewNone1.Text = Calrivex.i18n.Language.AC_FrmAnalCent_TblVwNone;
            // rtTableMerge
            this.rtTableMerge.Text = Calrivex.i18n.Language.AC_FrmAnalCent_MergeCells;
            this.rtTableMerge.ToolTip = Calrivex.i18n.Language.AC_FrmAnalCent_MergeCells;
            // rsbTableFormat
            this.rsbTableFormat.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Format;
            this.rsbTableFormat.ToolTip = Calrivex.i18n.Language.AC_FrmAnalCent_NumFrmtInCells;
            // rbTableFormatLocal
            this.rbTableFormatLocal.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Regional;
            // rbTableFormatServer
            this.rbTableFormatServer.Text = Calrivex.i18n.Language.GLBL_Server;
            // rsbTableStyle
            this.rsbTableStyle.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Clr;
            this.rsbTableStyle.ToolTip = Calrivex.i18n.Language.AC_FrmAnalCent_Style;
            // rtTableMax
            this.rtTableMax.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Max;
            // rtTableMin
            this.rtTableMin.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Min;
            // rbTableHotSpot
            this.rbTableHotSpot.Text = Calrivex.i18n.Language.AC_FrmAnalCent_HtSpt;
            // rgChart
            this.rgChart.Text = Calrivex.i18n.Language.GLBL_Chart;
            // rsbChartView1
            this.rsbChartView1.Text = Calrivex.i18n.Language.AC_FrmAnalCent_View;
            this.rsbChartView1.ToolTip = Calrivex.i18n.Language.AC_FrmAnalCent_CrtVw;
            // rbChartBar1
            this.rbChartBar1.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Bar;
            // rbChartBarStacked1
            this.rbChartBarStacked1.Text = Calrivex.i18n.Language.AC_FrmAnalCent_StckBar;
            // rbChartLine1
            this.rbChartLine1.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Line;
            // rbChartPie1
            this.rbChartPie1.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Pie;
            // rbChartArea1
            this.rbChartArea1.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Area;
            // rbChartRadar1
            this.rbChartRadar1.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Radar;
            // rbChartPolar1
            this.rbChartPolar1.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Polar;
            // rbChartNone1
            this.rbChartNone1.Text = Calrivex.i18n.Language.GLBL_None;
            // rbsChartColors
            this.rbsChartColors.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Clr;
            // rbsChartStyle
            this.rbsChartStyle.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Style;
            // rtLegend
            this.rtLegend.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Legend;
            // rtStacked
            this.rtStacked.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Stacked;
            // rtDataValues
            this.rtDataValues.Text = Calrivex.i18n.Language.AC_FrmAnalCent_DtVal;
            // rtMaximum
            this.rtMaximum.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Max;
            // rtAvearge
            this.rtAvearge.Text = Calrivex.i18n.Language.AC_FrmAnalCent_TblVwAvg;
            // rtMinimum
            this.rtMinimum.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Min;
            // rtColumnAsPoint
            this.rtColumnAsPoint.Text = Calrivex.i18n.Language.AC_FrmAnalCent_ClmAsPnt;
            // rsbTrend
            this.rsbTrend.Text = Calrivex.i18n.Language.AC_FrmAnalCent_NoTrndLn;
            // rbNoTrend
            this.rbNoTrend.Text = Calrivex.i18n.Language.AC_FrmAnalCent_NoTrndLn;
            // rbPolynom
            this.rbPolynom.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Polynom;
            // rbLogarithmic
            this.rbLogarithmic.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Logarithmic;
            // rbFourier
            this.rbFourier.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Fourier;
            // rbExponent
            this.rbExponent.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Exponent;
            // rbMovingAverage
            this.rbMovingAverage.Text = Calrivex.i18n.Language.AC_FrmAnalCent_MovAvg;
            // rbPower
            this.rbPower.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Power;
            // numPeriods
            this.numPeriods.Label = Calrivex.i18n.Language.AC_FrmAnalCent_Periods;
            // rgConnection
            this.rgConnection.Text = Calrivex.i18n.Language.GLBL_Settings;
            // rbReportConfiguration
            this.rbReportConfiguration.Text = Calrivex.i18n.Language.GLBL_Report;
            // rbReportConfigurationGraph
            this.rbReportConfigurationGraph.Text = Calrivex.i18n.Language.GLBL_Report;
            // rbReportConfigurationTable
            this.rbReportConfigurationTable.Text = Calrivex.i18n.Language.GLBL_Report;
            // rbAddParameter
            this.rbAddParameter.Text = Calrivex.i18n.Language.GLBL_Add_Parameter;
            // ramSplitSave
            this.ramSplitSave.Text = Calrivex.i18n.Language.GLBL_Save;

            // ramSaveToDisk
            this.ramSaveToDisk.Text = Calrivex.i18n.Language.AC_FrmAnalCent_btnSvDsk;

            // ramSaveToRepository
            this.ramSaveToRepository.Text = Calrivex.i18n.Language.AC_FrmAnalCent_btnSvRepo;

            // DashboardNewGroup_Map
            this.DashboardNewGroup_Map.Text = Calrivex.i18n.Language.FrmAnslysisCenter_Dashboard_Group_New;

            // MapGroup
            this.MapGroup.Text = Calrivex.i18n.Language.FrmAnslysisCenter_Map_Group;
            // DisplayOnMap
            this.DisplayOnMap.Text = Calrivex.i18n.Language.FrmAnslysisCenter_Map_Display;
            // rbDash_Vertical
            this.rbDash_Vertical.Text = Calrivex.i18n.Language.FrmAnslysisCenter_Vertical_orientation;
            // rbDash_Horizontal
            this.rbDash_Horizontal.Text = Calrivex.i18n.Language.FrmAnslysisCenter_Horizontal_orientation;
            // rbDash_Vertical_Map
            this.rbDash_Vertical_Map.Text = Calrivex.i18n.Language.FrmAnslysisCenter_Vertical_orientation;
            // rbDash_Horizontal_Map
            this.rbDash_Horizontal_Map.Text = Calrivex.i18n.Language.FrmAnslysisCenter_Horizontal_orientation;
            // ramNewDashboard
            this.ramNewDashboard.Text = Calrivex.i18n.Language.GLBL_New_dashboard;

            // rbSaveExcel
            this.rbSaveExcel.Text = Calrivex.i18n.Language.GLBL_Export_to_Excel;

            // ramExportToExcel
            this.ramExportToExcel.Text = Calrivex.i18n.Language.GLBL_Export_to_Excel;

            // ramSaveToDiskStatic
            this.ramSaveToDiskStatic.Text = Calrivex.i18n.Language.AC_FrmAnalCent_SvStatDsk;

            // ramSaveToRepositoryStatic
            this.ramSaveToRepositoryStatic.Text = Calrivex.i18n.Language.AC_FrmAnalCent_SvStatRepo;

            // ramPrint
            this.ramPrint.Text = Calrivex.i18n.Language.WINCTRL_PrntPrevCom_Capt;

            // ramOpen
            this.ramOpen.Text = Calrivex.i18n.Language.GLBL_Open;

            // rbDash_AddGroup
            this.rbDash_AddGroup.Text = Calrivex.i18n.Language.FrmAnslysisCenter_Dashboard_AddGroup;
            // rbDash_RemoveGroup
            this.rbDash_RemoveGroup.Text = Calrivex.i18n.Language.FrmAnslysisCenter_Dashboard_RemoveGroup;
            // rbDash_AddPanel
            this.rbDash_AddPanel.Text = Calrivex.i18n.Language.FrmAnslysisCenter_Dashboard_AddPanel;
            // rbDash_RemovePanel
            this.rbDash_RemovePanel.Text = Calrivex.i18n.Language.FrmAnslysisCenter_Dashboard_RemovePanel;
            // rbDash_ChangeOrientation
            this.rbDash_ChangeOrientation.Text = Calrivex.i18n.Language.FrmAnslysisCenter_Dashboard_Change_orientation;
            // LinkParametersButton
            this.LinkParametersButton.Text = Calrivex.i18n.Language.FrmAnslysisCenter_Linked_Parameters;
            // rbAddParameter
            this.rbAddParameter.Text = Calrivex.i18n.Language.FrmAnslysisCenter_Add_Parameter;
            // CopyParametersButton
            this.CopyParametersButton.Text = Calrivex.i18n.Language.FrmAnslysisCenter_Copy_Parameter;
            // CopyParametersButton1
            this.CopyParametersButton1.Text = Calrivex.i18n.Language.FrmAnslysisCenter_Copy_Parameter;
            // DashboardOrientationGroup
            this.DashboardOrientationGroup.Text = Calrivex.i18n.Language.FrmAnslysisCenter_Dashboard_Group_Orientation;
            // DashboardAddGroupsGroup
            this.DashboardAddGroupsGroup.Text = Calrivex.i18n.Language.FrmAnslysisCenter_Dashboard_Group_Group;
            // DashboardAddPanelsGroup
            this.DashboardAddPanelsGroup.Text = Calrivex.i18n.Language.FrmAnslysisCenter_Dashboard_Group_Panel;
            // DashboardNewGroup
            this.DashboardNewGroup.Text = Calrivex.i18n.Language.FrmAnslysisCenter_Dashboard_Group_New;
            // rbDash_Vertical
            this.rbDash_Vertical.Text = Calrivex.i18n.Language.FrmAnslysisCenter_Vertical_orientation;
            // rbDash_Horizontal
            this.rbDash_Horizontal.Text = Calrivex.i18n.Language.FrmAnslysisCenter_Horizontal_orientation;

            // rtTableTooltip
            this.rtTableTooltip.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Tooltip;
            // ribbonTab1
            this.ribbonTab1.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Theme;

            // ribbonGroup2
            this.ribbonGroup2.Text = Calrivex.i18n.Language.GLBL_Group;

            this.navRepository.Button.PanelHeader = Calrivex.i18n.Language.AC_FrmAnalCent_Repo;
            this.navRepository.Button.Text = Calrivex.i18n.Language.AC_FrmAnalCent_Repo;

            this.c1NavBarPanel1.Button.PanelHeader = Calrivex.i18n.Language.AC_FrmAnalCent_OpndDoc;
            this.c1NavBarPanel1.Button.Text = Calrivex.i18n.Language.AC_FrmAnalCent_OpndDoc;

            this.navControlPanel.Button.PanelHeader = Calrivex.i18n.Language.AC_FrmAnalCent_CtrlPnl;

            // rgChart_1
            this.rgChart_1.Text = Calrivex.i18n.Language.GLBL_Chart;
            // rtGraph
            this.rtGraph.Text = Calrivex.i18n.Language.GLBL_Graph;
            // rgTable_1
            this.rgTable_1.Text = Calrivex.i18n.Language.GLBL_Table;
            // rtTable
            this.rtTable.Text = Calrivex.i18n.Language.GLBL_Table;
            // rbPrint
            this.rbPrint.Text = Calrivex.i18n.Language.GLBL_Print;
            // rbExecute
            this.rbExecute.Text = Calrivex.i18n.Language.GLBL_Execute;
            // rsbUndoSingle
            this.rsbUndoSingle.Text = Calrivex.i18n.Language.GLBL_Undo;
            // rsbRedoSingle
            this.rsbRedoSingle.Text = Calrivex.i18n.Language.GLBL_Redo;
            this.navControlPanel.Button.Text = Calrivex.i18n.Language.AC_FrmAnalCent_CtrlPnl;

            this.analysisCenterControl1.BringToFront();
            this.splitter1.BringToFront();
            this.analysisCenterControl1.ApplyTranslations("");

            // rbTableFormatShort
            this.rbTableFormatShort.Text = "1{T}200{D}99 -> 1K";
            // rbTableFormatShortDecimal
            this.rbTableFormatShortDecimal.Text = "1{T}230{D}99 -> 1{D}23K";

            if (documentBrowser != null)
                SetDocumentBrowserText();
        }

        void InitializeSettings()
        {
            Calrivex.Lib.RENDARA.Instance.ActiveConfiguration.ExceptionLoggingUri = Calrivex.Lib.RENDARA.ErrorReportingUri;
            Calrivex.Lib.RENDARA.Instance.ActiveConfiguration.ExceptionLoggingToServerEnabled = true;
            Calrivex.Lib.Configuration.ACSettings ACSettings = Calrivex.Lib.RENDARA.Instance.ActiveConfiguration.AppSettings as Calrivex.Lib.Configuration.ACSettings;
        }

        private void FrmAnalysisCenter_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            Shutdown();
        }

        private void FrmAnalysisCenter_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (!allowFormClose)
            {
                e.Cancel = true;
                Shutdown();
            }
        }

        void InitApplicationStyle()
        {
            Calrivex.Lib.Configuration.ACSettings ACSettings = Calrivex.Lib.RENDARA.Instance.ActiveConfiguration.AppSettings as Calrivex.Lib.Configuration.ACSettings;
            this.ApplicationStyle = ACSettings.ApplicationStyle;

            switch (ApplicationStyle)
            {
                case ("OfficeWhite"):
                    this.VisualStyle = C1.Win.C1Ribbon.VisualStyle.Office2010Blue;
                    this.VisualStyle = C1.Win.C1Ribbon.VisualStyle.Custom;
                    break;
                case ("Office2010Blue"):
                    this.VisualStyle = C1.Win.C1Ribbon.VisualStyle.Office2010Blue;
                    break;
                case ("Office2010Black"):
                    this.VisualStyle = C1.Win.C1Ribbon.VisualStyle.Office2010Black;
                    break;
                case ("Office2010Silver"):
                    this.VisualStyle = C1.Win.C1Ribbon.VisualStyle.Office2010Silver;
                    break;
                case ("Office2007Blue"):
                    this.VisualStyle = C1.Win.C1Ribbon.VisualStyle.Office2007Blue;
                    break;
                case ("Office2007Black"):
                    this.VisualStyle = C1.Win.C1Ribbon.VisualStyle.Office2007Black;
                    break;
                case ("Office2007Silver"):
                    this.VisualStyle = C1.Win.C1Ribbon.VisualStyle.Office2007Silver;
                    break;
                default:
                    this.VisualStyle = C1.Win.C1Ribbon.VisualStyle.Office2010Blue;
                    break;
            }

            this.analysisCenterControl1.VisualStyleChange(ApplicationStyle);

            switch (ApplicationStyle)
            {
                case ("OfficeWhite"):
                    this.c1NavBar1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2010Blue;
                    this.c1NavBar1.VisualStyle = C1.Win.C1Command.VisualStyle.Custom;
                    break;
                case ("Office2010Blue"):
                    this.c1NavBar1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2010Blue;
                    break;
                case ("Office2010Black"):
                    this.c1NavBar1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2010Black;
                    break;
                case ("Office2010Silver"):
                    this.c1NavBar1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2010Silver;
                    break;
                case ("Office2007Blue"):
                    this.c1NavBar1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
                    break;
                case ("Office2007Black"):
                    this.c1NavBar1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Black;
                    break;
                case ("Office2007Silver"):
                    this.c1NavBar1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Silver;
                    break;
                case ("WindowsXP"):
                    this.c1NavBar1.VisualStyle = C1.Win.C1Command.VisualStyle.WindowsXP;
                    break;
                default:
                    this.c1NavBar1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2010Blue;
                    break;
            }

            Color PanelColor = Color.FromArgb(207, 221, 238);
            bool setColors = true;

            switch (ApplicationStyle)
            {
                case ("Office2010Blue"):
                    this.c1NavBar1.BackColor = PanelColor = Color.FromArgb(207, 221, 238);
                    break;
                case ("Office2010Black"):
                    this.c1NavBar1.BackColor = PanelColor = Color.FromArgb(139, 139, 139);
                    break;
                case ("Office2010Silver"):
                    this.c1NavBar1.BackColor = PanelColor = Color.FromArgb(160, 160, 160);
                    break;
                case ("Custom"):
                case ("OfficeWhite"):
                    this.c1NavBar1.BackColor = PanelColor = Color.FromArgb(246, 246, 246);
                    this.c1NavBar1.ForeColor = System.Drawing.Color.Black;
                    break;
                default:
                    setColors = false;
                    break;
            }

            if (setColors) foreach (C1.Win.C1Command.C1NavBarPanel c1NavBarPanel in c1NavBar1.Panels) c1NavBarPanel.BackColor = PanelColor;
        }

        void InitQAT()
        {
            Calrivex.Lib.Configuration.ACSettings ACSettings = Calrivex.Lib.RENDARA.Instance.ActiveConfiguration.AppSettings as Calrivex.Lib.Configuration.ACSettings;
            string CommandString = ACSettings.QAT;
            if (string.IsNullOrEmpty(CommandString))
            {
                // rsbNew
                this.qat.Items.Add(rsbNew);
                // rbOpen
                this.qat.Items.Add(rbOpen);
                // ramFavorites
                this.qat.Items.Add(ramFavorites);
                // rbSaveTo
                this.qat.Items.Add(rbSaveTo);
                // rbPrint
                this.qat.Items.Add(rbPrint);
                // rbDesktop
                this.qat.Items.Add(rbDesktop);
                // rbExecute
                this.qat.Items.Add(rbExecute);
                // rbNewWindow
                this.qat.Items.Add(rbNewWindow);
                // rsbUndoSingle
                this.qat.Items.Add(rsbUndoSingle);
                // rsbRedoSingle
                this.qat.Items.Add(rsbRedoSingle);
                // rsbTableView1
                this.qat.Items.Add(rsbTableView1);
                // rsbChartView1
                this.qat.Items.Add(rsbChartView1);
                // rbReportConfiguration
                this.qat.Items.Add(rbReportConfiguration);
            }
            else
            {
                ParseQATstring();
            }


            this.qat.MenuItems.Add(rsbNew);
            this.qat.MenuItems.Add(rbOpen);
            this.qat.MenuItems.Add(ramFavorites);
            this.qat.MenuItems.Add(rbSaveTo);
            this.qat.MenuItems.Add(rbPrint);
            this.qat.MenuItems.Add(rbDesktop);
            this.qat.MenuItems.Add(rbExecute);
            this.qat.MenuItems.Add(rbNewWindow);
            this.qat.MenuItems.Add(rsbUndoSingle);
            this.qat.MenuItems.Add(rsbRedoSingle);
            this.qat.MenuItems.Add(rsbTableView1);
            this.qat.MenuItems.Add(rsbChartView1);
            this.qat.MenuItems.Add(rbReportConfiguration);
            this.qat.MenuItems.Add(rbExport);
            this.qat.MenuItems.Add(rbEditor);
            this.qat.MenuItems.Add(rbMail);
        }
        void InitAccSettings()
        {
            Calrivex.Lib.Configuration.ACSettings ACSettings = Calrivex.Lib.RENDARA.Instance.ActiveConfiguration.AppSettings as Calrivex.Lib.Configuration.ACSettings;
            rtSidebar.Pressed = ACSettings.SideBarShow;
            this.c1NavBar1.Visible = rtSidebar.Pressed;
            this.ribbon.Qat.BelowRibbon = ACSettings.QatBelowRibbon;
            this.ribbon.Minimized = ACSettings.RibbonMinimized;
        }
    }
}
