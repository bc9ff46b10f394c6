/*
 * Sets which ribbon controls on the analysis form are enabled, pressed or showing which image, and
 * fills several drop-down menus with buttons. SyncMenu_CubePlayerReport reads flags from the
 * active analysis's settings, the selected report's type and mode, whether it has a data
 * structure, and its "GraphSettings" configuration. It sets the report, dashboard, chart and
 * design groups to match, and it writes some defaults back into those settings. The other methods
 * build button lists from the repository, from color schemes and from the embedded table settings.
 * Every generated button uses the same RibbonButtonCommand_Click handler and carries its payload
 * in Tag.
 */
using System.Collections.Generic;
using System.Drawing;
using C1.Win.C1Ribbon;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using static Calrivex.Lib.RENDARA;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Resources;
using Calrivex.Meta.Document;

namespace Calrivex.AC.Center
{
    public partial class FrmAnalysisCenter : C1RibbonForm, Calrivex.i18n.ITranslatable
    {
        #region LoadMenu / CubePlayerReport 
        void SyncMenu_CubePlayerReport(Report selectedReport)
        {
            // With a null report the whole method does nothing, so the ribbon keeps whatever state
            // it had before.
            if (selectedReport != null)
            {
                // The analysis can be a standalone Report or a DashBoard, and the type tests below
                // choose a branch on that. Settings are read from this analysis and also from the
                // selected report.
                IAnalysis selectedAnalysis = analysisCenterControl1.ActiveAnalysis;

                // A Simple report cannot be executed. Every other ReportTypeEnum value enables the
                // execute button.
                rbExecute.Enabled = selectedReport.ReportType != ReportTypeEnum.Simple;
                // The designer toggle is only turned on here when both flags are true. If either
                // is false this line leaves Enabled as it was. Pressed, on the next step, follows
                // the visible flag alone.
                if (selectedAnalysis.Settings.GetValue("design.elements.visiable", false) && selectedAnalysis.Settings.GetValue("design.elements.allow", false))
                {
                    rtDesigner.Enabled = true;
                }
                rtDesigner.Pressed = selectedAnalysis.Settings.GetValue("design.elements.visiable", false);
                rtMdxEditor.Enabled = true;
                // The MDX editor shows as pressed only when it is both allowed and visible.
                // Otherwise both flags are written back to the settings as false, so later syncs
                // keep it off until something sets them again.
                if (selectedAnalysis.Settings.GetValue("design.editor.allow", false) && selectedAnalysis.Settings.GetValue("design.editor.visiable", false))
                {
                    rtMdxEditor.Pressed = true;
                }
                else
                {
                    rtMdxEditor.Pressed = false;
                    selectedAnalysis.Settings.SetValue("design.editor.visiable", false);
                    selectedAnalysis.Settings.SetValue("design.editor.allow", false);
                }
                // In the standalone-report branch the dashboard editing groups are always
                // disabled. Undo and redo come from the report itself, not from a query.
                if (selectedAnalysis is Report)
                {
                    // Without a data structure there is nothing to configure, so the table, graph
                    // and analysis parameter groups are disabled. The data-structure branch below
                    // enables them.
                    if (((PlayerReport)selectedAnalysis).DataStructure == null)
                    {
                        rsbUndoSingle.Enabled = ((PlayerReport)selectedAnalysis).CanUndo;
                        rsbRedoSingle.Enabled = ((PlayerReport)selectedAnalysis).CanRedo;
                        DashboardAddGroupsGroup.Enabled = false;
                        DashboardAddPanelsGroup.Enabled = false;
                        DashboardOrientationGroup.Enabled = false;
                        DashboardNewGroup.Enabled = true;
                        rgDashboardParmeters.Enabled = false;
                        rbReportConfiguration.Enabled = false;
                        rbReportConfigurationTable.Enabled = false;
                        rbReportConfigurationGraph.Enabled = false;
                        rgTableSetting.Enabled = false;
                        rgGraphSettings.Enabled = false;
                        rgAnalysisParmeters.Enabled = false;
                        DashboardNewGroup.Enabled = true;
                    }
                    else
                    {
                        rsbUndoSingle.Enabled = ((PlayerReport)selectedAnalysis).CanUndo;
                        rsbRedoSingle.Enabled = ((PlayerReport)selectedAnalysis).CanRedo;
                        DashboardAddGroupsGroup.Enabled = false;
                        DashboardAddPanelsGroup.Enabled = false;
                        DashboardOrientationGroup.Enabled = false;
                        DashboardNewGroup.Enabled = true;
                        rgDashboardParmeters.Enabled = false;
                        rbReportConfiguration.Enabled = true;
                        rbReportConfigurationTable.Enabled = true;
                        rbReportConfigurationGraph.Enabled = true;
                        rgTableSetting.Enabled = true;
                        rgGraphSettings.Enabled = true;
                        rgAnalysisParmeters.Enabled = true;
                        DashboardNewGroup.Enabled = true;
                    }
                }
                else if (selectedAnalysis is DashBoard)
                {
                    // In the dashboard branch, undo and redo come from the Query of the
                    // dashboard's selected report. The add-group, add-panel and orientation groups
                    // are enabled whether or not a data structure exists.
                    DashBoard selectedDashboard = selectedAnalysis as DashBoard;
                    if (((PlayerReport)selectedReport).DataStructure == null)
                    {
                        if (selectedReport != null && ((PlayerReport)selectedReport).Query != null)
                        {
                            rsbUndoSingle.Enabled = ((PlayerReport)selectedDashboard.SelectedReport).Query.CanUndo;
                            rsbRedoSingle.Enabled = ((PlayerReport)selectedDashboard.SelectedReport).Query.CanRedo;
                        }
                        DashboardAddGroupsGroup.Enabled = true;
                        DashboardAddPanelsGroup.Enabled = true;
                        DashboardOrientationGroup.Enabled = true;
                        DashboardNewGroup.Enabled = true;
                        rbReportConfiguration.Enabled = false;
                        rbReportConfigurationTable.Enabled = false;
                        rbReportConfigurationGraph.Enabled = false;
                        rgTableSetting.Enabled = false;
                        rgGraphSettings.Enabled = false;
                        rgTable_1.Enabled = false;
                        rgChart_1.Enabled = false;
                        rgAnalysisParmeters.Enabled = false;
                        // These enable states are provisional. The chart block further down
                        // overrides several of them, depending on the visualization mode.
                        rgDashboardParmeters.Enabled = false;
                    }
                    else
                    {
                        if (selectedReport != null && ((PlayerReport)selectedReport).Query != null)
                        {
                            rsbUndoSingle.Enabled = ((PlayerReport)selectedDashboard.SelectedReport).Query.CanUndo;
                            rsbRedoSingle.Enabled = ((PlayerReport)selectedDashboard.SelectedReport).Query.CanRedo;
                        }
                        DashboardAddGroupsGroup.Enabled = true;
                        DashboardAddPanelsGroup.Enabled = true;
                        DashboardOrientationGroup.Enabled = true;
                        DashboardNewGroup.Enabled = true;
                        rbReportConfiguration.Enabled = true;
                        rbReportConfigurationTable.Enabled = true;
                        rbReportConfigurationGraph.Enabled = true;
                        rgTableSetting.Enabled = true;
                        rgGraphSettings.Enabled = true;
                        rgTable_1.Enabled = true;
                        rgChart_1.Enabled = true;
                        rgAnalysisParmeters.Enabled = true;
                        rgDashboardParmeters.Enabled = true;
                        DashboardNewGroup.Enabled = true;
                    }
                }
                // The table part of the ribbon is synced first. The chart logic below then runs
                // against the report's graph configuration.
                SyncMenu_Table(selectedReport);
                // The chart block reads this configuration object for graph type, toggles, trend
                // settings, label and legend.
                IGenericConfiguration settings = ((PlayerReport)selectedReport).Settings.GetValue<IGenericConfiguration>("GraphSettings");
                rbChartNone.Enabled =
                rbChartNone1.Enabled = selectedReport.Mode != VisualizationModeEnum.TableAndGraph;
                // && binds tighter than ||, so this reads (DataStructure != null && Mode == TableAndGraph)
                // || Mode == Graph. Graph mode enters the chart branch even when DataStructure is
                // null.
                if (((PlayerReport)selectedReport).DataStructure != null && selectedReport.Mode == VisualizationModeEnum.TableAndGraph || selectedReport.Mode == VisualizationModeEnum.Graph)
                {
                    // Graph mode, or TableAndGraph with a data structure, enables the report and
                    // dashboard configuration groups again, even where the branches above had just
                    // disabled them.
                    rbChartNone.Enabled = rbChartNone1.Enabled = true;
                    if (selectedAnalysis is Report)
                    {
                        rbReportConfiguration.Enabled = true;
                        rbReportConfigurationTable.Enabled = true;
                        rbReportConfigurationGraph.Enabled = true;
                        rgTableSetting.Enabled = true;
                        rgGraphSettings.Enabled = true;
                        rgTable_1.Enabled = true;
                        rgChart_1.Enabled = true;
                        rgAnalysisParmeters.Enabled = true;
                    }
                    else if (selectedAnalysis is DashBoard)
                    {
                        DashboardAddGroupsGroup.Enabled = true;
                        DashboardAddPanelsGroup.Enabled = true;
                        DashboardOrientationGroup.Enabled = true;
                        DashboardNewGroup.Enabled = true;
                        rbReportConfiguration.Enabled = true;
                        rbReportConfigurationTable.Enabled = true;
                        rbReportConfigurationGraph.Enabled = true;
                        rgTableSetting.Enabled = true;
                        rgGraphSettings.Enabled = true;
                        rgTable_1.Enabled = true;
                        rgChart_1.Enabled = true;
                        rgAnalysisParmeters.Enabled = true;
                        rgDashboardParmeters.Enabled = true;
                    }
                        
                    rtDataValues.Enabled = true;
                    rtLegend.Enabled = true;
                    // GraphType values 0 to 5 pick the image of line, pie, bar, area, polar or
                    // radar for both chart-view split buttons. Any other value shows the "none"
                    // image. For example, GraphType 2 with ShowStacked true shows the stacked-bar
                    // image.
                    switch (settings.GetValue<int>("GraphType"))
                    {
                        case 0:
                            rsbChartView.LargeImage = rsbChartView1.LargeImage = rbChartLine1.LargeImage;
                            break;
                        case 1:
                            rsbChartView.LargeImage = rsbChartView1.LargeImage = rbChartPie1.LargeImage;
                            break;
                        case 2:
                            // rtColumnAsPoint.Pressed is read here before it is set from
                            // "TrendStacked" a few lines down. The stacked image therefore depends
                            // on the toggle state left from the previous sync.
                            if (!rtColumnAsPoint.Pressed && settings.GetValue<bool>("ShowStacked"))
                            {
                                rsbChartView.LargeImage = rsbChartView1.LargeImage = rbChartBarStacked1.LargeImage;
                            }
                            else
                            {
                                rsbChartView.LargeImage = rsbChartView1.LargeImage = rbChartBar1.LargeImage;
                            }
                            break;
                        case 3:
                            rsbChartView.LargeImage = rsbChartView1.LargeImage = rbChartArea1.LargeImage;
                            break;
                        case 4:
                            rsbChartView.LargeImage = rsbChartView1.LargeImage = rbChartPolar1.LargeImage;
                            break;
                        case 5:
                            rsbChartView.LargeImage = rsbChartView1.LargeImage = rbChartRadar1.LargeImage;
                            break;
                        default:
                            rsbChartView.LargeImage = rsbChartView1.LargeImage = rbChartNone1.LargeImage;
                            break;
                    }
                    // The minimum, average, maximum and column-as-point toggles mirror the boolean
                    // values stored in GraphSettings.
                    rtMinimum.Pressed = settings.GetValue<bool>("ShowMin");
                    rtAvearge.Pressed = settings.GetValue<bool>("ShowAverage");
                    rtMaximum.Pressed = settings.GetValue<bool>("ShowMax");
                    rtColumnAsPoint.Pressed = settings.GetValue<bool>("TrendStacked");
                    // With a trend on, the periods box is enabled and filled from "TrendPeriods".
                    // A stored 0 is replaced by 3 in both the box and the settings, so the next
                    // sync reads 3. The trend button shows the stored forecast type as its text.
                    if (settings.GetValue<bool>("ShowTrend"))
                    {
                        numPeriods.Enabled = true;
                        numPeriods.ValueIsNull = false;
                        numPeriods.Value = settings.GetValue<int>("TrendPeriods");
                        if (numPeriods.Value == 0)
                        {
                            settings.SetValue("TrendPeriods", 3);
                            numPeriods.Value = 3;
                        }
                        rsbTrend.Text = settings.GetValue<string>("TrendForecastType");
                    }
                    else
                    {
                        // With no trend, the periods box is disabled and cleared to null, and the
                        // trend button shows the no-trend caption.
                        numPeriods.Enabled = false;
                        numPeriods.ValueIsNull = true;
                        rsbTrend.Text = rbNoTrend.Text;
                    }
                    // Both chart groups end up enabled whatever value ShowMeasurePair has.
                    if (settings.GetValue<bool>("ShowMeasurePair"))
                    {
                        rgChart.Enabled = true;
                        rgChart_1.Enabled = true;
                    }
                    else
                    {
                        rgChart.Enabled = true;
                        rgChart_1.Enabled = true;
                    }

                    // Stacked shows as pressed only when ShowStacked is true and column-as-point
                    // is not pressed. Column-as-point has just been set from "TrendStacked".
                    rtStacked.Pressed = !rtColumnAsPoint.Pressed && settings.GetValue<bool>("ShowStacked");
                    // The data-values toggle uses the Label object stored in GraphSettings when
                    // there is one. Otherwise it falls back to the report's own
                    // GraphSettings.Label.
                    if (settings.GetValue<GraphLabel>("Label") != null)
                    {
                        rtDataValues.Pressed = settings.GetValue<GraphLabel>("Label").Enabled;
                    }
                    else
                    {
                        rtDataValues.Pressed = selectedReport.GraphSettings.Label.Enabled;
                    }
                    // The legend toggle follows the same rule: use the stored Legend when present,
                    // otherwise the report's GraphSettings.Legend.
                    if (settings.GetValue<GraphLegend>("Legend") != null)
                    {
                        rtLegend.Pressed = settings.GetValue<GraphLegend>("Legend").Enabled;
                    }
                    else
                    {
                        rtLegend.Pressed = selectedReport.GraphSettings.Legend.Enabled;
                    }
                    // Stacking and the min/max/average lines exclude each other. Stacked is
                    // enabled only when none of column-as-point, minimum, maximum or average is
                    // pressed and no trend is shown. Each of minimum, maximum and average is
                    // enabled only while stacked is not pressed. For example, ShowMin true presses
                    // minimum, which disables stacked.
                    rtStacked.Enabled = !rtColumnAsPoint.Pressed && !rtMinimum.Pressed && !rtMaximum.Pressed && !rtAvearge.Pressed && !settings.GetValue<bool>("ShowTrend");
                    rtMinimum.Enabled = !rtStacked.Pressed;
                    rtMaximum.Enabled = !rtStacked.Pressed;
                    rtAvearge.Enabled = !rtStacked.Pressed;
                    rtColumnAsPoint.Enabled = true;
                    rsbTrend.Enabled = true;
                }
                else if (((PlayerReport)selectedReport).DataStructure == null)
                {
                    rtStacked.Enabled = false;
                    rtDataValues.Enabled = false;
                    rtLegend.Enabled = false;
                    rtMinimum.Enabled = false;
                    rtMaximum.Enabled = false;
                    rtAvearge.Enabled = false;
                    rtColumnAsPoint.Enabled = false;
                    rsbTrend.Enabled = false;
                    numPeriods.Enabled = false;
                    if (selectedAnalysis is Report)
                    {
                        rbReportConfiguration.Enabled = false;
                        rbReportConfigurationTable.Enabled = false;
                        rbReportConfigurationGraph.Enabled = false;
                        rgTableSetting.Enabled = false;
                        rgGraphSettings.Enabled = false;
                        rgAnalysisParmeters.Enabled = false;
                        // Here the dashboard tab itself stays enabled for a standalone report,
                        // even though its groups were disabled earlier.
                        DashboardRibbonTab.Enabled = true;
                    }
                    else if (selectedAnalysis is DashBoard)
                    {
                        DashboardAddGroupsGroup.Enabled = true;
                        DashboardAddPanelsGroup.Enabled = true;
                        DashboardOrientationGroup.Enabled = true;
                        DashboardNewGroup.Enabled = true;
                        rbReportConfiguration.Enabled = false;
                        rbReportConfigurationTable.Enabled = false;
                        rbReportConfigurationGraph.Enabled = false;
                        rgTableSetting.Enabled = false;
                        rgGraphSettings.Enabled = false;
                        rgAnalysisParmeters.Enabled = false;
                        rgDashboardParmeters.Enabled = false;
                        DashboardNewGroup.Enabled = true;
                    }
                }
                else
                {

                    // A data structure exists but the mode has no graph, for example table only.
                    // The chart toggles are off, table configuration is enabled and graph
                    // configuration is disabled.
                    rtStacked.Enabled = false;
                    rtDataValues.Enabled = false;
                    rtLegend.Enabled = false;
                    rtMinimum.Enabled = false;
                    rtMaximum.Enabled = false;
                    rtAvearge.Enabled = false;
                    rtColumnAsPoint.Enabled = false;
                    rsbTrend.Enabled = false;
                    numPeriods.Enabled = false;
                    if (selectedAnalysis is Report)
                    {
                        rbReportConfiguration.Enabled = true;
                        rbReportConfigurationTable.Enabled = true;
                        rbReportConfigurationGraph.Enabled = false;
                        rgTableSetting.Enabled = true;
                        rgGraphSettings.Enabled = false;
                        rgAnalysisParmeters.Enabled = true;
                    }
                    else if (selectedAnalysis is DashBoard)
                    {
                        DashboardAddGroupsGroup.Enabled = true;
                        DashboardAddPanelsGroup.Enabled = true;
                        DashboardOrientationGroup.Enabled = true;
                        DashboardNewGroup.Enabled = true;
                        rbReportConfiguration.Enabled = true;
                        rbReportConfigurationTable.Enabled = true;
                        rbReportConfigurationGraph.Enabled = false;
                        rgTableSetting.Enabled = true;
                        rgGraphSettings.Enabled = false;
                        rgAnalysisParmeters.Enabled = true;
                        rgDashboardParmeters.Enabled = true;
                    }
                }
                // Last step: the selected report's own allow flags set the design buttons,
                // overriding the decisions above. Elements-allow enables both the designer and the
                // MDX editor. Editor-allow alone enables only the editor. If neither is set, both
                // buttons keep their current state.
                if (((PlayerReport)selectedReport).Settings.GetValue<bool>("design.elements.allow"))
                {
                    rtDesigner.Enabled = true;
                    rtMdxEditor.Enabled = true;
                }
                else if (((PlayerReport)selectedReport).Settings.GetValue<bool>("design.editor.allow"))
                {
                    rtDesigner.Enabled = false;
                    rtMdxEditor.Enabled = true;
                }
            }
        }

