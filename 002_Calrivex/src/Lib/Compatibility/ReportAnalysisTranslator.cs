using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Calrivex.Lib.Compatibility.CubePlayer;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Layout;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.Olap.Core.Parameters;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Mdx;
using Calrivex.Lib.Olap.Mdx.Parameters;
using Calrivex.Lib.Olap.Structure;
using Calrivex.Meta.Document;
using Calrivex.Meta.Presentation;
using Calrivex.XmlSerialization;

namespace Calrivex.Lib.Compatibility
{
    /// <summary>
    /// Stateless apart from parameterIDs, so one instance can convert in both directions; reusing
    /// it for ReportToAnalysis keeps adding to the same map.
    /// </summary>
    public class ReportAnalysisTranslator
    {
        public ReportAnalysisTranslator()
        {

        }
        /// <summary>
        /// Maps the PID of each MetaQueryParameter created in InnerReportToAnalysis to the ID of
        /// the report query parameter it came from. Entries are added with Dictionary.Add and never
        /// removed here, so a PID that comes up a second time on the same instance throws
        /// ArgumentException.
        /// </summary>
        Dictionary<PID, string> parameterIDs = new Dictionary<PID, string>();
        /// <summary>
        /// The setter replaces the whole map, so a caller can hand in a fresh or shared dictionary
        /// before converting and read the collected mappings afterwards.
        /// </summary>
        public Dictionary<PID, string> ParameterIDs
        {
            get { return parameterIDs; }
            set { parameterIDs = value; }
        }
        /// <summary>
        /// Returns a DashBoard when the project holds more than one document and a Report when it
        /// holds exactly one. An empty project gives null.
        /// </summary>
        public IReport AnalysisToReport(AnalysisProject a)
        {
            return OuterAnalysisToReport(a);
        }
       
        /// <summary>
        /// Always returns a new AnalysisProject: one document for a plain Report, or one document
        /// per grouped report for a DashBoard.
        /// </summary>
        public AnalysisProject ReportToAnalysis(IReport r)
        {
            return OuterReportToAnalysis(r);
        }


        /// <summary>
        /// Builds one Report from one AnalysisDocument. It reads the visibility flags first, makes
        /// sure the document has a query, copies identity, layout and query, rebuilds the
        /// connection, and then derives graph settings, table settings and the generic settings.
        /// The order of the settings steps matters because later steps overwrite keys that earlier
        /// ones wrote.
        /// </summary>
        private IReport InnerAnalysisToReport(AnalysisDocument analysis)
        {
            Report report = new Report();

            AnalysisDocument document = analysis;

            //temporary values
            MetaCube mc = document.Meta.Settings.DocumentCube;
            // The document's cube and query meta are used only to build a query when the document
            // has none, and the cube's ServerName is reused when a new connection is created
            // below.
            MetaQuery mq = document.Meta.Settings.DocumentQuery;

            // Reads the Visible flags of the OtherTableSettings and OtherChartSettings entries in
            // the default presentation settings; together they decide DisplayMode further down.
            bool tableVisibility =
                (bool)
                AnalysisDocumentHelperFunctions.GetSettingValue<bool>(document.Meta.Presentation.Default.Settings,
                                                               typeof(OtherTableSettings), "Visible");
            bool chartVisibility =
                (bool)
                AnalysisDocumentHelperFunctions.GetSettingValue<bool>(document.Meta.Presentation.Default.Settings,
                                                               typeof(OtherChartSettings), "Visible");


            // The value returned by MakeQuery is stored in document.Query. The code below
            // dereferences document.Query, so it must be non-null here.
            if (document.Query == null)
                document.Query = AnalysisDocumentHelperFunctions.MakeQuery(mq, mc);

            // MiniChart is copied only when the key exists, so a document without it adds no such
            // key to the report.
            if (document.Settings.Values.ContainsKey("MiniChart"))
                report.Settings.SetValue("MiniChart", document.Settings["MiniChart"]);

            report.Caption = document.Caption;
            report.Description = document.Description;
            report.Name = document.Name;
            report.Group = document.Group;
            report.Identification = document.Identification;
            report.IsDashboardReport = false;
            // ReportID and Key both take the document's Key; InnerReportToAnalysis reads the key
            // back from ReportID.
            report.ReportID = report.Key = document.Key;

            // With no Position the report keeps its own default lag and panel values.
            if (document.Position != null)
            {
                report.Lag = document.Position.Lag;
                report.PanelDirection = document.Position.PanelDirection;
                report.PanelLag = document.Position.PanelLag;
            }

            report.Query = document.Query;
            report.QueryCommand = document.Query.QueryCommand;

            // Every parameter of a parameterized MDX command gets this report as its Parent.
            // OuterAnalysisToReport relies on this when it relinks dashboard parameters.
            if (report.QueryCommand is ParameterizedMdx)
            {
                foreach (QueryParameter qp in ((ParameterizedMdx)report.QueryCommand).Parameters)
                {
                    qp.Parent = report;
                }
            }


            report.MeasureInColumn = document.Meta.Settings.MeasureInColumn;
            report.Transformations = document.Transformations;
            report.ReportType = document.Meta.Settings.ReportType;
            report.TableDisplayMode =
                (TableDisplayModeEnum)
                AnalysisDocumentHelperFunctions.GetSettingValue<TableDisplayModeEnum>(document.Meta.Presentation.Default.Settings,
                                                                                       typeof(OtherTableSettings),
                                                                                       "DisplayMode");
            // The value is read as an AggregateTypeEnum and cast by number to
            // ResultDisplayModeEnum; FillPresentationSettings casts it back the same way, so the
            // two enums must keep matching numeric values.
            report.ResultDisplayMode =
                (ResultDisplayModeEnum)
                AnalysisDocumentHelperFunctions.GetSettingValue<AggregateTypeEnum>(document.Meta.Presentation.Default.Settings,
                                                                          typeof(OtherTableSettings), "ResultsDisplay");

            // The execution type is taken from the existing OLAP connection before
            // report.Connection is replaced, so the new connection can be given the same type.
            var serverType = OlapDataSourceType.Unknown;

            if (report.Query != null && report.Query.Connection != null && report.Query.Connection is OlapConnection)
            {
                serverType = ((OlapConnection)report.Query.Connection).ConnectionData.ExecutionType;
            }
            // GroupingDirection is a DirectionEnum, and its name is looked up in
            // LayoutOrientationEnum. A direction named Horizontal becomes
            // LayoutOrientationEnum.Horizontal, while any name LayoutOrientationEnum does not
            // define falls back to Vertical instead of making Enum.Parse throw.
            bool newIsTheCorrectOne =
                Enum.IsDefined(typeof(LayoutOrientationEnum),
                               (document.Meta.Settings.GroupingDirection).ToString());

            report.Orientation =
                newIsTheCorrectOne
                    ? (LayoutOrientationEnum)Enum.Parse(typeof(LayoutOrientationEnum),
                                                   document.Meta.Settings.GroupingDirection.ToString(), true)
                    : LayoutOrientationEnum.Vertical;

            // A new connection is built from the cube's server name and the existing connection
            // data through ConnectionFactory; without an existing connection the report keeps its
            // default.
            if (document.Query.Connection != null)
            {
                ConnectionFactory conFactory = new ConnectionFactory();

                IConnectionData conData = document.Query.Connection.ConnectionData;

                report.Connection = conFactory.NewConnection(mc.ServerName, conData);

                if (report.Connection != null && document.Query.Connection != null && report.Query.Connection is OlapConnection)
                    ((OlapConnection)report.Connection).ConnectionData.ExecutionType = serverType;
            }

            // Data, data source and data structure are copied only together and only when the
            // query has a data source.
            if (document.Query.DataSource != null)
            {
                report.Data = document.Query.DataSource.Data;
                report.DataSource = document.Query.DataSource;
                report.DataStructure = document.Query.DataSource.DataStructure;
            }

            // A second pass over the query command's parameters sets the report as Parent only
            // where none is set yet, so parents already assigned are kept.
            if (report.Query.QueryCommand is ParameterizedMdx)
            {
                foreach (QueryParameter qp in report.Query.QueryCommand.Parameters)
                {
                    if (qp.Parent == null)
                        qp.Parent = report;
                }
            }

            // Table and chart visible gives Both, only the table gives Table, and only the chart
            // gives Graph. When neither is visible DisplayMode keeps the Report's default.
            if (tableVisibility)
            {
                if (chartVisibility)
                    report.DisplayMode = ReportDisplayMode.Both;
                else
                    report.DisplayMode = ReportDisplayMode.Table;
            }
            else
            {
                if (chartVisibility)
                    report.DisplayMode = ReportDisplayMode.Graph;
            }
            // Both are rebuilt from the document's presentation settings, styles and rules; the
            // rest of this method depends on GraphSettings not being null.
            report.GraphSettings = FillGraphSettings(document);
            report.TableSettings = FillTableSettings(document);

            // Only when both measure pairs are set is GraphMeasures replaced by exactly those two
            // members. If either is missing, GraphMeasures is left untouched.
            if (report.GraphSettings.MeasurePair1 != null && report.GraphSettings.MeasurePair2 != null)
            {
                report.GraphMeasures.Clear();
                report.GraphMeasures.Add((Member)report.GraphSettings.MeasurePair1);
                report.GraphMeasures.Add((Member)report.GraphSettings.MeasurePair2);
            }

            // The stored extended configuration is copied first so that FillExtendedConfiguration
            // can overwrite the keys it owns, such as GraphSettings and the table colour tables.
            if (document.CompleteExtendedConfiguration != null)
                document.CompleteExtendedConfiguration.CopyValues(report.Settings);

            FillExtendedConfiguration(document, report.Settings);

            // MergeCells is stored as "auto" or "none"; InnerReportToAnalysis turns "auto" back
            // into true.
            if (document.Meta.Settings.MergeCells)
                report.Settings["table.merge"] = "auto";
            else
                report.Settings["table.merge"] = "none";


            // An explicit table.values.format in the meta settings wins over the value
            // FillExtendedConfiguration worked out from FormatsSettings, because it is written
            // afterwards.
            if (document.Meta.Settings.GetValue<string>("table.values.format") != null)
                report.Settings["table.values.format"] = document.Meta.Settings["table.values.format"];


            // Runs once every settings key above is in place, so any conversion it does sees the
            // final values.
            CP2FormatLoader.ConvertSettings(report);

            // The chart schema name is taken from the first OtherChartSettings of the first
            // PresentationElement. It replaces the value FillGraphSettings copied from the default
            // settings.
            PresentationElement element =
                document.Meta.Presentation.OfType<PresentationElement>().FirstOrDefault();

            report.GraphSettings.SchemaName =
                element.Settings.OfType<OtherChartSettings>().FirstOrDefault().SchemaName;

            // The design and viewer flags are copied as booleans under these exact keys, including
            // the "visiable" spelling; InnerReportToAnalysis reads the same keys back, so the
            // spellings must stay as they are.
            report.Settings.SetValue("design.elements.allow", document.Meta.Settings.GetValue<bool>("design.elements.allow"));
            report.Settings.SetValue("design.elements.visiable", document.Meta.Settings.GetValue<bool>("design.elements.visiable"));

            report.Settings.SetValue("design.editor.allow", document.Meta.Settings.GetValue<bool>("design.editor.allow"));
            report.Settings.SetValue("design.editor.visiable", document.Meta.Settings.GetValue<bool>("design.editor.visiable"));

            report.Settings.SetValue("viewer.editor.visible", document.Meta.Settings.GetValue<bool>("viewer.editor.visible"));

            report.CubeSchema = document.CubeSchema;
            report.DimensionsSchema = document.DimensionsSchema;
            report.HierarchiesSchema = document.HierarchiesSchema;
            report.LevelsSchema = document.LevelsSchema;
            report.MeasuresSchema = document.MeasuresSchema;
            report.KPIsSchema = document.KPIsSchema;
            report.SetsSchema = document.SetsSchema;

            // Mode is kept as a plain setting; InnerReportToAnalysis reads it back as a
            // VisualizationModeEnum.
            report.Settings.SetValue("Mode", document.Meta.Settings.Mode);

            report.GeoQuery = document.GeoQuery;
            return report;
        }

