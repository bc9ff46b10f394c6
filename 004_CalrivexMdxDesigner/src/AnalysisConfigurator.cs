/*
 * Maps the simple enum and flag values a designer screen works with onto a report's stored
 * settings. The report must be a PlayerReport, or the casts here throw. Table options live in the
 * report's own Settings under dotted keys, reached through Get and Set. Chart options live in a
 * "GraphSettings" configuration object that is fetched at construction and again on every Analysis
 * assignment. Table and chart setters change the report's Mode and DisplayMode together, and the
 * chart type, stacking and trend setters reset each other so that stacking and a trend are never
 * both switched on.
 */
using System;
using Calrivex.Lib.CP3;
using System.Windows.Forms;
using Calrivex.Lib.Core;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.WinControls.Forms;
using Calrivex.Lib.Configuration;

namespace Calrivex.MdxDesigner
{
    /// <summary>
    /// Keeps no state beyond the report and the chart configuration taken from it, and every
    /// property reads or writes through one of those two.
    /// </summary>
    public class AnalysisConfigurator
    {
        /// <summary>
        /// Replaced only by the Analysis setter, which also refetches graphConfig, so the two
        /// fields always come from the same report.
        /// </summary>
        private Report report;
        /// <summary>
        /// Every chart flag below goes through this object rather than through Get and Set.
        /// </summary>
        private IGenericConfiguration graphConfig;

        /// <summary>
        /// The cast to PlayerReport throws InvalidCastException for any other Report type, so a
        /// wrong report fails here rather than at the first property access.
        /// </summary>
        public AnalysisConfigurator(Report report)
        {
            this.report = report;
            // The "GraphSettings" configuration is fetched here, and again whenever Analysis is
            // set, and held. Chart properties
            // below read and write this held object, not the report's settings each time.
            this.graphConfig = ((PlayerReport)report).Settings.GetValue<IGenericConfiguration>("GraphSettings");
        }

        public Report Analysis
        {
            get
            {
                return report;
            }
            set
            {
                // The held chart configuration is refreshed so it follows the new report.
                this.report = value;
                this.graphConfig = ((PlayerReport)value).Settings.GetValue<IGenericConfiguration>("GraphSettings");
            }
        }

        /// <summary>
        /// Each table-side getter passes its own default here, for example "server" for the values
        /// format and false for the min and max flags.
        /// </summary>
        T Get<T>(string property, T defaultValue)
        {
            return ((PlayerReport)report).Settings.GetValue<T>(property, defaultValue);
        }

        /// <summary>
        /// Writes go straight into the report's Settings, with no conversion step afterwards,
        /// unlike the TableSettings setter.
        /// </summary>
        void Set(string property, object value)
        {
            ((PlayerReport)report).Settings.SetValue(property, value);
        }

        /// <summary>
        /// Begin and End only forward to the report's BeginInit and EndInit, and nothing here
        /// checks that every Begin is followed by an End.
        /// </summary>
        public void Begin()
        {
            ((PlayerReport)report).BeginInit();
        }

        public void End()
        {
            ((PlayerReport)report).EndInit();
        }


        #region Table Configuration Methods

        public TableValuesFormatEnum TableValuesFormat
        {
            get
            {
                TableValuesFormatEnum retVal = TableValuesFormatEnum.Server;
                // Example: a stored "client_short_decimal" maps to LocalRegionalShortWithDecimals,
                // and a missing key falls back to "server" and maps to Server.
                string format = Get("table.values.format", "server");
                switch (format)
                {
                    case "client_short":
                        retVal = TableValuesFormatEnum.LocalRegionalShort;
                        break;
                    case "client_short_decimal":
                        retVal = TableValuesFormatEnum.LocalRegionalShortWithDecimals;
                        break;
                    case "server":
                        retVal = TableValuesFormatEnum.Server;
                        break;
                    // "client" and any unrecognised string both land here, so a misspelt stored
                    // value reads as LocalRegional rather than failing.
                    default:
                        retVal = TableValuesFormatEnum.LocalRegional;
                        break;

                }
                return retVal;
            }
            set
            {
                // Each enum value written here maps back to itself in the getter. For example,
                // LocalRegional writes "client", which the getter's default branch turns back into
                // LocalRegional. Server and any unlisted value write "server".
                string format = "server";
                switch (value)
                {
                    case TableValuesFormatEnum.LocalRegional:
                        format = "client";
                        break;
                    case TableValuesFormatEnum.LocalRegionalShort:
                        format = "client_short";
                        break;
                    case TableValuesFormatEnum.LocalRegionalShortWithDecimals:
                        format = "client_short_decimal";
                        break;
                    default:
                        format = "server";
                        break;
                }

                Set("table.values.format", format);
            }
        }

