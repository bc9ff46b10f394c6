using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Core;
using Calrivex.Lib.Olap.Data;
using Calrivex.Meta.Document;
using Calrivex.Meta.Presentation;
using Independentsoft.Webdav;

namespace Calrivex.Lib.Compatibility.CubePlayer
{
    /// <summary>
    /// Reads a CubePlayer report file (.dyndoc-cfg, .designer-cfg, .sreport-cfg, .dashboard-cfg)
    /// straight into an analysis project: one analysis document per report, its settings, styles
    /// and rules filled by the CubePlayer loaders.
    /// </summary>
    public class CubePlayerReportLoader
    {
        /// <summary>
        /// Table style elements of a report and the table part and aggregate each styles.
        /// </summary>
        static readonly Dictionary<string, KeyValuePair<TablePartEnum, AggregateTypeEnum>> TableStyleParts =
            new Dictionary<string, KeyValuePair<TablePartEnum, AggregateTypeEnum>>
            {
                { "TableRowHeaderStyle", Part(TablePartEnum.RowHeader, AggregateTypeEnum.None) },
                { "TableColumnHeaderStyle", Part(TablePartEnum.ColumnHeader, AggregateTypeEnum.None) },
                { "TableExtraRowHeaderStyle", Part(TablePartEnum.RowExtraHeader, AggregateTypeEnum.None) },
                { "TableExtraColumnHeaderStyle", Part(TablePartEnum.ColumnExtraHeader, AggregateTypeEnum.None) },
                { "DataStyle", Part(TablePartEnum.Data, AggregateTypeEnum.None) },
                { "EmptyArea", Part(TablePartEnum.EmptyArea, AggregateTypeEnum.None) },
                { "QuerySumsRightStyle", Part(TablePartEnum.Right, AggregateTypeEnum.SumsRight) },
                { "QuerySumsBottomStyle", Part(TablePartEnum.Bottom, AggregateTypeEnum.SumsBottom) },
                { "QuerySumsRightBottomStyle", Part(TablePartEnum.RightBottom, AggregateTypeEnum.SumsBoth) },
                { "QueryPercentInSetRightStyle", Part(TablePartEnum.Right, AggregateTypeEnum.PercentInSet) },
                { "QueryPercentInSetBottomStyle", Part(TablePartEnum.Bottom, AggregateTypeEnum.PercentInSet) },
                { "QueryPercentInSetRightBottomStyle", Part(TablePartEnum.RightBottom, AggregateTypeEnum.PercentInSet) },
                { "QueryPercentInSeriesRightStyle", Part(TablePartEnum.Right, AggregateTypeEnum.PercentInSeries) },
                { "QueryPercentInSeriesBottomStyle", Part(TablePartEnum.Bottom, AggregateTypeEnum.PercentInSeries) },
                { "QueryPercentInSeriesRightBottomStyle", Part(TablePartEnum.RightBottom, AggregateTypeEnum.PercentInSeries) },
                { "QueryMaxStyle", Part(TablePartEnum.Max, AggregateTypeEnum.MinMax) },
                { "QueryMinStyle", Part(TablePartEnum.Min, AggregateTypeEnum.MinMax) },
                { "QueryAverageRightStyle", Part(TablePartEnum.Right, AggregateTypeEnum.Average) },
                { "QueryAverageBottomStyle", Part(TablePartEnum.Bottom, AggregateTypeEnum.Average) },
                { "QueryAverageRightBottomStyle", Part(TablePartEnum.RightBottom, AggregateTypeEnum.Average) },
                { "QueryRankRightStyle", Part(TablePartEnum.Right, AggregateTypeEnum.Rank) },
                { "QueryRankBottomStyle", Part(TablePartEnum.Bottom, AggregateTypeEnum.Rank) },
                { "QueryRankRightBottomStyle", Part(TablePartEnum.RightBottom, AggregateTypeEnum.Rank) },
                { "QueryDifferenceRightStyle", Part(TablePartEnum.Right, AggregateTypeEnum.Difference) },
                { "QueryDifferenceBottomStyle", Part(TablePartEnum.Bottom, AggregateTypeEnum.Difference) },
                { "QueryDifferenceRightBottomStyle", Part(TablePartEnum.RightBottom, AggregateTypeEnum.Difference) },
                { "QuerySubtotalStyle", Part(TablePartEnum.SubTotals, AggregateTypeEnum.None) }
            };