        /// <summary>
        /// Chooses the report shape by document count. More than one document gives a DashBoard
        /// whose ReportGroups are formed from each document's Position.GroupName, exactly one gives
        /// a plain Report, and none gives null. Afterwards, for a dashboard with linked parameters,
        /// the linked parents are rewired to the matching parameters inside the converted reports.
        /// </summary>
        private IReport OuterAnalysisToReport(AnalysisProject a)
        {
            IReport report = null;
            if (a.Count > 1)
            {
                report = new DashBoard();
                ((DashBoard)report).ReportGroups = new ReportGroupCollection();
                report.DocumentConfiguration = a.DocumentConfiguration;

                ((DashBoard)report).Orientation = (LayoutOrientationEnum)(((DocumentSettings)a.Settings).GroupingDirection
                                                . ToString() == DirectionEnum.Horizontal.ToString() 
                                                ? 1 : 0);
                report.Caption = a.Caption;
                report.Description = a.Description;
                report.Name = a.Name;
                report.Group = a.Group;
                // Dashboard ReportID and Key both come from the project's Key.
                report.Identification = a.Identification;
                ((DashBoard)report).ReportID = report.Key = a.Key;
                ((DashBoard)report).LinkedParameters = (IQueryParameters)a.LinkedParameters;

                // Each document is converted alone. A group is created the first time its
                // GroupName appears, using that document's GroupLag, so later documents in the
                // same group do not change the lag. Each report takes the dashboard's Group, is
                // flagged as a dashboard report and goes into the first group with that name,
                // keeping project order.
                foreach (AnalysisDocument innerAnalysis in a)
                {
                    var r = (Report)InnerAnalysisToReport(innerAnalysis);

                    if (!((DashBoard)report).ReportGroups.Any(rg => rg.GroupName == innerAnalysis.Position.GroupName))
                        ((DashBoard)report).ReportGroups.Add(new ReportGroup(innerAnalysis.Position.GroupName, innerAnalysis.Position.GroupLag));
                    r.Group = report.Group;
                    r.IsDashboardReport = true;
                    ((DashBoard)report).ReportGroups.Where(x => x.GroupName == innerAnalysis.Position.GroupName).FirstOrDefault().Add(r);



                }
            } else if (a.Count == 1)
            { 
                // A single document becomes the report itself. Its data is set again from the
                // query's data source when that source holds data.
                report = InnerAnalysisToReport(((AnalysisDocument)(a.First())));
                var reportTmp = report as Report;
                if (reportTmp.Query.DataSource != null && reportTmp.Query.DataSource.Data != null)
                    reportTmp.Data = reportTmp.Query.DataSource.Data;

                ((Report) report).IsDashboardReport = false;
            }
            #region Linked Parameters

            // For a dashboard with linked parameters, each linked parent's slave list is rebuilt
            // from the parameters actually found in the converted reports, matched by ID. Found
            // parameters get their report as Parent, and the linked parent gets the dashboard.
            if (report is DashBoard)
            {
                DashBoard dashboard = (DashBoard) report;

                //set parameters' Parents
                if (dashboard.LinkedParameters == null||dashboard.LinkedParameters.Count==0)
                    return report;

                // Keyed by linked parent; each list gathers every report parameter whose ID
                // matches one of that parent's slaves. For example, parent P with slave ID "A",
                // used by two reports, ends with both reports' "A" parameters as slaves.
                Dictionary<QueryParameter,List<QueryParameter>> justToCreateCopies = new Dictionary<QueryParameter, List<QueryParameter>>();
                foreach (QueryParameter parent in dashboard.LinkedParameters)
                {
                    QueryParameter mParent = parent as QueryParameter;
                    foreach (QueryParameter tmpChildSqp in mParent.SlaveParameters)
                    {
                        var tmpChild = tmpChildSqp;
                        foreach (Report r in dashboard.Reports)
                        {
                            // Reports whose command is not parameterized MDX have no parameters to
                            // link and are skipped.
                            if (!(r.Query.QueryCommand is ParameterizedMdx))
                                continue;

                            var qp = ((ParameterizedMdx) r.Query.QueryCommand).Parameters.FirstOrDefault(x => x.ID == tmpChild.ID) as QueryParameter;
                            if (qp == null)
                                continue;

                            qp.Parent = r;

                            if (justToCreateCopies.ContainsKey(mParent))
                            {
                                justToCreateCopies[mParent].Add(qp); 
                            }
                            else { 
                                justToCreateCopies.Add(mParent, new List<QueryParameter>() { qp }); 
                            }

                        }
                    }
                }

                // Each parent's slaves are cleared and replaced with the matched parameters, so
                // slaves that no report contains are dropped. A parent with no match at all is not
                // in the map, and its slave list stays as it was.
                foreach (KeyValuePair<QueryParameter, List<QueryParameter>> tmpKvp in justToCreateCopies)
                {
                    tmpKvp.Key.SlaveParameters.Clear();
                    foreach (QueryParameter queryParameter in tmpKvp.Value)
                    {
                        QueryParameter newQueryParameter = queryParameter;
                        tmpKvp.Key.Parent = dashboard;
                        tmpKvp.Key.SlaveParameters.Add(newQueryParameter);
                    }
                }
            }
            #endregion

            return report;
        }
        /// <summary>
        /// Builds one AnalysisDocument from one Report. It copies identity, query, orientation,
        /// position and merge and format settings, then rebuilds the cube meta from the connection
        /// type and the meta query with its parameter hierarchy. After that it fills presentation
        /// settings, styles and rules, the extended configuration and the editor flags, and finally
        /// data, schemas and a separate copy of the GeoQuery.
        /// </summary>
        private AnalysisDocument InnerReportToAnalysis(IReport report)
        {
            AnalysisDocument document = new AnalysisDocument();

            // Callers pass a Report; any other IReport makes r null here.
            Report r = report as Report;

            // Runs before anything is copied, so the query exceptions it extracts are in place
            // when FillPresentationStylesAndRules reads TableSettings.ExceptionStyles.
            CP2FormatLoader.ExtractQueryExceptions(r);

            document.Caption = r.Caption;
            document.Description = r.Description;
            // The name is written both to the document and to its meta settings.
            document.Name = document.Meta.Settings.Name = r.Name;
            document.Group = r.Group;
            document.Identification = r.Identification;
            document.Key = r.ReportID;


            document.Query = r.Query;

            // The orientation name is parsed into DirectionEnum; a name DirectionEnum does not
            // define makes Enum.Parse throw ArgumentException.
            document.Meta.Settings.GroupingDirection = (DirectionEnum)Enum.Parse(typeof(DirectionEnum), r.Orientation.ToString());
            document.Meta.Settings.ReportType = r.ReportType;
            document.Meta.Settings.MeasureInColumn = r.MeasureInColumn;

            // Position is always new here. For dashboards OuterReportToAnalysis adds the group
            // name, lag and indexes afterwards.
            document.Position = new PositionSettings();

            document.Position.PanelDirection = r.PanelDirection;
            document.Position.Lag = r.Lag;
            document.Position.PanelLag = r.PanelLag;

            document.Meta.Settings.Mode = r.Settings.GetValue<VisualizationModeEnum>("Mode");

            if (r.Settings.Values.ContainsKey("MiniChart"))
                document.Settings.SetValue("MiniChart", r.Settings["MiniChart"]);


            // "auto" gives true and any other non-null value gives false. When the setting reads
            // null, merging defaults to true.
            if (report.Settings["table.merge"] != null)
            {
                document.Meta.Settings.MergeCells = (report.Settings["table.merge"].ToString() == "auto" ? true : false);
            }
            else
                document.Meta.Settings.MergeCells = true;
            
            if (report.Settings.GetValue<string>("table.values.format") != null)
            {
                document.Meta.Settings.SetValue("table.values.format", report.Settings["table.values.format"]);
            }

            // The cube meta is always replaced and then filled according to the connection data
            // type: SOAP copies server, catalog, cube, address, proxy, credentials and source
            // info; OLAP connection data is recorded as ADOMD with server, database and cube;
            // Microsoft SQL keeps caption and location. A connection of any other type leaves only
            // an empty MetaCube.
            document.Meta.Settings.DocumentCube = new MetaCube();
            if (r.Query.Connection != null)
            {
                if (r.Query.Connection.ConnectionData is SoapConnectionData)
                {
                    document.Meta.Settings.DocumentCube.ConnectionType = ConnectionTypeEnum.SOAP;
                    document.Meta.Settings.DocumentCube.ServerName = ((SoapConnectionData)r.Query.Connection.ConnectionData).ServerName;
                    document.Meta.Settings.DocumentCube.DataBaseName = ((SoapConnectionData)r.Query.Connection.ConnectionData).Catalog;
                    document.Meta.Settings.DocumentCube.CubeName = ((SoapConnectionData)r.Query.Connection.ConnectionData).Cube;
                    document.Meta.Settings.DocumentCube.Uri = ((SoapConnectionData)r.Query.Connection.ConnectionData).Uri;
                    document.Meta.Settings.DocumentCube.Proxy = ((SoapConnectionData)r.Query.Connection.ConnectionData).Proxy;
                    document.Meta.Settings.DocumentCube.Username = ((SoapConnectionData)r.Query.Connection.ConnectionData).Username;
                    document.Meta.Settings.DocumentCube.Password = ((SoapConnectionData)r.Query.Connection.ConnectionData).Password;
                    document.Meta.Settings.DocumentCube.DataSourceInfo = ((SoapConnectionData)r.Query.Connection.ConnectionData).DataSourceInfo;
                    document.Meta.Settings.DocumentCube.ServerType = ((SoapConnectionData)r.Query.Connection.ConnectionData).ServerType;
                }
                else if (r.Query.Connection.ConnectionData is OlapConnectionData)
                {
                    document.Meta.Settings.DocumentCube.ConnectionType = ConnectionTypeEnum.ADOMD;
                    document.Meta.Settings.DocumentCube.ServerName = ((OlapConnectionData)r.Query.Connection.ConnectionData).Server;
                    document.Meta.Settings.DocumentCube.DataBaseName = ((OlapConnectionData)r.Query.Connection.ConnectionData).Database;
                    document.Meta.Settings.DocumentCube.CubeName = ((OlapConnectionData)r.Query.Connection.ConnectionData).Cube;
                    document.Meta.Settings.DocumentCube.ServerType = ((OlapConnectionData)r.Query.Connection.ConnectionData).ServerType;
                }
                else if (r.Query.Connection.ConnectionData is MicrosoftSqlConnectionData)
                {
                    document.Meta.Settings.DocumentCube.ConnectionType = ConnectionTypeEnum.MicrosoftSqlClient;
                    document.Meta.Settings.DocumentCube.ConnectionName = ((MicrosoftSqlConnectionData)r.Query.Connection.ConnectionData).Caption;
                    document.Meta.Settings.DocumentCube.ConnectionString = ((MicrosoftSqlConnectionData)r.Query.Connection.ConnectionData).Location;
                    document.Meta.Settings.DocumentCube.ServerType = ((MicrosoftSqlConnectionData)r.Query.Connection.ConnectionData).ServerType;
                }

                // The meta query is created only when a connection exists. Parameterized MDX
                // stores its DefaultMdx, while other commands store their Code.
                document.Meta.Settings.DocumentQuery = new MetaQuery();
                if (document.Query.QueryCommand is ParameterizedMdx)
                {
                    document.Meta.Settings.DocumentQuery.Command = ((ParameterizedMdx)r.Query.QueryCommand).DefaultMdx;
                }
                else
                    document.Meta.Settings.DocumentQuery.Command = r.Query.QueryCommand.Code;
            }

            // Maps child parameter name to parent parameter name. Only pairs in which
            // TranslateParameter returned both names are kept, and a child name that appears twice
            // makes Add throw.
            Dictionary<string, string> parentChild = new Dictionary<string, string>();
            if (r.Query.QueryCommand.Parameters.Count > 0)
            {
                document.Meta.Settings.DocumentQuery.QueryParameters = new List<MetaQueryParameter>();
                foreach (IQueryParameter qp in r.Query.QueryCommand.Parameters)
                {
                    MetaQueryParameter mqp = new MetaQueryParameter();
                    KeyValuePair<string, string> childParentPair =
                        AnalysisDocumentHelperFunctions.TranslateParameter(mqp, (QueryParameter)qp);
                    if (!string.IsNullOrEmpty(childParentPair.Key) &&
                        !string.IsNullOrEmpty(childParentPair.Value))
                        parentChild.Add(childParentPair.Key, childParentPair.Value);
                    document.Meta.Settings.DocumentQuery.QueryParameters.Add(mqp);

                    // Records which report parameter ID each new meta parameter came from; see the
                    // parameterIDs field for the duplicate rule.
                    parameterIDs.Add((PID)mqp.Identification, qp.ID);
                }
            }
            // Parents are resolved only after every meta parameter exists, because a parent may
            // come later in the list than its child. For example, a pair ("Month", "Year") sets
            // Month's ParentParameterID to Year's Identification and hides the parent. Both
            // lookups take the first parameter with the matching Name.
            foreach (KeyValuePair<string, string> childParentPair in parentChild)
            {
                MetaQueryParameter child =
                    document.Meta.Settings.DocumentQuery.QueryParameters.Where(p => p.Name == childParentPair.Key).FirstOrDefault();
                MetaQueryParameter parent =
                    document.Meta.Settings.DocumentQuery.QueryParameters.Where(p => p.Name == childParentPair.Value).FirstOrDefault();

                child.ParentParameterID = parent.Identification;
                child.IsParentParameterHidden = true;
            }

            // Presentation settings come first because FillPresentationStylesAndRules adds
            // ExceptionSettings to the same settings collection.
            FillPresentationSettings(document, r);
            FillPresentationStylesAndRules(document, r);

            // When the report has settings, the extended-configuration loader runs again over the
            // meta, now that styles and rules are in place; otherwise styles are sorted from XML.
            if (r.Settings != null || r.Settings.Values.Count > 0)
                CubePlayerExtendedConfigurationLoader.FillExtendedConfiguration(document.Meta, (GenericConfiguration)r.Settings);
            else
                AnalysisDocumentHelperFunctions.SortStylesFromXML(document.Meta);

            // These flags go into the document settings. viewer.editor.visible,
            // design.elements.allow and design.editor.allow default to false when missing, and the
            // two "visiable" keys are read as plain booleans.
            document.Settings.SetValue("viewer.editor.visible", r.Settings.GetValue("viewer.editor.visible", false));
            document.Settings.SetValue("design.elements.allow", r.Settings.GetValue("design.elements.allow", false));
            document.Settings.SetValue("design.elements.visiable", r.Settings.GetValue<bool>("design.elements.visiable"));
            document.Settings.SetValue("design.editor.allow", r.Settings.GetValue("design.editor.allow", false));
            document.Settings.SetValue("design.editor.visiable", r.Settings.GetValue<bool>("design.editor.visiable"));


            // A static report with OlapTable data and no data source gets a DataTableDataSource
            // that wraps the same table, so the document carries its data.
            if (document.Query.DataSource == null
                && r.ReportType == ReportTypeEnum.Static
                && r.Data is OlapTable)
            {

                document.Query.DataSource = new DataTableDataSource(r.Data as OlapTable);
                document.Query.DataSource.Data = r.Data as OlapTable;
            }

            // When the report's query source already holds data, the document's data source is
            // given the report's Data.
            if (r.Query.DataSource != null && r.Query.DataSource.Data != null)
                document.Query.DataSource.Data = r.Data;

            document.CubeSchema = r.CubeSchema;
            document.DimensionsSchema = r.DimensionsSchema;
            document.HierarchiesSchema = r.HierarchiesSchema;
            document.LevelsSchema = r.LevelsSchema;
            document.MeasuresSchema = r.MeasuresSchema;
            document.KPIsSchema = r.KPIsSchema;
            document.SetsSchema = r.SetsSchema;

            // The GeoQuery is passed through a serialize and deserialize round trip inside a
            // one-document OmniProject, so the document gets its own GeoQuery object rather than
            // the report's. Several members of the report's GeoQuery are then copied onto the new
            // object.
            if (r.GeoQuery != null)
            {
                OmniProject project = new OmniProject();

                AnalysisDocument ad = new AnalysisDocument();
                ad.GeoQuery = r.GeoQuery;
                ad.Query = new Query();

                project.Add(ad);
                Serializer s = new Serializer();
                Deserializer d = new Deserializer();

                Stream stream = s.SerializeCompositToStream(project);
                // The stream is rewound so the deserializer reads the project from the start.
                stream.Position = 0;

                OmniProject oi = d.DesirializeComposite(stream);

                document.GeoQuery = (oi[0] as AnalysisDocument).GeoQuery;

                document.GeoQuery.BubbleSchemaName = r.GeoQuery.BubbleSchemaName;
                // Colour entries already present after the round trip keep their deserialized
                // value; only keys that are missing are added from the report.
                foreach (var kvp in r.GeoQuery.dictionaryColorize)
                {
                    if (!document.GeoQuery.dictionaryColorize.ContainsKey(kvp.Key))
                        document.GeoQuery.dictionaryColorize.Add(kvp.Key, kvp.Value);
                }
                // User ranges are cleared first, so the document ends with exactly the report's
                // ranges.
                document.GeoQuery.PoligonsColorizeUserRanges.Clear();
                foreach (var kvp in r.GeoQuery.PoligonsColorizeUserRanges)
                {
                    if (!document.GeoQuery.PoligonsColorizeUserRanges.ContainsKey(kvp.Key))
                        document.GeoQuery.PoligonsColorizeUserRanges.Add(kvp.Key, kvp.Value);
                }

                // Polygons and polygon list entries are added only when not already present, so
                // the round trip adds no duplicates.
                if (r.GeoQuery.Polygons != null)
                {
                    foreach (var val in r.GeoQuery.Polygons)
                    {
                        if (!document.GeoQuery.Polygons.Contains(val))
                            document.GeoQuery.Polygons.Add(val);
                    }
                }
                if (r.GeoQuery.polygonList != null)
                {
                    foreach (var kvp in r.GeoQuery.polygonList)
                    {
                        if (!document.GeoQuery.polygonList.ContainsKey(kvp.Key))
                            document.GeoQuery.polygonList.Add(kvp.Key, kvp.Value);
                    }
                }
            }

            return document;
        }
        /// <summary>
        /// Builds the project. A DashBoard gives one document per report across all groups, each
        /// positioned by group and panel index; any other report gives a single document.
        /// LinkParameters runs only for a dashboard that has linked parameters.
        /// </summary>
        private AnalysisProject OuterReportToAnalysis(IReport r)
        {
            AnalysisProject analysis = new AnalysisProject();
            analysis.DocumentConfiguration = r.DocumentConfiguration;
            AnalysisDocument document = new AnalysisDocument();

            if (r is DashBoard)
            {
                analysis.Caption = r.Caption;
                analysis.Description = r.Description;
                // The project's Key and Group both take the dashboard's Group, while
                // OuterAnalysisToReport sets the dashboard key from the project Key.
                analysis.Key = analysis.Group = r.Group;
                analysis.Identification = r.Identification;
                analysis.LinkedParameters = ((DashBoard) r).LinkedParameters;
                analysis.Name = r.Name;

                // GroupIndex counts groups in order and PanelIndex counts reports within a group,
                // starting again at 0 for each group. Groups G0 {a, b} and G1 {c} give a at (0,0),
                // b at (0,1) and c at (1,0).
                int oldGroupIndex = 0;
                int newPanelIndex = 0;

                ((DocumentSettings)analysis.Settings).GroupingDirection
                    = (((DashBoard)r).Orientation == LayoutOrientationEnum.Horizontal)
                          ? DirectionEnum.Horizontal
                          : DirectionEnum.Vertical;

                foreach (ReportGroup rg in ((DashBoard)r).ReportGroups)
                {
                    foreach (IReport item in rg)
                    {
                        document = InnerReportToAnalysis((Report)item);

                        // InnerReportToAnalysis always sets a Position; the check keeps the group
                        // fields below from failing if that changes.
                        if (document.Position == null)
                            document.Position = new PositionSettings();

                        document.Position.GroupName = rg.GroupName;
                        document.Position.GroupLag = rg.Lag;
                        document.Position.GroupIndex = oldGroupIndex;
                        document.Position.PanelIndex = newPanelIndex;

                        analysis.Add(document);
                        newPanelIndex++;
                    }
                    oldGroupIndex++;
                    newPanelIndex = 0;
                }

            } else 
            {
                analysis.Caption = r.Caption;
                analysis.Description = r.Description;
                analysis.Identification = r.Identification;
                analysis.Name = r.Name;

                document = InnerReportToAnalysis((Report)r);
                analysis.Add(document);
            }

            // Parameter linking needs all documents in the project, so it runs only after the loop
            // has added them.
            if (r is DashBoard && ((DashBoard)r).LinkedParameters != null && ((DashBoard)r).LinkedParameters.Count > 0)
            {
                AnalysisDocumentHelperFunctions.LinkParameters(analysis);
                return analysis;
            }
            else  return analysis;
        }


