using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using CP3 = Calrivex.Lib.CP3;
using Extensions = Calrivex.Lib.Extensions;
using Mdx = Calrivex.Lib.Olap.Mdx;

namespace Calrivex.Lib.WinControls.Parameters.LinkedParameters
{
    /// <summary>
    /// One linked (dashboard) parameter: the master and the report parameters it drives.
    /// </summary>
    public class LinkedParameterContext : Calrivex.Merlin.ViewModelBase
    {
        private readonly ParameterLinkingContext context;
        private string id;
        private string name;

        public LinkedParameterContext(Mdx.Parameters.QueryParameter p, ParameterLinkingContext context)
        {
            this.context = context;
            QueryParameter = p;
            id = p.ID;
            name = p.Name;
            SlaveParameters = new ObservableCollection<ParameterContext>();
        }

        public Mdx.Parameters.QueryParameter QueryParameter { get; private set; }

        public string ID
        {
            get { return id; }
            set { id = value; OnPropertyChanged("ID"); }
        }

        public string Name
        {
            get { return name; }
            set { name = value; OnPropertyChanged("Name"); }
        }

        public ObservableCollection<ParameterContext> SlaveParameters { get; private set; }

        public ICommand RemoveCommand
        {
            get { return new Extensions.RelayCommand(o => context.RemoveLinkedParameter(this)); }
        }
    }

    /// <summary>
    /// The parameters of one report of the dashboard.
    /// </summary>
    public class ReportParametersContext : Calrivex.Merlin.ViewModelBase
    {
        private readonly ParameterLinkingContext context;

        public ReportParametersContext(CP3.Report report, ParameterLinkingContext context)
        {
            this.context = context;
            Report = report;
            Parameters = new ObservableCollection<ParameterContext>();
            foreach (Mdx.Parameters.QueryParameter qp in report.Query.QueryCommand.Parameters)
                Parameters.Add(new ParameterContext(qp, context));
        }

        public CP3.Report Report { get; private set; }

        public string Caption
        {
            get { return Report.Caption; }
        }

        public ObservableCollection<ParameterContext> Parameters { get; private set; }

        /// <summary>
        /// Marks the parameters the stored linked parameter drives, and lists them under it.
        /// </summary>
        public void SetStates(Mdx.Parameters.QueryParameter linked)
        {
            LinkedParameterContext lpc = context.LinkedParameters.FirstOrDefault(x => x.ID == linked.ID);
            foreach (ParameterContext pc in Parameters)
            {
                if (linked.SlaveParameters == null || !linked.SlaveParameters.Cast<Mdx.Parameters.QueryParameter>().Any(x => x != null && x.ID == pc.ID))
                    continue;
                pc.LinkedTo = linked.ID;
                pc.IsLinked = true;
                if (lpc != null && !lpc.SlaveParameters.Contains(pc))
                    lpc.SlaveParameters.Add(pc);
            }
        }

        /// <summary>
        /// Shows which parameters the selected linked parameter drives; the first of them, over
        /// all reports, shows as its master. Returns whether the master is still to come.
        /// </summary>
        public bool SetStates(LinkedParameterContext selected, bool first)
        {
            foreach (ParameterContext pc in Parameters)
            {
                pc.IsLinked = selected != null && pc.LinkedTo == selected.ID;
                pc.IsMaster = pc.IsLinked && first;
                if (pc.IsMaster)
                    first = false;
            }
            return first;
        }

        /// <summary>
        /// Adds a copy of the parameter to this report's query.
        /// </summary>
        public void AddParameter(Mdx.Parameters.QueryParameter qp)
        {
            Mdx.Parameters.QueryParameter copy = Poly.Clone<Mdx.Parameters.QueryParameter>(qp);
            copy.ID = Mdx.Parameters.QueryParameter.GenerateID();
            copy.Parent = Report;
            Report.Query.QueryCommand.Parameters.Add(copy);
            Parameters.Add(new ParameterContext(copy, context));
        }
    }

    /// <summary>
    /// One report parameter: whether it is linked, and to which linked parameter.
    /// </summary>
    public class ParameterContext : Calrivex.Merlin.ViewModelBase
    {
        private readonly ParameterLinkingContext context;
        private string linkedTo = string.Empty;
        private bool isMaster;
        private bool isLinked;

        public ParameterContext(Mdx.Parameters.QueryParameter qp, ParameterLinkingContext context)
        {
            this.context = context;
            QueryParameter = qp;
            linkedTo = qp.LinkedTo ?? string.Empty;
        }

        public Mdx.Parameters.QueryParameter QueryParameter { get; private set; }

        public string ID
        {
            get { return QueryParameter.ID; }
        }

        public string Name
        {
            get { return QueryParameter.Name; }
        }

        public string LinkedTo
        {
            get { return linkedTo; }
            set { linkedTo = value; OnPropertyChanged("LinkedTo"); }
        }

        public bool IsMaster
        {
            get { return isMaster; }
            set { isMaster = value; OnPropertyChanged("IsMaster"); }
        }

        public bool IsLinked
        {
            get { return isLinked; }
            set { isLinked = value; OnPropertyChanged("IsLinked"); }
        }

        /// <summary>
        /// Makes this parameter the master of a new linked parameter.
        /// </summary>
        public ICommand SetAsMasterCommand
        {
            get { return new Extensions.RelayCommand(o => context.SetAsMasterParameter(this)); }
        }

        /// <summary>
        /// Links this parameter to the selected linked parameter, or unlinks it.
        /// </summary>
        public ICommand LinkCommand
        {
            get
            {
                return new Extensions.RelayCommand(o =>
                {
                    LinkedParameterContext selected = context.SelectedParameter;
                    if (selected == null)
                        return;
                    if (LinkedTo == selected.ID)
                    {
                        LinkedTo = string.Empty;
                        IsLinked = false;
                        selected.SlaveParameters.Remove(this);
                    }
                    else
                    {
                        LinkedTo = selected.ID;
                        IsLinked = true;
                        if (!selected.SlaveParameters.Contains(this))
                            selected.SlaveParameters.Add(this);
                    }
                });
            }
        }

        /// <summary>
        /// Pastes a copy of the selected linked parameter's master into this parameter's report.
        /// </summary>
        public ICommand PasteCommand
        {
            get
            {
                return new Extensions.RelayCommand(o =>
                {
                    if (context.SelectedParameter != null)
                        context.Paste(context.SelectedParameter.QueryParameter, this);
                });
            }
        }
    }
}
