/*
 * Models a dashboard: a named, oriented set of report groups whose Report objects are laid out and
 * executed together. The constructors either start empty, wrap given groups, or copy another
 * dashboard under a fresh key. Execute first calls Initialize, which resolves the captions of
 * linked parameters once, and then runs every report. SelectedGroup and SelectedPanel index into
 * ReportGroups to pick the current report.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Calrivex.Lib.Core;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Layout;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Olap.Mdx;
using Calrivex.Lib.Olap.Mdx.Parameters;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Core.Parameters;
using Calrivex.Meta.Document;

namespace Calrivex.Lib.CP3
{
  [global::System.Serializable]
  public class DashBoard : global::Calrivex.Lib.CP3.PlayerReport, global::Calrivex.Lib.Core.IReport, global::Calrivex.Lib.Core.IAnalysis, global::Calrivex.Lib.Core.ISupportAnalysisInitialization, global::System.ComponentModel.ISupportInitialize, global::Calrivex.Lib.Core.IConnectionProvider, global::Calrivex.Lib.Core.ISettingsProvider, global::Calrivex.Lib.Core.IExecutableProvider, global::Calrivex.Lib.Core.ITransformationProvider<global::Calrivex.Lib.Core.IAnalysis>, global::Calrivex.Lib.Core.IParticle, global::Calrivex.Lib.Core.IPropertyChangedEventProvider, global::Calrivex.Lib.Core.IParameterProvider, global::Calrivex.Lib.Core.IReportProvider, global::Calrivex.Lib.Core.IExecutableObject, global::Calrivex.Lib.Core.IExecuteProvider, global::Calrivex.Lib.Core.IReportDocument, global::Calrivex.Lib.Core.IAnalysisDocumentAC, global::Calrivex.Lib.Core.IAnalysisInfo, global::Calrivex.Lib.Core.ISubParticle, global::Calrivex.Lib.Core.IOID, global::Calrivex.Lib.Extensions.IInitializationProvider, global::System.IDisposable
  {
    #region Constructors

    public DashBoard(string name,
                     LayoutOrientationEnum orientation)
    {
      this.Name = name;
      this.Orientation = orientation;
      ReportGroups = new ReportGroupCollection();
      LinkedParameters = new QueryParameters();
      LinkedParameters.Parent = this;
      // Each NewGuid call returns a different value, but the string format has a fixed length with
      // its last hyphen always at the same index. So this always takes the final 12 hex characters
      // of the first GUID for Key, ReportID and Group.
      this.Group = this.ReportID = this.Key =
       Guid.NewGuid().ToString().Substring(Guid.NewGuid().ToString().LastIndexOf('-') + 1, Guid.NewGuid().ToString().Length - Guid.NewGuid().ToString().LastIndexOf('-') - 1);
      FirstExecution = true;
    }

    /// <summary>
    /// Does not chain to the named constructor: it adds one group of size 100 holding a single
    /// dashboard report, leaves LinkedParameters null and sets no key, which GenerateKeys can
    /// assign later.
    /// </summary>
    public DashBoard()
    {
      ReportGroup rg = new ReportGroup("New report", 100);
      rg.Add(new global::Calrivex.Lib.CP3.Report() { IsDashboardReport = true });
      this.ReportGroups.Add(rg);
    }

    public DashBoard(string name,
                     LayoutOrientationEnum orientation,
                     ReportGroupCollection reportGroups)
      : this(name, orientation)
    {
      // Stores the caller's collection instance itself, and its reports keep their existing Group
      // values.
      this.ReportGroups = reportGroups;
    }

    public DashBoard(DashBoard d)
    {
      this.Name = d.Name;
      this.Orientation = d.Orientation;
      this.ReportGroups = new ReportGroupCollection();
      if (d.LinkedParameters != null)
      {
        LinkedParameters = Poly.Clone<IQueryParameters>(d.LinkedParameters);
        // Re-parenting points the cloned parameters at this dashboard rather than at d.
        LinkedParameters.Parent = this;
      }
      else
      {
        LinkedParameters = new QueryParameters();
      }
      string guid = Guid.NewGuid().ToString();
      string key = guid.Substring(guid.LastIndexOf('-') + 1, guid.Length - guid.LastIndexOf('-') - 1);
      // One key serves as the copy's Key, ReportID and Group, and each copied report below is
      // given it as its Group.
      this.Group = this.ReportID = this.Key = key;
      this.FirstExecution = true;
      foreach (ReportGroup sg in d.ReportGroups)
      {
        ReportGroup rg = new ReportGroup(sg.GroupName, sg.Lag);
        foreach (Report r in sg)
        {
          global::Calrivex.Lib.CP3.Report nr = new global::Calrivex.Lib.CP3.Report(r, true, false, false);
          nr.Group = key;
          rg.Add(nr);
        }
        ReportGroups.Add(rg);
      }
    }

    #endregion

    #region Properties

    public VisualizationModeEnum Mode
    {
      get
      {
        return VisualizationModeEnum.Dashboard;
      }
      set
      {
      }
    }

    #endregion

    #region Methods

    public override void Initialize(object target)
    {
      // Captions are resolved only on the first call. IsInitialized is set even when there are no
      // linked parameters, so parameters added later are not resolved here.
      if (!IsInitialized)
        if (HasLinkedParameters)
        {
          if (LinkedParameters is QueryParameters)
          {
            foreach (QueryParameter qp in (QueryParameters)LinkedParameters)
            {
              if (qp.SlaveParameters.Count > 0)
              {
                // The OLAP connection comes from the analysis that owns the first slave parameter.
                Olap.OlapConnection con = (Olap.OlapConnection)((IAnalysis)((QueryParameter)qp.SlaveParameters[0]).Parent).Connection;
                // Locking the connection keeps caption lookups from running at the same time as
                // other code that also locks it.
                lock (con)
                {
                  qp.GetCaption(con);
                  qp.DefaultCaption = qp.CurrentCaption;
                }
              }
            }
          }
        }
      IsInitialized = true;
    }

    public override void Execute()
    {
      Initialize(this);
      foreach (ReportGroup rg in ReportGroups)
      {
        foreach (Report r in rg)
        {
          // An exception from one report is swallowed so the remaining reports still run, and
          // FirstExecution is cleared even if some of them failed.
          try
          {
            r.Execute();
          }
          catch
          {
          }
        }
      }
      FirstExecution = false;

    }
    /// <summary>
    /// Drops the linked parameters and gives each report with parameterized MDX a SimpleMdx command
    /// holding the same code text.
    /// </summary>
    public void ClearParameters()
    {
      LinkedParameters = null;
      foreach (ReportGroup rg in ReportGroups)
      {
        
        foreach (Report rp in rg)
        {
          if (rp.Query.MDX is ParameterizedMdx)
          {
            rp.QueryCommand = new SimpleMdx( rp.Query.MDX.Code);
          }
        }
      }
    }

    public void SetGroupPanelLag(int groupID, int width, int height)
    {
      ReportGroup rg = ReportGroups[groupID];
    }

    /// <summary>
    /// True as soon as any report in any group is Static, and false for a dashboard with no
    /// reports.
    /// </summary>
    public bool IsStatic
    {
      get
      {
        bool @return = false;
        foreach (Report r in Reports)
          if (r.ReportType == ReportTypeEnum.Static)
          {
            @return = true;
            break;
          }
        return @return;
      }
    }

    #endregion

    # region IDashBoard Implementation

    int selectedGroup = 0;
    int selectedPanel = 0;

    public int SelectedGroup
    {
      get
      {
        return selectedGroup;
      }
      set
      {
        this.selectedGroup = value;
      }
    }

    public int SelectedPanel
    {
      get
      {
        return this.selectedPanel;
      }
      set
      {
        this.selectedPanel = value;
      }
    }

    public Report SelectedReport
    {
      get
      {
        // With both indices at 0 this is the first report of the first group. The indices are not
        // checked here.
        return (Report)ReportGroups[SelectedGroup][SelectedPanel];
      }
    }

    public void SetSelectedPanel(int groupID, int panelID)
    {
      selectedGroup = groupID;
      selectedPanel = panelID;
    }

    #endregion
  }
}
