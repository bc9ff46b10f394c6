using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using Calrivex.i18n;

namespace Calrivex.Lib.WinControls.Parameters.LinkedParameters
{
    /// <summary>
    /// Links the parameters of a dashboard's reports: a linked parameter (left) drives the report
    /// parameters linked to it (right). It shows a ParameterLinkingContext, bound by hand: the
    /// buttons run the context's commands and the lists follow its collections and properties.
    /// </summary>
    public class LinkedParameterDialog : Form
    {
        private ParameterLinkingContext context;
        private readonly ListBox lstLinked = new ListBox() { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly ListView lvParameters = new ListView() { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false };
        private readonly Button btnRemove = new Button() { AutoSize = true };
        private readonly Button btnMaster = new Button() { AutoSize = true, Text = "Set as master" };
        private readonly Button btnLink = new Button() { AutoSize = true, Text = "Link / unlink" };
        private readonly Button btnPaste = new Button() { AutoSize = true };
        private bool filling;

        public LinkedParameterDialog()
        {
            Text = Language.FrmAnslysisCenter_Linked_Parameters;
            ClientSize = new Size(640, 380);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;

            btnRemove.Text = Language.GLBL_Remove;
            btnPaste.Text = Language.GLBL_Paste;
            lvParameters.Columns.Add("Report", 180);
            lvParameters.Columns.Add("Parameter", 180);
            lvParameters.Columns.Add("Linked to", 150);
            lvParameters.Columns.Add("Master", 80);

            FlowLayoutPanel linkedButtons = new FlowLayoutPanel() { Dock = DockStyle.Bottom, Height = 34 };
            linkedButtons.Controls.Add(btnRemove);
            GroupBox grpLinked = new GroupBox() { Dock = DockStyle.Left, Width = 200, Text = Language.FrmAnslysisCenter_Linked_Parameters };
            grpLinked.Controls.Add(lstLinked);
            grpLinked.Controls.Add(linkedButtons);

            FlowLayoutPanel parameterButtons = new FlowLayoutPanel() { Dock = DockStyle.Bottom, Height = 34 };
            parameterButtons.Controls.AddRange(new Control[] { btnMaster, btnLink, btnPaste });
            GroupBox grpParameters = new GroupBox() { Dock = DockStyle.Fill, Text = Language.FrmParams_Params };
            grpParameters.Controls.Add(lvParameters);
            grpParameters.Controls.Add(parameterButtons);

            Button apply = new Button() { Text = Language.GLBL_Apply };
            Button cancel = new Button() { Text = Language.GLBL_Cancel, DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel() { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(apply);
            Controls.Add(grpParameters);
            Controls.Add(grpLinked);
            Controls.Add(buttons);
            CancelButton = cancel;

            lstLinked.SelectedIndexChanged += (s, e) =>
            {
                if (!filling && context != null)
                {
                    context.SelectedParameter = lstLinked.SelectedItem as LinkedParameterContext;
                    FillParameters();
                }
            };
            btnRemove.Click += (s, e) => Run(lstLinked.SelectedItem == null ? null : ((LinkedParameterContext)lstLinked.SelectedItem).RemoveCommand);
            btnMaster.Click += (s, e) => Run(SelectedParameter == null ? null : SelectedParameter.SetAsMasterCommand);
            btnLink.Click += (s, e) => Run(SelectedParameter == null ? null : SelectedParameter.LinkCommand);
            btnPaste.Click += (s, e) => Run(SelectedParameter == null ? null : SelectedParameter.PasteCommand);
            apply.Click += (s, e) => Run(context == null ? null : context.ApplyCommand);
        }

        public LinkedParameterDialog(ParameterLinkingContext context) : this()
        {
            DataContext = context;
        }

        /// <summary>
        /// The context shown; Apply closes the dialog through its Close action.
        /// </summary>
        public ParameterLinkingContext DataContext
        {
            get { return context; }
            set
            {
                if (context == value)
                    return;
                if (context != null)
                    context.LinkedParameters.CollectionChanged -= LinkedParameters_CollectionChanged;
                context = value;
                if (context != null)
                {
                    context.Close = () => { DialogResult = DialogResult.OK; Close(); };
                    context.LinkedParameters.CollectionChanged += LinkedParameters_CollectionChanged;
                }
                Fill();
            }
        }

        private ParameterContext SelectedParameter
        {
            get { return lvParameters.SelectedItems.Count == 0 ? null : lvParameters.SelectedItems[0].Tag as ParameterContext; }
        }

        private void LinkedParameters_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Fill();
        }

        private void Run(System.Windows.Input.ICommand command)
        {
            if (command == null || !command.CanExecute(null))
                return;
            command.Execute(null);
            if (!IsDisposed)
                Fill();
        }

        /// <summary>
        /// Shows the linked parameters, the context's selection selected, then the report parameters.
        /// </summary>
        private void Fill()
        {
            filling = true;
            lstLinked.Items.Clear();
            if (context != null)
            {
                lstLinked.DisplayMember = "Name";
                foreach (LinkedParameterContext lpc in context.LinkedParameters)
                    lstLinked.Items.Add(lpc);
                lstLinked.SelectedItem = context.SelectedParameter;
            }
            filling = false;
            FillParameters();
        }

        private void FillParameters()
        {
            ParameterContext selected = SelectedParameter;
            lvParameters.Items.Clear();
            if (context == null)
                return;
            foreach (ReportParametersContext rpc in context.AllParameters)
            {
                foreach (ParameterContext pc in rpc.Parameters)
                {
                    string linkedTo = string.Empty;
                    foreach (LinkedParameterContext lpc in context.LinkedParameters)
                        if (lpc.ID == pc.LinkedTo)
                            linkedTo = lpc.Name;
                    ListViewItem item = new ListViewItem(new string[] { rpc.Caption, pc.Name, linkedTo, pc.IsMaster ? "*" : "" }) { Tag = pc };
                    if (pc.IsLinked)
                        item.Font = new Font(lvParameters.Font, FontStyle.Bold);
                    lvParameters.Items.Add(item);
                    item.Selected = pc == selected;
                }
            }
            btnRemove.Enabled = context.SelectedParameter != null;
        }
    }
}