        /// <summary>
        /// Maps the report's ResultDisplayMode to and from TableViewEnum one to one, apart from
        /// None, which stands for no table being shown.
        /// </summary>
        public TableViewEnum TableView
        {
            get
            {
                // With Mode set to Graph, a stored ResultDisplayMode such as SumsRight still reads
                // as None, because no table is visible.
                if (report.Mode != VisualizationModeEnum.Table &&
                    report.Mode != VisualizationModeEnum.TableAndGraph)
                    return TableViewEnum.None;
                switch (report.ResultDisplayMode)
                {
                    case ResultDisplayModeEnum.SumsRight:
                        return TableViewEnum.SumRows;
                    case ResultDisplayModeEnum.SumsBottom:
                        return TableViewEnum.SumColumns;
                    case ResultDisplayModeEnum.SumsBoth:
                        return TableViewEnum.Sum;
                    case ResultDisplayModeEnum.Average:
                        return TableViewEnum.Average;
                    case ResultDisplayModeEnum.PercentInSeries:
                        return TableViewEnum.PercentInSeries;
                    case ResultDisplayModeEnum.PercentInSet:
                        return TableViewEnum.PercentInSet;
                    case ResultDisplayModeEnum.MaxMin:
                        return TableViewEnum.MaxMin;
                    case ResultDisplayModeEnum.Difference:
                        return TableViewEnum.Difference;
                    case ResultDisplayModeEnum.Rank:
                        return TableViewEnum.Rank;
                    case ResultDisplayModeEnum.DissipationInSet:
                        return TableViewEnum.Dissipation;
                    case ResultDisplayModeEnum.NormalSubTotal:
                        return TableViewEnum.SubTotals;
                }
                // Normal, and any ResultDisplayMode not listed above, is reported as the normal
                // view.
                return TableViewEnum.Normal;
            }
            set
            {
                // None hides the table by setting both DisplayMode and Mode to graph only.
                // ResultDisplayMode is left as it was, so the getter reports it again once a table
                // mode is restored.
                if (value == TableViewEnum.None)
                {
                    report.DisplayMode = ReportDisplayMode.Graph;
                    report.Mode = VisualizationModeEnum.Graph;
                    return;
                }

                // Picking a table while only the chart is shown turns on the combined view.
                // Without this the new ResultDisplayMode would be hidden, because the getter
                // reports None in Graph mode.
                if (report.Mode == VisualizationModeEnum.Graph)
                {
                    report.DisplayMode = ReportDisplayMode.Both;
                    report.Mode = VisualizationModeEnum.TableAndGraph;
                }


                // This switch has no default, so a value not listed keeps the current
                // ResultDisplayMode, while the mode change above has already been applied.
                switch (value)
                {
                    case TableViewEnum.Normal:
                        report.ResultDisplayMode = ResultDisplayModeEnum.Normal;
                        break;
                    case TableViewEnum.SumRows:
                        report.ResultDisplayMode = ResultDisplayModeEnum.SumsRight;
                        break;
                    case TableViewEnum.SumColumns:
                        report.ResultDisplayMode = ResultDisplayModeEnum.SumsBottom;
                        break;
                    case TableViewEnum.Sum:
                        report.ResultDisplayMode = ResultDisplayModeEnum.SumsBoth;
                        break;
                    case TableViewEnum.Average:
                        report.ResultDisplayMode = ResultDisplayModeEnum.Average;
                        break;
                    case TableViewEnum.PercentInSeries:
                        report.ResultDisplayMode = ResultDisplayModeEnum.PercentInSeries;
                        break;
                    case TableViewEnum.PercentInSet:
                        report.ResultDisplayMode = ResultDisplayModeEnum.PercentInSet;
                        break;
                    case TableViewEnum.MaxMin:
                        report.ResultDisplayMode = ResultDisplayModeEnum.MaxMin;
                        break;
                    case TableViewEnum.Difference:
                        report.ResultDisplayMode = ResultDisplayModeEnum.Difference;
                        break;
                    case TableViewEnum.Rank:
                        report.ResultDisplayMode = ResultDisplayModeEnum.Rank;
                        break;
                    case TableViewEnum.Dissipation:
                        report.ResultDisplayMode = ResultDisplayModeEnum.DissipationInSet;
                        break;
                    case TableViewEnum.SubTotals:
                        report.ResultDisplayMode = ResultDisplayModeEnum.NormalSubTotal;
                        break;
                }
            }
        }