        void SyncMenu_New()
        {
            // The connections are gathered by kind so that each kind appears as its own block in
            // the "new" menu, with separators between the blocks.
            List<IConnectionData> olapConnectionData = new List<IConnectionData>();
            List<IConnectionData> soapConnectionData = new List<IConnectionData>();
            List<IConnectionData> sqlConnectionData = new List<IConnectionData>();
            olapConnectionData.AddRange(Lib.RENDARA.Repository.GetAll<OlapConnectionData>());
            soapConnectionData.AddRange(Lib.RENDARA.Repository.GetAll<SoapConnectionData>());
            sqlConnectionData.AddRange(Lib.RENDARA.Repository.GetAll<MicrosoftSqlConnectionData>());
            RibbonButton button;
            RibbonSeparator rSep1 = new RibbonSeparator();
            int i = 0;
            // The menu is rebuilt from scratch on each call, so connections that have been removed
            // from the repository disappear.
            rsbNew.Items.Clear();
            foreach (IConnectionData cdata in olapConnectionData)
            {
                // Connections with an empty caption get no button. The counter only advances when
                // a button is added, so names stay consecutive.
                if (cdata.Caption != string.Empty)
                {
                    button = new RibbonButton(cdata.Caption);
                    // One counter is shared across all three blocks, which keeps names unique. For
                    // example, two OLAP and one SOAP connection give rbNew_0, rbNew_1 and rbNew_2.
                    button.Name = "rbNew_" + (i++);
                    button.SmallImage = Media.designer_cfg;
                    // The click handler gets the connection data back from Tag and opens a new
                    // report on it.
                    button.Tag = cdata;
                    button.Click += RibbonButtonCommand_Click;
                    rsbNew.Items.Add(button);
                }
            }
            // The separator depends on the list counts, not on the buttons added. An OLAP list
            // holding only empty-caption entries still adds a separator.
            if (olapConnectionData.Count > 0 && soapConnectionData.Count > 0)
            {
                rsbNew.Items.Add(rSep1);
            }
            foreach (IConnectionData cdata in soapConnectionData)
            {
                if (cdata.Caption != string.Empty)
                {
                    button = new RibbonButton(cdata.Caption);
                    button.Name = "rbNew_" + (i++);
                    button.SmallImage = Media.designer_cfg;
                    button.Tag = cdata;
                    button.Click += RibbonButtonCommand_Click;
                    rsbNew.Items.Add(button);
                }
            }
            // The SQL block gets a leading separator only when at least one OLAP or SOAP
            // connection exists and there is at least one SQL connection.
            if (olapConnectionData.Count > 0 || soapConnectionData.Count > 0)
            {
                if (sqlConnectionData.Count > 0)
                {
                    rsbNew.Items.Add(new RibbonSeparator());
                }
            }
            foreach (IConnectionData cdata in sqlConnectionData)
            {
                if (cdata.Caption != string.Empty)
                {
                    button = new RibbonButton(cdata.Caption);
                    button.Name = "rbNew_" + (i++);
                    button.SmallImage = Media.designer_cfg;
                    button.Tag = cdata;
                    button.Click += RibbonButtonCommand_Click;
                    rsbNew.Items.Add(button);
                }
            }
        }

