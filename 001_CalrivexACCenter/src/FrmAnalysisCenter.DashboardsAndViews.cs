/*
 * Builds new dashboards from the active analysis and applies the ribbon's chart and table view
 * choices to a report. The dashboard builders clone or create reports and give each its own
 * ReportGroup with a share of the layout (lag). They add the groups to a DashBoard, open it
 * through analysisCenterControl1.ShowAnalysis, and then queue a ChangeLayoutCommand on RENDARA for
 * the returned window. The view handlers strip a trailing "1" from the ribbon item name so paired
 * buttons act alike. They change the report's Mode and settings between BeginInit and EndInit,
 * then mirror the choice onto the active report's GeoQuery when one exists. A separate dialog step
 * edits connection data and can open a new analysis in design.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using C1.Win.C1Ribbon;
using Calrivex.Lib;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Core;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Layout;
using Calrivex.Lib.Map;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Mdx;
using Calrivex.Lib.WinControls;
using Calrivex.Lib.WinControls.Commands;
using Calrivex.Lib.WinControls.Forms;
using Calrivex.Meta.Document;
using Calrivex.Meta.Presentation;
using Calrivex.Orion.Documents;
using Calrivex.i18n;
using LayoutOrientationEnum = Calrivex.Lib.Layout.LayoutOrientationEnum;
using ReportTypeEnum = Calrivex.Meta.Document.ReportTypeEnum;

namespace Calrivex.AC.Center
{
    /// <summary>
    /// <c>FrmAnalysisCenter</c>
    /// </summary>
    public partial class FrmAnalysisCenter : C1RibbonForm, ITranslatable
    {
        #region Methods      


        /// <summary>
        /// Builds a two-group dashboard from an active map report: a clone of the map and an empty
        /// panel, each with a group share of 50. If the active analysis is not a Report in Map
        /// mode, the dashboard is built but never shown.
        /// </summary>
        private void NewDashboardFromMap(LayoutOrientationEnum orientation)
        {
            DashBoard dashboard = new DashBoard("New dashboard", orientation);
            if (analysisCenterControl1.ActiveAnalysis != null)
            {
                if (analysisCenterControl1.ActiveAnalysis is Report)
                {
                    Report activeReport = analysisCenterControl1.ActiveAnalysis as Report;
                    if (activeReport.Mode == VisualizationModeEnum.Map)
                    {
                        int lag = 50;

                        // The clone gets a fresh key so it does not collide with the source report
                        // inside the dashboard, and it is marked Drillable.
                        Report newReport = DocumentFactory.CloneReport(activeReport,false) as Report;
                        newReport.Identification.Key = Guid.NewGuid().ToString();
                        newReport.ReportType = ReportTypeEnum.Drillable;
                        ReportGroup group2 = new ReportGroup(newReport.Key, lag);
                        newReport.Lag = 100;
                        group2.Add(newReport);


                        dashboard.ReportGroups.Add(group2);

                        // The second report is a blank XMLA/SimpleMdx query that the user fills in
                        // later; its caption follows the orientation.
                        Report rep2 = new Report();

                        if (orientation == LayoutOrientationEnum.Vertical)
                        {
                            rep2.Caption = "New group";
                        }
                        else
                        {
                            rep2.Caption = "New panel";
                        }
                        rep2.Lag = 100;
                        rep2.Identification.Key = Guid.NewGuid().ToString();
                        rep2.Query.Provider = new XmlaDataProvider();
                        rep2.Query.QueryCommand = new SimpleMdx();
                        ReportGroup group3 = new ReportGroup(rep2.Key, 50);
                        group3.Add(rep2);
                        dashboard.ReportGroups.Add(group3);

                        if (orientation == LayoutOrientationEnum.Vertical)
                        {
                            dashboard.Orientation = LayoutOrientationEnum.Vertical;
                        }
                        IDocumentWindow window = analysisCenterControl1.ShowAnalysis(dashboard);
                        // The layout command is queued after ShowAnalysis because it needs the
                        // window that ShowAnalysis returns.
                        RENDARA.Enqueue(new ChangeLayoutCommand(ChangeLayoutCommand.ChangeLayoutEnum.ChangeDashboardLayout, "", window));
                        return;

                    }
                }
            }
        }

        /// <summary>
        /// Builds a dashboard from whatever is active. For a map report, it adds one group per
        /// selected geo member. For a plain report or a dashboard, it adds a copy of the report or
        /// of the dashboard's selected report next to a blank panel. With nothing active, it adds
        /// two blank panels.
        /// </summary>
        private void NewDashboard(LayoutOrientationEnum orientation)
        {
            DashBoard dashboard = new DashBoard("New dashboard", orientation);

            Report activeReport = null;

            if (analysisCenterControl1.ActiveAnalysis != null)
            {
                if (analysisCenterControl1.ActiveAnalysis is Report)
                {
                    Report activeRep = analysisCenterControl1.ActiveAnalysis as Report;
                    if (activeRep.Mode == VisualizationModeEnum.Map)
                    {
                        // A map report with no geo query or no selected members yields no
                        // dashboard at all.
                        if (activeRep.GeoQuery == null || activeRep.GeoQuery.SelectedMembers.Count == 0)
                        {
                            return;
                        }

                        // Counts the selected members so they can split the layout evenly.
                        int count = 0;
                        foreach (GeoMember member in activeRep.GeoQuery)
                        {
                            if (member.IsSelected)
                            {
                                count++;
                            }
                        }
                        // Integer division: with 3 selected members each group gets 100 / 3 = 33,
                        // for 99 in total. With 1 member the single group gets 100.
                        int lag = 100 / count;

                        

                        foreach (GeoMember member in activeRep.GeoQuery)
                        {
                            if (member.IsSelected)
                            {
                                // Each selected member's own report is cloned under a fresh key. A
                                // graph-only clone is widened to TableAndGraph, so the dashboard
                                // panel shows both.
                                Report newReport = DocumentFactory.CloneReport(member.Report,false) as Report;
                                newReport.Identification.Key = Guid.NewGuid().ToString();
                                newReport.ReportType = ReportTypeEnum.Drillable;
                                if (newReport.Mode == VisualizationModeEnum.Graph)
                                {
                                    newReport.Mode = VisualizationModeEnum.TableAndGraph;
                                }
                                ReportGroup group = new ReportGroup(newReport.Key, lag);
                                newReport.Lag = 100;
                                group.Add(newReport);
                                

                                dashboard.ReportGroups.Add(group);
                            }
                        }


                        if (orientation == LayoutOrientationEnum.Vertical)
                        {
                            dashboard.Orientation = LayoutOrientationEnum.Vertical;
                        }
                        IDocumentWindow mapWindow = analysisCenterControl1.ShowAnalysis(dashboard);
                        RENDARA.Enqueue(new ChangeLayoutCommand(ChangeLayoutCommand.ChangeLayoutEnum.ChangeDashboardLayout, "", mapWindow));
                        return;

                    }

                   
                    // Reached only for a non-map Report: the new report is built from the active
                    // one, so the original document is left in place.
                    activeReport = new Report(analysisCenterControl1.ActiveAnalysis as Report, true, false, false);
                }
                else if (analysisCenterControl1.ActiveAnalysis is DashBoard)
                {
                    
                    activeReport = new Report((analysisCenterControl1.ActiveAnalysis as DashBoard).SelectedReport, true, false, false);
                }
                else
                {
                    // Any other kind of active analysis is ignored and no dashboard is opened.
                    return;
                }
                
            }
            else
            {
                activeReport = new Report();
                activeReport.Query.Provider = new XmlaDataProvider();
                activeReport.Query.QueryCommand = new SimpleMdx();
               
                if(orientation == LayoutOrientationEnum.Vertical)
                {
                    activeReport.Caption = "New group";
                }
                else
                {
                    activeReport.Caption = "New panel";
                }
                
            }
            // Every path above reaches this point with a report that still needs a new key and a
            // full inner lag.
            activeReport.Identification.Key = Guid.NewGuid().ToString();
            activeReport.Lag = 100;

            
            Report rep2 = new Report();

            if (orientation == LayoutOrientationEnum.Vertical)
            {
                rep2.Caption = "New group";
            }
            else
            {
                rep2.Caption = "New panel";
            }
            rep2.Lag = 100;
            rep2.Identification.Key = Guid.NewGuid().ToString();
            rep2.Query.Provider = new XmlaDataProvider();
            rep2.Query.QueryCommand = new SimpleMdx();

            // The two groups split the dashboard equally, 50 and 50.
            ReportGroup group2 = new ReportGroup(activeReport.Key, 50);
            ReportGroup group3 = new ReportGroup(rep2.Key, 50);

            group2.Add(activeReport);
            group3.Add(rep2);

            dashboard.ReportGroups.Add(group2);
            dashboard.ReportGroups.Add(group3);


            IDocumentWindow window = analysisCenterControl1.ShowAnalysis(dashboard);
            RENDARA.Enqueue(new ChangeLayoutCommand(ChangeLayoutCommand.ChangeLayoutEnum.ChangeDashboardLayout, "", window));
        }

        /// <summary>
        /// this method handles click events which are related to
        /// showing chart characteristics
        /// </summary>
        private void HandleButton_ChartView(RibbonItem rb, IAnalysis r, IGenericConfiguration graphConfig)
        {
            // The wait cursor is cleared at the end of the method, after the mode, styling and
            // refresh steps.
            UseWaitCursor = true;
            
            Report a = (Report)r;
            
            // Example: "rbChartBar1" and "rbChartBar" both become "rbchartbar", so the duplicate
            // ribbon buttons share one set of cases.
            string rbname = rb.Name.EndsWith("1")?rb.Name.Substring(0,rb.Name.Length-1).ToLower():rb.Name.ToLower();
            bool stacked = false;

            a.BeginInit();

            // Inside a dashboard, the report is only toggled between table-only and combined
            // view.
            if(a.IsDashboardReport)
            {
                if(rbname == "rbchartnone")
                {
                    a.Mode = VisualizationModeEnum.Table;
                }
                else
                {
                    a.Mode = VisualizationModeEnum.TableAndGraph;
                }
            }
            else if(rbname == "rbchartnone")
            {
                a.Mode = VisualizationModeEnum.Table;
            }
            else if(a.Mode == VisualizationModeEnum.Table)
            {
                a.Mode = VisualizationModeEnum.Graph;
            }
            else if (a.Mode != VisualizationModeEnum.Graph)
            {
                a.Mode = VisualizationModeEnum.TableAndGraph;
            }

            // Default colors and style are loaded only for the Analysis Center (AC), and only when
            // the report has none of its own.
            if (a.GraphSettings.ColorSchema == null && RENDARA.Product == RENDARA.ProductEnum.AC)
            {
                LoadChartColors(((ACSettings)RENDARA.Instance.ActiveConfiguration.AppSettings).ChartColors);
            }

            if (a.GraphSettings.GraphStyle == null && RENDARA.Product == RENDARA.ProductEnum.AC)
            {
                // Takes the fifth dot-separated part of the configured chart style name and
                // prefixes it with an underscore. A shorter name would throw here.
                string opath = "_" + ((ACSettings)RENDARA.Instance.ActiveConfiguration.AppSettings).ChartStyle.Split('.')[4];
                LoadChartStyle(opath);
            }
            // Loading them replaces the report's graph configuration: the choice below goes into the new one.
            graphConfig = a.Settings.GetValue<IGenericConfiguration>("GraphSettings");

            // A name with no case, such as "rbchartnone", leaves GraphType unchanged.
            switch(rbname)
            {
                case "rbchartarea":
                    graphConfig.SetValue("GraphType", GraphTypeEnum.Area);
                    break;
                case "rbchartbar":
                    graphConfig.SetValue("GraphType", GraphTypeEnum.Bar);
                    break;
                case "rbchartbarstacked":
                    graphConfig.SetValue("GraphType", GraphTypeEnum.Bar);
                    stacked = true;
                    break;
                case "rbchartline":
                    graphConfig.SetValue("GraphType", GraphTypeEnum.Line);
                    break;
                case "rbchartpie":
                    graphConfig.SetValue("GraphType", GraphTypeEnum.Pie);
                    break;
                case "rbchartpolar":
                    graphConfig.SetValue("GraphType", GraphTypeEnum.Polar);
                    break;
                case "rbchartradar":
                    graphConfig.SetValue("GraphType", GraphTypeEnum.Radar);
                    break;

            }

            if(a.Mode == VisualizationModeEnum.TableAndGraph || a.Mode == VisualizationModeEnum.Graph)
            {
                // A report shown with a chart needs a visible split. If either Lag or PanelLag is
                // below 1, both are reset to 50.
                if (a.Lag<1 || a.PanelLag<1)
                {
                    a.PanelLag = a.Lag = 50;
                }
            }

            // ShowStacked is written on every click, so any choice other than stacked bar clears
            // an earlier stacked setting.
            graphConfig.SetValue("ShowStacked", stacked);

            // EndInit closes the batch opened by BeginInit, so the mode and graph settings above
            // are applied together.
            a.EndInit();

            // The forced refresh is requested only when the active analysis is itself a Report,
            // not when the report sits inside an active dashboard.
            if (analysisCenterControl1.ActiveAnalysis is Report)
            {
                (analysisCenterControl1.ActiveAnalysis as Report).Buffer(BufferedChangeEnum.ReportForceRefresh);
            }
            

            // For map reports, the geo query's chart visibility follows the choice: hidden for
            // "rbchartnone", shown for any other chart type.
            if (analysisCenterControl1.ActiveAnalysis != null && analysisCenterControl1.ActiveAnalysis is Report 
                && (analysisCenterControl1.ActiveAnalysis as Report).GeoQuery != null)
            {
                Report activeReport = analysisCenterControl1.ActiveAnalysis as Report;
               
                if(rbname == "rbchartnone")
                {
                    activeReport.GeoQuery.ChartVisible = false;
                }
                else
                {
                    activeReport.GeoQuery.ChartVisible = true;
                }
            }
            

            
            
            
            UseWaitCursor = false;
        }

        /// <summary>
        /// this method handles click events which are related to
        /// Returning table characteristics
        /// </summary>
        private void HandleButton_TableView(RibbonItem rb, IAnalysis r)
        {
            UseWaitCursor = true;
            
            Report a = (Report)r;

            // Uses the same trailing-"1" normalisation as the chart handler.
            string rbname = rb.Name.EndsWith("1") ? rb.Name.Substring(0, rb.Name.Length - 1).ToLower() : rb.Name.ToLower();
            
            a.BeginInit();


            // Inside a dashboard, choosing no table view means the combined view and any other
            // choice means table-only. This mapping is the reverse of the chart handler.
            if (a.IsDashboardReport)
            {
                if (rbname == "rbtableviewnone")
                {
                    a.Mode = VisualizationModeEnum.TableAndGraph;
                }
                else
                {
                    a.Mode = VisualizationModeEnum.Table;
                }
            }
            else if (rbname == "rbtableviewnone")
            {
                // Choosing no table view takes the table out: a combined view, like any other,
                // shows the chart alone.
                if (a.Mode == VisualizationModeEnum.TableAndGraph)
                {
                    a.Mode = VisualizationModeEnum.Graph;
                }
                else
                {
                    a.Mode = VisualizationModeEnum.Graph;
                }
                
            }
            else if(a.Mode == VisualizationModeEnum.TableAndGraph)
            {
                a.Mode = VisualizationModeEnum.TableAndGraph;
            }
            else if (a.Mode != VisualizationModeEnum.TableAndGraph)
            {
                a.Mode = VisualizationModeEnum.Table;
            }
            
            // Maps the button to a result display mode. "rbtableviewnone" and "rbtableviewnormal"
            // both give Normal. A name with no case keeps the current display mode.
            switch (rbname)
            {
                    
                case "rbtableviewnone":
                    a.ResultDisplayMode = ResultDisplayModeEnum.Normal;
                    break;
                case "rbtableviewavearge":
                    a.ResultDisplayMode = ResultDisplayModeEnum.Average;
                    break;
                case "rbtableviewdifference":
                    a.ResultDisplayMode = ResultDisplayModeEnum.Difference;
                    break;
                case "rbtableviewdissipation":
                    a.ResultDisplayMode = ResultDisplayModeEnum.DissipationInSet;
                    break;
                case "rbtableviewsubtotals":
                    a.ResultDisplayMode = ResultDisplayModeEnum.NormalSubTotal;
                    break;
                case "rbtableviewpercentinseries":
                    a.ResultDisplayMode = ResultDisplayModeEnum.PercentInSeries;
                    break;
                case "rbtableviewpercentinset":
                    a.ResultDisplayMode = ResultDisplayModeEnum.PercentInSet;
                    break;
                case "rbtableviewrank":
                    a.ResultDisplayMode = ResultDisplayModeEnum.Rank;
                    break;
                case "rbtableviewsum":
                    a.ResultDisplayMode = ResultDisplayModeEnum.SumsBoth;
                    break;
                case "rbtableviewsumcolumn":
                    a.ResultDisplayMode = ResultDisplayModeEnum.SumsBottom;
                    break;
                case "rbtableviewsumrow":
                    a.ResultDisplayMode = ResultDisplayModeEnum.SumsRight;
                    break;
                case "rbtableviewnormal":
                    a.ResultDisplayMode = ResultDisplayModeEnum.Normal;
                    break;

            }
            
            // Only the combined view needs the split repaired. Unlike the chart handler, a
            // graph-only mode is left alone here.
            if (a.Mode == VisualizationModeEnum.TableAndGraph)
            {
                if (a.Lag < 1 || a.PanelLag < 1)
                {
                    a.PanelLag = a.Lag = 50;
                }
            }

            a.EndInit();


            // For map reports, the geo query's table visibility is hidden for "rbtableviewnone"
            // and shown for any other choice.
            if (analysisCenterControl1.ActiveAnalysis != null && analysisCenterControl1.ActiveAnalysis is Report && (analysisCenterControl1.ActiveAnalysis as Report).GeoQuery != null)
            {
                Report activeReport = analysisCenterControl1.ActiveAnalysis as Report;

                if(rbname == "rbtableviewnone")
                {
                    activeReport.GeoQuery.TableVisible = false;
                }
                else
                {
                    activeReport.GeoQuery.TableVisible = true;
                }
            }

            

            

            UseWaitCursor = false;

            // Both table-view split buttons take the clicked item's image, so the ribbon shows the
            // current choice.
            rsbTableView.LargeImage = rsbTableView1.LargeImage = rb.LargeImage;
        }

        

        /// <summary>
        /// Opens the connection properties dialog on the analysis's current connection data.
        /// Cancelling resyncs the menu and stops.
        /// </summary>
        private void ShowConnectionProperties(IAnalysis a)
        {
            FrmConnectionProperties frm = new FrmConnectionProperties(a.Connection.ConnectionData);
            if (frm.ShowDialog(this) != DialogResult.OK)
            {
                SyncMenu();
                return;
            }

            // If the dialog asked for a new window, a new analysis is created with the dialog's
            // connection data. It is named after the active analysis rather than the argument,
            // then opened in design and re-themed. Otherwise nothing further happens here.
            if (frm.NewWindow)
            {
                DocumentFactory f = new DocumentFactory();

                
                IAnalysis rep = f.NewAnalysis(analysisCenterControl1.ActiveAnalysis.Name, frm.ConnectionData, null);
                
                analysisCenterControl1.DesignAnalysis(rep);
                ApplyTheme();
            }
        }
        #endregion
    }
}
