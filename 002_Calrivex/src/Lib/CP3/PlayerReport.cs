/*
 * Shared base for DashBoard and Report. It holds the query, data table, settings, linked
 * parameters and report groups, and maps Group, ReportID and Name onto Key, Identification.Key and
 * Caption. GetLayout turns the groups and their parameters into a layout tree. Lookups such as
 * GetReport, SetReport, Find and GetConnectionForParameter walk ReportGroups group by group, and
 * schema calls go to the query's provider. Buffer, Undo and Redo keep a linear history of query
 * snapshots in Cache, with BufferPosition marking the current one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Core;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Layout;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Olap.Core.Parameters;
using Calrivex.Lib.Olap.MDX.Generator;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Olap.Structure;
using System.Windows;
using System.Data.OleDb;
using System.Data;
using Calrivex.Lib.Olap.Mdx;
using Calrivex.Lib.Olap.Mdx.Parameters;
using Silverlight = System.Windows;
using System.Windows.Media;
using Calrivex.Lib.Map;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Extensions;
using Calrivex.XmlSerialization;
using Calrivex.Meta.Document;

namespace Calrivex.Lib.CP3
{
  #region Delegates

  #endregion

  [global::System.Serializable]
  public abstract class PlayerReport : global::Calrivex.Lib.Core.Particle, global::Calrivex.Lib.CP3.IPlayerReport, global::Calrivex.Lib.Core.IAnalysis, global::Calrivex.Lib.Core.ISupportAnalysisInitialization, global::Calrivex.Lib.Core.IReportProvider, global::Calrivex.Lib.Core.IReportDocument, global::Calrivex.Lib.Core.ISettingsProvider, global::Calrivex.Lib.Core.IExecutableProvider, global::Calrivex.Lib.Extensions.IInitializationProvider, global::Calrivex.Lib.Core.IParticle, global::Calrivex.Lib.Core.IPropertyChangedEventProvider, global::Calrivex.Lib.CP3.IPlayerDocument, global::Calrivex.Lib.Core.IAnalysisDocumentAC, global::Calrivex.Lib.Core.IAnalysisInfo, global::Calrivex.Lib.Core.ITransformationProvider<global::Calrivex.Lib.Core.IAnalysis>, global::Calrivex.Lib.Core.IParameterProvider, global::Calrivex.Lib.Core.IExecutableObject, global::Calrivex.Lib.Core.ISubParticle, global::Calrivex.Lib.Core.IOID, global::Calrivex.Lib.Core.IExecuteProvider, global::Calrivex.Lib.Layout.ILayoutProvider, global::Calrivex.Lib.Core.IQueryCommandProvider, global::Calrivex.Lib.Core.IDataProvider, global::Calrivex.Lib.Core.IConnectionProvider, global::System.IDisposable, global::Calrivex.Lib.Core.ISchemaProvider, global::System.ComponentModel.ISupportInitialize, global::Calrivex.Lib.Extensions.ICommandStatusProvider
  {
    #region Fields

    private bool isInitializing;
    private bool isInitialized;
    private LayoutOrientationEnum orientation;
    private int lag;
    private bool firstExecution;
    protected IDataContainerProvider dataSource;
    private Query query;
    private IQueryParameters linkedParameters;
    private IGenericConfiguration settings = new GenericConfiguration();
    private ReportGroupCollection reportGroups = new ReportGroupCollection();
    public ITransformations transformations = new ReportTransformations();
    private IDocumentInformation documentConfiguration;
    private IExecutableObject executable;
    internal CommandStatusEnum commandStatus;
    private GeoQuery geoQuery;

    #region Implementation

    // Buffering

    List<BufferStep> Cache = new List<BufferStep>();
    /// <summary>
    /// Index of the current step in Cache: -1 while nothing is buffered, 0 for the first snapshot.
    /// Entries past it form the redo history.
    /// </summary>
    int BufferPosition = -1;

    #endregion

    #endregion

    #region Methods

    public abstract void Execute();

    /// <summary>
    /// BeginInit is raised before the settings values are forwarded, and EndInit is raised only
    /// after they finish, so listeners see the whole batch bracketed by the two notifications.
    /// </summary>
    public void BeginInit()
    {
      isInitializing = true;
      OnPropertyChanged("BeginInit");
      foreach (object o in this.Settings.Values.Values)
        if (o is ISupportInitialize)
          ((ISupportInitialize)o).BeginInit();
    }

    public void EndInit()
    {
      isInitializing = false;
      foreach (object o in this.Settings.Values.Values)
        if (o is ISupportInitialize)
          ((ISupportInitialize)o).EndInit();
      OnPropertyChanged("EndInit");
    }

    #endregion

    #region Properties

    public bool IsInitializing
    {
      get { return isInitializing; }
      set { isInitializing = value; }
    }

    public bool IsInitialized
    {
      get { return isInitialized; }
      set { isInitialized = value; }
    }

    #endregion

    #region IPlayerDocument Members

    public void GenerateKeys()
    {
      GenerateKeys(this);
    }

    /// <summary>
    /// The document's Key, Group and ReportID all end up with one generated value, because Group
    /// writes through to Key and ReportID reads Identification.Key. Each report of a dashboard
    /// takes the dashboard's key as its Key and Group but gets its own new ReportID.
    /// </summary>
    public static void GenerateKeys(global::Calrivex.Lib.CP3.IPlayerDocument d)
    {
      d.Group = d.Identification.Key = d.Key = CP2FormatLoader.GenerateKey();

      if (d is DashBoard)
      {
        DashBoard db = (DashBoard)d;
        foreach (Report r in db.Reports)
        {
          r.Key = r.Group = db.Group;
          r.Identification.Key = r.ReportID = CP2FormatLoader.GenerateKey();
        }
      }
      else if (d is Report)
      {
        ((Report)d).ReportID = d.Group;
      }
    }

    #endregion

    #region IDisposable Members

    /// <summary>
    /// The null checks let this run more than once without error.
    /// </summary>
    public void Dispose()
    {
      if (query != null) query.Dispose();
      if (data != null) data.Dispose();
      query = null;
      data = null;
    }

    #endregion

    #region IPlayerDocument Members

    /// <summary>
    /// Group is an alias of Key, so setting either one changes both.
    /// </summary>
    public string Group
    {
      get
      {
        return Key;
      }
      set
      {
        Key = value;
      }
    }

    public string ReportID
    {
      get
      {
        return Identification.Key;
      }
      set
      {
        Identification.Key = value;
      }
    }

    public string Name
    {
      get
      {
        return Caption;
      }
      set
      {
        Caption = value;
      }
    }

    public LayoutOrientationEnum Orientation
    {
      get
      {
        return this.orientation;
      }
      set
      {
        this.orientation = value;
        OnPropertyChanged("Orientation");
      }
    }

    public int Lag
    {
      get
      {
        return this.lag;
      }
      set
      {
        this.lag = value;
      }
    }

    #endregion

    #region ILayoutProvider Members

    /// <summary>
    /// Builds a new layout on every call. A document without groups, such as a lone report, is
    /// wrapped in a temporary group of size 100 without touching ReportGroups.
    /// </summary>
    public ILayout GetLayout()
    {
      SimpleLayout layout = new SimpleLayout();
      IList<ReportGroup> rgs;

      layout.Caption = caption;

      LayoutElement g, r, le;
      int maxCountInPanel = 0;

      if (ReportGroups.Count > 0)
      {
        rgs = ReportGroups;
      }
      else
      {
        rgs = new List<ReportGroup>();
        rgs.Add(new ReportGroup("Single report", 100));
        rgs[0].Add((IAnalysis)(IReport)this);
      }
      layout.Content.Key = ReportID;
      layout.Content.Identification.Key = Group;
      layout.Content.Direction = Orientation;

      IParameter par;

      // Linked parameters appear once in the top section, with one child element per parameter; in
      // that case the per-report parameter elements below are skipped.
      if (HasLinkedParameters)
      {
        g = new LayoutElement("Linked parameters", 100);
        layout.Top.Add(g);
        {
          le = new LayoutElement("Parameters", 50);
          le.Key = ReportID;
          le.Identification.Key = LinkedParameters.ID;
          le.Percents = false;
          
          le.Key = LinkedParameters.ID;
          foreach (IParameter p in LinkedParameters)
          {
            par = p;
            le.Elements.Add(new LayoutElement(par.Name, 100));
          }
          le.Elements.MaxCount = LinkedParameters.Count;
          g.Elements.Add(le);
        }
        layout.Top.MaxCount = 1;
      }

      foreach (ReportGroup rg in rgs)
      {
        g = new LayoutElement(rg.GroupName, rg.Lag);
        layout.Content.Add(g);
        // Content.MaxCount becomes the size of the largest group: groups of 2 and 3 reports give
        // 3.
        if (maxCountInPanel < rg.Count) maxCountInPanel = rg.Count;
        foreach (PlayerReport rep in rg)
        {
          // A report Lag of -1 stands for a full size of 100.
          r = new LayoutElement(rep.Name, rep.Lag == -1 ? 100 : rep.Lag);
          r.Key = rep.Group;
          r.Identification.Key = rep.ReportID;
          if (!HasLinkedParameters)
            if (rep.Parameters != null)
            {
              le = new LayoutElement("Parameters", 50);
              le.Key = ReportID;
              le.Identification.Key = rep.Parameters.ID;
              le.Percents = false;
              
              le.Key = rep.Parameters.ID;
              foreach (IParameter p in rep.Parameters)
              {
                par = p;
                le.Elements.Add(new LayoutElement(par.Name, 100));
              }
              le.Elements.MaxCount = rep.Parameters.Count;
              r.Elements.Add(le);
              r.Elements.MaxCount = 1;
            }
          g.Elements.Add(r);
        }
      }
      layout.Content.MaxCount = maxCountInPanel;
      return layout;
    }

    /// <summary>
    /// Recomputed from GetLayout on every read; assigned values are discarded.
    /// </summary>
    public ILayout Layout
    {
      get
      {
        return GetLayout();
      }
      set
      {
      }
    }

    #endregion

    #region IAnalysis Members

    public bool FirstExecution
    {
      get
      {
        return this.firstExecution;
      }
      set
      {
        firstExecution = value;
      }
    }

    /// <summary>
    /// Puts the document back in its unexecuted state; any exception from closing the OLAP
    /// connection is swallowed.
    /// </summary>
    public void ClearData()
    {
      Data = null;
      FirstExecution = true;
      try
      {
        if (Connection is Olap.OlapConnection)
        {
          Olap.OlapConnection con = (Olap.OlapConnection)Connection;
          con.Close();
        }
      }
      catch
      {

      }
    }

    #endregion

    #region ISettingsProvider Members

    public IGenericConfiguration Settings
    {
      get
      {
        return this.settings;
      }
      set
      {
        this.settings = value;
      }
    }

    #endregion

    #region IAnalysisInfo Members

    public IDataContainerProvider DataSource
    {
      get
      {
        return this.dataSource;
      }
      // The value must be non-null, and its Data must be an OlapTable or null, or the explicit
      // cast throws; data then mirrors that table.
      set
      {
        this.dataSource = value;
        this.data = (OlapTable)this.dataSource.Data;
      }
    }

    public Query Query
    {
      get
      {
        return query;
      }
      set
      {
        this.query = value;
        OnPropertyChanged("Query");
      }
    }

    /// <summary>
    /// Gets or sets the executable query code to be executed.
    /// </summary>
    public IQueryCommand QueryCommand
    {
      get
      {
        return query != null ? query.QueryCommand : null;
      }
      // Unlike the getter, this goes through Query without a null check, so a Query must be
      // assigned first.
      set
      {
        Query.QueryCommand = value;
        OnPropertyChanged("QueryCommand");
      }
    }

    public IQueryParameters Parameters
    {
      // Linked parameters take precedence. Otherwise parameters come only from parameterized MDX,
      // and the result is null when there is no query or its MDX is not parameterized.
      get
      {
        IQueryParameters pars = null;
        if (HasLinkedParameters)
        {
          pars = LinkedParameters;
        }
        else if (Query != null)
        {
          if (Query.MDX is ParameterizedMdx)
          {
            ParameterizedMdx pm = (ParameterizedMdx)Query.MDX;
            pars = pm.Parameters;
          }
          else
          {
            pars = null;
          }
        }
        return pars;
      }
    }

    public IQueryParameters LinkedParameters
    {
      get
      {
        return this.linkedParameters;
      }
      set
      {
        linkedParameters = value;
      }
    }

    /// <summary>
    /// An empty linked collection counts as none, so reports fall back to their own parameters.
    /// </summary>
    public bool HasLinkedParameters
    {
      get
      {
        if (LinkedParameters != null)
        {
          if (LinkedParameters.Count > 0)
            return true;
        }
        return false;
      }
    }

    public IConnection GetConnectionForParameter(string parameterID)
    {
      // Reports are searched in group order before the document's own parameters, so the first
      // report that declares the ID supplies the connection.
      foreach (ReportGroup rg in ReportGroups)
      {
        foreach (Report rp in rg)
        {
          if (rp.Parameters != null && rp.Parameters.ContainsParameter(parameterID))
            return (Olap.OlapConnection)rp.Query.Provider.Connection;
        }
      }
      if (this.Parameters != null)
      {
        if (this.Parameters.ContainsParameter(parameterID))
        {
          if (Query != null)
            if (Query.Provider != null)
              return (Olap.OlapConnection)Query.Provider.Connection;
        }
      }
      return null;
    }

    public ReportGroupCollection ReportGroups
    {
      get { return this.reportGroups; }
      set { this.reportGroups = value; OnPropertyChanged("ReportGroups"); }
    }

    #endregion

    #region IDashBoard Members

    public IPlayerReport GetReport(string rid)
    {
      // The document's own ReportID returns the document itself.
      if (rid == ReportID)
        return this;
      else
      {
        foreach (ReportGroup rg in ReportGroups)
        {
          foreach (Report re in rg)
          {
            if (re.ReportID == rid)
            {
              return re;
            }
          }
        }
        return null;
      }
    }

    public void SetReport(string rid, IPlayerReport report)
    {
      if (rid == ReportID)
        return;
      // Indices are counted while walking so the match is replaced in place. The document's own ID
      // or an unknown ID changes nothing, and the replacement must be a Report.
      int gind = 0, rind = 0;
      foreach (ReportGroup rg in ReportGroups)
      {
        foreach (Report re in rg)
        {
          if (re.ReportID == rid)
          {
            ReportGroups[gind][rind] = (Report)report;
            return;
          }
          rind++;
        }
        gind++;
        rind = 0;
      }
    }

    #endregion

    #region IDashBoard Members

    public IEnumerable Reports
    {
      get
      {
        // A new flat collection is built on each read, in group order and then report order.
        ReportDocuments result = new ReportDocuments();
        foreach (ReportGroup g in ReportGroups)
          foreach (Report r in g)
            result.Add(r);
        return result;
      }
    }

    #endregion

    #region IDataProvider Members

    public virtual void Initialize(object target)
    {
    }

    public OlapTable data { get; set; }

    public global::Calrivex.Lib.Core.IDataContainer Data
    {
      get
      {
        return data;
      }
      set
      {
        data = (OlapTable)value;
      }
    }

    // measures

    public List<string> AllMeasureNames
    {
      get
      {
        List<string> result = new List<string>();
        // Without loaded data the result is an empty list.
        if (data != null)
        {
          foreach (MeasureItem item in data.AllMeasures)
          {
            result.Add(item.Caption);
          }
        }
        return result;
      }
    }

    public List<string> AllMeasureUniqueNames
    {
      get
      {
        List<string> result = new List<string>();
        if (data != null)
        {
          foreach (MeasureItem item in data.AllMeasures)
          {
            result.Add(item.UniqueName);
          }
        }
        return result;
      }
    }

    public ITransformations Transformations
    {
      get
      {
        return transformations;
      }
      set
      {
        transformations = value;
      }
    }

    public IAnalysis Transform(ITransformations t)
    {
      // Each transformation is applied in order to this instance, and the same mutated instance is
      // returned.
      foreach (ITransformation trans in t)
        trans.Apply(this);
      return this;
    }

    #endregion

    #region IConnectionProvider Members

    public IConnection Connection
    {
      get
      {
        return query != null ? query.Connection : null;
      }
      set
      {
        // Requires a query, since there is no null check here.
        this.query.Connection = value;
      }
    }

    #endregion

    #region IExecuteProvider Members

    public IDataSource Execute(IQueryCommand queryCommand)
    {
      query.QueryCommand = queryCommand;
      query.Execute();
      // Keeps the executed query's data source, which DataStructure then reads.
      dataSource = query.DataSource;
      return (IDataSource)dataSource;
    }

    #endregion
    #region IAnalysisDocument Members

    public virtual object DataStructure
    {
      get
      {
        if (dataSource != null)
        {
          // When a Report's data source has no structure yet, a QueryStructure with a cube built
          // from the report is created and stored on the data source, so later reads reuse it.
          if (((IDataStructureProvider)dataSource).DataStructure == null && this is global::Calrivex.Lib.CP3.Report)
          {
            QueryStructure qs = new QueryStructure();
            CubeFactory cf = new CubeFactory();
            qs.Cube = cf.CreateCube((Report)this);
            ((IDataStructureProvider)dataSource).DataStructure = qs;
          }
          return ((IDataSource)dataSource).DataStructure;
        }
        else return null;
      }
      set
      {
        ((IDataSource)dataSource).DataStructure = value;
      }
    }

    public IDocumentInformation DocumentConfiguration
    {
      get
      {
        return documentConfiguration;
      }
      set
      {
        this.documentConfiguration = value;
      }
    }

    #endregion

    #region IExecutableObject Members

    public IExecutableObject Executable
    {
      get
      {
        return this.executable;
      }
      set
      {
        executable = value;
      }
    }

    /// <summary>
    /// The executables with this key: the document itself and the reports of its groups (a
    /// dashboard's reports share the dashboard's key).
    /// </summary>
    public IExecutableObjectCollection Find(string key)
    {
      ExecutableObjectCollection result = new ExecutableObjectCollection();
      if (Key == key)
        result.Add(this);
      foreach (ReportGroup rg in ReportGroups)
      {
        foreach (IAnalysis a in rg)
        {
          // The Contains check stops an object that is already listed, such as one present in
          // several groups, from being added twice.
          if (a.Key == key && !result.Contains(a))
            result.Add(a);
        }
      }
      return result;
    }

    #endregion

    #region ISchemaProvider Members

    public System.Data.DataSet Schema
    {
      // The schema members delegate to the query's provider and need both Query and its Provider
      // to be set.
      get { return query.Provider.Schema; }
    }

    public System.Data.DataSet GetSchemaDataSet()
    {
      return query.Provider.GetSchemaDataSet();
    }

    public DataTable GetSchemaTable(object[] args)
    {
      return query.Provider.GetSchemaTable(args);
    }

    #endregion

    #region ISubParticle Members


    public List<ISubParticle> Find(object[] args)
    {
      return query.Provider.Find(args);
    }

    public List<ISubParticle> FindChildren(object[] args)
    {
      return query.Provider.Find(args);
    }

    #endregion

    #region ICommandStatusProvider Members

    public CommandStatusEnum CommandStatus
    {
      get
      {
        return this.commandStatus;
      }
      set
      {
        commandStatus = value;
      }
    }

    #endregion

    #region IMapProvider Members

    public GeoQuery GeoQuery
    {
      get
      {
        return this.geoQuery;
      }
      set
      {
        geoQuery = value;
        OnPropertyChanged("GeoQuery");
      }
    }

    #endregion

    #region Buffering

    public void Buffer(BufferedChangeEnum bufferType = BufferedChangeEnum.Undefined)
    {
      Serializer ser = new Serializer();
      MdxStructure structure;
      // The generated structure is cloned through the serializer instead of being referenced.
      // QueryCommand must be non-null for Code below, and this must be a Report for Mode.
      if (QueryCommand != null && QueryCommand is GeneratedMdx && ((GeneratedMdx)QueryCommand).Structure != null)
        structure = ser.CloneMdxStructure(((GeneratedMdx)QueryCommand).Structure);
      else
        structure = null;

      var step = new BufferStep
      {
        GeneratedMdx = structure,
        SimpleMdx = this.QueryCommand.Code,
        Mode = ((Report)this).Mode,
        BufferType = bufferType
      };

      // A step equal, by BufferStep's own equality, to one already in the history is not recorded
      // again.
      if (Cache.Contains(step))
        return;

      // Cutting every entry from the new position onward drops the redo history. For example, with
      // 5 steps and the position at 2 after two undos, the position becomes 3, entries 4 and 3 are
      // removed, and the new step lands at index 3 as the last entry.
      BufferPosition++;

      while (BufferPosition <= Cache.Count - 1)
        Cache.RemoveAt(Cache.Count - 1);
      Cache.Add(step);
    }


    public void Undo()
    {
      if (!CanUndo)
        return;
      // The type of the step being left picks what to restore, and the values come from the step
      // before it: from position 2, Cache[2]'s type is applied with Cache[1]'s data.
      BufferStep prevStep = Cache[BufferPosition--];
      BufferStep nextStep = Cache[BufferPosition];
      MoveAStep(prevStep.BufferType, nextStep);
    }

    public void Redo()
    {
      if (BufferPosition == Cache.Count - 1)
        return;
      // Redo moves forward and applies that step with its own type and values.
      var prevStep = Cache[++BufferPosition];
      MoveAStep(prevStep.BufferType, prevStep);
    }

    /// <summary>
    /// A typed change restores only its own part. Other types restore everything the step holds:
    /// the code unless it is null, the structure when one is present, and the mode unless it is 0.
    /// </summary>
    private void MoveAStep(BufferedChangeEnum type, BufferStep nextStep)
    {
      switch (type)
      {
        case BufferedChangeEnum.GeneratedMdx:
          ((GeneratedMdx)this.QueryCommand).Structure = new Serializer().CloneMdxStructure(nextStep.GeneratedMdx);
          break;
        case BufferedChangeEnum.SimpleMdx:
          this.Query.QueryCommand.Code = nextStep.SimpleMdx;
          break;
        case BufferedChangeEnum.Mode:
          ((Report)this).Mode = nextStep.Mode;
          break;
        default:
          this.Query.QueryCommand.Code = nextStep.SimpleMdx ?? this.Query.QueryCommand.Code;
          if (nextStep.GeneratedMdx != null)
          {
            ((GeneratedMdx)this.QueryCommand).Structure = new Serializer().CloneMdxStructure(nextStep.GeneratedMdx);
          }
          ((Report)this).Mode = (int)nextStep.Mode == 0 ? ((Report)this).Mode : nextStep.Mode;
          break;
      }
    }

    public bool CanUndo
    {
      get
      {
        // Position 0 is the first snapshot and has nothing before it, so undo needs at least 1.
        return this.BufferPosition > 0;
      }
    }

    public bool CanRedo
    {
      get
      {
        return this.BufferPosition < this.Cache.Count - 1;
      }
    }

    #endregion
  }
}