        #endregion


        #region Chart Configuration Methods

        /// <summary>
        /// Chart type is stored as an integer GraphType plus the ShowStacked flag. None is never
        /// stored; it is derived from Mode.
        /// </summary>
        public ChartViewEnum ChartView
        {
            get
            {
                // Mirrors the TableView gate: in Table mode the stored GraphType is ignored and
                // None is returned.
                if (report.Mode != VisualizationModeEnum.Graph &&
                    report.Mode != VisualizationModeEnum.TableAndGraph)
                    return ChartViewEnum.None;
                // Stored GraphType codes: 0 line, 1 pie, 2 bar, 3 area, 4 polar, 5 radar, as
                // SyncMenu reads them. The setter below writes the same codes.
                switch (this.graphConfig.GetValue<int>("GraphType"))
                {
                    case 0:
                        return ChartViewEnum.Line;
                    case 1:
                        return ChartViewEnum.Pie;
                    case 2:
                        // Bar and stacked bar share code 2. Only the ShowStacked flag tells them
                        // apart.
                        if (this.graphConfig.GetValue<bool>("ShowStacked", false)) 
                            return ChartViewEnum.BarStacked;
                        return ChartViewEnum.Bar;
                    case 3:
                        return ChartViewEnum.Area;
                    case 4:
                        return ChartViewEnum.Polar;
                    case 5:
                        return ChartViewEnum.Radar;
                }
                // GraphType codes outside 0 to 5 also read as None, the same value returned when
                // no chart is shown.
                return ChartViewEnum.None;
            }
            set
            {
                if (value == ChartViewEnum.None)
                {
                    // The stored GraphType is left as it was, so the getter reports that chart
                    // type again once a mode showing the chart is restored.
                    report.DisplayMode = ReportDisplayMode.Table;
                    report.Mode = VisualizationModeEnum.Table;
                    return;
                }

                // Only table-only mode is changed here. A dashboard report switches to chart only
                // and any other report to table plus chart, with DisplayMode set to Both in both
                // cases. Graph and TableAndGraph keep their mode.
                if (report.Mode == VisualizationModeEnum.Table)
                {
                    report.DisplayMode = ReportDisplayMode.Both;
                    if (report.IsDashboardReport)
                        report.Mode = VisualizationModeEnum.Graph;
                    else
                        report.Mode = VisualizationModeEnum.TableAndGraph;
                }

                // False unless stacked bar is chosen, so every other chart type clears a
                // previously stored stacked flag.
                bool showstacked = false;
                switch (value)
                {
                    case ChartViewEnum.Line:
                        this.graphConfig.SetValue("GraphType", 0);
                        break;
                    case ChartViewEnum.Pie:
                        this.graphConfig.SetValue("GraphType", 1);
                        break;
                    case ChartViewEnum.Bar:
                        this.graphConfig.SetValue("GraphType", 2);
                        break;
                    case ChartViewEnum.BarStacked:
                        this.graphConfig.SetValue("GraphType", 2);
                        showstacked = true;
                        break;
                    case ChartViewEnum.Area:
                        this.graphConfig.SetValue("GraphType", 3);
                        break;
                    case ChartViewEnum.Polar:
                        this.graphConfig.SetValue("GraphType", 4);
                        break;
                    case ChartViewEnum.Radar:
                        this.graphConfig.SetValue("GraphType", 5);
                        break;
                }


                // Written after the switch for every chart type. Stacking and a trend forecast are
                // kept mutually exclusive, so choosing stacked clears the trend. Setting None
                // does not write ShowStacked, so the flag set on the line above survives.
                this.graphConfig.SetValue("ShowStacked", showstacked);
                // The ChartTrend setter called with None does not touch ShowStacked, so this call
                // does not loop back into the stacking logic.
                if (showstacked)
                    this.ChartTrend = ChartTrendEnum.None;
            }
        }