        void SyncMenu_ControlPanel()
        {
            // The control-panel drop-down is filled from the repository explorer's list, with
            // "rbLoadControlPanel_" as the button name prefix.
            SyncMenu_PopulateDropDown(rsbControlPanel, repositoryExplorerControl1.ControlPanels, "rbLoadControlPanel_", Media.controlPanel_cfg);

            // The split button's text shows the active control panel's name, or an empty string
            // when none is active.
            rsbControlPanel.Text = (controlPanelControl1.ActiveControlPanel != null ? controlPanelControl1.ActiveControlPanel.Name : string.Empty);
        }

        void SyncMenu_Chart()
        {
            // The chart style, chart color and table style drop-downs are filled in this order.
            // The styles and colors menus each get two populate calls.
            SyncMenu_PopulateDropDown(rbsChartStyle, repositoryExplorerControl1.ChartStyles, "rbLoadChartStyle_", Media.book);
            SyncMenu_PopulateDropDown(rbsChartColors, repositoryExplorerControl1.ChartColors, "rbLoadChartColors_", Media.book);
            SyncMenu_PopulateTableDropDownStyles(rsbTableStyle, repositoryExplorerControl1.TableStyles, "rbLoadTableStyle_", Media.book);
            SyncMenu_PopulateChartDropDownStyles(rbsChartStyle, repositoryExplorerControl1.ChartStyles, "rbLoadChartStyle_", Media.book);
            SyncMenu_PopulateChartDropDownColors(rbsChartColors, repositoryExplorerControl1.ChartColors, "rbLoadChartColors_", Media.book);
        }