        /// <summary>
        /// Appends styles and matching rules to the default presentation, never replacing existing
        /// ones. Query exceptions come first, then per-measure styles, then one rule for each fixed
        /// table part and aggregate pair, and finally one rule for each chart part. Each rule
        /// points at its style through StyleID, which is the link FillTableSettings and
        /// FillGraphSettings follow with GetStyleForRule.
        /// </summary>
        private void FillPresentationStylesAndRules(AnalysisDocument analysis, Report report)
        {
            PresentationStyles pss = analysis.Meta.Presentation.Default.Styles;
            PresentationRules prs = analysis.Meta.Presentation.Default.StyleRules;
            PresentationSettings pst = analysis.Meta.Presentation.Default.Settings;
            TableSettings ts = report.TableSettings;
            GraphSettings gs = report.GraphSettings;

            // Each exception reuses the first ExceptionSettings with the same measure unique name,
            // or adds a new one, so a measure keeps a single settings entry while its thresholds
            // are overwritten.
            foreach (QueryException qe in ts.ExceptionStyles.Values)
            {
                ExceptionSettings es;
                if (pst.Any(
                        s => { return (s is ExceptionSettings) && (((ExceptionSettings)s).UniqueName == qe.MeasureUniqueName); }))
                {
                    es = (ExceptionSettings)pst.Where(
                          s =>
                          { return (s is ExceptionSettings) && (((ExceptionSettings)s).UniqueName == qe.MeasureUniqueName); })
                          .FirstOrDefault();
                }
                else
                {
                    es = new ExceptionSettings { UniqueName = qe.MeasureUniqueName };
                    analysis.Meta.Presentation.Default.Settings.Add(es);
                }
                // OverValue takes MaxValue and UnderValue takes MinValue; FillTableSettings passes
                // them back in that pairing.
                es.EmptyCells = qe.ExcludeEmptyCells;
                es.OverValue = qe.MaxValue;
                es.UnderValue = qe.MinValue;

                StyleRule max = new StyleRule();
                // The over rule matches TablePart ExceptionOver, the measure and LowerEndpoint at
                // MaxValue. FillTableSettings finds it again through the ExceptionOver part and
                // the measure name.
                max.Conditions = new List<ICondition> { 
                                    new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.ExceptionOver),
                                    new RuleCondition(ConditionFunctionEnum.MemberUniqueName,qe.MeasureUniqueName),
                                    new RuleCondition(ConditionFunctionEnum.LowerEndpoint,qe.MaxValue)};

                TablePartStyle maxstyle = new TablePartStyle();
                Console.WriteLine (maxstyle.Identification.Key);
                // The rule takes the Identification of the translated style, which is the style
                // added to the collection below.
                maxstyle = TranslateToTablePartStyle(qe.MaxStyle);
                max.StyleID = maxstyle.Identification;

                Console.WriteLine(maxstyle.Identification.Key);

                StyleRule min = new StyleRule();
                // The under rule mirrors the over rule, with ExceptionUnder and UpperEndpoint at
                // MinValue.
                min.Conditions = new List<ICondition> { 
                                    new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.ExceptionUnder),
                                    new RuleCondition(ConditionFunctionEnum.MemberUniqueName,qe.MeasureUniqueName),
                                    new RuleCondition(ConditionFunctionEnum.UpperEndpoint,qe.MinValue)};