        /// <summary>
        /// Table appearance settings sit on the report object itself, not in its Settings store.
        /// </summary>
        public TableSettings TableSettings
        {
            get
            {
                return this.report.TableSettings;
            }
            set
            {
                // The new settings are placed on the report before Convert_TableSettings runs,
                // because that call receives only the report.
                this.report.TableSettings = value;
                CP2FormatLoader.Convert_TableSettings(this.report);
            }
        }

        public bool ShowTableMinimum
        {
            get
            {
                // The table min and max flags are plain booleans in the report's Settings, read
                // with a default of false and separate from the chart's ShowMin and ShowMax.
                return Get<bool>("table.values.show_min", false);
            }
            set
            {
                this.Set("table.values.show_min", value);
            }
        }

        public bool ShowTableMaximum
        {
            get
            {
                return Get<bool>("table.values.show_max", false);
            }
            set
            {
                this.Set("table.values.show_max", value);
            }

        }

        public void LoadTableSettingsFromAssembly(string resourceName)
        {
            // Assigning through the TableSettings property rather than the report directly makes
            // the CP2 conversion run for loaded settings as well.
            TableSettings = TableSettings.LoadFromAssembly(resourceName);
        }

        public void LoadTableSettingsFromFile(string fileName)
        {
            TableSettings = TableSettings.LoadFromFile(fileName);
        }

        #endregion


        #region GraphSettings

        public void LoadChartColorsFromAssembly(string resourceName)
        {
            // Only the colour schema is replaced. The rest of the report's GraphSettings stays,
            // and the conversion then runs on the whole report.
            this.GraphSettings.ColorSchema = GraphColorSchema.LoadFromAssembly(resourceName);
            CP2FormatLoader.Convert_ChartSettings(report);
        }
        public void LoadChartColorsFromColorSchemaManager(string schemaName)
        {
            // A new manager is created on each call. The schema name is also stored on the
            // report's GraphSettings, so LoadChartSettingsFromAssembly can later fetch the same
            // schema again by name.
            ColorSchemaManager csm = new ColorSchemaManager();
            this.GraphSettings.ColorSchema = csm.GetSchema(schemaName);
            report.GraphSettings.SchemaName = schemaName;
            CP2FormatLoader.Convert_ChartSettings(report);
        }

        public void LoadChartSettingsFromAssembly(string resourceName)
        {
            // The current schema name is saved before the whole GraphSettings object is replaced,
            // so the loaded settings keep the schema chosen earlier. A null name becomes an empty
            // string before both uses.
            string schemaName = this.GraphSettings.SchemaName??"";
            this.GraphSettings = GraphSettings.LoadFromAssembly(resourceName);
            if(schemaName != null)
                this.GraphSettings.SchemaName = schemaName;
            ColorSchemaManager csm = new ColorSchemaManager();
            this.GraphSettings.ColorSchema = csm.GetSchema(schemaName);
            CP2FormatLoader.Convert_ChartSettings(report);
        }

        public GraphSettings GraphSettings 
        {
            get
            {
                return report.GraphSettings;
            }
            set
            {
                // Unlike the load methods, a direct assignment here runs no CP2FormatLoader
                // conversion.
                report.GraphSettings = value;
            }
        }

        public bool ShowChartMinimum
        {
            get
            {
                // The chart minimum, average and maximum flags are stored in graphConfig under
                // their own keys and are each read with a default of false.
                return this.graphConfig.GetValue<bool>("ShowMin", false);
            }
            set
            {
                this.graphConfig.SetValue("ShowMin", value);
            }
        }

        public bool ShowChartAvearge
        {
            get
            {
                return this.graphConfig.GetValue<bool>("ShowAverage", false);
            }
            set
            {
                this.graphConfig.SetValue("ShowAverage", value);
            }
        }

        public bool ShowChartMaximum
        {
            get
            {
                return this.graphConfig.GetValue<bool>("ShowMax", false);
            }
            set
            {
                this.graphConfig.SetValue("ShowMax", value);
            }
        }