        /// <summary>
        /// The button list comes from the color schemes known to a new ColorSchemaManager. None of
        /// the parameters other than the target button and the prefix affect the result.
        /// </summary>
        void SyncMenu_PopulateChartDropDownColors(RibbonSplitButton rbsChartColors, Dictionary<string, IExecutableCommand> dictionary, string p, Bitmap bitmap)
        {
            ColorSchemaManager colorManager = new ColorSchemaManager();
            List<string> embededColorNames = GraphColorSchema.EmbededColorNames;
            List<string> embededColors = GraphColorSchema.EmbededColors;
            int i = 0;
            RibbonButton button;
            // Each scheme name gets one button. Its name is the prefix plus the scheme name and
            // its Tag is the name itself, so the click handler can pick the scheme by name.
            foreach (string name in colorManager.AvailableSchemes)
            {
                button = new RibbonButton(name, Media.book);
                // Buttons are added after whatever items the split button already holds.
                rbsChartColors.Items.Add(button);
                button.Name = p + name;
                button.Tag = name;
                button.Click += RibbonButtonCommand_Click;
                ++i;
            }
        }

        /// <summary>
        /// Two parallel arrays drive this menu: the embedded setting names give the captions, and
        /// EmbededSettings gives the payload at the same index.
        /// </summary>
        void SyncMenu_PopulateTableDropDownStyles(RibbonSplitButton rbsTableStyle, Dictionary<string, IExecutableCommand> dictionary, string p, Bitmap bitmap)
        {
            string[] embededTableSettings = TableSettings.EmbededSettings;
            int i = 0;
            RibbonButton button;
            foreach (string settingName in TableSettings.EmbededSettingNames)
            {
                button = new RibbonButton(settingName, Media.book);
                rbsTableStyle.Items.Add(button);
                button.Name = p + settingName;
                // Tag holds the setting stored at the caption's index. For example, the third name
                // gets embededTableSettings[2], so EmbededSettings must have at least as many
                // entries as there are names.
                button.Tag = embededTableSettings[i];
                button.Click += RibbonButtonCommand_Click;
                ++i;
            }
        }
        #endregion
    }
}