                TablePartStyle minstyle = new TablePartStyle();
                minstyle = TranslateToTablePartStyle(qe.MinStyle);
                min.StyleID = minstyle.Identification;

                prs.Add(max);
                prs.Add(min);

                pss.Add(maxstyle);
                pss.Add(minstyle);
            }


            #region copied
            // One rule per measure, keyed by the measure's unique name; FillTableSettings reads
            // these back through the TablePart Measure condition.
            if (ts.MeasureStyles != null)
            {
                foreach (KeyValuePair<string, TableStyle> kvp in ts.MeasureStyles)
                {
                    StyleRule rule = new StyleRule();
                    rule.Conditions = new List<ICondition> { 
                            new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.Measure),
                            new RuleCondition(ConditionFunctionEnum.MemberUniqueName, kvp.Key)};

                    TablePartStyle tps = new TablePartStyle();

                    tps = TranslateToTablePartStyle(kvp.Value);
                    rule.StyleID = tps.Identification;

                    prs.Add(rule);
                    pss.Add(tps);
                }
            }
            // Each table part and aggregate pair here must match the conditions FillTableSettings
            // looks up, or the style will not be found on the way back. Note that the right-bottom
            // sums use SumsBoth while the bottom and right sums use SumsBottom and SumsRight.
            FillStyleAndRule(ts.AverageBottomStyle, prs, pss, TablePartEnum.Bottom, AggregateTypeEnum.Average);
            FillStyleAndRule(ts.AverageRightBottomStyle, prs, pss, TablePartEnum.RightBottom, AggregateTypeEnum.Average);
            FillStyleAndRule(ts.AverageRightStyle, prs, pss, TablePartEnum.Right, AggregateTypeEnum.Average);
            FillStyleAndRule(ts.ColumnHeaderStyle, prs, pss, TablePartEnum.ColumnHeader, AggregateTypeEnum.None);
            FillStyleAndRule(ts.DataStyle, prs, pss, TablePartEnum.Data, AggregateTypeEnum.None);
            FillStyleAndRule(ts.DifferenceBottomStyle, prs, pss, TablePartEnum.Bottom, AggregateTypeEnum.Difference);
            FillStyleAndRule(ts.DifferenceRightBottomStyle, prs, pss, TablePartEnum.RightBottom,
                             AggregateTypeEnum.Difference);
            FillStyleAndRule(ts.DifferenceRightStyle, prs, pss, TablePartEnum.Right, AggregateTypeEnum.Difference);
            FillStyleAndRule(ts.EmptyAreaStyle, prs, pss, TablePartEnum.EmptyArea, AggregateTypeEnum.None);
            FillStyleAndRule(ts.ExtraColumnHeaderStyle, prs, pss, TablePartEnum.ColumnExtraHeader, AggregateTypeEnum.None);
            FillStyleAndRule(ts.ExtraRowHeaderStyle, prs, pss, TablePartEnum.RowExtraHeader, AggregateTypeEnum.None);
            FillStyleAndRule(ts.MaxStyle, prs, pss, TablePartEnum.Max, AggregateTypeEnum.MinMax);
            FillStyleAndRule(ts.MinStyle, prs, pss, TablePartEnum.Min, AggregateTypeEnum.MinMax);
            FillStyleAndRule(ts.PercentInSeriesBottomStyle, prs, pss, TablePartEnum.Bottom,
                             AggregateTypeEnum.PercentInSeries);
            FillStyleAndRule(ts.PercentInSeriesRightBottomStyle, prs, pss, TablePartEnum.RightBottom,
                             AggregateTypeEnum.PercentInSeries);
            FillStyleAndRule(ts.PercentInSeriesRightStyle, prs, pss, TablePartEnum.Right,
                             AggregateTypeEnum.PercentInSeries);
            FillStyleAndRule(ts.PercentInSetBottomStyle, prs, pss, TablePartEnum.Bottom, AggregateTypeEnum.PercentInSet);
            FillStyleAndRule(ts.PercentInSetRightBottomStyle, prs, pss, TablePartEnum.RightBottom,
                             AggregateTypeEnum.PercentInSet);
            FillStyleAndRule(ts.PercentInSetRightStyle, prs, pss, TablePartEnum.Right, AggregateTypeEnum.PercentInSet);
            FillStyleAndRule(ts.RankBottomStyle, prs, pss, TablePartEnum.Bottom, AggregateTypeEnum.Rank);
            FillStyleAndRule(ts.RankRightBottomStyle, prs, pss, TablePartEnum.RightBottom, AggregateTypeEnum.Rank);
            FillStyleAndRule(ts.RankRightStyle, prs, pss, TablePartEnum.Right, AggregateTypeEnum.Rank);
            FillStyleAndRule(ts.RowHeaderStyle, prs, pss, TablePartEnum.RowHeader, AggregateTypeEnum.None);
            FillStyleAndRule(ts.SubtotalStyle, prs, pss, TablePartEnum.SubTotals, AggregateTypeEnum.None);
            FillStyleAndRule(ts.SumsBottomStyle, prs, pss, TablePartEnum.Bottom, AggregateTypeEnum.SumsBottom);
            FillStyleAndRule(ts.SumsRightBottomStyle, prs, pss, TablePartEnum.RightBottom, AggregateTypeEnum.SumsBoth);
            FillStyleAndRule(ts.SumsRightStyle, prs, pss, TablePartEnum.Right, AggregateTypeEnum.SumsRight);

            // AxisX and AxisY both get the chart area style; FillGraphSettings reads the chart
            // area style back from the AxisX rule only.
            FillStyleAndRule(gs.ChartArea.Style, prs, pss, ChartPartEnum.AxisX);
            FillStyleAndRule(gs.ChartArea.Style, prs, pss, ChartPartEnum.AxisY);
            FillStyleAndRule(gs.FooterTitle.Style, prs, pss, ChartPartEnum.Footer);
            FillStyleAndRule(gs.GraphStyle, prs, pss, ChartPartEnum.EmptyArea);
            FillStyleAndRule(gs.HeaderTitle.Style, prs, pss, ChartPartEnum.Header);
            FillStyleAndRule(gs.Label.Style, prs, pss, ChartPartEnum.Label);
            FillStyleAndRule(gs.Legend.Style, prs, pss, ChartPartEnum.Legend);
            FillStyleAndRule(gs.PlotArea.Style, prs, pss, ChartPartEnum.PlotArea);
            #endregion
        }

        /// <summary>
        /// Adds one chart-part rule with a single ChartPart condition, together with its translated
        /// style.
        /// </summary>
        private void FillStyleAndRule(GraphStyle graphStyle, PresentationRules rules, PresentationStyles styles, ChartPartEnum chartPart)
        {
            StyleRule rule = new StyleRule();


            rule.Conditions = new List<ICondition> { 
                            new RuleCondition(ConditionFunctionEnum.ChartPart, chartPart)};

            ChartPartStyle cps = new ChartPartStyle();

            cps = TranslateToChartPartStyle(graphStyle);
            rule.StyleID = cps.Identification;

            rules.Add(rule);
            styles.Add(cps);
        }

        /// <summary>
        /// Adds one table-part rule and its translated style. An aggregate type other than None
        /// adds a second condition: (Bottom, Average) gives two conditions, (Data, None) only the
        /// TablePart one.
        /// </summary>
        private void FillStyleAndRule(TableStyle tableStyle, PresentationRules rules, PresentationStyles styles, TablePartEnum tablePart, AggregateTypeEnum aggregateType)
        {
            StyleRule rule = new StyleRule();

            rule.Conditions = new List<ICondition> { 
                            new RuleCondition(ConditionFunctionEnum.TablePart, tablePart)};

            if (aggregateType != AggregateTypeEnum.None)
                rule.Conditions.Add(new RuleCondition(ConditionFunctionEnum.AggregateType, aggregateType));

            TablePartStyle tps = new TablePartStyle();

            tps = TranslateToTablePartStyle(tableStyle);
            rule.StyleID = tps.Identification;

            rules.Add(rule);
            styles.Add(tps);
        }

        /// <summary>
        /// Writes the report's table and graph options into the default presentation settings. It
        /// loads the extended configuration first, then reuses the first OtherTableSettings and
        /// OtherChartSettings or adds new ones. Axis, bar, label, 3D, header, footer, legend, pie
        /// and visual-effect entries are always appended, and since FillGraphSettings reads the
        /// first match of each kind, an entry added earlier by the loader would take precedence.
        /// </summary>
        private void FillPresentationSettings(AnalysisDocument analysis, Report report)
        {
            PresentationSettings ps = analysis.Meta.Presentation.Default.Settings;
            GenericConfiguration cfg = report.Settings as GenericConfiguration;
            CubePlayerExtendedConfigurationLoader.FillExtendedConfiguration(analysis.Meta, cfg);

            OtherTableSettings ots;
            if (ps.Any(s => { return s is OtherTableSettings; }))
                ots =
                    (OtherTableSettings)
                    ps.Where(s => { return s is OtherTableSettings; }).FirstOrDefault();
            else
            {
                ots = new OtherTableSettings();
                ps.Add(ots);
            }
            ots.ColumnHeaderLength = report.TableSettings.ColumnHeaderLength;
            ots.RowHeaderLength = report.TableSettings.RowHeaderLength;
            ots.DisplayMode = report.TableDisplayMode;
            // Cast back by number to AggregateTypeEnum; this is the reverse of the cast in
            // InnerAnalysisToReport.
            ots.ResultsDisplay = (AggregateTypeEnum)report.ResultDisplayMode;
            // The table is visible for Both or Table and the chart for Both or Graph, the reverse
            // of how InnerAnalysisToReport builds DisplayMode.
            ots.Visible = (report.DisplayMode == ReportDisplayMode.Both || report.DisplayMode == ReportDisplayMode.Table);

            OtherChartSettings ocs;
            if (ps.Any(s => { return s is OtherChartSettings; }))
                ocs =
                    (OtherChartSettings)
                    ps.Where(s => { return s is OtherChartSettings; }).FirstOrDefault();
            else
            {
                ocs = new OtherChartSettings();
                ps.Add(ocs);
            }

            ocs.Alpha = report.GraphSettings.PlotArea.AreaFillStyle.Alpha;
            ocs.Boxed = report.GraphSettings.PlotArea.AreaFillStyle.Boxed;
            ocs.ClusterOverlap = report.GraphSettings.ClusterOverlap;
            ocs.ClusterWidth = report.GraphSettings.ClusterWidth;
            ocs.GraphType = (GraphTypeEnum)report.GraphSettings.GraphType;
            ocs.LastMeasure = report.GraphSettings.LastMeasure;
            ocs.Offset = report.GraphSettings.Offset;
            ocs.SchemaName = report.GraphSettings.SchemaName;
            ocs.ShowInverted = report.GraphSettings.ShowInverted;
            ocs.ShowStacked = report.GraphSettings.ShowStacked;
            ocs.Visible = (report.DisplayMode == ReportDisplayMode.Both || report.DisplayMode == ReportDisplayMode.Graph);
            // The outline is always switched on, whatever the report holds.
            ocs.ShowOutline = true;

            AxesSettings asx = new AxesSettings();
            ps.Add(asx);

            // "X" and "Y" are the exact strings FillGraphSettings filters on when it picks each
            // axis.
            asx.WhichAxis = "X";
            asx.AnnotationRotation = report.GraphSettings.ChartArea.AxisX.AnnotationRotation;
            asx.Compass = (CompassEnum)report.GraphSettings.ChartArea.AxisX.Compass;
            asx.GridMajor = report.GraphSettings.ChartArea.AxisX.GridMajor ;
            asx.GridMinor = report.GraphSettings.ChartArea.AxisX.GridMinor;
            asx.Reversed = report.GraphSettings.ChartArea.AxisX.Reversed;
            asx.Scrollbar = report.GraphSettings.ChartArea.AxisX.Scrollbar;
            asx.Visible = report.GraphSettings.ChartArea.AxisX.Visible;

            AxesSettings asY = new AxesSettings();
            ps.Add(asY);

            asY.WhichAxis = "Y";
            asY.AnnotationRotation = report.GraphSettings.ChartArea.AxisY.AnnotationRotation;
            asY.Compass = (CompassEnum)report.GraphSettings.ChartArea.AxisY.Compass;
            asY.GridMajor = report.GraphSettings.ChartArea.AxisY.GridMajor;
            asY.GridMinor = report.GraphSettings.ChartArea.AxisY.GridMinor;
            asY.Reversed = report.GraphSettings.ChartArea.AxisY.Reversed;
            asY.Scrollbar = report.GraphSettings.ChartArea.AxisY.Scrollbar;
            asY.Visible = report.GraphSettings.ChartArea.AxisY.Visible;

            BarSettings bs = new BarSettings();
            ps.Add(bs);

            bs.Appearance = (BarAppearanceEnum)report.GraphSettings.PlotArea.AreaBar.Appearance;
            bs.ClusterOverlap = report.GraphSettings.PlotArea.AreaBar.ClusterOverlap;
            bs.ClusterWidth = report.GraphSettings.PlotArea.AreaBar.ClusterWidth;
            bs.Is100Percent = report.GraphSettings.PlotArea.AreaBar.Is100Percent;
            bs.Multirow = report.GraphSettings.PlotArea.AreaBar.Multirow;

            DataLabelSettings dls = new DataLabelSettings();
            ps.Add(dls);

            dls.Compass = (CompassEnum)report.GraphSettings.Label.Compass;
            dls.Connected = report.GraphSettings.Label.Connected;
            dls.Offset = report.GraphSettings.Label.Offset;
            dls.Visible = report.GraphSettings.ShowLabels;

            Effect3DSettings es = new Effect3DSettings();
            ps.Add(es);

            es.Depth = report.GraphSettings.PlotArea.View3D.Depth;
            es.Elevation = report.GraphSettings.PlotArea.View3D.Elevation;
            es.Rotation = report.GraphSettings.PlotArea.View3D.Rotation;
            es.Shading = (ShadingTypeEnum)report.GraphSettings.PlotArea.View3D.Shading;
            es.Visible = report.GraphSettings.Show3D ;

            HeaderFooterSettings hs = new HeaderFooterSettings();
            ps.Add(hs);

            // "Header" and "Footer" are the exact strings FillGraphSettings filters on.
            hs.HeaderOrFooter = "Header";
            hs.Compass = (CompassEnum)report.GraphSettings.HeaderTitle.Compass;
            hs.DescriptionText = report.GraphSettings.HeaderTitle.Text;
            hs.Visible = report.GraphSettings.HeaderTitle.Enabled;

            HeaderFooterSettings fs = new HeaderFooterSettings();
            ps.Add(fs);

            fs.HeaderOrFooter = "Footer";
            fs.Compass = (CompassEnum)report.GraphSettings.FooterTitle.Compass;
            fs.DescriptionText = report.GraphSettings.FooterTitle.Text;
            fs.Visible = report.GraphSettings.FooterTitle.Enabled;

            LegendSettings ls = new LegendSettings();
            ps.Add(ls);

            // The legend as the designer, the ribbon and the chart keep it: the graph settings'
            // "Legend" first, else the report's. Its compass counts from 0 (north, south, east,
            // west), CompassEnum's from 1; the orientations are numbered alike.
            IGenericConfiguration graphConfig = report.Settings.GetValue<IGenericConfiguration>("GraphSettings");
            GraphLegend legend = (graphConfig != null ? graphConfig.GetValue<GraphLegend>("Legend") : null) ?? report.GraphSettings.Legend;
            // Chart compass 0 becomes CompassEnum value 1 and 3 becomes 4; FillGraphSettings
            // subtracts the 1 again.
            ls.Compass = (CompassEnum)(legend.Compass + 1);
            ls.Orientation = (OrientationEnum)legend.Orientation;
            ls.Reversed = legend.Reversed;
            ls.Visible = legend.Enabled;

            PieSettings mps = new PieSettings();
            ps.Add(mps);

            mps.InnerRadius = report.GraphSettings.PlotArea.AreaPie.InnerRadius;
            mps.Offset = report.GraphSettings.PlotArea.AreaPie.Offset;
            mps.Start = report.GraphSettings.PlotArea.AreaPie.Start ;

            VisualEffectsSettings ves = new VisualEffectsSettings();
            ps.Add(ves);

            // The angle is floored before the int cast, so 12.7 gives 12 and -0.5 gives -1, not 0.
            ves.Angle = (int) Math.Floor((double)report.GraphSettings.VisualEffects.Angle);
            ves.Brightness = report.GraphSettings.VisualEffects.Brightness ;
            ves.Focus = report.GraphSettings.VisualEffects.Focus ;
            ves.Gradient = (LightGradientTypeEnum)report.GraphSettings.VisualEffects.Gradient ;
            ves.HueShift = report.GraphSettings.VisualEffects.HueShift ;
            ves.Intensity = report.GraphSettings.VisualEffects.Intensity ;
            ves.Offset = report.GraphSettings.VisualEffects.Offset ;
            ves.Rounding = report.GraphSettings.VisualEffects.Rounding ;
            ves.Saturation = report.GraphSettings.VisualEffects.Saturation ;
            ves.Scale = report.GraphSettings.VisualEffects.Scale ;
            ves.Shape = (LightShapeTypeEnum) report.GraphSettings.VisualEffects.Shape ;
            ves.Shift = report.GraphSettings.VisualEffects.Shift ;
            ves.Size = report.GraphSettings.VisualEffects.Size ;
            ves.Soft = report.GraphSettings.VisualEffects.Soft  ;
            ves.Transparency = report.GraphSettings.VisualEffects.Transparency ;
            ves.Visible = report.GraphSettings.VisualEffects.Enabled ;
            ves.Width = report.GraphSettings.VisualEffects.Width;
        }

        /// <summary>
        /// Turns presentation settings and special-row and special-column rules into the generic
        /// keys the report reads: a nested GraphSettings configuration, table.values.format, the
        /// replacement, row-header-width and colour tables, and two hierarchy-name flags. Every key
        /// is written even when its source setting is missing, as an empty table, an empty nested
        /// configuration or the default format, so it always overwrites any value copied from the
        /// stored configuration.
        /// </summary>
        private void FillExtendedConfiguration(AnalysisDocument document, IGenericConfiguration cfg)
        {
            IGenericConfiguration gcfg = new GenericConfiguration();
            PresentationSettings ps = document.Meta.Presentation.Default.Settings;
            PresentationStyles pss = document.Meta.Presentation.Default.Styles;

            // Each lookup takes the first entry of its type, or null when there is none; null only
            // skips that part of the output.
            TrendSettings ts = (TrendSettings)ps.Where(s => { return s is TrendSettings; }).FirstOrDefault();
            MeasurePairSettings mps = (MeasurePairSettings)ps.Where(s => { return s is MeasurePairSettings; }).FirstOrDefault(); ;
            FormatsSettings fs = (FormatsSettings)ps.Where(s => { return s is FormatsSettings; }).FirstOrDefault();
            StringReplacementSettings srs = (StringReplacementSettings)ps.Where(s => { return s is StringReplacementSettings; }).FirstOrDefault();
            CellSizeSettings css = (CellSizeSettings)ps.Where(s => { return s is CellSizeSettings; }).FirstOrDefault();
            List<IStyleRule> specialRows = document.Meta.Presentation.Default.StyleRules
                                          .GetRules(ConditionFunctionEnum.TablePart, TablePartEnum.SpecialRow);
            List<IStyleRule> specialColumns = document.Meta.Presentation.Default.StyleRules
                                          .GetRules(ConditionFunctionEnum.TablePart, TablePartEnum.SpecialColumn);

            //GraphSettings
            if (ts != null)
            {
                gcfg.SetValue("TrendStacked", ts.TrendStacked);
                gcfg.SetValue("ShowAverage", ts.ShowAverage);
                gcfg.SetValue("ShowMin", ts.ShowMin);
                gcfg.SetValue("ShowMax", ts.ShowMax);
            }
            if (mps != null)
            {
                gcfg.SetValue("ShowMeasurePair", mps.MeasurePairEnabled);
                gcfg.SetValue("MeasurePair1", mps.MeasurePair1);
                gcfg.SetValue("MeasurePair2", mps.MeasurePair2);
                gcfg.SetValue("MeasurePair1Format", mps.MeasurePair1Format);
                // The key is spelled "MeasurePair2format" with a lower-case f, unlike the other
                // keys; whatever reads it must use the same spelling.
                gcfg.SetValue("MeasurePair2format", mps.MeasurePair2Format);
            }
            cfg["GraphSettings"] = gcfg;

            //Table values format propery
            string fsInnerExportValue = "client";
            // The format stays "client" unless OverrideCPSetting is set. Then the first true flag
            // wins: NonFormattedValue gives "server", NoZerosShortFormat gives "client_short" and
            // ShortFormat gives "client_short_decimal". With NonFormattedValue and ShortFormat
            // both true the result is "server".
            if (fs != null)
            {
                if (fs.OverrideCPSetting)
                {
                    if (fs.NonFormattedValue)
                        fsInnerExportValue = "server";
                    else if (fs.NoZerosShortFormat)
                        fsInnerExportValue = "client_short";
                    else if (fs.ShortFormat)
                        fsInnerExportValue = "client_short_decimal";
                }
            }

            cfg["table.values.format"] = fsInnerExportValue;

            //Replacement

            DataTable dtReplacement = new DataTable("replacementValues");
            dtReplacement.Columns.Add("Type", typeof(string));
            dtReplacement.Columns.Add("String", typeof(string));
            dtReplacement.Columns.Add("Replacement", typeof(string));

            // At most one row is written, and only when OverrideBlanks is set. The mode is "rows"
            // if BlanksRows is set, else "columns" if BlanksColumns is set, else "both", so with
            // both flags set the mode is "rows".
            if (srs != null)
            {
                if (srs.OverrideBlanks)
                {
                    string mode = "both";
                    if (srs.BlanksRows) mode = "rows";
                    else if (srs.BlanksColumns) mode = "columns";

                    DataRow blankReplacement = dtReplacement.NewRow();
                    blankReplacement["Type"] = mode;
                    blankReplacement["String"] = "{space}{space}";
                    blankReplacement["Replacement"] = "{new_line}";
                    dtReplacement.Rows.Add(blankReplacement);
                }
            }
            cfg["table.values.replacement"] = dtReplacement;

            //row header width
            DataTable dtRowHeaderWidth = new DataTable("rowHeaderWidth");
            dtRowHeaderWidth.Columns.Add("Hierarchy", typeof(string));
            dtRowHeaderWidth.Columns.Add("Caption", typeof(string));
            dtRowHeaderWidth.Columns.Add("Column width", typeof(int));

            // At most one row, for the single CellSizeSettings entry, with its unique name used as
            // both hierarchy and caption.
            if (css != null && css.ColumnWidth != null)
            {
                DataRow drRowHeaderWidth = dtRowHeaderWidth.NewRow();
                drRowHeaderWidth["Hierarchy"] = css.UniqueName;
                drRowHeaderWidth["Caption"] = css.UniqueName;
                drRowHeaderWidth["Column width"] = css.ColumnWidth;
                dtRowHeaderWidth.Rows.Add(drRowHeaderWidth);
            }
            cfg["table.row_header.width"] = dtRowHeaderWidth;

            //special rows / child of rows
            DataTable dtRowColors = new DataTable("rowColors");
            // FillSpecialStyles writes these columns by position 0 to 7, so their order and count
            // must stay as they are here; the column table below has the same layout for the same
            // reason.
            dtRowColors.Columns.Add("Hierarchy", typeof(string));
            dtRowColors.Columns.Add("Member", typeof(string));
            dtRowColors.Columns.Add("Caption", typeof(string));
            dtRowColors.Columns.Add("Fore color", typeof(int));
            dtRowColors.Columns.Add("Back color", typeof(int));
            dtRowColors.Columns.Add("Font", typeof(string));
            dtRowColors.Columns.Add("Condition function", typeof(string));
            dtRowColors.Columns.Add("Condition value", typeof(string));

            if (specialRows != null)
                FillSpecialStyles(pss, specialRows, dtRowColors);

            cfg["table.colors.rows"] = dtRowColors;

            //special columns / child of columns
            DataTable dtColumnColors = new DataTable("columnColors");
            dtColumnColors.Columns.Add("Hierarchy", typeof(string));
            dtColumnColors.Columns.Add("Member", typeof(string));
            dtColumnColors.Columns.Add("Caption", typeof(string));
            dtColumnColors.Columns.Add("Fore color", typeof(int));
            dtColumnColors.Columns.Add("Back color", typeof(int));
            dtColumnColors.Columns.Add("Font", typeof(string));
            dtColumnColors.Columns.Add("Condition function", typeof(string));
            dtColumnColors.Columns.Add("Condition value", typeof(string));

            if (specialColumns != null)
                FillSpecialStyles(pss, specialColumns, dtColumnColors);

            cfg["table.colors.columns"] = dtColumnColors;

            //mixed radio buttons, skipped
            //v7 compatible
            cfg["bIsShortHierarchyName"] = true;
            cfg["bOverrideHierarchyName"] = true;
        }

        /// <summary>
        /// Writes one row per rule, by column position. Member and caption both take the rule's
        /// member unique name, colours go through ToDrawingColorInverted to ARGB, and the font
        /// family falls back to "Tahoma" for styles without a font. The style must implement
        /// IColorsStyle, since the cast is unconditional.
        /// </summary>
        private static void FillSpecialStyles(PresentationStyles presentationStyles,
                                           List<IStyleRule> specialRows, DataTable dtRowColors)
        {
            foreach (IStyleRule sr in specialRows)
            {
                PresentationStyle ps = presentationStyles.GetStyleForRule(sr);

                DataRow dr = dtRowColors.NewRow();
                dr[0] = sr.Conditions.GetConditionValue(ConditionFunctionEnum.HierarchyUniqueName);
                dr[1] = sr.Conditions.GetConditionValue(ConditionFunctionEnum.MemberUniqueName);
                dr[2] = sr.Conditions.GetConditionValue(ConditionFunctionEnum.MemberUniqueName);
                dr[3] = ((IColorsStyle)ps).ForeColor.ToDrawingColorInverted().ToArgb();
                dr[4] = ((IColorsStyle)ps).BackColor.ToDrawingColorInverted().ToArgb();
                if (ps is IFontStyle)
                    dr[5] = ((IFontStyle)ps).Font.FontFamily;
                else
                    dr[5] = "Tahoma";

                // The condition code is chosen by the first match in this order: StartsWith "2",
                // EndsWith "3", Contains "4", LevelUniqueName "5", StripesDataColumn or
                // StripesDataRow "6", StripesHierarchy "7". A rule with both Contains and
                // LevelUniqueName gets "4". With none of these the last two columns stay DBNull.
                if (sr.Conditions.Any(c => c.ConditionFunction == ConditionFunctionEnum.StartsWith))
                {
                    dr[6] = "2";
                    dr[7] = sr.Conditions.GetConditionValue(ConditionFunctionEnum.StartsWith);
                }
                else if (sr.Conditions.Any(c => c.ConditionFunction == ConditionFunctionEnum.EndsWith))
                {
                    dr[6] = "3";
                    dr[7] = sr.Conditions.GetConditionValue(ConditionFunctionEnum.EndsWith);
                }
                else if (sr.Conditions.Any(c => c.ConditionFunction == ConditionFunctionEnum.Contains))
                {
                    dr[6] = "4";
                    dr[7] = sr.Conditions.GetConditionValue(ConditionFunctionEnum.Contains);
                }
                else if (sr.Conditions.Any(c => c.ConditionFunction == ConditionFunctionEnum.LevelUniqueName))
                {
                    dr[6] = "5";
                    dr[7] = sr.Conditions.GetConditionValue(ConditionFunctionEnum.LevelUniqueName);
                }
                else if (sr.Conditions.Any(c => c.ConditionFunction == ConditionFunctionEnum.StripesDataColumn))
                {
                    dr[6] = "6";
                    dr[7] = sr.Conditions.GetConditionValue(ConditionFunctionEnum.StripesDataColumn);
                }
                else if (sr.Conditions.Any(c => c.ConditionFunction == ConditionFunctionEnum.StripesDataRow))
                {
                    dr[6] = "6";
                    dr[7] = sr.Conditions.GetConditionValue(ConditionFunctionEnum.StripesDataRow);
                }
                else if (sr.Conditions.Any(c => c.ConditionFunction == ConditionFunctionEnum.StripesHierarchy))
                {
                    dr[6] = "7";
                    dr[7] = sr.Conditions.GetConditionValue(ConditionFunctionEnum.StripesHierarchy);
                }

                dtRowColors.Rows.Add(dr);
            }
        }

        /// <summary>
        /// Builds GraphSettings from the first settings entry of each kind and from the style of
        /// the first rule for each chart part. Chart area, titles, label, legend and plot area are
        /// always new, but the axes, fill style, pie, 3D, bar and visual-effect objects are created
        /// only when their settings exist; otherwise they keep whatever GraphSettings gives by
        /// default.
        /// </summary>
        private GraphSettings FillGraphSettings(AnalysisDocument a)
        {
            GraphSettings gs = new GraphSettings();

            PresentationStyles s = a.Meta.Presentation.Default.Styles;
            PresentationRules r = a.Meta.Presentation.Default.StyleRules;
            PresentationSettings st = a.Meta.Presentation.Default.Settings;

            OtherChartSettings g = ((OtherChartSettings)st.Where(x => { return x is OtherChartSettings; }).FirstOrDefault());

            AxesSettings asX = (AxesSettings)st.Where(x => x is AxesSettings && ((AxesSettings)x).WhichAxis == "X").FirstOrDefault();
            AxesSettings asY = (AxesSettings)st.Where(x => x is AxesSettings && ((AxesSettings)x).WhichAxis == "Y").FirstOrDefault();
            BarSettings bs = (BarSettings)st.Where(x => x is BarSettings).FirstOrDefault();
            DataLabelSettings dls = (DataLabelSettings)st.Where(x => x is DataLabelSettings).FirstOrDefault();
            Effect3DSettings eis = (Effect3DSettings)st.Where(x => x is Effect3DSettings).FirstOrDefault();
            HeaderFooterSettings hs = (HeaderFooterSettings)st.Where(x => x is HeaderFooterSettings && ((HeaderFooterSettings)x).HeaderOrFooter == "Header").FirstOrDefault();
            HeaderFooterSettings fs = (HeaderFooterSettings)st.Where(x => x is HeaderFooterSettings && ((HeaderFooterSettings)x).HeaderOrFooter == "Footer").FirstOrDefault();
            LegendSettings ls = (LegendSettings)st.Where(x => x is LegendSettings).FirstOrDefault();
            MeasurePairSettings mpss = (MeasurePairSettings)st.Where(x => x is MeasurePairSettings).FirstOrDefault();
            PieSettings pss = (PieSettings)st.Where(x => x is PieSettings).FirstOrDefault();
            TrendSettings trs = (TrendSettings)st.Where(x => x is TrendSettings).FirstOrDefault();
            VisualEffectsSettings ves = (VisualEffectsSettings)st.Where(x => x is VisualEffectsSettings).FirstOrDefault();

            if (g != null)
            {
                gs.ClusterOverlap = g.ClusterOverlap;
                gs.ClusterWidth = g.ClusterWidth;
                gs.GraphType = (int)g.GraphType;
                gs.LastMeasure = g.LastMeasure;
                gs.Offset = g.Offset;
                gs.SchemaName = g.SchemaName;
                gs.ShowInverted = g.ShowInverted;
                gs.ShowStacked = g.ShowStacked;
            }

            //chart part: chartarea
            gs.ChartArea = new ChartArea();

            // The chart area style is taken from the AxisX rule; the AxisY rule that
            // FillPresentationStylesAndRules writes holds the same style.
            gs.ChartArea.Style = TranslateGraphStyle(
                                    s.GetStyleForRule(
                                        r
                                        .GetRules(ConditionFunctionEnum.ChartPart, ChartPartEnum.AxisX)
                                        .FirstOrDefault()));

            if (asX != null)
            {
                gs.ChartArea.AxisX = new ChartAxis();

                gs.ChartArea.AxisX.AnnotationRotation = asX.AnnotationRotation;
                gs.ChartArea.AxisX.Compass = (int)asX.Compass;
                gs.ChartArea.AxisX.GridMajor = asX.GridMajor;
                gs.ChartArea.AxisX.GridMinor = asX.GridMinor;
                gs.ChartArea.AxisX.Reversed = asX.Reversed;
                gs.ChartArea.AxisX.Scrollbar = asX.Scrollbar;
                gs.ChartArea.AxisX.Visible = asX.Visible;
            }

            if (asY != null)
            {
                gs.ChartArea.AxisY = new ChartAxis();

                gs.ChartArea.AxisY.AnnotationRotation = asY.AnnotationRotation;
                gs.ChartArea.AxisY.Compass = (int)asY.Compass;
                gs.ChartArea.AxisY.GridMajor = asY.GridMajor;
                gs.ChartArea.AxisY.GridMinor = asY.GridMinor;
                gs.ChartArea.AxisY.Reversed = asY.Reversed;
                gs.ChartArea.AxisY.Scrollbar = asY.Scrollbar;
                gs.ChartArea.AxisY.Visible = asY.Visible;
            }

            //chart part: GraphTitle
            gs.FooterTitle = new GraphTitle();

            gs.FooterTitle.Style = TranslateGraphStyle(
                                        s.GetStyleForRule(
                                            r
                                            .GetRules(ConditionFunctionEnum.ChartPart, ChartPartEnum.Footer)
                                            .FirstOrDefault()));
            if (fs != null)
            {
                gs.FooterTitle.Compass = (int)fs.Compass;
                gs.FooterTitle.Enabled = fs.Visible;
                gs.FooterTitle.Text = fs.DescriptionText;
            }

            //chart part: GraphTitle
            gs.HeaderTitle = new GraphTitle();

            gs.HeaderTitle.Style = TranslateGraphStyle(
                                        s.GetStyleForRule(r
                                            .GetRules(ConditionFunctionEnum.ChartPart, ChartPartEnum.Header)
                                            .FirstOrDefault()));
            if (hs != null)
            {
                gs.HeaderTitle.Compass = (int)hs.Compass;
                gs.HeaderTitle.Enabled = hs.Visible;
                gs.HeaderTitle.Text = hs.DescriptionText;
            }

            gs.GraphStyle = TranslateGraphStyle(
                                    s.GetStyleForRule(
                                        r
                                        .GetRules(ConditionFunctionEnum.ChartPart, ChartPartEnum.EmptyArea)
                                        .FirstOrDefault()));

            //chart part: GraphLabel

            gs.Label = new GraphLabel();

            gs.Label.Style = TranslateGraphStyle(
                                    s.GetStyleForRule(
                                        r
                                        .GetRules(ConditionFunctionEnum.ChartPart, ChartPartEnum.Label)
                                        .FirstOrDefault()));
            if (dls != null)
            {
                gs.Label.Compass = (int)dls.Compass;
                gs.Label.Connected = dls.Connected;
                // Label.Enabled and ShowLabels are set together; FillPresentationSettings reads
                // ShowLabels on the way back.
                gs.Label.Enabled = gs.ShowLabels = dls.Visible;
                gs.Label.Offset = dls.Offset;
            }

            //chart part: GraphLegend

            gs.Legend = new GraphLegend();

            gs.Legend.Style = TranslateGraphStyle(
                                s.GetStyleForRule(
                                    r
                                    .GetRules(ConditionFunctionEnum.ChartPart, ChartPartEnum.Legend)
                                    .FirstOrDefault()));
            if (ls != null)
            {
                // CompassEnum North (1) to West (4) is the chart's 0 to 3; Auto stays north (0).
                gs.Legend.Compass = Math.Max(0, (int)ls.Compass - 1);
                gs.Legend.Enabled = ls.Visible;
                gs.Legend.Orientation = (int)ls.Orientation;
                gs.Legend.Reversed = ls.Reversed;
            }

            if (mpss != null)
            {
                gs.MeasurePair1 = mpss.MeasurePair1;
                gs.MeasurePair1Format = mpss.MeasurePair1Format;
                gs.MeasurePair2 = mpss.MeasurePair2;
                gs.MeasurePair2format = mpss.MeasurePair2Format;
                gs.ShowMeasurePair = mpss.MeasurePairEnabled;
            }

            //chart part: PlotArea

            gs.PlotArea = new PlotArea();

            gs.PlotArea.Style = TranslateGraphStyle(
                                    s.GetStyleForRule(
                                        r
                                        .GetRules(ConditionFunctionEnum.ChartPart, ChartPartEnum.PlotArea)
                                        .FirstOrDefault()));
            if (g != null)
            {
                gs.PlotArea.AreaFillStyle = new PlotAreaFillStyle();
                gs.PlotArea.AreaFillStyle.Alpha = g.Alpha;
                gs.PlotArea.AreaFillStyle.Boxed = g.Boxed;
            }
            if (pss != null)
            {
                gs.PlotArea.AreaPie = new PlotAreaPie();
                gs.PlotArea.AreaPie.InnerRadius = pss.InnerRadius;
                gs.PlotArea.AreaPie.Offset = pss.Offset;
                gs.PlotArea.AreaPie.Start = pss.Start;
            }

            if (eis != null)
            {
                gs.PlotArea.View3D = new PlotAreaView3D();
                gs.PlotArea.View3D.Depth = eis.Depth;
                gs.PlotArea.View3D.Elevation = eis.Elevation;
                // View3D.Enabled and Show3D are set together from the 3D setting's Visible flag.
                gs.PlotArea.View3D.Enabled = gs.Show3D = eis.Visible;
                gs.PlotArea.View3D.Rotation = eis.Rotation;
                gs.PlotArea.View3D.Shading = (int)eis.Shading;
            }

            if (bs != null)
            {
                gs.PlotArea.AreaBar = new PlotAreaBar();
                gs.PlotArea.AreaBar.Appearance = (int)bs.Appearance;
                gs.PlotArea.AreaBar.ClusterOverlap = bs.ClusterOverlap;
                gs.PlotArea.AreaBar.ClusterWidth = bs.ClusterWidth;
                gs.PlotArea.AreaBar.Is100Percent = bs.Is100Percent;
                gs.PlotArea.AreaBar.Multirow = bs.Multirow;
            }

            if (trs != null)
            {
                gs.ShowAverage = trs.ShowAverage;
                gs.ShowMax = trs.ShowMax;
                gs.ShowMin = trs.ShowMin;
                gs.ShowTrend = trs.TrendEnabled;
                gs.TrendForecastType = trs.TrendForecastType;
                gs.TrendPeriods = trs.TrendPeriods;
                gs.TrendStacked = trs.TrendStacked;
            }

            if (ves != null)
            {
                gs.VisualEffects = new GraphVisualEffects();
                gs.VisualEffects.Angle = ves.Angle;
                gs.VisualEffects.Brightness = ves.Brightness;
                gs.VisualEffects.Enabled = ves.Visible;
                gs.VisualEffects.Focus = ves.Focus;
                gs.VisualEffects.Gradient = (int)ves.Gradient;
                gs.VisualEffects.HueShift = ves.HueShift;
                gs.VisualEffects.Intensity = ves.Intensity;
                gs.VisualEffects.Offset = ves.Offset;
                gs.VisualEffects.Rounding = ves.Rounding;
                gs.VisualEffects.Saturation = ves.Saturation;
                gs.VisualEffects.Scale = ves.Scale;
                gs.VisualEffects.Shape = (int)ves.Shape;
                gs.VisualEffects.Shift = ves.Shift;
                gs.VisualEffects.Size = ves.Size;
                gs.VisualEffects.Soft = ves.Soft;
                gs.VisualEffects.Transparency = ves.Transparency;
                gs.VisualEffects.Width = ves.Width;
            }

            return gs;
        }

        /// <summary>
        /// Builds TableSettings by finding, for each table part and aggregate pair, the first rule
        /// whose conditions match and translating its style; when no style comes back,
        /// TranslateToTableStyle returns a default TableStyle. It then adds per-measure styles, the
        /// query exceptions and the header lengths.
        /// </summary>
        private TableSettings FillTableSettings(AnalysisDocument a)
        {
            TableSettings ts = new TableSettings();

            PresentationStyles s = a.Meta.Presentation.Default.Styles;
            PresentationRules r = a.Meta.Presentation.Default.StyleRules;
            PresentationSettings st = a.Meta.Presentation.Default.Settings;

            ts.AverageBottomStyle = TranslateToTableStyle(s.GetStyleForRule(r.GetRules(new List<ICondition>
                                                        {
                            new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.Bottom),
                            new RuleCondition(ConditionFunctionEnum.AggregateType, AggregateTypeEnum.Average)
                        }).FirstOrDefault()));
            ts.AverageRightBottomStyle = TranslateToTableStyle(s.GetStyleForRule(r.GetRules(new List<ICondition>  { 
                            new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.RightBottom),
                            new RuleCondition(ConditionFunctionEnum.AggregateType, AggregateTypeEnum.Average)
                        }).FirstOrDefault()));
            ts.AverageRightStyle = TranslateToTableStyle(s.GetStyleForRule(r.GetRules(new List<ICondition>  { 
                            new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.Right),
                            new RuleCondition(ConditionFunctionEnum.AggregateType, AggregateTypeEnum.Average)
                        }).FirstOrDefault()));
            ts.ColumnHeaderStyle = TranslateToTableStyle(s.GetStyleForRule(r.GetRules(new List<ICondition>{ 
                            new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.ColumnHeader)
                        }).FirstOrDefault()));
            ts.DataStyle = TranslateToTableStyle(s.GetStyleForRule(r.GetRules(new List<ICondition>{ 
                            new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.Data)
                        }).FirstOrDefault()));
            ts.DifferenceBottomStyle = TranslateToTableStyle(s.GetStyleForRule(r.GetRules(new List<ICondition>{ 
                            new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.Bottom),
                            new RuleCondition(ConditionFunctionEnum.AggregateType, AggregateTypeEnum.Difference)
                        }).FirstOrDefault()));
            ts.DifferenceRightBottomStyle = TranslateToTableStyle(s.GetStyleForRule(r.GetRules(new List<ICondition>{ 
                            new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.RightBottom),
                            new RuleCondition(ConditionFunctionEnum.AggregateType, AggregateTypeEnum.Difference)
                        }).FirstOrDefault()));
            ts.DifferenceRightStyle = TranslateToTableStyle(s.GetStyleForRule(r.GetRules(new List<ICondition>{ 
                            new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.Right),
                            new RuleCondition(ConditionFunctionEnum.AggregateType, AggregateTypeEnum.Difference)
                        }).FirstOrDefault()));
            ts.EmptyAreaStyle = TranslateToTableStyle(s.GetStyleForRule(r.GetRules(new List<ICondition>{ 
                            new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.EmptyArea)
                        }).FirstOrDefault()));
            ts.ExtraColumnHeaderStyle = TranslateToTableStyle(s.GetStyleForRule(r.GetRules(new List<ICondition>{ 
                            new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.ColumnExtraHeader),
                        }).FirstOrDefault()));
            ts.ExtraRowHeaderStyle = TranslateToTableStyle(s.GetStyleForRule(r.GetRules(new List<ICondition>{ 
                            new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.RowExtraHeader),
                        }).FirstOrDefault()));
            ts.MaxStyle = TranslateToTableStyle(s.GetStyleForRule(r.GetRules(new List<ICondition>{ 
                            new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.Max),
                        }).FirstOrDefault()));
            ts.MinStyle = TranslateToTableStyle(s.GetStyleForRule(r.GetRules(new List<ICondition>{ 
                            new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.Min),
                        }).FirstOrDefault()));
            ts.PercentInSeriesBottomStyle = TranslateToTableStyle(s.GetStyleForRule(r.GetRules(new List<ICondition>{ 
                            new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.Bottom),
                            new RuleCondition(ConditionFunctionEnum.AggregateType, AggregateTypeEnum.PercentInSeries)
                        }).FirstOrDefault()));
            ts.PercentInSeriesRightBottomStyle = TranslateToTableStyle(s.GetStyleForRule(r.GetRules(new List<ICondition>{ 
                            new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.RightBottom),
                            new RuleCondition(ConditionFunctionEnum.AggregateType, AggregateTypeEnum.PercentInSeries)
                        }).FirstOrDefault()));
            ts.PercentInSeriesRightStyle = TranslateToTableStyle(s.GetStyleForRule(r.GetRules(new List<ICondition>{ 
                            new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.Right),
                            new RuleCondition(ConditionFunctionEnum.AggregateType, AggregateTypeEnum.PercentInSeries)
                        }).FirstOrDefault()));
            ts.PercentInSetBottomStyle = TranslateToTableStyle(s.GetStyleForRule(r.GetRules(new List<ICondition>{ 
                            new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.Bottom),
                            new RuleCondition(ConditionFunctionEnum.AggregateType, AggregateTypeEnum.PercentInSet)
                        }).FirstOrDefault()));
            ts.PercentInSetRightBottomStyle = TranslateToTableStyle(s.GetStyleForRule(r.GetRules(new List<ICondition>{ 
                            new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.RightBottom),
                            new RuleCondition(ConditionFunctionEnum.AggregateType, AggregateTypeEnum.PercentInSet)
                        }).FirstOrDefault()));
            ts.PercentInSetRightStyle = TranslateToTableStyle(s.GetStyleForRule(r.GetRules(new List<ICondition>{ 
                            new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.Right),
                            new RuleCondition(ConditionFunctionEnum.AggregateType, AggregateTypeEnum.PercentInSet)
                        }).FirstOrDefault()));
            ts.RankBottomStyle = TranslateToTableStyle(s.GetStyleForRule(r.GetRules(new List<ICondition>{ 
                            new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.Bottom),
                            new RuleCondition(ConditionFunctionEnum.AggregateType, AggregateTypeEnum.Rank)
                        }).FirstOrDefault()));
            ts.RankRightBottomStyle = TranslateToTableStyle(s.GetStyleForRule(r.GetRules(new List<ICondition>{ 
                            new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.RightBottom),
                            new RuleCondition(ConditionFunctionEnum.AggregateType, AggregateTypeEnum.Rank)
                        }).FirstOrDefault()));
            ts.RankRightStyle = TranslateToTableStyle(s.GetStyleForRule(r.GetRules(new List<ICondition>{ 
                            new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.Right),
                            new RuleCondition(ConditionFunctionEnum.AggregateType, AggregateTypeEnum.Rank)
                        }).FirstOrDefault()));
            ts.RowHeaderStyle = TranslateToTableStyle(s.GetStyleForRule(r.GetRules(new List<ICondition>{ 
                            new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.RowHeader)
                        }).FirstOrDefault()));
            ts.SubtotalStyle = TranslateToTableStyle(s.GetStyleForRule(r.GetRules(new List<ICondition>{ 
                            new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.SubTotals)
                        }).FirstOrDefault()));
            ts.SumsBottomStyle = TranslateToTableStyle(s.GetStyleForRule(r.GetRules(new List<ICondition>{ 
                            new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.Bottom),
                            new RuleCondition(ConditionFunctionEnum.AggregateType, AggregateTypeEnum.SumsBottom)
                        }).FirstOrDefault()));
            ts.SumsRightBottomStyle = TranslateToTableStyle(s.GetStyleForRule(r.GetRules(new List<ICondition>{ 
                            new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.RightBottom),
                            new RuleCondition(ConditionFunctionEnum.AggregateType, AggregateTypeEnum.SumsBoth)
                        }).FirstOrDefault()));
            ts.SumsRightStyle = TranslateToTableStyle(s.GetStyleForRule(r.GetRules(new List<ICondition>{ 
                            new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.Right),
                            new RuleCondition(ConditionFunctionEnum.AggregateType, AggregateTypeEnum.SumsRight)
                        }).FirstOrDefault()));

            // Each measure style takes its border colour, direction, style and width from the data
            // style, so DataStyle must be set before this loop. The styles are keyed by member
            // unique name, and a name that appears twice makes Add throw.
            List<IStyleRule> measures = r.GetRules(new List<ICondition>
                                                {
                            new RuleCondition(ConditionFunctionEnum.TablePart, TablePartEnum.Measure)
                        });

            ts.MeasureStyles = new Dictionary<string, TableStyle>();

            foreach (var sr in measures)
            {
                TableStyle stmp = TranslateToTableStyle(s.GetStyleForRule(sr));

                stmp.BorderColor = ts.DataStyle.BorderColor;
                stmp.BorderDirection = ts.DataStyle.BorderDirection;
                stmp.BorderStyle = ts.DataStyle.BorderStyle;
                stmp.BorderWidth = ts.DataStyle.BorderWidth;
                ts.MeasureStyles.Add(sr.Conditions.GetConditionValue(ConditionFunctionEnum.MemberUniqueName), stmp);
            }

            // Each ExceptionSettings entry becomes a QueryException, with the under style from the
            // ExceptionUnder rule and the over style from the ExceptionOver rule for the same
            // member. The argument order is name, under value, over value, under style, over
            // style, caption and empty-cell flag.
            List<IPresentationSetting> pss = (from p in st
                                              where p is ExceptionSettings
                                              select p).ToList();

            var rmax = r.GetRules(ConditionFunctionEnum.TablePart,
                                  TablePartEnum.ExceptionOver);
            var rmin = r.GetRules(ConditionFunctionEnum.TablePart, TablePartEnum.ExceptionUnder);
            ts.ExceptionStyles = new QueryExceptionCollection();

            // An exception thrown while building one entry ends the loop silently; entries added
            // before it stay in the collection.
            try
            {
                foreach (ExceptionSettings p in pss)
                {
                    ts.ExceptionStyles.Add(new QueryException(
                                                                p.UniqueName,
                                                                p.UnderValue, p.OverValue,
                                                                TranslateToTableStyle(s
                                                                                    .GetStyleForRule(rmin
                                                                                        .GetRules(ConditionFunctionEnum.MemberUniqueName,
                                                                                                  p.UniqueName)
                                                                                        .FirstOrDefault())),
                                                                TranslateToTableStyle(s
                                                                                    .GetStyleForRule(rmax
                                                                                        .GetRules(
                                                                                            ConditionFunctionEnum.MemberUniqueName,
                                                                                            p.UniqueName)
                                                                                        .FirstOrDefault())),
                                                                p.Caption,
                                                                p.EmptyCells
                                                           ));
                }
            }
            catch (Exception)
            {
            }



            // Header lengths are read from the OtherTableSettings properties of the same names.
            ts.ColumnHeaderLength = AnalysisDocumentHelperFunctions.GetSettingValue<int>(st, typeof(OtherTableSettings), "ColumnHeaderLength");
            ts.RowHeaderLength = AnalysisDocumentHelperFunctions.GetSettingValue<int>(st, typeof(OtherTableSettings), "RowHeaderLength");

            return ts;
        }

        /// <summary>
        /// Colours and font go through ToSimpleColor and ToSimpleFont, and gradient, hatch,
        /// alignment and rotation are cast by number. The border is always visible; its type is
        /// matched by name to BorderTypeEnum, and a name that does not parse becomes Solid.
        /// </summary>
        private ChartPartStyle TranslateToChartPartStyle(GraphStyle graphStyle)
        {
            ChartPartStyle toret = new ChartPartStyle();

            toret.BackColor = graphStyle.BackColor1.ToSimpleColor();
            toret.AdditionalBackColor = graphStyle.BackColor2.ToSimpleColor();
            toret.ForeColor = graphStyle.ForeColor.ToSimpleColor();

            toret.Border = new Border();
            toret.Border.Color = graphStyle.BorderColor.ToSimpleColor();
            toret.Border.Width = graphStyle.BorderWidth;
            toret.Border.Visible = true;
            toret.Font = graphStyle.Font.ToSimpleFont();
            toret.Gradient = (GradientTypeEnum)graphStyle.Gradient;
            toret.Hatch = (HatchTypeEnum)graphStyle.Hatch;
            toret.Horizontal = (HorizontalTypeEnum)graphStyle.Horizontal;
            toret.Rotation = (RotationTypeEnum)graphStyle.Rotation;
            toret.Vertical = (VerticalTypeEnum)graphStyle.Vertical;

            try
            {
                toret.Border.Type = (BorderTypeEnum)Enum.Parse(typeof(BorderTypeEnum), graphStyle.BorderStyle.ToString());
            }
            catch
            {
                toret.Border.Type = BorderTypeEnum.Solid;
            }

            return toret;
        }

        /// <summary>
        /// All four borders share one colour, width and type. Horizontal shows top and bottom,
        /// Vertical shows left and right, and Both shows all four. A type of None hides them all
        /// whatever the direction. Text direction is always None.
        /// </summary>
        private TablePartStyle TranslateToTablePartStyle(TableStyle ts)
        {
            TablePartStyle t = new TablePartStyle();

            t.BackColor = ts.BackColor.ToSimpleColor();
            t.ForeColor = ts.ForeColor.ToSimpleColor();
            t.Font = ts.Font.ToSimpleFont();
            t.TextAlign = ts.TextAlign.ToContentAlignmentEx();
            t.TextDirection = DirectionEnum.None;
            t.TextTrimming = ts.Trimming.ToWinTrimming();
            t.WordWrap = ts.WordWrap;
            t.BottomBorder = new Border();
            t.LeftBorder = new Border();
            t.RightBorder = new Border();
            t.TopBorder = new Border();

            t.BottomBorder.Color = t.LeftBorder.Color = t.RightBorder.Color = t.TopBorder.Color
                                = ts.BorderColor.ToSimpleColor();
            t.BottomBorder.Width = t.LeftBorder.Width = t.RightBorder.Width = t.TopBorder.Width
                                = ts.BorderWidth;
            try
            {
                t.BottomBorder.Type = t.LeftBorder.Type = t.RightBorder.Type = t.TopBorder.Type
                                    = (BorderTypeEnum)Enum.Parse(typeof(BorderTypeEnum), ts.BorderStyle.ToString());
            }
            catch
            {
                // A border style name that BorderTypeEnum does not define becomes Thin on all four
                // sides.
                t.BottomBorder.Type = t.LeftBorder.Type = t.RightBorder.Type = t.TopBorder.Type
                                     = BorderTypeEnum.Thin;
            }

            t.BottomBorder.Visible = t.LeftBorder.Visible = t.RightBorder.Visible = t.TopBorder.Visible
                                   = false;

            if (ts.BorderDirection == BorderDirection.Horizontal || ts.BorderDirection == BorderDirection.Both)
                t.BottomBorder.Visible = t.TopBorder.Visible
                                       = true;
            if (ts.BorderDirection == BorderDirection.Vertical || ts.BorderDirection == BorderDirection.Both)
                t.LeftBorder.Visible = t.RightBorder.Visible
                                     = true;

            // Checking the bottom border is enough, since all four borders were given the same
            // type.
            if (t.BottomBorder.Type == BorderTypeEnum.None)
            {
                t.BottomBorder.Visible = t.TopBorder.Visible = false;
                t.LeftBorder.Visible = t.RightBorder.Visible = false;
            }

            return t;
        }

        /// <summary>
        /// Builds a TableStyle from a presentation style, or returns a default TableStyle for null.
        /// The style is cast to IColorsStyle, IBordersStyle, IFontStyle and ITextStyle, so it must
        /// implement all four. Border colour, width and style come from the bottom border, and a
        /// missing font becomes Tahoma at size 1.
        /// </summary>
        private TableStyle TranslateToTableStyle(PresentationStyle ps)
        {
            TableStyle t = new TableStyle();
            if (ps != null)
            {
                t.BackColor = ((IColorsStyle)ps).BackColor.ToDrawingColor();
                t.ForeColor = ((IColorsStyle)ps).ForeColor.ToDrawingColor();
                if (((IBordersStyle)ps).BottomBorder != null)
                {
                    t.BorderColor = ((IBordersStyle)ps).BottomBorder.Color.ToDrawingColor();
                    t.BorderWidth = ((IBordersStyle)ps).BottomBorder.Width;
                }
                
                if (((IFontStyle)ps).Font==null)
                  t.Font=  new System.Drawing.Font("Tahoma",1);
                else
                {
                    t.Font = (((IFontStyle)ps).Font).ToDrawingFont();
                }
                t.TextAlign = ((ITextStyle) ps).TextAlign.ToContentAlignment();
                // Trimming is copied only when the style holds a non-null TextTrimming value;
                // otherwise TableStyle keeps its default.
                if (((ITextStyle)ps).Values.ContainsKey("TextTrimming") && ((ITextStyle)ps).Values["TextTrimming"] != null)
                    t.Trimming = ((ITextStyle)ps).TextTrimming.ToDrawingTrimming();
                t.WordWrap = ((ITextStyle)ps).WordWrap;

                var result = ((IBordersStyle) ps).BottomBorder != null &&
                    Enum.IsDefined(typeof(BorderStyle), ((IBordersStyle) ps).BottomBorder.Type.ToString());
                // The bottom border type is matched by name to BorderStyle; when it has no border
                // or no such name, the fixed value 9 is cast instead.
                t.BorderStyle = (BorderStyle)
                       (result ? Enum.Parse(typeof(BorderStyle), ((IBordersStyle) ps).BottomBorder.Type.ToString()) : 9);

                var bb = ((IBordersStyle) ps).BottomBorder != null;
                var lb = ((IBordersStyle)ps).LeftBorder != null;

                // Visible bottom and left give Both, visible bottom only gives Horizontal, and
                // visible left only gives Vertical. When neither is visible, or there are no
                // borders, the direction is also Both.
                if (bb && ((IBordersStyle)ps).BottomBorder.Visible)
                    if (((IBordersStyle)ps).LeftBorder.Visible)
                        t.BorderDirection = BorderDirection.Both;
                    else
                        t.BorderDirection = BorderDirection.Horizontal;
                else if (lb && ((IBordersStyle)ps).LeftBorder.Visible)
                {
                    t.BorderDirection = BorderDirection.Vertical;
                }
                else
                {
                    t.BorderDirection = BorderDirection.Both;
                }
            }
            return t;
        }

        /// <summary>
        /// Builds a GraphStyle from a chart style, which must implement IColorsStyle, IChartStyle
        /// and IFontStyle. Colours, font and border go through the To-drawing conversions, and enum
        /// values are stored as ints.
        /// </summary>
        private GraphStyle TranslateGraphStyle(PresentationStyle ps)
        {
            GraphStyle t = new GraphStyle();

            t.BackColor1 = ((IColorsStyle)ps).BackColor.ToDrawingColor();
            t.BackColor2 = ((IChartStyle)ps).AdditionalBackColor.ToDrawingColor();
            t.BorderColor = ((IChartStyle)ps).Border.Color.ToDrawingColor();
            t.BorderWidth = ((IChartStyle)ps).Border.Width;
            t.Font = ((IFontStyle)ps).Font.ToDrawingFont();
            t.ForeColor = ((IColorsStyle)ps).ForeColor.ToDrawingColor();
            t.Gradient = (int)((IChartStyle)ps).Gradient;
            t.Hatch = (int)((IChartStyle)ps).Hatch;
            t.Horizontal = (int)((IChartStyle)ps).Horizontal;
            t.Rotation = (int)((IChartStyle)ps).Rotation;
            t.Vertical = (int)((IChartStyle)ps).Vertical;

            bool result = Enum.IsDefined(typeof(BorderStyle),
                                         ((IChartStyle)ps).Border.Type.ToString());

            // A border type named None becomes BorderTypeEnum.None; any other type is matched by
            // name to BorderStyle, with the fixed value 9 when the name is not defined.
            if (((IChartStyle)ps).Border.Type.ToString()=="None")
                t.BorderStyle = (int) BorderTypeEnum.None;
            else
            {
            t.BorderStyle = (int)(result
                                        ? Enum.Parse(typeof(BorderStyle), ((IChartStyle)ps).Border.Type.ToString()) : 9);
            }
            return t;
        }
    }
}