        /// <summary>
        /// The legend position is held as two numbers in the stored GraphLegend, which the getter
        /// joins into a single enum name made of side and layout.
        /// </summary>
        public ChartLegendEnum ShowChartLegend
        {
            get
            {
                // A disabled legend reads as None regardless of the stored Compass and
                // Orientation.
                GraphLegend legend = this.graphConfig.GetValue<GraphLegend>("Legend");
                if (!legend.Enabled)
                    return ChartLegendEnum.None;

                // Compass 0 north, 1 south, 2 east, 3 west; Orientation 0 auto, 1 vertical,
                // 2 horizontal, 3 horizontal with variable item width, 4 vertical with variable
                // item height, the chart's own numbering. Any other orientation reads as auto,
                // and any other compass as west.
                string side;
                switch (legend.Compass)
                {
                    case 0: side = "North"; break;
                    case 1: side = "South"; break;
                    case 2: side = "East"; break;
                    default: side = "West"; break;
                }
                string layout;
                switch (legend.Orientation)
                {
                    case 1: layout = "Vertical"; break;
                    case 2: layout = "Horizontal"; break;
                    case 3: layout = "HorizontalVariable"; break;
                    case 4: layout = "VerticalVariable"; break;
                    default: layout = "Auto"; break;
                }
                // Example: Enabled true, Compass 2 and Orientation 3 give "East" plus
                // "HorizontalVariable", which parses to EastHorizontalVariable. Enum.Parse throws
                // if ChartLegendEnum has no member with the joined name.
                return (ChartLegendEnum)Enum.Parse(typeof(ChartLegendEnum), side + layout);
            }
            set
            {
                // Each choice enables the legend and writes both Compass and Orientation, so the
                // getter maps it back to the same enum.
                GraphLegend legend = this.graphConfig.GetValue<GraphLegend>("Legend");
                switch (value)
                {
                    case ChartLegendEnum.NorthAuto:
                        legend.Enabled = true;
                        legend.Compass = 0;
                        legend.Orientation = 0;
                        break;
                    case ChartLegendEnum.NorthVertical:
                        legend.Enabled = true;
                        legend.Compass = 0;
                        legend.Orientation = 1;
                        break;
                    case ChartLegendEnum.NorthHorizontal:
                        legend.Enabled = true;
                        legend.Compass = 0;
                        legend.Orientation = 2;
                        break;
                    case ChartLegendEnum.NorthHorizontalVariable:
                        legend.Enabled = true;
                        legend.Compass = 0;
                        legend.Orientation = 3;
                        break;
                    case ChartLegendEnum.NorthVerticalVariable:
                        legend.Enabled = true;
                        legend.Compass = 0;
                        legend.Orientation = 4;
                        break;

                    case ChartLegendEnum.SouthAuto:
                        legend.Enabled = true;
                        legend.Compass = 1;
                        legend.Orientation = 0;
                        break;
                    case ChartLegendEnum.SouthVertical:
                        legend.Enabled = true;
                        legend.Compass = 1;
                        legend.Orientation = 1;
                        break;
                    case ChartLegendEnum.SouthHorizontal:
                        legend.Enabled = true;
                        legend.Compass = 1;
                        legend.Orientation = 2;
                        break;
                    case ChartLegendEnum.SouthHorizontalVariable:
                        legend.Enabled = true;
                        legend.Compass = 1;
                        legend.Orientation = 3;
                        break;
                    case ChartLegendEnum.SouthVerticalVariable:
                        legend.Enabled = true;
                        legend.Compass = 1;
                        legend.Orientation = 4;
                        break;

                    case ChartLegendEnum.EastAuto:
                        legend.Enabled = true;
                        legend.Compass = 2;
                        legend.Orientation = 0;
                        break;
                    case ChartLegendEnum.EastVertical:
                        legend.Enabled = true;
                        legend.Compass = 2;
                        legend.Orientation = 1;
                        break;
                    case ChartLegendEnum.EastHorizontal:
                        legend.Enabled = true;
                        legend.Compass = 2;
                        legend.Orientation = 2;
                        break;
                    case ChartLegendEnum.EastHorizontalVariable:
                        legend.Enabled = true;
                        legend.Compass = 2;
                        legend.Orientation = 3;
                        break;
                    case ChartLegendEnum.EastVerticalVariable:
                        legend.Enabled = true;
                        legend.Compass = 2;
                        legend.Orientation = 4;
                        break;

                    case ChartLegendEnum.WestAuto:
                        legend.Enabled = true;
                        legend.Compass = 3;
                        legend.Orientation = 0;
                        break;
                    case ChartLegendEnum.WestVertical:
                        legend.Enabled = true;
                        legend.Compass = 3;
                        legend.Orientation = 1;
                        break;
                    case ChartLegendEnum.WestHorizontal:
                        legend.Enabled = true;
                        legend.Compass = 3;
                        legend.Orientation = 2;
                        break;
                    case ChartLegendEnum.WestHorizontalVariable:
                        legend.Enabled = true;
                        legend.Compass = 3;
                        legend.Orientation = 3;
                        break;
                    case ChartLegendEnum.WestVerticalVariable:
                        legend.Enabled = true;
                        legend.Compass = 3;
                        legend.Orientation = 4;
                        break;

                    // None only disables the legend. Compass and Orientation keep their old values
                    // and come back if the legend is enabled again.
                    default:
                        legend.Enabled = false;
                        break;
                }
            }
        }