        /// <summary>
        /// Chart style sections (below CPGraph2DSetting) and the chart parts each styles; the
        /// chart area styles both axes.
        /// </summary>
        static readonly KeyValuePair<string, ChartPartEnum>[] ChartStyleParts =
        {
            new KeyValuePair<string, ChartPartEnum>("CPGraph2DChart", ChartPartEnum.EmptyArea),
            new KeyValuePair<string, ChartPartEnum>("CPGraph2DChartArea", ChartPartEnum.AxisX),
            new KeyValuePair<string, ChartPartEnum>("CPGraph2DChartArea", ChartPartEnum.AxisY),
            new KeyValuePair<string, ChartPartEnum>("CPGraph2DHeader", ChartPartEnum.Header),
            new KeyValuePair<string, ChartPartEnum>("CPGraph2DFooter", ChartPartEnum.Footer),
            new KeyValuePair<string, ChartPartEnum>("CPGraph2DLegend", ChartPartEnum.Legend),
            new KeyValuePair<string, ChartPartEnum>("CPGraph2DChartLabel", ChartPartEnum.Label),
            new KeyValuePair<string, ChartPartEnum>("CPGraph2DPlotArea", ChartPartEnum.PlotArea)
        };

        /// <summary>
        /// Chart setting nodes read by SettingsLoader.FillSetting.
        /// </summary>
        static readonly string[] ChartSettingPaths =
        {
            "CPGraph2DSetting/CPGraph2DChartArea/CPGraph2DChartAreaAxisX",
            "CPGraph2DSetting/CPGraph2DChartArea/CPGraph2DChartAreaAxisY",
            "CPGraph2DSetting/CPGraph2DHeader/CPGraph2DTitle",
            "CPGraph2DSetting/CPGraph2DFooter/CPGraph2DTitle",
            "CPGraph2DSetting/CPGraph2DLegend/CPGraph2DLegendProperty",
            "CPGraph2DSetting/CPGraph2DChartLabel/CPGraph2DLabelProperty",
            "CPGraph2DSetting/CPGraph2DPlotArea/CPGraph2DPlotAreaView3D",
            "CPGraph2DSetting/CPGraph2DPlotArea/CPGraph2DPlotAreaBar",
            "CPGraph2DSetting/CPGraph2DPlotArea/CPGraph2DPlotAreaPie",
            "CPGraph2DSetting/CPGraph2DVisualEffects"
        };

        static KeyValuePair<TablePartEnum, AggregateTypeEnum> Part(TablePartEnum part, AggregateTypeEnum aggregate)
        {
            return new KeyValuePair<TablePartEnum, AggregateTypeEnum>(part, aggregate);
        }

        public AnalysisProject LoadDocumentFromFile(string path)
        {
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.Load(path);
            return Load(document, Path.GetFileNameWithoutExtension(path));
        }

        public AnalysisProject LoadDocumentFromWebDav(IDocumentInformation location)
        {
            Resource resource = DirectoryWalker.WebDavInit(location);
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            using (Stream stream = resource.GetInputStream())
                document.Load(stream);
            return Load(document, Path.GetFileNameWithoutExtension(location.Location));
        }

        /// <summary>
        /// Reports come in the order editors, designers, dashboards, then static reports, as in
        /// CP2FormatLoader.
        /// </summary>
        public AnalysisProject Load(XmlDocument document, string name)
        {
            AnalysisProject project = new AnalysisProject();
            project.Name = project.Caption = name;

            foreach (XmlNode node in document.GetElementsByTagName("QueryEditor"))
                project.Add(LoadReport(node, ReportTypeEnum.Dynamic));
            foreach (XmlNode node in document.GetElementsByTagName("QueryDesigner"))
                project.Add(LoadReport(node, ReportTypeEnum.Designer));
            foreach (XmlNode node in document.GetElementsByTagName("QueryDashBoard"))
                LoadPanels(project, node, "QueryDashBoardGroups/QueryDashBoardGroup", "QueryDashBoardPanels/QueryDashBoardPanel", ReportTypeEnum.Dynamic);
            foreach (XmlNode node in document.GetElementsByTagName("QueryStaticReport"))
                LoadPanels(project, node, "QueryStaticReportGroups/QueryStaticReportGroup", "QueryStaticReportPanels/QueryStaticReportPanel", ReportTypeEnum.Static);

            return project;
        }

