/*
 * Ties a query command and data provider to a data source, and adds settings, transformations,
 * report groups and a layout to form an analysis project. Construction sets the key, name and
 * caption, then builds a default layout from the report groups; when there are none, the project
 * becomes the only report in a single group. Execute runs the stored command through the provider
 * and stores the result through DataSource, which raises a change notification. BeginInit and
 * EndInit toggle the initializing flag, raise notifications and pass the call on to each setting
 * value that supports ISupportInitialize.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;

using Calrivex.Lib.Extensions;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Layout;

namespace Calrivex.Lib.Core
{
  [Serializable]
  public class AnalysisProjectAC : Particle, IAnalysis
  {
    private bool isInitializing;
    private bool isInitialized;

    private IQueryCommand queryCommand;
    private IDataProvider dataProvider;
    protected IDataContainerProvider dataSource;
    private IGenericConfiguration settings;
    private ITransformations transformations;
    private ILayout layout;
    private string name;

    /// <summary>
    /// With no query command or data provider, Execute does nothing until a provider is assigned.
    /// </summary>
    public AnalysisProjectAC(string name): this(name, null, null)
    {
    }
    /// <summary>
    /// Field initializers run before either constructor body, so these collections already exist
    /// when CreateDefaultLayout reads ReportGroups.
    /// </summary>
    ReportGroupCollection reportGroups = new ReportGroupCollection();
    public IEnumerable reports = new ReportDocuments();
    IDocumentInformation documentConfiguration = new DocumentLocation();
    public AnalysisProjectAC(string name, IQueryCommand queryCommand, IDataProvider dataProvider)
    {
      // The caption must be set before CreateDefaultLayout runs, because the layout copies it.
      Key = this.Identification.Key;
      this.name = Caption = name;
      this.queryCommand = queryCommand;
      this.dataProvider = dataProvider;
      this.layout = CreateDefaultLayout();
      this.transformations = new ReportTransformations();
      this.settings = new GenericConfiguration();
    }

    /// <summary>
    /// Builds a vertical layout with one element per report group and one child element per report
    /// in that group, and records the largest group size as MaxCount.
    /// </summary>
    private ILayout CreateDefaultLayout()
    {
      IList<ReportGroup> reportGroups;

      var layout = new SimpleLayout();
      layout.Caption = this.caption;
      // During construction ReportGroups is still empty, so the fallback runs: one group named
      // "Single report" with lag 100 that holds this project, which gives MaxCount 1.
      if (this.ReportGroups.Count > 0) reportGroups = this.ReportGroups;
      else
      {
        reportGroups = new List<ReportGroup>();
        reportGroups.Add(new ReportGroup("Single report", 100));
        reportGroups[0].Add(this);
      }

      int maxHeight = 0;
      layout.Content.Key = this.Identification.Key;
      // Since Group returns Key, both keys of the content end up equal to the project's Key.
      layout.Content.Identification.Key = this.Group;
      layout.Content.Direction = LayoutOrientationEnum.Vertical;
      LayoutElement rgHolder;
      foreach (var reportGroup in reportGroups)
      {
        rgHolder = new LayoutElement(reportGroup.GroupName, reportGroup.Lag);
        layout.Content.Add(rgHolder);
        // Tracks the largest report count across groups; for example, groups of 2 and 5 reports
        // give 5.
        if (maxHeight < reportGroup.Count) maxHeight = reportGroup.Count;
        LayoutElement reportHolder;
        foreach (IAnalysis report in reportGroup)
        {
          reportHolder = new LayoutElement(report.Name, 100);
          reportHolder.Key = report.Group;
          reportHolder.Identification.Key = report.Identification.Key;
          rgHolder.Elements.Add(reportHolder);
        }
      }
      layout.Content.MaxCount = maxHeight;
      return layout;
    }
    
        public void Dispose()
    {
    }

    public void Initialize(object target)
    {

    }

    public bool IsInitializing
    {
      get { return this.isInitializing; }
      set { this.isInitializing = value; }
    }

    public bool IsInitialized
    {
      get { return this.isInitialized; }
      set { this.isInitialized = value; }
    }

    public void Execute()
    {
      // Without a provider this is a no-op, and DataSource keeps its previous value.
      if (this.DataProvider != null) this.DataSource = DataProvider.Execute(this.queryCommand);
    }
    public IQueryCommand QueryCommand
    {
      get { return this.queryCommand; }
      set { this.queryCommand = value; }
    }
    public IDataProvider DataProvider
    {
      get { return dataProvider; }
      set { dataProvider = value; }
    }

    public IConnection Connection
    {
      get
      {
        return this.dataProvider == null ? null : this.dataProvider.Connection;
      }
      set
      {
        // Unlike the getter, setting a connection requires a data provider to be assigned.
        this.dataProvider.Connection = value;
      }
    }

    public IDataSource Execute(IQueryCommand queryCommand)
    {
      // Stores the command so that later parameterless Execute calls reuse it; the resulting data
      // source must implement IDataSource for the cast to succeed.
      this.queryCommand = queryCommand;
      Execute();
      return (IDataSource)this.DataSource;
    }

    public object DataStructure
    {
      get
      {
        return this.dataSource == null ? null : ((IDataSource)this.dataSource).DataStructure;
      }
      set
      {
        ((IDataSource)this.dataSource).DataStructure = value;
      }
    }

    public IDataContainerProvider DataSource
    {
      get
      {
        return this.dataSource;
      }
      set
      {
        this.dataSource = value;
				// The notification lets listeners react to new results stored by Execute.
				this.OnPropertyChanged("DataSource");
      }
    }

    public IDataContainer Data
    {
      get
      {
        return this.dataSource == null ? null : this.dataSource.Data;
      }
      set
      {
        this.dataSource.Data = value;
      }
    }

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

    public ITransformations Transformations
    {
      get
      {
        return this.transformations;
      }
      set
      {
        this.transformations = value;
      }
    }

    public IAnalysis Transform(ITransformations t)
    {
      // Transformations are applied in enumeration order to this same instance, which is returned
      // for chaining; the Transformations property is not consulted.
      foreach (ITransformation item in t) item.Apply(this);
      return this;
    }

    public ILayout Layout
    {
      get
      {
        return this.layout;
      }
      set
      {
        this.layout = value;
      }
    }

    public ReportGroupCollection ReportGroups
    {
      get
      {
        return reportGroups;
      }
      set
      {
        reportGroups = value;
      }
    }

    public IEnumerable Reports
    {
      get { return reports; }
    }

    public string Name
    {
      get { return name; }
      set { name = value; }
    }

    public string Group
    {
      get { return Key; }
      set { Key = value; }
    }

    public IDocumentInformation DocumentConfiguration
    {
      get { return documentConfiguration; }
      set { documentConfiguration = value; }
    }

    #region ISupportAnalysisInitialization Members

    public void BeginInit()
    {
      this.isInitializing = true;
      this.OnPropertyChanged("BeginInit");
      // The flag and notification come first, then each setting value implementing
      // ISupportInitialize receives the same call; Settings must not be null.
      foreach (var item in Settings.Values.Values)
        if (item is ISupportInitialize) ((ISupportInitialize)item).BeginInit();
    }
    public void EndInit()
    {
      this.isInitializing = false;
      this.OnPropertyChanged("EndInit");
      foreach (var item in Settings.Values.Values)
        if (item is ISupportInitialize) ((ISupportInitialize)item).EndInit();
    }

    #endregion

    public virtual IExecutableObject Executable
    {
      get { return this; }
      set
      {
        // Copies the given object's state into this instance only when its hash code differs from
        // this one's, so assigning the project itself changes nothing.
        if (value.GetHashCode() != this.GetHashCode()) Poly.Copy(value, this);
      }
    }

    /// <summary>
    /// Collects every report whose executable key equals the given key under ordinal comparison;
    /// with no match the result is an empty collection.
    /// </summary>
    public IExecutableObjectCollection Find(string key)
    {
      ExecutableObjectCollection result = new ExecutableObjectCollection();
      IExecutableObject reportExecObject;
      foreach (IReportDocument report in this.reports)
      {
        reportExecObject = (IExecutableObject)report;
        if (reportExecObject.Key == key) result.Add(reportExecObject);
      }
      return result;
    }

    public DataSet Schema
    {
      // The schema members forward to the data provider, so one must be assigned first.
      get { return this.dataProvider.Schema; }
    }

    public DataSet GetSchemaDataSet()
    {
      return dataProvider.GetSchemaDataSet();
    }

    public DataTable GetSchemaTable(object[] args)
    {
      return dataProvider.GetSchemaTable(args);
    }
  }
}
