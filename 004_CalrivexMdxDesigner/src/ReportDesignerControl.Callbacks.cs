/*
 * Handles the designer's toolbar and menu callbacks: creating dashboards and analyses, opening,
 * saving, printing, exporting, help and licence dialogs, and restyling the selected report. Most
 * actions read the active or selected analysis and viewer from analysisCenterControl, wrap the
 * work in a command object, and hand it to RENDARA.Enqueue instead of running it in place. The
 * connectionData field is shared state: EditConnection replaces it and NewAnalysis fills and uses
 * it. ConfigureReport applies exactly one change per click between AnalysisConfigurator.Begin and
 * End, then falls back to chart style and colours from the application settings when the report
 * has none.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Command;
using Calrivex.Lib.Core;
using Calrivex.Meta.Document;
using Calrivex.Orion.Documents;
using Calrivex.Lib;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Layout;
using Calrivex.Lib.Map;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Olap.Mdx;
using Calrivex.Lib.WinControls;
using Calrivex.Lib.WinControls.Commands;
using Calrivex.Lib.WinControls.Forms;
using Calrivex.Licensing;
using Extensibility;
using Calrivex.i18n;

namespace Calrivex.MdxDesigner
{
    public partial class ReportDesignerControl : UserControl, ITranslatable
    {

        /// <summary>
        /// Builds a dashboard from what is active. For a report in Map mode, each selected map
        /// point gets its own group. For any other report or a dashboard, it gets two 50% groups: a
        /// copy of the current report plus a blank one. With nothing open, it gets two blank
        /// reports. Any other kind of active analysis returns without opening anything.
        /// </summary>
        private void NewDashboard(LayoutOrientationEnum orientation)
        {
            DashBoard db = new DashBoard("New dashboard", orientation);
            Calrivex.Lib.CP3.Report copy = null;

            // The null check comes first, so the type tests below run only when something is open;
            // with nothing open the else branch builds a fresh report instead.
            if (analysisCenterControl.ActiveAnalysis!= null)
            {
                if (analysisCenterControl.ActiveAnalysis is Calrivex.Lib.CP3.Report)
                {
                        Calrivex.Lib.CP3.Report active = analysisCenterControl.ActiveAnalysis as Calrivex.Lib.CP3.Report;
                        if (active.Mode == VisualizationModeEnum.Map)
                        {
                            /* NEW DASHBOARD WITH SELECTED MAP POINTS AS GROUPS */
                            int points = 0;
                            // Counts selected map points first, because the row share given to
                            // each group below depends on that count.
                            foreach (GeoMember member in active.GeoQuery)
                            {
                                if (member.IsSelected) points += 1;
                            }
                            // With no point selected there is nothing to build a group from, so
                            // the user is told and no dashboard is opened.
                            if (points == 0)
                            {
                                MessageBox.Show(
                                    "This feature enables user to create dashboard only from selected Map Points.\r\nPlease select at least one Map point to activate this feaature.",
                                    "Business Insights",
                                    MessageBoxButtons.OK, 
                                    MessageBoxIcon.Exclamation
                                );
                                return;
                            }

                            // Integer division splits 100 among the groups, so the shares can
                            // total less than 100. For example, 3 selected points give 100 / 3 =
                            // 33 rows each, which is 99 in total; 1 point gives 100.
                            int rowsPerPoint = 100 / points;
                            foreach (GeoMember member in active.GeoQuery)
                            {
                                if (!member.IsSelected) continue;

                                // Each selected point's own report is cloned, so the dashboard
                                // panels do not share objects with the map's members. A fresh GUID
                                // is then given to each clone so it has its own identity.
                                copy = DocumentFactory.CloneReport(member.Report, false) as Calrivex.Lib.CP3.Report;
                                copy.Identification.Key = Guid.NewGuid().ToString();
                                copy.ReportType = ReportTypeEnum.Timeseries;
                                // The group is created after the new GUID is set and is keyed by
                                // the clone's Key, with the per-point share computed above.
                                ReportGroup rg = new ReportGroup(copy.Key, rowsPerPoint);

                                copy.Lag = 100;
                                rg.Add(copy);
                                db.ReportGroups.Add(rg);
                            }

                            // The dashboard was already constructed with this orientation; the
                            // assignment sets Horizontal again explicitly for the map case.
                            if (orientation == LayoutOrientationEnum.Horizontal) db.Orientation = LayoutOrientationEnum.Horizontal;

                            // ShowAnalysis returns the window that hosts the dashboard. The
                            // layout-change command is queued against that window, so it must come
                            // after the dashboard is shown.
                            IDocumentWindow win = analysisCenterControl.ShowAnalysis(db);
                            RENDARA.Enqueue(new ChangeLayoutCommand(ChangeLayoutCommand.ChangeLayoutEnum.ChangeDashboardLayout, "", win));
                            return;
                        }

                        // A copy of the active report is used rather than the report itself, so
                        // the dashboard and the open analysis stay separate objects.
                        copy = new Calrivex.Lib.CP3.Report((analysisCenterControl.ActiveAnalysis as Calrivex.Lib.CP3.Report), true, false, false);
                }
                else if(analysisCenterControl.ActiveAnalysis is Calrivex.Lib.CP3.DashBoard)
                {
                    // When a dashboard is active, only its currently selected report is copied
                    // into the new dashboard.
                    copy = new Calrivex.Lib.CP3.Report(((analysisCenterControl.ActiveAnalysis as Calrivex.Lib.CP3.DashBoard)).SelectedReport, true, false, false);
                }
                else return; 
            }
            else
            {
                // With no analysis open, a blank report is prepared with an XMLA provider and a
                // SimpleMdx query, and the same setup is used for copy2 below. Its caption depends
                // on orientation: "New group" for Horizontal, "New panel" otherwise.
                copy = new Calrivex.Lib.CP3.Report();
                copy.Query.Provider = new XmlaDataProvider();
                copy.Query.QueryCommand = new SimpleMdx();

                if (orientation == LayoutOrientationEnum.Horizontal) copy.Caption = "New group";
                else copy.Caption = "New panel";
            }

            // Every path that reaches here re-keys the first report with a new GUID, so it does
            // not share its key with the analysis it was copied from.
            copy.Identification.Key = Guid.NewGuid().ToString();
            copy.Lag = 100;

            // The second panel is always a blank report, whatever was active, set up the same way
            // as the no-analysis case above.
            Calrivex.Lib.CP3.Report copy2 = new Calrivex.Lib.CP3.Report();
            if (orientation == LayoutOrientationEnum.Horizontal) copy2.Caption = "New group";
            else copy2.Caption = "New panel";

            copy2.Lag = 100;
            copy2.Identification.Key = Guid.NewGuid().ToString();
            copy2.Query.Provider = new XmlaDataProvider();
            copy2.Query.QueryCommand = new SimpleMdx();

            // The two groups split the space evenly at 50 each, and each is keyed by the Key of
            // the report it holds.
            ReportGroup rg1 = new ReportGroup(copy.Key, 50);
            ReportGroup rg2 = new ReportGroup(copy2.Key, 50);

            rg1.Add(copy);
            rg2.Add(copy2);

            db.ReportGroups.Add(rg1);
            db.ReportGroups.Add(rg2);


            // As in the map branch, the dashboard is shown first and the layout command is then
            // queued against the returned window.
            IDocumentWindow win2 = analysisCenterControl.ShowAnalysis(db);
            RENDARA.Enqueue(new ChangeLayoutCommand(ChangeLayoutCommand.ChangeLayoutEnum.ChangeDashboardLayout, "", win2));
        }
        #region Callback's

        /// <summary>
        /// Opens the help for the language chosen in the toolbar combo box. The combo's title is
        /// looked up in LanguageCollection.Cultures to get a culture code; "hr-HR" opens the HR
        /// help and every other code opens the English help. Any exception, whether from the lookup
        /// or from Process.Start, goes to RENDARA.DispatchException with true.
        /// </summary>
        private void Help()
        {
            try
            {
                string PowerLanguage = (from Culture x in LanguageCollection.Cultures
                                        where x.Title == tsCbxLanguage.SelectedItem.ToString()
                                        select x).FirstOrDefault().CultureCode;
                switch (PowerLanguage)
                {
                    case "en-US":
                        System.Diagnostics.Process.Start(RENDARA.MDXDesignerHelpENG);
                        break;
                    case "hr-HR":
                        System.Diagnostics.Process.Start(RENDARA.MDXDesignerHelpHR);
                        break;
                    default:
                        System.Diagnostics.Process.Start(RENDARA.MDXDesignerHelpENG);
                        break;
                }
            }
            catch (Exception ex)
            {
                RENDARA.DispatchException(ex, true);
            }
        }

        private void ShowDesktop()
        {
            analysisCenterControl.ShowDesktop();
        }

        /// <summary>
        /// Print preview is queued for the viewer currently selected in the analysis center, not
        /// for the whole analysis.
        /// </summary>
        private void Print()
        {
            RENDARA.Enqueue(new Lib.WinControls.Commands.PrintPreviewCommand(analysisCenterControl.SelectedViewer));
        }

        /// <summary>
        /// Shows the licence form modelessly, with this control as owner. StartPosition is set to
        /// Manual so that the Location computed by GetCenterLocation, which centres the form over
        /// this control, is honoured. The form receives ACE's active licence and its
        /// IsFeateureActive check as a delegate.
        /// </summary>
        private void About()
        {
            FrmLicense about = new FrmLicense(new MdxDesignerLicenseProvider(), ACE.ActiveLicence, false, new Func<Calrivex.Licensing.CalrivexLicense, bool>(ACE.IsFeateureActive));
            about.StartPosition = FormStartPosition.Manual;
            about.Location = Calrivex.Lib.Utility.GetCenterLocation(this, about);
            about.Show(this);
        }

        private void StartAC()
        {
        }

        /// <summary>
        /// Queues the save command that the selected analysis exposes, so the saving logic belongs
        /// to that analysis's command set.
        /// </summary>
        private void Save()
        {
            RENDARA.Enqueue(this.analysisCenterControl.SelectedAnalysisCommands.SaveCommand);
        }

        /// <summary>
        /// Queues an Excel export of the active analysis. The command object is created before the
        /// check, but when no analysis is active the method returns without queuing it.
        /// </summary>
        private void SaveAsExcell()
        {
            ExportCommand command = new ExportCommand();

            if (analysisCenterControl.ActiveAnalysis == null) return;


            command.ExportType = ExportCommand.ExportTypeEnum.Excel;
            command.Target = analysisCenterControl.ActiveAnalysis;

            RENDARA.Enqueue(command);
        }

        /// <summary>
        /// Like Save, this uses the command the selected analysis supplies, here its save-as-static
        /// variant.
        /// </summary>
        private void SaveAsStaticCmd()
        {
            RENDARA.Enqueue(this.analysisCenterControl.SelectedAnalysisCommands.SaveAsStaticCommand);
        }

        /// <summary>
        /// The selector returns null when no file was chosen; only a non-null name is loaded.
        /// </summary>
        private void Open()
        {
            OpenDocumentCommand.DocumentSelector ds = new OpenDocumentCommand.DocumentSelector();
            string fileName = ds.Select(this);
            if (fileName!=null) this.analysisCenterControl.LoadAnalysisFromFile(fileName);
        }

        /// <summary>
        /// SelectedAnalysis is cast directly to Report, so it must be a Report when this runs; a
        /// different type throws InvalidCastException.
        /// </summary>
        private void Design()
        {
            Report rep = (Report)this.analysisCenterControl.SelectedAnalysis;
            // Dashboard reports are not edited in place. A parameterized one only queues a message
            // that it cannot be designed. Any other one is copied, the copy is marked as not a
            // dashboard report, and it is opened with the editor forced visible. Only
            // non-dashboard reports reach ShowDesignerAndEditor.
            if (rep.IsDashboardReport)
            {
                if (rep.QueryCommand is ParameterizedMdx)
                {
                    RENDARA.Enqueue(new LiteralCommand("CubePlayer2 Dashboard report with parameters can't be designed."));
                }
                else
                {
                    Calrivex.Lib.CP3.Report r = new Calrivex.Lib.CP3.Report(rep, true, false, false);
                    r.IsDashboardReport = false;
                    r.Settings.SetValue("viewer.editor.visible", true);
                    r.Settings.SetValue("viewer.editor.force", true);

                    this.analysisCenterControl.ShowAnalysis(r);
                }
                return;
            }

            this.analysisCenterControl.ShowDesignerAndEditor();
        }

        private void Duplicate()
        {
            // Queues duplication of the active analysis together with the selected viewer, unlike
            // ExecuteInNewWindow, which duplicates the selected analysis into an editor-only
            // window.
            RENDARA.Enqueue(new DuplicateDocumentCommand(this.analysisCenterControl.ActiveAnalysis, analysisCenterControl.SelectedViewer));
        }

        private void ExecuteInNewWindow()
        {
            DuplicateCommand dcmd = new DuplicateCommand(this.analysisCenterControl.SelectedAnalysis, this.AnalysisCenterControl, DesignerAndEditorEnum.EditorOnly);
            RENDARA.Enqueue(dcmd);

        }

        private void Requery()
        {
            // Queues a re-run of the active analysis's query, passing the analysis center so the
            // command can act on it.
            RENDARA.Enqueue(new RequeryCommand(this.analysisCenterControl.ActiveAnalysis, this.analysisCenterControl));
        }

        private void EditConnection()
        {
            // The dialog edits the current connection data. Only an OK result replaces
            // this.connectionData; Cancel leaves the existing connection untouched.
            FrmConnectionProperties frm = new FrmConnectionProperties(this.connectionData);
            if (frm.ShowDialog(this) == DialogResult.OK) this.connectionData = frm.ConnectionData;
        }

        /// <summary>
        /// With defaultConnection true, a new analysis uses the stored connection, which must be
        /// OlapConnectionData. An empty server is first filled from ACE's target server and
        /// database. If the server is still empty, the user is told and the connection dialog is
        /// opened. With false, ACE.NewAnalysis is called without connection data.
        /// </summary>
        private void NewAnalysis(bool defaultConnection)
        {
            if (defaultConnection)
            {
                OlapConnectionData conn = this.connectionData as OlapConnectionData;

                if (string.IsNullOrEmpty(conn.Server))
                {
                    conn.Server = ACE.GetTargetServer();
                    conn.Database = ACE.GetTargetDatabase();

                    if (string.IsNullOrEmpty(conn.Server))
                    {
                        MessageBox.Show(ACE.analysisAddInInstance,
                            Calrivex.i18n.Language.MDXDsgn_RprtDsgnCtrl_SetSrvrMsg,
                            Calrivex.i18n.Language.MDXDsgn_RprtDsgnCtrl_SetSrvrTtl,
                            MessageBoxButtons.OK);
                        this.EditConnection();
                    }
                }

                // conn.Server is checked again after the fallbacks above; while it is empty, no
                // analysis is created.
                if (string.IsNullOrEmpty(conn.Server)) return;

                ACE.NewAnalysis(this.analysisCenterControl, this.connectionData);
            }
            else
            {
                ACE.NewAnalysis(this.analysisCenterControl);
            }
        }

        private void ConfigureAnalysis()
        {
            // Unlike most callbacks here, this command is executed at once with Execute rather
            // than queued through RENDARA.
            ChangeReportConfigurationCommand command = new ChangeReportConfigurationCommand(
                this.analysisCenterControl.SelectedViewer,
                this.analysisCenterControl.SelectedAnalysis,
                "Analysis properties");
            command.Execute();
        }

        /// <summary>
        /// Applies the single change that the clicked toolbar or menu item stands for. Items are
        /// matched by reference against the designer's fields, and toolbar and menu twins share one
        /// branch. Style, colour and legend items are matched by name prefix instead, and the first
        /// matching branch wins. All changes are bracketed by conf.Begin and conf.End.
        /// </summary>
        private void ConfigureReport(ToolStripItem tb)
        {
            // With no selected analysis there is nothing to configure, so the method returns
            // before Begin is called.
            if(this.analysisCenterControl.SelectedAnalysis==null) return;

            AnalysisConfigurator conf = new AnalysisConfigurator((Report)this.analysisCenterControl.SelectedAnalysis);
            conf.Begin();

            if (tb == this.tbFormatLocal)
            {
                conf.TableValuesFormat = TableValuesFormatEnum.LocalRegional;
            }

            else if (tb == this.tbFormatServer)
            {
                conf.TableValuesFormat = TableValuesFormatEnum.Server;
            }
            else if (tb == this.tbFormatLocalShort)
            {
                conf.TableValuesFormat = TableValuesFormatEnum.LocalRegionalShort;
            }
            else if (tb == this.tbFormatLocalShortDecimal)
            {
                conf.TableValuesFormat = TableValuesFormatEnum.LocalRegionalShortWithDecimals;
            }
            else if (tb == this.tbTableAvearge)
            {
                conf.TableView = TableViewEnum.Average;
            }
            else if (tb == this.tbTableDifference)
            {
                conf.TableView = TableViewEnum.Difference;
            }
            else if (tb == this.tbTableDissipation)
            {
                conf.TableView = TableViewEnum.Dissipation;
            }
            else if (tb == this.tbTableNone)
            {
                conf.TableView = TableViewEnum.None;
            }
            else if (tb == this.tbTableNormal)
            {
                conf.TableView = TableViewEnum.Normal;
            }

            else if (tb == this.tbTablePercentInSeries)
            {
                conf.TableView = TableViewEnum.PercentInSeries;
            }
            else if (tb == this.tbTablePercentInSet)
            {
                conf.TableView = TableViewEnum.PercentInSet;
            }
            else if (tb == this.tbTableRank)
            {
                conf.TableView = TableViewEnum.Rank;
            }
            else if (tb == this.tbTableSubTotals)
            {
                conf.TableView = TableViewEnum.SubTotals;
            }
            else if (tb == this.tbTableSum)
            {
                conf.TableView = TableViewEnum.Sum;
            }
            else if (tb == this.tbTableSumColumns)
            {
                conf.TableView = TableViewEnum.SumColumns;
            }
            else if (tb == this.tbTableSumRows)
            {
                conf.TableView = TableViewEnum.SumRows;
            }

            else if (tb.Name.StartsWith("tbTableStyle_"))
            {
                // For name-prefixed style and colour items, the Tag holds the name of the settings
                // to load; ToString on a null Tag would throw.
                conf.LoadTableSettingsFromAssembly(tb.Tag.ToString());
            }
 

            else if (tb == this.tbTableMin || tb == this.misbTableMin)
            {
                // These are toggles: each click flips the current value, so two clicks restore the
                // original state.
                conf.ShowTableMinimum = !conf.ShowTableMinimum;
            }
            else if (tb == this.tbTableMax || tb == this.misbTableMax)
            {
                conf.ShowTableMaximum = !conf.ShowTableMaximum;
            }
            else if (tb == this.tbTableHotSpot || tb == this.misbTableHotSpot)
            {
                conf.ConfigureHotSpot(this);
            }
            else if (tb == this.tbChartArea)
            {
                conf.ChartView = ChartViewEnum.Area;
            }
            else if (tb == this.tbChartBar)
            {
                conf.ChartView = ChartViewEnum.Bar;
            }
            else if (tb == this.tbChartBarStacked)
            {
                conf.ChartView = ChartViewEnum.BarStacked;
            }
            else if (tb == this.tbChartLine)
            {
                conf.ChartView = ChartViewEnum.Line;
            }
            else if (tb == this.tbChartPie)
            {
                conf.ChartView = ChartViewEnum.Pie;
            }
            else if (tb == this.tbChartPolar)
            {
                conf.ChartView = ChartViewEnum.Polar;
            }
            else if (tb == this.tbChartRadar)
            {
                conf.ChartView = ChartViewEnum.Radar;
            }
            else if (tb == this.tbChartNone)
            {
                conf.ChartView = ChartViewEnum.None;
            }
            else if (tb.Name.StartsWith("tbChartColorHardcoded_"))
            {
                conf.LoadChartColorsFromColorSchemaManager(tb.Tag.ToString());
            }
            else if (tb.Name.StartsWith("tbChartColor_"))
            {
                conf.LoadChartColorsFromAssembly(tb.Tag.ToString());
            }
            else if (tb.Name.StartsWith("tbChartStyle_"))
            {
                conf.LoadChartSettingsFromAssembly(tb.Tag.ToString());
            }
            else if (tb == this.tbChartMax || tb == this.mitbChartMax)
            {
                conf.ShowChartMaximum = !conf.ShowChartMaximum;
            }
            else if (tb == this.tbChartAvg || tb == this.mitbChartAvg)
            {
                conf.ShowChartAvearge = !conf.ShowChartAvearge;
            }
            else if (tb == this.tbChartMin || tb == this.mitbChartMin)
            {
                conf.ShowChartMinimum = !conf.ShowChartMinimum;
            }
            else if (tb == this.tbChartLegendOff)
            {
                conf.ShowChartLegend = ChartLegendEnum.None;
            }
            else if (tb.Name.StartsWith("tbChartLegend_"))
            {
                // The item name encodes the legend position as prefix_alignment_edge. For example,
                // "tbChartLegend_HorizontalVariable_South" lower-cases to alignment
                // "horizontalvariable" and edge "south", giving SouthHorizontalVariable. An edge
                // or alignment that matches no case leaves the legend setting unchanged.
                string[] tmp = tb.Name.Split('_');
                string aligment = tmp[1].ToLower();
                string edge = tmp[2].ToLower();
                switch (edge)
                {
                    case "north":
                        switch (aligment)
                        {
                            case "auto":
                                conf.ShowChartLegend = ChartLegendEnum.NorthAuto;
                                break;
                            case "vertical":
                                conf.ShowChartLegend = ChartLegendEnum.NorthVertical;
                                break;
                            case "verticalvariable":
                                conf.ShowChartLegend = ChartLegendEnum.NorthVerticalVariable;
                                break;
                            case "horizontal":
                                conf.ShowChartLegend = ChartLegendEnum.NorthHorizontal;
                                break;
                            case "horizontalvariable":
                                conf.ShowChartLegend = ChartLegendEnum.NorthHorizontalVariable;
                                break;
                        }
                        break;
                    case "south":
                        switch (aligment)
                        {
                            case "auto":
                                conf.ShowChartLegend = ChartLegendEnum.SouthAuto;
                                break;
                            case "vertical":
                                conf.ShowChartLegend = ChartLegendEnum.SouthVertical;
                                break;
                            case "verticalvariable":
                                conf.ShowChartLegend = ChartLegendEnum.SouthVerticalVariable;
                                break;
                            case "horizontal":
                                conf.ShowChartLegend = ChartLegendEnum.SouthHorizontal;
                                break;
                            case "horizontalvariable":
                                conf.ShowChartLegend = ChartLegendEnum.SouthHorizontalVariable;
                                break;
                        }
                        break;
                    case "east":
                        switch (aligment)
                        {
                            case "auto":
                                conf.ShowChartLegend = ChartLegendEnum.EastAuto;
                                break;
                            case "vertical":
                                conf.ShowChartLegend = ChartLegendEnum.EastVertical;
                                break;
                            case "verticalvariable":
                                conf.ShowChartLegend = ChartLegendEnum.EastVerticalVariable;
                                break;
                            case "horizontal":
                                conf.ShowChartLegend = ChartLegendEnum.EastHorizontal;
                                break;
                            case "horizontalvariable":
                                conf.ShowChartLegend = ChartLegendEnum.EastHorizontalVariable;
                                break;
                        }
                        break;
                    case "west":
                        switch (aligment)
                        {
                            case "auto":
                                conf.ShowChartLegend = ChartLegendEnum.WestAuto;
                                break;
                            case "vertical":
                                conf.ShowChartLegend = ChartLegendEnum.WestVertical;
                                break;
                            case "verticalvariable":
                                conf.ShowChartLegend = ChartLegendEnum.WestVerticalVariable;
                                break;
                            case "horizontal":
                                conf.ShowChartLegend = ChartLegendEnum.WestHorizontal;
                                break;
                            case "horizontalvariable":
                                conf.ShowChartLegend = ChartLegendEnum.WestHorizontalVariable;
                                break;
                        }
                        break;
                }
            }
            else if (tb == this.tbChartValues)
            {
                // Here the toolbar button's Checked state is the source of truth: it is flipped
                // and then copied to the report setting.
                this.tbChartValues.Checked = !this.tbChartValues.Checked;
                conf.ShowChartValues = this.tbChartValues.Checked;
            }
            else if (tb == this.tbChartStacked || tb == this.mitbChartStacked)
            {
                // Whichever twin was clicked, the toolbar button is flipped and the menu item is
                // set to match it, so both show the same state before the value goes to the
                // configurator. The column-as-point pair below follows the same pattern.
                this.tbChartStacked.Checked = !this.tbChartStacked.Checked;
                this.mitbChartStacked.Checked = this.tbChartStacked.Checked;
                conf.ShowChartStacked = this.tbChartStacked.Checked;
            }
            else if (tb == this.tbChartLegendOff)
            {
                this.tbChartLegendOff.Checked = !this.tbChartLegendOff.Checked;
            }
            else if (tb == this.tbChartColumnAsPoint || tb == this.mitbChartColumnAsPoint)
            {
                this.tbChartColumnAsPoint.Checked = !this.tbChartColumnAsPoint.Checked;
                this.mitbChartColumnAsPoint.Checked = this.tbChartColumnAsPoint.Checked;
                conf.ShowChartTrendStacked = this.tbChartColumnAsPoint.Checked;
            }


            else if (tb == this.tbChartTrendExponent)
            {
                // Every trend choice, None included, also reads the period count from the text
                // box, so the count is reapplied whenever a trend item is clicked.
                conf.ChartTrend = ChartTrendEnum.Exponent;
                conf.ChartTrendPeriods = this.GetTrendPeriods();
            }
            else if (tb == this.tbChartTrendFourier)
            {
                conf.ChartTrend = ChartTrendEnum.Fourier;
                conf.ChartTrendPeriods = this.GetTrendPeriods();
            }
            else if (tb == this.tbChartTrendLog)
            {
                conf.ChartTrend = ChartTrendEnum.Logarithmic;
                conf.ChartTrendPeriods = this.GetTrendPeriods();
            }
            else if (tb == this.tbChartTrendMovingAvg)
            {
                conf.ChartTrend = ChartTrendEnum.MovingAverage;
                conf.ChartTrendPeriods = this.GetTrendPeriods();
            }
            else if (tb == this.tbChartTrendNone)
            {
                conf.ChartTrend = ChartTrendEnum.None;
                conf.ChartTrendPeriods = this.GetTrendPeriods();
            }
            else if (tb == this.tbChartTrendPoly)
            {
                conf.ChartTrend = ChartTrendEnum.Polynom;
                conf.ChartTrendPeriods = this.GetTrendPeriods();
            }
            else if (tb == this.tbChartTrendPower)
            {
                conf.ChartTrend = ChartTrendEnum.Power;
                conf.ChartTrendPeriods = this.GetTrendPeriods();
            }

            // After the clicked change, a report without a graph style gets the chart style named
            // in the active application settings. Both settings types are handled in the same way,
            // and a null or empty name loads nothing. The colour block below does the same for
            // ColorSchema.
            if (conf.GraphSettings.GraphStyle == null)
            {
                if (RENDARA.Instance.ActiveConfiguration.AppSettings is ACSettings)
                {
                    ACSettings settings = RENDARA.Instance.ActiveConfiguration.AppSettings as ACSettings;
                    if (settings.ChartStyle != null && settings.ChartStyle != string.Empty)
                    {
                        conf.LoadChartSettingsFromAssembly(settings.ChartStyle);
                    }
                }
                else if (RENDARA.Instance.ActiveConfiguration.AppSettings is MDXDesignerSettings)
                {
                    MDXDesignerSettings settings = RENDARA.Instance.ActiveConfiguration.AppSettings as MDXDesignerSettings;
                    if (settings.ChartStyle != null && settings.ChartStyle != string.Empty)
                    {
                        conf.LoadChartSettingsFromAssembly(settings.ChartStyle);
                    }
                }
            }

            if (conf.GraphSettings.ColorSchema == null)
            {
                if (RENDARA.Instance.ActiveConfiguration.AppSettings is ACSettings)
                {
                    ACSettings settings = RENDARA.Instance.ActiveConfiguration.AppSettings as ACSettings;
                    if (settings.ChartColors != null && settings.ChartColors != string.Empty)
                    {
                        conf.LoadChartColorsFromAssembly(settings.ChartColors);
                    }
                }
                else if (RENDARA.Instance.ActiveConfiguration.AppSettings is MDXDesignerSettings)
                {
                    MDXDesignerSettings settings = RENDARA.Instance.ActiveConfiguration.AppSettings as MDXDesignerSettings;
                    if (settings.ChartColors != null && settings.ChartColors != string.Empty)
                    {
                        conf.LoadChartColorsFromAssembly(settings.ChartColors);
                    }
                }
            }
      
            // End closes the Begin bracket, so every change above, including these fallbacks, is
            // made between the two calls.
            conf.End();
        }

        /// <summary>
        /// Reads the trend period count from the text box. Text that does not parse gives 0,
        /// because TryParse sets num to 0 on failure: "12" gives 12, while "abc" or an empty box
        /// gives 0.
        /// </summary>
        private int GetTrendPeriods()
        {
            int num = 0;
            int.TryParse(this.txtChartTrendPeriods.Text, out num);
            return num;
        }

        private void txtChartTrendPeriods_Validated(object sender, EventArgs e)
        {

        }

        private void txtChartTrendPeriods_KeyPress(object sender, KeyPressEventArgs e)
        {

        }
        #endregion

    }
}