        /// <summary>
        /// Each panel of a dashboard becomes a document placed by group and panel.
        /// </summary>
        void LoadPanels(AnalysisProject project, XmlNode root, string groupsPath, string panelsPath, ReportTypeEnum reportType)
        {
            int groupIndex = 0;
            foreach (XmlNode group in root.SelectNodes(groupsPath))
            {
                int panelIndex = 0;
                foreach (XmlNode panel in group.SelectNodes(panelsPath))
                {
                    AnalysisDocument document = LoadReport(panel, reportType);
                    PositionSettings position = document.Position ?? new PositionSettings();
                    position.GroupName = CompatibilityHelper.StringFromNode(group, "@name");
                    int lag;
                    if (int.TryParse(CompatibilityHelper.StringFromNode(group, "@Lag"), out lag))
                        position.GroupLag = lag;
                    position.GroupIndex = groupIndex;
                    position.PanelIndex = panelIndex++;
                    document.Position = position;
                    project.Add(document);
                }
                groupIndex++;
            }
        }

        AnalysisDocument LoadReport(XmlNode node, ReportTypeEnum reportType)
        {
            AnalysisDocument document = new AnalysisDocument();
            DocumentBase meta = document.Meta;
            string name = CompatibilityHelper.StringFromNode(node, "@name");
            document.Name = document.Caption = name;

            meta.Settings.FillDocumentSettings(node, reportType);
            meta.Settings.ReportType = reportType;

            PresentationElement element = (PresentationElement)meta.Presentation.Default;
            FillTableStyles(node, element.Styles, element.StyleRules);
            FillChartStyles(node, element.Styles, element.StyleRules);
            FillSettings(node, element.Settings, element.Styles, element.StyleRules);

            CubePlayerExtendedConfigurationLoader.FillExtendedConfiguration(meta, ReadExtendedConfiguration(node));

            document.Query = AnalysisDocumentHelperFunctions.MakeQuery(meta.Settings.DocumentQuery, meta.Settings.DocumentCube);
            if (reportType == ReportTypeEnum.Static)
            {
                OlapTable data = new StaticDataLoader().Load(node);
                document.Query.DataSource = new DataTableDataSource(data);
                document.Query.DataSource.Data = data;
            }
            return document;
        }

        static void FillTableStyles(XmlNode node, PresentationStyles styles, PresentationRules rules)
        {
            foreach (KeyValuePair<string, KeyValuePair<TablePartEnum, AggregateTypeEnum>> part in TableStyleParts)
            {
                string cdata = CompatibilityHelper.StringFromCData(node, part.Key);
                if (cdata == null)
                    continue;
                List<ICondition> conditions = new List<ICondition> { new RuleCondition(ConditionFunctionEnum.TablePart, part.Value.Key) };
                if (part.Value.Value != AggregateTypeEnum.None)
                    conditions.Add(new RuleCondition(ConditionFunctionEnum.AggregateType, part.Value.Value));
                AddTableStyle(cdata, conditions, styles, rules);
            }

            foreach (XmlNode measure in node.SelectNodes("QueryMeasuresStyles/QueryAxisMember"))
            {
                string cdata = CompatibilityHelper.StringFromCData(measure, "DataStyle");
                if (string.IsNullOrEmpty(cdata))
                    continue;
                AddTableStyle(cdata, new List<ICondition> {
                        new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.Measure),
                        new RuleCondition(ConditionFunctionEnum.MemberUniqueName, CompatibilityHelper.StringFromCData(measure, "MemberUniqueName")) },
                    styles, rules);
            }
        }

        static void AddTableStyle(string cdata, List<ICondition> conditions, PresentationStyles styles, PresentationRules rules)
        {
            TablePartStyle style = new TablePartStyle();
            style.FillTablePartStyle(cdata);
            StyleRule rule = new StyleRule { Conditions = conditions, StyleID = style.Identification };
            styles.Add(style);
            rules.Add(rule);
        }

