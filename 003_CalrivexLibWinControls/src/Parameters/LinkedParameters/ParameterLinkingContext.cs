/*
 * Backs a dialog that links report parameters on a dashboard to shared dashboard-level parameters.
 * The constructor builds one ReportParametersContext for each report whose query has parameters.
 * It also builds one LinkedParameterContext for each existing dashboard parameter, and every
 * report context sets its states against each of these. Child contexts call SetAsMasterParameter,
 * RemoveLinkedParameter and Paste to edit the links. Changing SelectedParameter clears master
 * flags and recomputes report states. Apply writes the result back to the dashboard and asks the
 * enclosing AnalysisCenterControl to show it again.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Core = Calrivex.Lib.Core;
using CP3 = Calrivex.Lib.CP3;
using RENDARA = Calrivex.Lib.RENDARA;
using Extensions = Calrivex.Lib.Extensions;
using Mdx = Calrivex.Lib.Olap.Mdx;
using Olap = Calrivex.Lib.Olap;
using Viewers = Calrivex.Lib.WinControls.Viewers;

namespace Calrivex.Lib.WinControls.Parameters.LinkedParameters
{
    public class ParameterLinkingContext : Calrivex.Merlin.ViewModelBase
    {
        CP3.DashBoard Dashboard;
        Viewers.AnalysisViewerControl Viewer;
        public System.Action Close;
        public ParameterLinkingContext(Viewers.AnalysisViewerControl viewer)
        {
            Viewer = viewer;
            // The constructor requires the viewer's active analysis to be a CP3.DashBoard, because
            // Dashboard is dereferenced straight away in the report loop.
            Dashboard = viewer.ActiveAnalysis as CP3.DashBoard;
            LinkedParameters = new System.Collections.ObjectModel.ObservableCollection<LinkedParameterContext>();
            AllParameters = new System.Collections.ObjectModel.ObservableCollection<ReportParametersContext>();

            ReportParametersContext rpc;
            foreach (CP3.Report report in Dashboard.Reports)
            {
                // A report whose query has a null parameter collection gets no context, so its
                // parameters never appear in AllParameters and cannot be linked.
                if (report.Query.QueryCommand.Parameters == null)
                    continue;
                rpc = new ReportParametersContext(report, this);
                AllParameters.Add(rpc);
            }
            // With no dashboard parameters, LinkedParameters stays empty and no report states are
            // set here.
            if (Dashboard.Parameters == null)
                return;
            bool first;
            foreach (Mdx.Parameters.QueryParameter p in Dashboard.Parameters)
            {
                LinkedParameters.Add(new LinkedParameterContext(p, this));
                first = true;
                foreach (ReportParametersContext rp in AllParameters)
                {
                    rpc = rp;
                    // Every report context is updated against each dashboard parameter in turn, so
                    // a report's final state comes from the last parameter that touched it.
                    rpc.SetStates(p);
                    if (first)
                        first = false;
                }
            }
        }

        private ObservableCollection<LinkedParameterContext> gl;
        public ObservableCollection<LinkedParameterContext> LinkedParameters
        {
            get { return gl; }
            set { gl = value; }
        }

        private ObservableCollection<ReportParametersContext> gn;
        public ObservableCollection<ReportParametersContext> AllParameters
        {
            get { return gn; }
            set { gn = value; }
        }

        private LinkedParameterContext selectedParameter;
        public LinkedParameterContext SelectedParameter
        {
            get { return selectedParameter; }
            set
            {
                // Master flags are cleared across all reports before the new value is stored.
                // SetReportsSelection then recomputes states, but only for a non-null selection,
                // so assigning null leaves every flag cleared.
                UnselectMaster();
                selectedParameter = value;
                // The static Selected field mirrors this instance's selection, so it is shared by
                // every ParameterLinkingContext.
                Selected = selectedParameter;
                OnPropertyChanged("SelectedParameter");
                if (value != null)
                    SetReportsSelection();
            }
        }
        void UnselectMaster()
        {
            foreach (ReportParametersContext rpc in AllParameters)
            {
                foreach (ParameterContext pc in rpc.Parameters)
                    pc.IsMaster = false;
            }
        }
        void SetReportsSelection()
        {
            bool first = true;
            foreach (ReportParametersContext rpc in AllParameters)
            {
                // SetStates returns the flag passed to the next report, starting with true for the
                // first, so each report's result feeds into the next one's call.
                first = rpc.SetStates(SelectedParameter, first);
            }
        }

        public ICommand ApplyCommand
        {
            // Each read of the property creates a new RelayCommand bound to Apply.
            get { return new Extensions.RelayCommand(Apply); }
        }
        void Apply(object obj)
        {
            // Close runs before the write-back, when a handler has been assigned.
            if (Close != null)
                Close();
            if (Dashboard.LinkedParameters == null)
                Dashboard.LinkedParameters = new Mdx.Parameters.QueryParameters();
            // Collects the parameters of every report so that slave entries for newly created
            // links can be resolved by ID further down.
            List<Mdx.Parameters.QueryParameter> allParameters = new List<Mdx.Parameters.QueryParameter>();
            foreach (CP3.Report report in Dashboard.Reports)
            {
                if (report.Query.QueryCommand.Parameters != null && report.Query.QueryCommand.Parameters.Count > 0)
                    allParameters.AddRange(report.Query.QueryCommand.Parameters.ToList().Cast<Mdx.Parameters.QueryParameter>());
            }
            List<Mdx.Parameters.QueryParameter> toRemove = new List<Mdx.Parameters.QueryParameter>();
            Mdx.Parameters.QueryParameter qpNew, qpMaster;
            if(Dashboard.Parameters != null)
            {
                foreach (Core.IParameter iP in Dashboard.Parameters)
                {
                    qpNew = (Mdx.Parameters.QueryParameter)iP;
                    // The slave list of each existing dashboard parameter is rebuilt from scratch.
                    // It receives only the report parameters, listed under the
                    // LinkedParameterContext with the same ID, whose LinkedTo still equals that
                    // ID.
                    qpNew.SlaveParameters.Clear();
                    foreach (LinkedParameterContext lpc in LinkedParameters)
                    {
                        if (lpc.ID == qpNew.ID)
                        {
                            foreach (ParameterContext pc in lpc.SlaveParameters)
                            {
                                if (pc.LinkedTo == qpNew.ID)
                                    qpNew.SlaveParameters.Add(pc.QueryParameter);
                            }
                        }
                    }
                    // An existing parameter left with no slaves is queued and removed only after
                    // the loop, because Dashboard.Parameters is being enumerated here.
                    if (qpNew.SlaveParameters.Count == 0)
                        toRemove.Add(qpNew);
                }
            }
            foreach (LinkedParameterContext lpc in LinkedParameters)
            {
                // Entries whose ID already exists among the dashboard parameters were handled
                // above and are skipped. Only links created in this dialog reach the code below.
                if (Dashboard.Parameters != null && Dashboard.Parameters.Count != 0 && Dashboard.Parameters.Any(x => x.ID == lpc.ID))
                    continue;
                // The new dashboard parameter takes its name from the linked entry and copies its
                // settings from the report parameter the entry was built from.
                qpNew = new Mdx.Parameters.QueryParameter();
                qpNew.Name = lpc.Name;
                qpNew.SlaveParameters = new Mdx.Parameters.QueryParameters();
                qpNew.Parent = Dashboard;
                qpNew.AllowedSelection = lpc.QueryParameter.AllowedSelection;
                qpNew.AutoRun = lpc.QueryParameter.AutoRun;
                qpNew.AutoSearch = lpc.QueryParameter.AutoSearch;
                qpNew.AutoSelect = lpc.QueryParameter.AutoSelect;
                qpNew.Criteria = lpc.QueryParameter.Criteria;
                qpNew.CurrentCaption = lpc.QueryParameter.CurrentCaption;
                qpNew.CurrentValue = lpc.QueryParameter.CurrentValue;
                qpNew.DefaultCaption = lpc.QueryParameter.DefaultCaption;
                qpNew.DefaultDisplayName = lpc.QueryParameter.DefaultDisplayName;
                qpNew.DefaultValue = lpc.QueryParameter.DefaultValue;
                qpNew.Description = lpc.QueryParameter.Description;
                qpNew.ExtendedLevelMember = lpc.QueryParameter.ExtendedLevelMember;
                qpNew.ItemType = lpc.QueryParameter.ItemType;
                qpNew.Limit = lpc.QueryParameter.Limit;
                qpNew.SearchFunction = lpc.QueryParameter.SearchFunction;
                qpNew.StartingPosition = lpc.QueryParameter.StartingPosition;
                qpNew.SubstitutionList = lpc.QueryParameter.SubstitutionList;
                qpNew.SubstitutionMode = lpc.QueryParameter.SubstitutionMode;
                qpNew.Type = lpc.QueryParameter.Type;
                foreach (ParameterContext pc in lpc.SlaveParameters)
                {
                    // Each slave is looked up by ID among the report parameters gathered earlier.
                    // FirstOrDefault yields null when no ID matches.
                    qpMaster = allParameters.FirstOrDefault(x => x.ID == pc.ID);
                    qpNew.SlaveParameters.Add(qpMaster);
                }
                // A new link is stored in Dashboard.LinkedParameters only if it ended up with at
                // least one slave.
                if (qpNew.SlaveParameters.Count > 0)
                    Dashboard.LinkedParameters.Add(qpNew);
            }
            foreach(Mdx.Parameters.QueryParameter qp in toRemove)
            {
                qpNew = qp;
                ((Mdx.Parameters.QueryParameters)Dashboard.Parameters).Remove(qpNew);
            }
            // The number of Parent hops up to the AnalysisCenterControl depends on the product:
            // eight for Suite and six for AC. Any other product value skips redisplay.
            if (RENDARA.Product == RENDARA.ProductEnum.Suite)
                ((AnalysisCenterControl)Viewer.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent).ShowAnalysis(Dashboard);
            else if (RENDARA.Product == RENDARA.ProductEnum.AC)
                ((AnalysisCenterControl)Viewer.Parent.Parent.Parent.Parent.Parent.Parent).ShowAnalysis(Dashboard);
        }

        public ICommand RemoveParameterCommand
        {
            get { return new Extensions.RelayCommand(RemoveParameter); }
        }
        /// <summary>
        /// Only the entry in LinkedParameters is removed, and report parameters keep their
        /// LinkedTo. RemoveLinkedParameter, by contrast, also clears those.
        /// </summary>
        void RemoveParameter(object obj)
        {
            if (SelectedParameter != null)
                LinkedParameters.Remove(SelectedParameter);
        }

        public static LinkedParameterContext Selected;

        /// <summary>
        /// Creates a link from a single report parameter. The link gets a freshly generated ID, and
        /// the report parameter becomes its first slave and points to it through LinkedTo.
        /// Assigning SelectedParameter last runs UnselectMaster, which clears the IsMaster flag set
        /// here before SetReportsSelection recomputes the states.
        /// </summary>
        internal void SetAsMasterParameter(ParameterContext parameterContext)
        {
            LinkedParameterContext lpc = new LinkedParameterContext(parameterContext.QueryParameter, this);
            lpc.ID = Mdx.Parameters.QueryParameter.GenerateID();
            lpc.Name = parameterContext.Name;
            parameterContext.LinkedTo = lpc.ID;
            parameterContext.IsMaster = true;
            lpc.SlaveParameters.Add(parameterContext);
            LinkedParameters.Add(lpc);
            SelectedParameter = lpc;
        }

        /// <summary>
        /// Every report parameter whose LinkedTo matches the removed link's ID is reset to empty,
        /// not master and not linked.
        /// </summary>
        internal void RemoveLinkedParameter(LinkedParameterContext linkedParameterContext)
        {
            LinkedParameters.Remove(linkedParameterContext);
            foreach (ReportParametersContext rpc in AllParameters)
            {
                foreach (ParameterContext pc in rpc.Parameters)
                {
                    if (pc.LinkedTo == linkedParameterContext.ID)
                    {
                        pc.LinkedTo = string.Empty;
                        pc.IsMaster = false;
                        pc.IsLinked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Adds qp to each report context whose Parameters contains pc, so the placement follows
        /// wherever pc lives.
        /// </summary>
        internal void Paste(Calrivex.Lib.Olap.Mdx.Parameters.QueryParameter qp, ParameterContext pc)
        {
            foreach (ReportParametersContext rpc in AllParameters)
            {
                if (rpc.Parameters.Contains(pc))
                {
                    rpc.AddParameter(qp);
                }
            }
        }
    }
}