        public bool ShowChartValues
        {
            get
            {
                // Label visibility is the Enabled flag of the GraphLabel held under "Label". The
                // setter changes that flag on the returned object and makes no SetValue call.
                return this.graphConfig.GetValue<GraphLabel>("Label").Enabled;
            }
            set
            {
                this.graphConfig.GetValue<GraphLabel>("Label").Enabled = value;
            }
        }

        public bool ShowChartStacked
        {
            get
            {
                // Read with no default, unlike the other chart flags. The ChartView getter checks
                // this flag only when GraphType is 2, so setting it on a line chart still reads as
                // Line. Setting it here does not clear the trend.
                return this.graphConfig.GetValue<bool>("ShowStacked");
            }
            set
            {
                this.graphConfig.SetValue("ShowStacked", value);
            }
        }

        public bool ShowChartTrendStacked
        {
            get
            {
                // TrendStacked is a separate key from ShowStacked, and neither the ChartView nor
                // the ChartTrend setter changes it.
                return this.graphConfig.GetValue<bool>("TrendStacked");                
            }
            set
            {                
                this.graphConfig.SetValue("TrendStacked", value);
            }
        }

        public ChartTrendEnum ChartTrend
        {
            get
            {
                // ShowTrend gates the result: when it is false, the stored TrendForecastType is
                // ignored. A stored type that names no ChartTrendEnum member makes Enum.Parse
                // throw.
                if(!this.graphConfig.GetValue<bool>("ShowTrend", false))
                    return ChartTrendEnum.None;
                return (ChartTrendEnum)Enum.Parse(typeof(ChartTrendEnum), this.graphConfig.GetValue<string>("TrendForecastType", ChartTrendEnum.None.ToString()));
            }
            set
            {                
                // None writes ShowTrend false and stores "None" as the type, so the getter returns
                // None whichever path it takes.
                this.graphConfig.SetValue("ShowTrend", value == ChartTrendEnum.None?false:true);
                this.graphConfig.SetValue("TrendForecastType", value.ToString());
                // Any real trend turns stacking off, the counterpart of the reset in the ChartView
                // setter. Choosing None leaves ShowStacked unchanged.
                if(value != ChartTrendEnum.None)
                    this.ShowChartStacked=false;                
            }
        }

        public int ChartTrendPeriods
        {
            get
            {
                // Read with a default of 0. The setter stores any int as given, negative values
                // included, with no range check.
                return this.graphConfig.GetValue<int>("TrendPeriods", 0);
            }
            set
            {
                this.graphConfig.SetValue("TrendPeriods", value);
            }
        }
        #endregion

        public void ConfigureHotSpot(IWin32Window parentWindow)
        {
            // The report is cast to IAnalysis for the dialog, so a report that does not implement
            // it throws InvalidCastException here.
            FrmConfigureHotSpot.ConfigureHotSpot((IAnalysis)this.report, parentWindow, false);
        }
    }
}