        static void FillChartStyles(XmlNode node, PresentationStyles styles, PresentationRules rules)
        {
            foreach (KeyValuePair<string, ChartPartEnum> part in ChartStyleParts)
            {
                string cdata = CompatibilityHelper.StringFromCData(node, "CPGraph2DSetting/" + part.Key + "/CPGraph2DStyle");
                if (cdata == null)
                    continue;
                ChartPartStyle style = new ChartPartStyle();
                style.FillChartPartStyle(cdata);
                StyleRule rule = new StyleRule
                {
                    Conditions = new List<ICondition> { new RuleCondition(ConditionFunctionEnum.ChartPart, part.Value) },
                    StyleID = style.Identification
                };
                styles.Add(style);
                rules.Add(rule);
            }
        }

        /// <summary>
        /// Chart, table and cell settings, then one measure setting per measure and one exception
        /// setting (with its over and under styles) per exception.
        /// </summary>
        static void FillSettings(XmlNode node, PresentationSettings settings, PresentationStyles styles, PresentationRules rules)
        {
            foreach (string path in ChartSettingPaths)
            {
                string cdata = CompatibilityHelper.StringFromCData(node, path);
                if (cdata == null)
                    continue;
                IPresentationSetting setting = SettingsLoader.FillSetting(cdata, path);
                if (setting != null)
                    settings.Add(setting);
            }

            foreach (Type t in new[] { typeof(OtherChartSettings), typeof(OtherTableSettings), typeof(CellPropertiesSettings) })
            {
                IPresentationSetting setting = SettingsLoader.FillComplexSetting(node, t);
                if (setting != null)
                    settings.Add(setting);
            }

            foreach (XmlNode measure in node.SelectNodes("QueryMeasuresStyles/QueryAxisMember"))
            {
                IPresentationSetting setting = SettingsLoader.FillComplexSetting(Wrap(measure), typeof(MeasureSettings));
                if (setting != null)
                    settings.Add(setting);
            }

            foreach (XmlNode exception in node.SelectNodes("QueryExceptionsStyles/QueryAxisMember"))
            {
                ExceptionSettings setting = (ExceptionSettings)SettingsLoader.FillComplexSetting(Wrap(exception), typeof(ExceptionSettings));
                if (setting == null)
                    continue;
                settings.Add(setting);

                string maxStyle = CompatibilityHelper.StringFromCData(exception, "QueryExceptionMaxStyle");
                if (maxStyle != null)
                    AddTableStyle(maxStyle, new List<ICondition> {
                            new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.ExceptionOver),
                            new RuleCondition(ConditionFunctionEnum.MemberUniqueName, setting.UniqueName),
                            new RuleCondition(ConditionFunctionEnum.LowerEndpoint, setting.OverValue) },
                        styles, rules);
                string minStyle = CompatibilityHelper.StringFromCData(exception, "QueryExceptionMinStyle");
                if (minStyle != null)
                    AddTableStyle(minStyle, new List<ICondition> {
                            new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.ExceptionUnder),
                            new RuleCondition(ConditionFunctionEnum.MemberUniqueName, setting.UniqueName),
                            new RuleCondition(ConditionFunctionEnum.UpperEndpoint, setting.UnderValue) },
                        styles, rules);
            }
        }

        /// <summary>
        /// A copy of one axis member under a copy of its parent element (without the parent's
        /// other members), for the loaders that read the first member below the report node.
        /// </summary>
        static XmlNode Wrap(XmlNode member)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("root");
            XmlNode parent = doc.ImportNode(member.ParentNode, false);
            foreach (XmlNode child in member.ParentNode.ChildNodes)
                if (!(child is XmlElement))
                    parent.AppendChild(doc.ImportNode(child, true));
            parent.AppendChild(doc.ImportNode(member, true));
            root.AppendChild(parent);
            doc.AppendChild(root);
            return root;
        }

        /// <summary>
        /// The report's extended configuration: a Base64 binary-serialized GenericConfiguration,
        /// as ReportLoader reads it; null when there is none or it cannot be read.
        /// </summary>
        static GenericConfiguration ReadExtendedConfiguration(XmlNode node)
        {
            string data = CompatibilityHelper.StringFromNode(node, "ExtendedConfiguration");
            if (string.IsNullOrEmpty(data))
                return null;
            try
            {
                var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                formatter.Binder = new DocumentDeserializationBinder();
                using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(data)))
                    return (GenericConfiguration)formatter.Deserialize(ms);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
