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
    /// Exposes a stored report's display settings as designer-friendly enums and flags. Report is
    /// expected to be a PlayerReport, because every settings access casts to it and throws
    /// InvalidCastException otherwise.
    /// </summary>
    public class AnalysisConfigurator
    {
        private Report report;
        private IGenericConfiguration graphConfig;

        public AnalysisConfigurator(Report report)
        {
            this.report = report;
            // The "GraphSettings" configuration is fetched once here and held. Chart properties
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
                // Only the report reference changes here. graphConfig still points to the
                // configuration taken from the report passed to the constructor.
                this.report = value;
            }
        }

        /// <summary>
        /// Reads a value from the report's own settings store. defaultValue is what callers get
        /// when the key is absent.
        /// </summary>
        T Get<T>(string property, T defaultValue)
        {
            return ((PlayerReport)report).Settings.GetValue<T>(property, defaultValue);
        }

        void Set(string property, object value)
        {
            ((PlayerReport)report).Settings.SetValue(property, value);
        }

        /// <summary>
        /// Pair with End() around a batch of property changes so the report's BeginInit/EndInit
        /// bracket covers them all.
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
                TableValuesFormatEnum retVal = TableValuesFormatEnum.ServerValues;
                // An absent key reads as "server", so a report that never stored a format shows
                // server values.
                string format = Get("table.values.format", "server");
                switch (format)
                {
                    case "client_short":
                        retVal = TableValuesFormatEnum.ClientValuesShortFormat;
                        break;
                    case "client_short_decimal":
                        retVal = TableValuesFormatEnum.ClientValuesShortAccurateFormat;
                        break;
                    case "server":
                        retVal = TableValuesFormatEnum.ServerValues;
                        break;
                    // "client" and any unrecognised string both land here, so a misspelt stored
                    // value reads as ClientValues rather than failing.
                    default:
                        retVal = TableValuesFormatEnum.ClientValues;
                        break;

                }
                return retVal;
            }
            set
            {
                // The strings written here match the ones the getter recognises, so a set followed
                // by a get returns the same enum. Unknown enum values are stored as "server".
                string format = "server";
                switch (value)
                {
                    case TableValuesFormatEnum.ClientValues:
                        format = "client";
                        break;
                    case TableValuesFormatEnum.ClientValuesShortFormat:
                        format = "client_short";
                        break;
                    case TableValuesFormatEnum.ClientValuesShortAccurateFormat:
                        format = "client_short_decimal";
                        break;
                    default:
                        format = "server";
                        break;
                }

                Set("table.values.format", format);
            }
        }

        public TableViewEnum TableView
        {
            get
            {
                // A chart-only report has no table, whatever ResultDisplayMode still holds.
                if (report.Mode != VisualizationModeEnum.TableView &&
                    report.Mode != VisualizationModeEnum.TableAndControlView)
                    return TableViewEnum.NoTable;
                switch (report.ResultDisplayMode)
                {
                    case ResultDisplayModeEnum.OnlyTable:
                        return TableViewEnum.OnlyStatistics;
                    case ResultDisplayModeEnum.OnlyTableWithoutGridLines:
                        return TableViewEnum.OnlyStatisticsWithoutLines;
                    case ResultDisplayModeEnum.OnlyTableWithoutGridLinesWithColorSchema:
                        return TableViewEnum.OnlyStatisticsWithColorSchema;
                    case ResultDisplayModeEnum.OnlyTableWithMinMaxHighlighted:
                        return TableViewEnum.MinMaxColoredTable;
                    case ResultDisplayModeEnum.TableAndControlWindow:
                        return TableViewEnum.BreakdownTable;
                    case ResultDisplayModeEnum.TableAndControlWindowWithoutGridLines:
                        return TableViewEnum.BreakdownWithoutLines;
                    case ResultDisplayModeEnum.TableAndControlWindowWithoutGridLinesWithColorSchema:
                        return TableViewEnum.BreakdownWithColorSchema;
                    case ResultDisplayModeEnum.TableAndControlWithMinMaxHighlighted:
                        return TableViewEnum.MinMaxColoredBreakdown;
                    case ResultDisplayModeEnum.TableWithTotalHandling:
                        return TableViewEnum.Pivot;
                    case ResultDisplayModeEnum.TableWithTotalHandlingWithoutGridLines:
                        return TableViewEnum.PivotWithoutLines;
                    case ResultDisplayModeEnum.TableWithTotalHandlingWithoutGridLinesAndColors:
                        return TableViewEnum.PivotWithColorSchema;
                    case ResultDisplayModeEnum.TableWithTotalHandlingWithMinMaxHighlited:
                        return TableViewEnum.MinMaxColoredPivot;
                }
                // Any ResultDisplayMode not listed above is reported as plain statistics.
                return TableViewEnum.OnlyStatistics;
            }
            set
            {
                // Choosing no table switches the report to chart only and returns.
                // ResultDisplayMode is left as it was, so a later table choice replaces it anyway.
                if (value == TableViewEnum.NoTable)
                {
                    report.DisplayMode = ReportDisplayMode.OnlyGraph;
                    report.Mode = VisualizationModeEnum.ChartView;
                    return;
                }

                // Picking a table while only the chart is shown turns on the combined view.
                // Without this the new ResultDisplayMode would be hidden, because the getter
                // reports NoTable in ChartView mode.
                if (report.Mode == VisualizationModeEnum.ChartView)
                {
                    report.DisplayMode = ReportDisplayMode.ChartAndTable;
                    report.Mode = VisualizationModeEnum.TableAndControlView;
                }


                switch (value)
                {
                    case TableViewEnum.OnlyStatistics:
                        report.ResultDisplayMode = ResultDisplayModeEnum.OnlyTable;
                        break;
                    case TableViewEnum.OnlyStatisticsWithoutLines:
                        report.ResultDisplayMode = ResultDisplayModeEnum.OnlyTableWithoutGridLines;
                        break;
                    case TableViewEnum.OnlyStatisticsWithColorSchema:
                        report.ResultDisplayMode = ResultDisplayModeEnum.OnlyTableWithoutGridLinesWithColorSchema;
                        break;
                    case TableViewEnum.MinMaxColoredTable:
                        report.ResultDisplayMode = ResultDisplayModeEnum.OnlyTableWithMinMaxHighlighted;
                        break;
                    case TableViewEnum.BreakdownTable:
                        report.ResultDisplayMode = ResultDisplayModeEnum.TableAndControlWindow;
                        break;
                    case TableViewEnum.BreakdownWithoutLines:
                        report.ResultDisplayMode = ResultDisplayModeEnum.TableAndControlWindowWithoutGridLines;
                        break;
                    case TableViewEnum.BreakdownWithColorSchema:
                        report.ResultDisplayMode = ResultDisplayModeEnum.TableAndControlWindowWithoutGridLinesWithColorSchema;
                        break;
                    case TableViewEnum.MinMaxColoredBreakdown:
                        report.ResultDisplayMode = ResultDisplayModeEnum.TableAndControlWithMinMaxHighlighted;
                        break;
                    case TableViewEnum.Pivot:
                        report.ResultDisplayMode = ResultDisplayModeEnum.TableWithTotalHandling;
                        break;
                    case TableViewEnum.PivotWithoutLines:
                        report.ResultDisplayMode = ResultDisplayModeEnum.TableWithTotalHandlingWithoutGridLines;
                        break;
                    case TableViewEnum.PivotWithColorSchema:
                        report.ResultDisplayMode = ResultDisplayModeEnum.TableWithTotalHandlingWithoutGridLinesAndColors;
                        break;
                    case TableViewEnum.MinMaxColoredPivot:
                        report.ResultDisplayMode = ResultDisplayModeEnum.TableWithTotalHandlingWithMinMaxHighlited;
                        break;
                }
            }
        }

        #endregion


        #region Chart Configuration Methods

        public ChartViewEnum ChartView
        {
            get
            {
                // A table-only report has no chart, whatever GraphType still holds.
                if (report.Mode != VisualizationModeEnum.ChartView &&
                    report.Mode != VisualizationModeEnum.TableAndControlView)
                    return ChartViewEnum.NoChart;
                // Stored GraphType codes: 0 stacked bar, 1 line, 2 column, 3 pie, 4 area, 5 bar.
                // The setter below writes the same codes.
                switch (this.graphConfig.GetValue<int>("GraphType"))
                {
                    case 0:
                        return ChartViewEnum.StackedBarchart;
                    case 1:
                        return ChartViewEnum.Line;
                    case 2:
                        // Column and stacked column share code 2. Only the ShowStacked flag tells
                        // them apart.
                        if (this.graphConfig.GetValue<bool>("ShowStacked", false)) 
                            return ChartViewEnum.StackedColumnChart;
                        return ChartViewEnum.ColumnChart;
                    case 3:
                        return ChartViewEnum.Pie;
                    case 4:
                        return ChartViewEnum.Area;
                    case 5:
                        return ChartViewEnum.Bar;
                }
                // Any GraphType outside 0 to 5 reads as no chart.
                return ChartViewEnum.NoChart;
            }
            set
            {
                // Choosing no chart switches to table only and returns without touching GraphType
                // or ShowStacked.
                if (value == ChartViewEnum.NoChart)
                {
                    report.DisplayMode = ReportDisplayMode.OnlyTable;
                    report.Mode = VisualizationModeEnum.TableView;
                    return;
                }

                // Turning a chart on from table-only mode: dashboard reports show the chart alone,
                // and other reports get table and chart together.
                if (report.Mode == VisualizationModeEnum.TableView)
                {
                    report.DisplayMode = ReportDisplayMode.ChartAndTable;
                    if (report.IsDashboardReport)
                        report.Mode = VisualizationModeEnum.ChartView;
                    else
                        report.Mode = VisualizationModeEnum.TableAndControlView;
                }

                // False unless stacked column is chosen, so every other chart type clears a
                // previously stored stacked flag.
                bool showstacked = false;
                switch (value)
                {
                    case ChartViewEnum.ColumnChart:
                        this.graphConfig.SetValue("GraphType", 2);
                        break;
                    case ChartViewEnum.StackedColumnChart:
                        this.graphConfig.SetValue("GraphType", 2);
                        showstacked = true;
                        break;
                    case ChartViewEnum.StackedBarchart:
                        this.graphConfig.SetValue("GraphType", 0);
                        break;
                    case ChartViewEnum.Line:
                        this.graphConfig.SetValue("GraphType", 1);
                        break;
                    case ChartViewEnum.Pie:
                        this.graphConfig.SetValue("GraphType", 3);
                        break;
                    case ChartViewEnum.Bar:
                        this.graphConfig.SetValue("GraphType", 5);
                        break;
                    case ChartViewEnum.Area:
                        this.graphConfig.SetValue("GraphType", 4);
                        break;
                }


                // Written after the switch for every chart type. Stacking and a trend forecast are
                // kept mutually exclusive, so choosing stacked clears the trend. Setting NoTrend
                // does not write ShowStacked, so the flag set on the line above survives.
                this.graphConfig.SetValue("ShowStacked", showstacked);
                if (showstacked)
                    this.ChartTrend = ChartTrendEnum.NoTrend;
            }
        }

        public TableSettings TableSettings
        {
            get
            {
                return this.report.TableSettings;
            }
            set
            {
                this.report.TableSettings = value;
                // The conversion runs after assignment so it sees the new TableSettings. Both load
                // methods below go through this setter and get the same conversion.
                CP2FormatLoader.Convert_TableSettings(this.report);
            }
        }

        public bool ShowTableMinimum
        {
            get
            {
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
            this.GraphSettings.ColorSchema = GraphColorSchema.LoadFromAssembly(resourceName);
            // Converting after the schema is replaced keeps the report's chart settings in step
            // with the new colours.
            CP2FormatLoader.Convert_ChartSettings(report);
        }
        public void LoadChartColorsFromColorSchemaManager(string schemaName)
        {
            ColorSchemaManager csm = new ColorSchemaManager();
            // The schema name is stored alongside the colours so LoadChartSettingsFromAssembly can
            // look the same schema up again.
            this.GraphSettings.ColorSchema = csm.GetSchema(schemaName);
            report.GraphSettings.SchemaName = schemaName;
            CP2FormatLoader.Convert_ChartSettings(report);
        }

        public void LoadChartSettingsFromAssembly(string resourceName)
        {
            // The current schema name is saved before GraphSettings is replaced, because the
            // loaded settings would otherwise drop it. A null name becomes "" before it is
            // restored and looked up.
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
                report.GraphSettings = value;
            }
        }

        public bool ShowChartMinimum
        {
            get
            {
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

        public ChartLegendEnum ShowChartLegend
        {
            get
            {
                // A disabled legend reads as NoLegend regardless of the stored Compass and
                // Orientation.
                if (!this.graphConfig.GetValue<GraphLegend>("Legend").Enabled)
                    return ChartLegendEnum.NoLegend;

                // Compass 0 is top left, 1 top right and 2 bottom left. Any other value, including
                // 3, falls through to bottom right after the switch.
                int dir = this.graphConfig.GetValue<GraphLegend>("Legend").Compass;
                switch (dir)
                {
                    case 0:
                        dir = this.graphConfig.GetValue<GraphLegend>("Legend").Orientation;
                        switch (dir)
                        {
                            // Orientation codes: 0 vertical, 1 horizontal, 2 correct, 4 correct
                            // rotated. The setter stores 3 for Auto, and any code not listed here
                            // also reads as Auto.
                            case 0://vertical
                                return ChartLegendEnum.InsideTopLeftVert;
                            case 1://horizontal
                                return ChartLegendEnum.InsideTopLeftHori;
                            case 2://correct
                                return ChartLegendEnum.InsideTopLeftCorrect;
                            case 4://correct rotated
                                return ChartLegendEnum.InsideTopLeftCorrectRotated;
                            default:
                                return ChartLegendEnum.InsideTopLeftAuto;
                        }
                        break;
                    case 1:
                        dir = this.graphConfig.GetValue<GraphLegend>("Legend").Orientation;
                        switch (dir)
                        {
                            case 0://vertical
                                return ChartLegendEnum.InsideTopRightVert;
                            case 1://horizontal
                                return ChartLegendEnum.InsideTopRightHori;
                            case 2://correct
                                return ChartLegendEnum.InsideTopRightCorrect;
                            case 4://correct rotated
                                return ChartLegendEnum.InsideTopRightCorrectRotated;
                            default:
                                return ChartLegendEnum.InsideTopRightAuto;
                        }
                        break;
                    case 2:
                        dir = this.graphConfig.GetValue<GraphLegend>("Legend").Orientation;
                        switch (dir)
                        {
                            case 0://vertical
                                return ChartLegendEnum.InsideBottomLeftVert;
                            case 1://horizontal
                                return ChartLegendEnum.InsideBottomLeftHori;
                            case 2://correct
                                return ChartLegendEnum.InsideBottomLeftCorrect;
                            case 4://correct rotated
                                return ChartLegendEnum.InsideBottomLeftCorrectRotated;
                            default:
                                return ChartLegendEnum.InsideBottomLeftAuto;
                        }
                        break;
                }

                // Reached for compass 3 and any unrecognised compass value, which are both shown
                // as bottom right.
                dir = this.graphConfig.GetValue<GraphLegend>("Legend").Orientation;
                switch (dir)
                {
                    case 0://vertical
                        return ChartLegendEnum.InsideBottomRightVert;
                    case 1://horizontal
                        return ChartLegendEnum.InsideBottomRightHori;
                    case 2://correct
                        return ChartLegendEnum.InsideBottomRightCorrect;
                    case 4://correct rotated
                        return ChartLegendEnum.InsideBottomRightCorrectRotated;
                    default:
                        return ChartLegendEnum.InsideBottomRightAuto;
                }

            }
            set
            {
                // Each choice enables the legend and writes both Compass and Orientation, so the
                // getter maps it back to the same enum. Auto is stored as orientation 3.
                switch (value)
                {
                    case ChartLegendEnum.InsideTopLeftVert:
                        this.graphConfig.GetValue<GraphLegend>("Legend").Enabled = true;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Compass = 0;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Orientation = 0;
                        break;
                    case ChartLegendEnum.InsideTopLeftHori:
                        this.graphConfig.GetValue<GraphLegend>("Legend").Enabled = true;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Compass = 0;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Orientation = 1;
                        break;
                    case ChartLegendEnum.InsideTopLeftCorrectRotated:
                        this.graphConfig.GetValue<GraphLegend>("Legend").Enabled = true;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Compass = 0;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Orientation = 4;
                        break;
                    case ChartLegendEnum.InsideTopLeftCorrect:
                        this.graphConfig.GetValue<GraphLegend>("Legend").Enabled = true;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Compass = 0;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Orientation = 2;
                        break;
                    case ChartLegendEnum.InsideTopLeftAuto:
                        this.graphConfig.GetValue<GraphLegend>("Legend").Enabled = true;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Compass = 0;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Orientation = 3;
                        break;



                    case ChartLegendEnum.InsideTopRightVert:
                        this.graphConfig.GetValue<GraphLegend>("Legend").Enabled = true;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Compass = 1;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Orientation = 0;
                        break;
                    case ChartLegendEnum.InsideTopRightHori:
                        this.graphConfig.GetValue<GraphLegend>("Legend").Enabled = true;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Compass = 1;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Orientation = 1;
                        break;
                    case ChartLegendEnum.InsideTopRightCorrectRotated:
                        this.graphConfig.GetValue<GraphLegend>("Legend").Enabled = true;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Compass = 1;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Orientation = 4;
                        break;
                    case ChartLegendEnum.InsideTopRightCorrect:
                        this.graphConfig.GetValue<GraphLegend>("Legend").Enabled = true;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Compass = 1;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Orientation = 2;
                        break;
                    case ChartLegendEnum.InsideTopRightAuto:
                        this.graphConfig.GetValue<GraphLegend>("Legend").Enabled = true;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Compass = 1;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Orientation = 3;
                        break;

                    case ChartLegendEnum.InsideBottomLeftVert:
                        this.graphConfig.GetValue<GraphLegend>("Legend").Enabled = true;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Compass = 2;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Orientation = 0;
                        break;
                    case ChartLegendEnum.InsideBottomLeftHori:
                        this.graphConfig.GetValue<GraphLegend>("Legend").Enabled = true;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Compass = 2;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Orientation = 1;
                        break;
                    case ChartLegendEnum.InsideBottomLeftCorrectRotated:
                        this.graphConfig.GetValue<GraphLegend>("Legend").Enabled = true;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Compass = 2;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Orientation = 4;
                        break;
                    case ChartLegendEnum.InsideBottomLeftCorrect:
                        this.graphConfig.GetValue<GraphLegend>("Legend").Enabled = true;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Compass = 2;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Orientation = 2;
                        break;
                    case ChartLegendEnum.InsideBottomLeftAuto:
                        this.graphConfig.GetValue<GraphLegend>("Legend").Enabled = true;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Compass = 2;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Orientation = 3;
                        break;

                    case ChartLegendEnum.InsideBottomRightVert:
                        this.graphConfig.GetValue<GraphLegend>("Legend").Enabled = true;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Compass = 3;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Orientation = 0;
                        break;
                    case ChartLegendEnum.InsideBottomRightHori:
                        this.graphConfig.GetValue<GraphLegend>("Legend").Enabled = true;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Compass = 3;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Orientation = 1;
                        break;
                    case ChartLegendEnum.InsideBottomRightCorrectRotated:
                        this.graphConfig.GetValue<GraphLegend>("Legend").Enabled = true;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Compass = 3;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Orientation = 4;
                        break;
                    case ChartLegendEnum.InsideBottomRightCorrect:
                        this.graphConfig.GetValue<GraphLegend>("Legend").Enabled = true;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Compass = 3;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Orientation = 2;
                        break;
                    case ChartLegendEnum.InsideBottomRightAuto:
                        this.graphConfig.GetValue<GraphLegend>("Legend").Enabled = true;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Compass = 3;
                        this.graphConfig.GetValue<GraphLegend>("Legend").Orientation = 3;
                        break;
                    // NoLegend and any unlisted value only disable the legend. Compass and
                    // Orientation keep their old values and come back if the legend is enabled
                    // again.
                    default:
                        this.graphConfig.GetValue<GraphLegend>("Legend").Enabled = false;
                        break;
                }
            }
        }

        public bool ShowChartValues
        {
            get
            {
                // Value labels on the chart are controlled by the Label object's Enabled flag, not
                // a separate boolean key.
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
                // Writing this directly skips the trend reset done by the ChartView setter, so a
                // stacked flag and an active trend can both be stored when set this way.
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
                // ShowTrend gates the forecast. When it is false, the stored forecast type is
                // ignored.
                if(!this.graphConfig.GetValue<bool>("ShowTrend", false))
                    return ChartTrendEnum.NoTrend;
                // The forecast type is stored as the enum member name. Enum.Parse throws if the
                // stored string is not a ChartTrendEnum name.
                return (ChartTrendEnum)Enum.Parse(typeof(ChartTrendEnum), this.graphConfig.GetValue<string>("TrendForecastType", ChartTrendEnum.NoTrend.ToString()));
            }
            set
            {                
                // ShowTrend and TrendForecastType are written together so the getter's gate and
                // the stored name always agree.
                this.graphConfig.SetValue("ShowTrend", value == ChartTrendEnum.NoTrend?false:true);
                this.graphConfig.SetValue("TrendForecastType", value.ToString());
                // Any real trend turns stacking off, the counterpart of the reset in the ChartView
                // setter. Choosing NoTrend leaves ShowStacked unchanged.
                if(value != ChartTrendEnum.NoTrend)
                    this.ShowChartStacked=false;                
            }
        }

        public int ChartTrendPeriods
        {
            get
            {
                // 0 is returned when no period count has been stored.
                return this.graphConfig.GetValue<int>("TrendPeriods", 0);
            }
            set
            {
                this.graphConfig.SetValue("TrendPeriods", value);
            }
        }
        #endregion

        /// <summary>
        /// Opens the hot-spot dialog owned by parentWindow. The report must implement IAnalysis, or
        /// the cast throws InvalidCastException.
        /// </summary>
        public void ConfigureHotSpot(IWin32Window parentWindow)
        {
            FrmConfigureHotSpot.ConfigureHotSpot((IAnalysis)this.report, parentWindow, false);
        }
    }
}
