/*
 * Represents one OLAP report: it wraps a Query with its table, graph and layout settings, runs the
 * query and keeps the resulting OlapTable for sorting, axis swapping and graph-measure selection.
 * Each constructor path ends by creating a fresh ReportHistory and subscribing
 * QueryCommand_CommandChanged to the query's MDXTransforming event, so any transform of the MDX
 * first stores a snapshot copy of the report as a back step in history. Copy constructors build a
 * new report with a new short id from an existing one, choosing how deeply the query, parameters
 * and geo data are duplicated. Custom serialization writes a fixed set of named values in
 * GetObjectData and reads the same names back in the deserialization constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;

using Calrivex.Lib.Olap;
using Calrivex.Lib.Olap.Core.Parameters;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Core;
using Calrivex.Lib.Olap.Structure;
using Calrivex.Lib.Olap.Mdx;
using Calrivex.Lib.Olap.MDX.Generator;
using Calrivex.Lib.Olap.Mdx.Parameters;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Layout;
using Calrivex.Lib.Factory;
using Calrivex.XmlSerialization;

namespace Calrivex.Lib.CP3
{
    /// <summary>
    /// Class representing olap report
    /// </summary>
    [Serializable]
    public class Report : Calrivex.Lib.CP3.PlayerReport, Calrivex.Lib.Core.IReport
    {
        /// <summary>
        /// Not serialized; every constructor, the deserialization one included, builds a new
        /// ReportHistory for this instance, so history never travels with a saved or copied report.
        /// </summary>
        [NonSerialized]
        ReportHistory history;
        /// <summary>
        /// Decides the Execute path: Static reports skip the query and only re-check graph
        /// measures, other types run the query.
        /// </summary>
        Calrivex.Meta.Document.ReportTypeEnum reportType;
        TableSettings tableSettings = new TableSettings(new TableSettingsLoader());
        GraphSettings graphSettings = new GraphSettings();
        /// <summary>
        /// Measures chosen for the graph; ProcessGraphMeasures trims it to what the current result
        /// contains, and SetGraphMeasuresByUniqueName rebuilds it from unique names.
        /// </summary>
        MemberCollection graphMeasures;
        /// <summary>
        /// Copies of a dashboard report get 50 here unless the copy is complete, in which case the
        /// source's value is restored.
        /// </summary>
        int panelLag;
        bool measureInColumn;
        /// <summary>
        /// One-shot switch: the next Execute call resets it to false and returns at once, leaving
        /// IsExecuting, FirstExecution and the data unchanged.
        /// </summary>
        public bool SkipExecution = false;

        ResultDisplayModeEnum resultDisplayMode = ResultDisplayModeEnum.Normal;
        TableDisplayModeEnum tableDisplayMode = TableDisplayModeEnum.Partial;
        Meta.Presentation.DirectionEnum panelDirection = Meta.Presentation.DirectionEnum.Vertical;
        bool isDashboardReport = false;
        ReportDisplayMode displayMode = ReportDisplayMode.Table;
        bool isExecuting = false;

        /// <summary>
        /// Deserialization constructor
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="ctxt">Streaming context</param>
        public Report(SerializationInfo info, StreamingContext ctxt)
        {
            // Every key read here must match a key written in GetObjectData; note that Group is
            // stored under "DocumentID" and Settings under "Styles".
            Identification = (IPID)info.GetValue("Identification", typeof(IPID));
            Key = (string)info.GetValue("Key", typeof(string));
            Group = (string)info.GetValue("DocumentID", typeof(string));
            ReportID = (string)info.GetValue("ReportID", typeof(string));

            DocumentConfiguration = (DocumentConfiguration)info.GetValue("DocumentConfiguration", typeof(DocumentConfiguration));

            Caption = (string)info.GetValue("Caption", typeof(string));
            Description = (string)info.GetValue("Description", typeof(string));
            Name = (string)info.GetValue("Name", typeof(string));
            Lag = (int)info.GetValue("Lag", typeof(int));
            Orientation = (LayoutOrientationEnum)info.GetValue("Orientation", typeof(LayoutOrientationEnum));
            PanelDirection = (Meta.Presentation.DirectionEnum)info.GetValue("PanelDirection", typeof(Meta.Presentation.DirectionEnum));
            PanelLag = (int)info.GetValue("PanelLag", typeof(int));
            Settings = (IGenericConfiguration)info.GetValue("Styles", typeof(IGenericConfiguration));
            // A restored configuration without a value table is replaced by an empty
            // GenericConfiguration, so later Settings.GetValue and SetValue calls have a store to
            // work on.
            if (Settings.Values == null) Settings = new GenericConfiguration();

            DisplayMode = (ReportDisplayMode)info.GetValue("DisplayMode", typeof(ReportDisplayMode));
            GraphMeasures = (MemberCollection)info.GetValue("GraphMeasures", typeof(MemberCollection));
            // Goes through the GraphSettings setter, so the stored value is wrapped in a new
            // GraphSettings with no owner rather than kept as deserialized.
            GraphSettings = (GraphSettings)info.GetValue("GraphSettings", typeof(GraphSettings));

            TableDisplayMode = (TableDisplayModeEnum)info.GetValue("TableDisplayMode", typeof(TableDisplayModeEnum));
            TableSettings = (TableSettings)info.GetValue("TableSettings", typeof(TableSettings));

            IsDashboardReport = (bool)info.GetValue("IsDashboardReport", typeof(bool));
            LinkedParameters = (IQueryParameters)info.GetValue("LinkedParameters", typeof(IQueryParameters));
            MeasureInColumn = (bool)info.GetValue("MeasureInColumn", typeof(bool));
            Mode = (Calrivex.Lib.Core.VisualizationModeEnum)info.GetValue("Mode", typeof(Calrivex.Lib.Core.VisualizationModeEnum));
            ReportType = (Meta.Document.ReportTypeEnum)info.GetValue("ReportType", typeof(Meta.Document.ReportTypeEnum));
            ResultDisplayMode = (ResultDisplayModeEnum)info.GetValue("ResultDisplayMode", typeof(ResultDisplayModeEnum));
            ReportGroups = (ReportGroupCollection)info.GetValue("ReportGroups", typeof(ReportGroupCollection));
            // Query is read last because the event subscription below needs it; history is rebuilt
            // because the field is not serialized.
            Query = (Calrivex.Lib.Core.Query)info.GetValue("Query", typeof(Calrivex.Lib.Core.Query));
            history = new ReportHistory(this);
            // Event subscriptions are not part of the serialized data, so the handler is attached
            // again here; without it, MDX transforms on a loaded report would record no history.
            Query.MDXTransforming += new CommandTransformHandler(QueryCommand_CommandChanged);
        }

        /// <summary>
        /// Serialization
        /// </summary>
        [System.Security.SecurityCritical]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writes the values the deserialization constructor reads back by the same names;
            // adding a value means adding it in both places with one key.
            info.AddValue("Identification", Identification);
            info.AddValue("Key", Key);
            info.AddValue("DocumentID", Group);
            info.AddValue("ReportID", ReportID);

            info.AddValue("DocumentConfiguration", DocumentConfiguration);

            info.AddValue("Caption", Caption);
            info.AddValue("Description", Description);
            info.AddValue("Name", Name);
            info.AddValue("Lag", Lag);
            info.AddValue("Orientation", Orientation);
            info.AddValue("PanelDirection", PanelDirection);
            info.AddValue("PanelLag", PanelLag);
            info.AddValue("Styles", Settings);

            info.AddValue("DisplayMode", DisplayMode);
            info.AddValue("GraphMeasures", GraphMeasures);
            info.AddValue("GraphSettings", GraphSettings);

            info.AddValue("TableDisplayMode", TableDisplayMode);
            info.AddValue("TableSettings", TableSettings);

            info.AddValue("IsDashboardReport", IsDashboardReport);
            info.AddValue("LinkedParameters", LinkedParameters);
            info.AddValue("MeasureInColumn", MeasureInColumn);
            info.AddValue("Mode", Mode);
            info.AddValue("ReportType", ReportType);
            info.AddValue("ResultDisplayMode", ResultDisplayMode);
            info.AddValue("ReportGroups", ReportGroups);
            info.AddValue("Query", Query);

        }

        public bool IsDashboardReport
        {
            get { return isDashboardReport; }
            set { isDashboardReport = value; }
        }
        /// <summary>
        /// Gets a value indicating whether the report has previous item in history.
        /// </summary>
        /// <remarks>Returns <strong name="true"/> if history exists else <strong name="false"/>.</remarks>
        public bool HasPrevious
        {
            // History is assigned in every constructor, so the check only asks whether a back step
            // exists.
            get { return (History.Previous == null) ? false : true; }
        }
        /// <summary>
        /// Gets a value indicating whether the report has next item in history.
        /// </summary>
        /// <remarks>Returns <strong name="true"/> if history exists else <strong name="false"/>.</remarks>
        public bool HasNext
        {
            get { return (History.Next == null) ? false : true; }
        }

        /// <summary>
        /// Gets or sets report's type.
        /// </summary>
        /// <remarks>Types: Dynamic|Static|Designer.</remarks>
        public Calrivex.Meta.Document.ReportTypeEnum ReportType
        {
            get { return reportType; }
            set { reportType = value; }
        }
        /// <summary>
        /// Gets or sets report's tables display mode.
        /// </summary>
        public TableDisplayModeEnum TableDisplayMode
        {
            get { return tableDisplayMode; }
            set { tableDisplayMode = value; }
        }
        /// <summary>
        /// Gets or sets report's direction.
        /// </summary>
        public Meta.Presentation.DirectionEnum PanelDirection
        {
            get { return panelDirection; }
            set
            {
                panelDirection = value;
                OnPropertyChanged("PanelDirection");
            }
        }

        /// <summary>
        /// Gets report's history.
        /// </summary>
        public ReportHistory History
        {
            get { return history; }
        }

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the report.
        /// </summary>
        public Report()
        {
            initReport(new Query(), new TableSettings(), new GraphSettings());
        }
        /// <summary>
        /// Initializes a new instance of the report.
        /// </summary>
        /// <param name="q">Query.</param>
        public Report(Query q)
        {
            initReport(q, new TableSettings(), new GraphSettings());
        }
        /// <summary>
        /// Initializes a new instance of the report.
        /// </summary>
        /// <param name="query">Query.</param>
        /// <param name="tableSettings">Table settings.</param>
        /// <param name="graphSettings">Graph settings.</param>
        public Report(Query query, TableSettings tableSettings, GraphSettings graphSettings)
        {
            initReport(query, tableSettings, graphSettings);
        }
        /// <summary>
        /// Shared setup for the new-report constructors: it sets the query and settings, gives the
        /// report a fresh identity and wires the transform handler. The query must be assigned
        /// before the subscription, since the handler is attached to that Query's event.
        /// </summary>
        void initReport(Query query, TableSettings tableSettings, GraphSettings graphSettings)
        {
            graphMeasures = new MemberCollection();

            Query = query;
            history = new ReportHistory(this);

            string desingerKey;
            string id;
            desingerKey = Guid.NewGuid().ToString();
            // Keeps only the text after the last dash of a new GUID string; for the usual
            // 36-character form the last dash sits at index 23, so Substring(24, 12) yields the
            // final 12 hex digits as the id.
            id = desingerKey.Substring(desingerKey.LastIndexOf('-') + 1, desingerKey.Length - desingerKey.LastIndexOf('-') - 1);

            this.tableSettings = tableSettings;
            this.graphSettings = graphSettings;
            // A lag of -1 is the starting value for a new report; copies take the source's Lag
            // only when complete.
            Lag = -1;
            // Identification.Key, ReportID and Group all start as the same short id.
            Identification.Key = ReportID = Group = id;
            // Marks the report so that the first Execute opens the connection and initializes
            // query parameters.
            FirstExecution = true;

            history = new ReportHistory(this);
            Query.MDXTransforming += new CommandTransformHandler(QueryCommand_CommandChanged);

            // The report is handed to CP2FormatLoader only after query, settings and identity are
            // in place, so those loaders see a fully initialized object.
            CP2FormatLoader.ConvertSettings(this);
            CP2FormatLoader.CreateDefaultExtendedConfigurationIfNeeded(this);
        }

        /// <summary>
        /// Builds a report straight from MDX text and connection data: the chained constructor
        /// wraps the text in a SimpleMdx over an ADOMD data provider.
        /// </summary>
        public Report(string name, string mdx, string server, string database, string cube)
            : this(new Query(new SimpleMdx(mdx),
                             new ADOMDDataProvider(new OlapConnection(
                                 new OlapConnectionData(server, database, cube)))),
                                 new TableSettings(), new GraphSettings())
        {
            Caption = Name = name;
            // Here ReportID and Group get a full GUID string, replacing the short id from
            // initReport, while Identification.Key keeps the short id.
            ReportID = Group = Guid.NewGuid().ToString();
        }
        /// <summary>
        /// Initilalzies report from existing one.
        /// </summary>
        /// <param name="report">Report.</param>
        /// <param name="complete">Complete copy.</param>
        public Report(Report report, bool complete, bool isFromDesignerNewWindow)
            : this()
        {
            if (report != null)
                Name = report.Name;

            // The data provider is cloned with Poly.Clone rather than shared with the source
            // report.
            IDataProvider provider = Poly.Clone<IDataProvider>(report.Query.Provider);
            SimpleMdx mdx;

            if (complete)
            {
                // A complete copy from a designer window rebuilds the command as a SimpleMdx from
                // the source's MDX code text; other complete copies pass the source's MDX command
                // to the new Query.
                if (isFromDesignerNewWindow)
                {
                    mdx = new SimpleMdx(report.Query.MDX.Code);
                    Query = new Query(mdx, provider);
                }
                else
                    Query = new Query(report.Query.MDX, provider);
            }
            else
            {
                // A partial copy keeps plain MDX text as a new SimpleMdx, while a generated query
                // gets a clone of its MdxStructure wrapped in a new GeneratedMdx, so later drills
                // on the copy work on their own structure.
                if (report.Query.MDX is SimpleMdx)
                {
                    Query = new Query(
                        new SimpleMdx(report.Query.MDX.Code), provider);
                }
                else
                {
                    GeneratedMdx gmdx = new GeneratedMdx(
                        Poly.Clone<MdxStructure>(((BaseMDX)report.Query.QueryCommand).Structure));
                    Query = new Query(gmdx, provider);
                }
            }
            
            tableSettings = new TableSettings(report.tableSettings);
            // Graph settings are rebuilt from the source with no owner and false as the third
            // argument, the same way the GraphSettings setter does it.
            graphSettings = new GraphSettings(report.graphSettings,null,false);

            graphMeasures.AddRange(report.GraphMeasures.GetEnumerator());
            DisplayMode = report.DisplayMode;
            PanelLag = report.PanelLag;

            // A copy of a dashboard report is not itself a dashboard report and gets a panel lag
            // of 50; for complete copies both values are overwritten again from the source further
            // down.
            if (report.IsDashboardReport)
            {
                PanelLag = 50;
            }
            IsDashboardReport = false;

            resultDisplayMode = report.resultDisplayMode;
            tableDisplayMode = report.tableDisplayMode;
            panelDirection = report.panelDirection;

            string desingerKey;
            string id;
            desingerKey = Guid.NewGuid().ToString();
            id = desingerKey.Substring(desingerKey.LastIndexOf('-') + 1, desingerKey.Length - desingerKey.LastIndexOf('-') - 1);

            // Each copy gets its own 12-character id, built the same way as in initReport, for
            // Identification.Key, ReportID and Group, plus a new history, so undo steps of the
            // source are not shared.
            Identification.Key =
                ReportID =
                Group = id;
            FirstExecution = true;
            history = new ReportHistory(this);
            Query.MDXTransforming += new CommandTransformHandler(QueryCommand_CommandChanged);

            // Settings are cloned so later SetValue calls on the copy, such as the design flags
            // below, do not change the source report.
            Settings = (IGenericConfiguration)Poly.Clone(report.Settings);

            // Layout, lag, dashboard flag and linked parameters are taken over only for complete
            // copies; partial copies keep the defaults set above.
            if (complete)
            {
                Lag = report.Lag;
                PanelLag = report.PanelLag;
                PanelDirection = report.PanelDirection;
                Orientation = report.Orientation;
                IsDashboardReport = report.IsDashboardReport;
                LinkedParameters = Poly.Clone<IQueryParameters>(report.LinkedParameters);
                if (report.LinkedParameters != null)
                {
                    foreach (IQueryParameter param in report.LinkedParameters)
                        param.Parent = this;
                }
            }

            // Type mapping: Dynamic and Static are kept, Designer becomes Dynamic when opened from
            // a designer new window and stays Designer otherwise, and Undefined becomes Designer.
            if (report.ReportType != Meta.Document.ReportTypeEnum.Undefined)
            {
                if (report.reportType == Meta.Document.ReportTypeEnum.Dynamic)
                    ReportType = Meta.Document.ReportTypeEnum.Dynamic;
                else if (report.reportType == Meta.Document.ReportTypeEnum.Static)
                    reportType = Meta.Document.ReportTypeEnum.Static;
                else if (report.reportType == Meta.Document.ReportTypeEnum.Designer)
                {
                    if (isFromDesignerNewWindow)
                    {
                        reportType = Meta.Document.ReportTypeEnum.Dynamic;
                    }
                    else
                        reportType = Meta.Document.ReportTypeEnum.Designer;
                }
            }
            else
                ReportType = Meta.Document.ReportTypeEnum.Designer;


            // A report opened from a designer new window has the editor hidden but allowed and
            // design elements disallowed; otherwise only Dynamic reports get the editor shown.
            if (isFromDesignerNewWindow)
            {
                Settings.SetValue("design.editor.visiable", false);
                Settings.SetValue("design.editor.allow", true);
                Settings.SetValue("design.elements.allow", false);
            }
            else if (ReportType == Meta.Document.ReportTypeEnum.Dynamic)
                Settings.SetValue("design.editor.visiable", true);

            // Deep-copies the geo query by wrapping it in a throwaway OmniProject with one
            // AnalysisDocument, serializing that to a memory stream and reading it back; the copy
            // is then taken from the first document of the new project.
            if (report.GeoQuery != null)
            {
                OmniProject project = new OmniProject();
                AnalysisDocument adoc = new AnalysisDocument();
                adoc.GeoQuery = report.GeoQuery;
                adoc.Query = new Query();
                project.Add(adoc);

                Serializer serializer = new Serializer();
                Deserializer deser = new Deserializer();

                System.IO.MemoryStream stream = serializer.SerializeCompositToStream(project);
                stream.Position = 0;
                OmniProject newProject = deser.DesirializeComposite(stream);

                this.GeoQuery = ((newProject[0] as AnalysisDocument).GeoQuery);
                // BubbleSchemaName is set on the copy from the source after the round trip.
                this.GeoQuery.BubbleSchemaName = report.GeoQuery.BubbleSchemaName;

                // Merges the source's colour values, user ranges, polygons and polygon list into
                // the copy, adding only keys or entries the round-trip copy does not already hold,
                // so values already in the copy win.
                foreach (KeyValuePair<string, double> pair in report.GeoQuery.dictionaryColorize)
                {
                    if (!this.GeoQuery.dictionaryColorize.ContainsKey(pair.Key))
                        this.GeoQuery.dictionaryColorize.Add(pair.Key, pair.Value);
                }	
			
                foreach (KeyValuePair<string,double> pair in report.GeoQuery.PoligonsColorizeUserRanges)
                {
                    if(!this.GeoQuery.PoligonsColorizeUserRanges.ContainsKey(pair.Key))
                        this.GeoQuery.PoligonsColorizeUserRanges.Add(pair.Key, pair.Value);
                }	
			
                if(report.GeoQuery.Polygons != null)
                {		
                    foreach(string polygon in report.GeoQuery.Polygons)
                    {
                        if(!this.GeoQuery.Polygons.Contains(polygon))
                            this.GeoQuery.Polygons.Add(polygon);
                    }		
                }
			
                if(report.GeoQuery.polygonList != null)
                {	
                    foreach(KeyValuePair<string,int > pair in report.GeoQuery.polygonList)
                    {
                        if(!this.GeoQuery.polygonList.ContainsKey(pair.Key))
                            this.GeoQuery.polygonList.Add(pair.Key, pair.Value);
                    }
                }
            }
			
				
        }
        /// <summary>
        /// Initilalzies report from existing one.
        /// </summary>
        /// <param name="report">Report.</param>
        /// <param name="complete">Complete copy.</param>
        public Report(Report report, bool complete, bool isNewWindow = false, bool isTransformation = false)
            : this()
        {
            if (report != null)
                Name = report.Name;

            IDataProvider provider = Poly.Clone<IDataProvider>(report.Query.Provider);

            
            // Complete copies pass the source's MDX command to the new Query; partial copies
            // rebuild it so that later transforms on the copy act on its own command.
            if (complete)
            {
                Query = new Query(report.Query.MDX, provider);
            }
            else
            {
                if (report.Query.MDX is SimpleMdx)
                {
                    Query = new Query(
                        new SimpleMdx(report.Query.MDX.Code), provider);
                }
                else
                {
                    GeneratedMdx gmdx = new GeneratedMdx(
                        Poly.Clone<MdxStructure>(((BaseMDX)report.Query.QueryCommand).Structure));
                    Query = new Query(gmdx, provider);
                }
            }

            tableSettings = new TableSettings(report.tableSettings);
            graphSettings = new GraphSettings(report.graphSettings,null,false);

            graphMeasures.AddRange(report.GraphMeasures.GetEnumerator());
            DisplayMode = report.DisplayMode;
            PanelLag = report.PanelLag;

            // A dashboard source gives a non-dashboard copy with panel lag 50, unless the complete
            // branch below restores the source's values.
            if (report.IsDashboardReport)
            {
                PanelLag = 50;
            }
            IsDashboardReport = false;

            resultDisplayMode = report.resultDisplayMode;
            tableDisplayMode = report.tableDisplayMode;
            panelDirection = report.panelDirection;

            // New 12-character identity and fresh history for the copy, as in initReport.
            string desingerKey;
            string id;
            desingerKey = Guid.NewGuid().ToString();
            id = desingerKey.Substring(desingerKey.LastIndexOf('-') + 1, desingerKey.Length - desingerKey.LastIndexOf('-') - 1);

            Identification.Key =
                ReportID =
                Group = id;
            FirstExecution = true;
            history = new ReportHistory(this);
            Query.MDXTransforming += new CommandTransformHandler(QueryCommand_CommandChanged);

            Settings = (IGenericConfiguration)Poly.Clone(report.Settings);

            if (complete)
            {
                Lag = report.Lag;
                PanelLag = report.PanelLag;
                PanelDirection = report.PanelDirection;
                Orientation = report.Orientation;
                IsDashboardReport = report.IsDashboardReport;
                LinkedParameters = Poly.Clone<IQueryParameters>(report.LinkedParameters);
                if (report.LinkedParameters != null)
                {
                    foreach (IQueryParameter param in report.LinkedParameters)
                        param.Parent = this;
                }
            }

            if (report.ReportType != Meta.Document.ReportTypeEnum.Undefined)
            {
                if (report.reportType == Meta.Document.ReportTypeEnum.Dynamic)
                    ReportType = Meta.Document.ReportTypeEnum.Dynamic;
                else if (report.reportType == Meta.Document.ReportTypeEnum.Static)
                    reportType = Meta.Document.ReportTypeEnum.Static;
                else if (report.reportType == Meta.Document.ReportTypeEnum.Designer)
                    reportType = Meta.Document.ReportTypeEnum.Designer;
            }
            else
                ReportType = Meta.Document.ReportTypeEnum.Designer;

            // Copies made for a new window or a transformation hide the editor while allowing it
            // and disallow design elements; other Dynamic copies show the editor.
            if (isNewWindow || isTransformation)
            {
                Settings.SetValue("design.editor.visiable", false);
                Settings.SetValue("design.editor.allow", true);
                Settings.SetValue("design.elements.allow", false);
            }
            else if (ReportType == Meta.Document.ReportTypeEnum.Dynamic)
                Settings.SetValue("design.editor.visiable", true);
        }
        #endregion Constructors

        #region Methods
        /// <summary>
        /// Cancels the execution of the report.
        /// </summary>
        /// <returns>If successful returns <strong name="true"/> otherwise <strong name="false"/>.</returns>
        public bool Cancel()
        {
            // Assumes the query connection is an OlapConnection; the returned value is whatever
            // CancelExecute reports.
            bool result = true;
            OlapConnection olapSource = (OlapConnection)Query.Connection;
            result = olapSource.CancelExecute();
            return result;
        }
        /// <summary>
        /// Runs on MDXTransforming and records the state before the change as a back step: a
        /// partial copy of this report keeps the same Group and ReportID and is linked between the
        /// current previous entry and this report. Any forward step is dropped and the
        /// transformations collection is cleared, as after a new edit.
        /// </summary>
        void QueryCommand_CommandChanged(object sender, CommandTransformArguments e)
        {
            // With two arguments this resolves to the constructor with optional isNewWindow and
            // isTransformation, both false, so the snapshot is a partial copy with its own query
            // command.
            Report report = new Report(this, false);
            report.Group = Group;
            report.ReportID = ReportID;
            History.Next = null;
            transformations.Clear();
            
            // With no back step yet, the snapshot simply becomes the previous entry. Otherwise the
            // snapshot is inserted between the old previous entry and this report, and the old
            // entry's forward link is pointed at the snapshot only if it already had one.
            if (History.Previous == null)
            {
                History.Previous = report;
                report.History.Next = this;
            }
            else
            {
                if (History.Previous.History.Next != null)
                {
                    History.Previous.History.Next = report;
                    report.History.Next = this;
                }
                else
                {
                    report.History.Next = this;
                }
                report.History.Previous = History.Previous;
                History.Previous = report;
            }

            // History report data is cleared after the links are updated.
            History.ClearReportData();

            // Structural commands (drill up or down, adding or removing a dimension) change what
            // the cells mean, so exception styles bound to a value range are removed afterwards.
            if (e.command == "DrillDownLevel"
                || e.command == "DrillDownLevel"
                || e.command == "DrillDownSet"
                || e.command == "DrillDownMember"
                || e.command == "DrillUpLevel"
                || e.command == "DrillUpSet"
                || e.command == "DrillUpMember"
                || e.command == "RemoveDimension"
                || e.command == "AddDimension")
            {
                List<string> toDelete = new List<string>();
                foreach (KeyValuePair<string, QueryException> item in this.TableSettings.ExceptionStyles)
                {
                    var toTest = item.Value;

                    // A style counts as range-bound when MinValue or MaxValue is not zero; a style
                    // with both at 0 is kept. Keys are gathered first because ExceptionStyles
                    // cannot be changed while it is being enumerated.
                    if (toTest.MaxValue != 0 || toTest.MinValue != 0)
                    {
                        toDelete.Add(item.Key);
                    }
                }

                foreach (var item in toDelete)
                {
                    this.TableSettings.ExceptionStyles.Remove(item);
                }

                // The "Exception" entry is also removed from the generic settings.
                Settings.Remove("Exception");
            }
        }
        #endregion Methods

        #region Copy and Sort
        /// <summary>
        /// Complete copy through the two-argument copy constructor, with a new id and empty
        /// history.
        /// </summary>
        public Report CreateNew()
        {
            return new Report(this, true);
        }
        public void Sort(int column, SortDirection direction)
        {
            // Replaces the current result with the sorted table returned by data.Sort; throws if
            // there is no data yet.
            data = (OlapTable)data.Sort(column, direction);
        }

        public void ChangeSortDirection(int column)
        {
            // Same as Sort but passes only the column, leaving the direction to OlapTable.Sort.
            data = (OlapTable)data.Sort(column);
        }
        #endregion

        public ResultDisplayModeEnum ResultDisplayMode
        {
            get { return resultDisplayMode; }
            set
            {
                resultDisplayMode = value;
                OnPropertyChanged("ResultDisplayMode");
            }
        }

        /// <summary>
        /// Replaces the graph measures with members built from MDX unique names, skipping null or
        /// empty names. The caption is the part after the first "].[" without the closing bracket:
        /// for "[Measures].[Sales]" IndexOf gives 9, so i is 12 and Substring(12, 18 - 12 - 1)
        /// returns "Sales". A null array leaves the collection empty.
        /// </summary>
        public void SetGraphMeasuresByUniqueName(string[] measures)
        {
            int i;
            string caption;
            List<Member> collection = new List<Member>();
            graphMeasures.Clear();
            if (measures != null)
            {
                foreach (string unam in measures)
                {
                    if (!string.IsNullOrEmpty(unam))
                        if (graphMeasures[unam] == null)
                        {
                            i = unam.IndexOf("].[") + 3;
                            caption = unam.Substring(i, unam.Length - i - 1); //name without brackets: [Measures].[Smth] => Smth
                            collection.Add(new Member(unam, unam, caption));
                        }
                }
                graphMeasures.AddRange(collection.GetEnumerator());
            }

        }

        public MeasureCollection Measures
        {
            // Null until a data structure exists; otherwise the measures of that structure read as
            // a QueryStructure.
            get { return (DataStructure != null) ? ((QueryStructure)DataStructure).Measures : null; }
        }

        public MemberCollection GraphMeasures
        {
            get { return graphMeasures; }
            set { graphMeasures = value; }
        }
        public List<MeasureItem> AllMeasures
        {
            get
            {
                // Null before the first successful execution or after one that returned no data
                // source.
                if (data != null)
                    return data.AllMeasures;
                else
                    return null;
            }
        }
        /// <summary>
        /// Forwards a list change as a property change named "GraphMeasureUniqueNames".
        /// </summary>
        void graphMeasureUniqueNames_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            OnPropertyChanged("GraphMeasureUniqueNames");
        }

        /// <summary>
        /// Gets or sets report's lag in panel.
        /// </summary>
        public int PanelLag
        {
            get { return panelLag; }
            set { panelLag = value; }
        }
        /// <summary>
        /// Gets or sets if measures are in column.
        /// </summary>
        public bool MeasureInColumn
        {
            get { return measureInColumn; }
            set { measureInColumn = value; }
        }
        public ReportDisplayMode DisplayMode
        {
            get { return displayMode; }
            set { displayMode = value; }
        }

        /// <summary>
        /// Visualization mode, kept in Settings under "Mode" with displayMode as a fallback.
        /// </summary>
        public VisualizationModeEnum Mode
        {
            get
            {
                // A stored mode wins; Unknown means nothing was stored, so the mode is derived
                // from displayMode.
                VisualizationModeEnum vm = Settings.GetValue<VisualizationModeEnum>("Mode", VisualizationModeEnum.Unknown);
                if (vm == VisualizationModeEnum.Unknown)
                {
                    // When Key differs from Identification.Key a non-table display maps to Graph;
                    // when they match it maps to TableAndGraph. In both cases Table display gives
                    // Table.
                    if (Key != Identification.Key)
                    {
                        vm = (displayMode != ReportDisplayMode.Table
                            ? VisualizationModeEnum.Graph
                            : VisualizationModeEnum.Table);
                    }
                    else
                    {
                        vm = (displayMode != ReportDisplayMode.Table
                            ? VisualizationModeEnum.TableAndGraph
                            : VisualizationModeEnum.Table);
                    }
                }
                return vm;
            }
            set
            {
                // Keeps displayMode in step with the chosen mode: Graph to Graph, TableAndGraph to
                // Both, and every other value, Map included, to Table. The mode itself is stored
                // in Settings so the getter returns it later.
                switch (value)
                {
                    case VisualizationModeEnum.Graph:
                        displayMode = ReportDisplayMode.Graph;
                        break;
                    case VisualizationModeEnum.TableAndGraph:
                        displayMode = ReportDisplayMode.Both;
                        break;
                    default:
                        displayMode = ReportDisplayMode.Table;
                        break;
                }
                Settings.SetValue("Mode", value);
                OnPropertyChanged("Mode");
            }
        }
        /// <summary>
        /// Gets or sets report's table settings.
        /// </summary>
        public TableSettings TableSettings
        {
            get { return tableSettings; }
            set
            {
                tableSettings = value;
                OnPropertyChanged("TableSettings");
            }
        }
        /// <summary>
        /// Gets or sets report's graph settings.
        /// </summary>
        public GraphSettings GraphSettings
        {
            get { return graphSettings; }
            set
            {
                // Stores a new GraphSettings built from the given one with no owner and false, not
                // the passed instance itself.
                graphSettings = new GraphSettings(value, null, false);
                OnPropertyChanged("GraphSettings");
            }
        }
        /// <summary>
        /// Variant used when loading: it builds the graph settings with this report as owner and
        /// true as the third argument, and raises the same "GraphSettings" change.
        /// </summary>
        public GraphSettings GraphSettingsFromLoad
        {
            get { return graphSettings; }
            set
            {
                graphSettings = new GraphSettings(value, this, true);
                OnPropertyChanged("GraphSettings");

            }

        }
        /// <summary>
        /// Transposes report's resutl.
        /// </summary>
        public void SwapAxes()
        {
            // Replaces the current result with the transposed table from OlapTable.SwapAxes;
            // throws if no data is loaded.
            data = data.SwapAxes();
        }

        /// <summary>
        /// Wherther the report is executing or not.
        /// </summary>
        public bool IsExecuting
        {
            get { return isExecuting; }
            set
            {
                isExecuting = value;
                OnPropertyChanged("IsExecuting");
            }
        }

        /// <summary>
        /// Executes the report. (Core)
        /// </summary>
        public override void Execute()
        {
            // A pending SkipExecution is consumed here: one call is skipped and the next one runs
            // normally.
            if (SkipExecution)
            {
                SkipExecution = false;
                return;
            }

            // Static reports do not query the server; only the graph measures are re-checked
            // against whatever data is already held.
            if (ReportType == Meta.Document.ReportTypeEnum.Static)
            {
                Utility.Log("RPT: Processing static report name='{0}' key='{1}' group='{2}'",
                    Name, Key, Group);

                ProcessGraphMeasures();

                IsExecuting = false;
                return;
            }
            else
            {
                Utility.Log("RPT: Executing report name='{0}' key='{1}' group='{2}'",
                    Name, Key, Group);

                Exception exc = null;
                try
                {
                    // Only on the first execution, and only with QueryParameters, a closed
                    // connection is opened and, if it ends up open, parameter defaults and
                    // captions are loaded before the query runs.
                    if (FirstExecution && Parameters != null && Parameters is QueryParameters)
                    {
                        OlapConnection con = (OlapConnection)Query.Provider.Connection;
                        if (con.State == ConnectionState.Closed)
                            con.OpenConnection();
                        if (con.State == ConnectionState.Open)
                            InitializeParams();
                    }

                    // Passes the "mdx_source" setting to the query command when present so that
                    // the command sees it during execution.
                    if (Settings.Values.ContainsKey("mdx_source"))
                        QueryCommand.Settings["mdx_source"] = Settings["mdx_source"];

                    Query.Execute();
                    dataSource = Query.DataSource;
                    // Data is null when the query yields no data source; otherwise the source's
                    // data is read as an OlapTable.
                    data = (dataSource == null) ? null : (OlapTable)dataSource.Data;

                    ProcessGraphMeasures();
                }
                catch (Exception e)
                {
                    exc = e;
                }
                finally
                {
                    // Runs on success and failure alike: FirstExecution and IsExecuting are reset
                    // and "DataSource" is raised, preceded by "EndInit" in Map mode, so listeners
                    // are told the execution has ended either way.
                    FirstExecution = false;
                    IsExecuting = false;
                    if (Mode == VisualizationModeEnum.Map)
                        OnPropertyChanged("EndInit");
                    OnPropertyChanged("DataSource");
                    if (exc != null)
                    {
                        // On failure the status becomes Error and the exception is tagged with
                        // DocumentID (the Group) and ReportID before being thrown again from here.
                        commandStatus = Extensions.CommandStatusEnum.Error;
                        exc.Data.Add("DocumentID", Group);
                        exc.Data.Add("ReportID", ReportID);
                        Utility.Log("RPT: Exception on report (name='{0}' key='{1}' group='{2}') execution '{3}'.",
                           Name, Key, Group, exc.Message);
                        throw exc;
                    }
                    else
                    {
                        // On success the connection data is registered in ConnectionStore if it is
                        // not yet known and removed from the faulty list.
                        if (Query.Connection != null)
                        {
                            if (!ConnectionStore.HasConnection(Query.Connection.ConnectionData))
                                ConnectionStore.StoreConnectionData(Query.Connection.ConnectionData);
                            ConnectionStore.ClearFaultyConnection(Query.Connection.ConnectionData);
                        }

                        commandStatus = Extensions.CommandStatusEnum.Executed;
                    }
                }
            }
        }
        /// <summary>
        /// Fills parameter captions and, with AutoRun, looks up members for unique-name parameters
        /// on the open OLAP connection. Caption lookups that fail are ignored so that one bad
        /// parameter does not stop execution.
        /// </summary>
        void InitializeParams()
        {
            QueryParameters queryParams = (QueryParameters)Parameters;
            try
            {
                queryParams.GetCaptions((OlapConnection)Query.Provider.Connection);
            }
            catch { }

            foreach (QueryParameter param in Parameters)
            {
                if (Parameters.AutoRun)
                {
                    if (param.ItemType == QueryParameterItemType.MemberUniqueName)
                    {
                        // An empty SearchFunction searches with All; a non-empty one must parse to
                        // an ElementFinderFunction name, or Enum.Parse throws.
                        ElementFinderFunction f = ElementFinderFunction.All;
                        if (!string.IsNullOrEmpty(param.SearchFunction))
                            f = (ElementFinderFunction)Enum.Parse(typeof(ElementFinderFunction), param.SearchFunction);

                        var members = OlapHelper.SearchAdomdMembers(param.CurrentValue,
                            f, param.Criteria, param.Limit, (OlapConnection)Query.Provider.Connection);
                        // With both AutoSearch and AutoSelect set, the first found member becomes
                        // the current value and caption.
                        if (param.AutoSearch)
                        {
                            if (param.AutoSelect)
                            {
                                if (members != null)
                                {
                                    if (members.Length > 0)
                                    {
                                        param.CurrentValue = members[0].UniqueName;
                                        param.CurrentCaption = members[0].Caption;
                                    }
                                }
                            }
                        }

                        // The first match's caption becomes the default caption; the lookup below
                        // runs for every parameter and replaces it when it succeeds.
                        if (members != null && members.Length > 0)
                            param.DefaultCaption = members[0].Caption;
                    }
                }
                try
                {
                    param.DefaultCaption = OlapHelper.GetCaptionForParameter(
                        param, (OlapConnection)Query.Provider.Connection);
                }
                catch { }
            }
        }
        /// <summary>
        /// Keeps only graph measures whose caption matches a measure in the current result. Without
        /// data, or with an empty table, all current graph measures are kept. If none remain, the
        /// first entry of AllMeasureUniqueNames is used, so the graph gets at least one measure
        /// when one is known.
        /// </summary>
        void ProcessGraphMeasures()
        {
            List<Member> measures = new List<Member>();
            if (data != null && !data.IsEmpty)
            {
                foreach (Member gm in graphMeasures)
                {
                    foreach (MeasureItem mi in data.AllMeasures)
                    {
                        // Matching is by caption, not by unique name; the inner loop stops at the
                        // first hit so each graph measure is added at most once.
                        if (mi.Caption == gm.Caption)
                        {
                            measures.Add(gm);
                            break;
                        }
                    }
                }
            }
            else
            {
                if (graphMeasures.Count > 0)
                {
                    foreach (Member gm in graphMeasures)
                    {
                        measures.Add(gm);
                    }
                }
            }
            if (measures.Count < 1)
            {
                if (AllMeasureUniqueNames.Count > 0)
                    measures.Add((MeasureItem)AllMeasureUniqueNames[0]);
            }
            // The collection is cleared and refilled rather than replaced, so code holding the
            // same MemberCollection sees the result.
            graphMeasures.Clear();
            graphMeasures.AddRange(measures.GetEnumerator());
        }

        /// <summary>
        /// Loads the report.
        /// </summary>
        /// <param name="dl">Document location.</param>
        /// <returns>Deserialized report if successful, otherwise <strong name="null"/>.</returns>
        internal static IReport Load(IDocumentInformation dl)
        {
            // Delegates loading and saving to a new DocumentFactory for each call.
            DocumentFactory dm = new DocumentFactory();
            return dm.LoadReport(dl);
        }
        /// <summary>
        /// Saves report in the origin.
        /// </summary>
        /// <param name="r">Report.</param>
        /// <param name="dl">Document location.</param>
        internal static void Save(IReport r, IDocumentInformation dl)
        {
            DocumentFactory dm = new DocumentFactory();
            dm.Save(r, dl);
        }
        public override string ToString()
        {
            // Gives, for example, "Report#12345 [Sales]", or "[unnamed]" when Name is null or
            // empty.
            return GetType().Name + "#" + GetHashCode() +
                " [" + (string.IsNullOrEmpty(Name) ? "unnamed" : Name) + "]";
        }

        /// <summary>
        /// Schema tables held on the report; they are not among the values written by GetObjectData
        /// or read by the deserialization constructor, so a loaded report starts with them null.
        /// </summary>
        public System.Data.DataTable CubeSchema { get; set; }

        public System.Data.DataTable HierarchiesSchema { get; set; }

        public System.Data.DataTable LevelsSchema { get; set; }

        public System.Data.DataTable DimensionsSchema { get; set; }

        public System.Data.DataTable MeasuresSchema { get; set; }

        public System.Data.DataTable KPIsSchema { get; set; }

        public System.Data.DataTable SetsSchema { get; set; }

    }

}
