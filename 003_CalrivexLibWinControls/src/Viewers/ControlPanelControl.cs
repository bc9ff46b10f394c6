using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.WinControls.Commands;
using Calrivex.Orion.Documents;

namespace Calrivex.Lib.WinControls.Viewers
{
    /// <summary>
    /// Shows a control panel: its report groups as headed lists of links, one per report. A
    /// click on a report asks (OnExecutionRequested) for the load of the report's file.
    /// </summary>
    [ToolboxItem(false)]
    public class ControlPanelControl : UserControl, INewDocumentWindowProvider
    {
        private ControlPanel activeControlPanel;
        private NewWindowDelegate newWindow;
        private FlowLayoutPanel body = new FlowLayoutPanel();

        public event ExecutionRequestedDelegate OnExecutionRequested;

        public ControlPanelControl()
        {
            body.Dock = DockStyle.Fill;
            body.AutoScroll = true;
            body.FlowDirection = FlowDirection.TopDown;
            body.WrapContents = false;
            BackColor = Color.White;
            Controls.Add(body);
        }

        public ControlPanelControl(ControlPanel controlPanel)
            : this()
        {
            ActiveControlPanel = controlPanel;
        }

        /// <summary>
        /// The panel shown; setting it lays out its groups and reports.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ControlPanel ActiveControlPanel
        {
            get { return activeControlPanel; }
            set
            {
                activeControlPanel = value;
                ShowPanel();
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public NewWindowDelegate NewWindow
        {
            get { return newWindow; }
            set { newWindow = value; }
        }

        private void ShowPanel()
        {
            body.SuspendLayout();
            body.Controls.Clear();
            if (activeControlPanel != null)
            {
                ApplyStyle(this, activeControlPanel.BodyStyle);
                foreach (ReportDefinitionGroup group in activeControlPanel.ReportGroups)
                {
                    Label header = new Label();
                    header.AutoSize = true;
                    header.Margin = new Padding(3, 8, 3, 2);
                    header.Text = group.DisplayName;
                    header.Font = new Font(Font, FontStyle.Bold);
                    ApplyStyle(header, group.Style ?? activeControlPanel.HeaderStyle);
                    body.Controls.Add(header);
                    foreach (ReportDefinition report in group)
                    {
                        LinkLabel link = new LinkLabel();
                        link.AutoSize = true;
                        link.Margin = new Padding(12, 1, 3, 1);
                        link.Text = report.DisplayName;
                        link.Tag = report;
                        link.LinkClicked += link_LinkClicked;
                        body.Controls.Add(link);
                    }
                }
            }
            body.ResumeLayout();
        }

        private static void ApplyStyle(Control c, PanelStyle style)
        {
            if (style == null)
                return;
            if (style.Font != null)
                c.Font = style.Font;
            if (!style.BackColor.IsEmpty)
                c.BackColor = style.BackColor;
            if (!style.ForeColor.IsEmpty)
                c.ForeColor = style.ForeColor;
        }

        private void link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ReportDefinition report = (ReportDefinition)((Control)sender).Tag;
            if (string.IsNullOrEmpty(report.ReportLocation) || OnExecutionRequested == null)
                return;
            LoadCommand load = LoadCommand.NewLoadCommand(report.ReportLocation);
            load.Caption = report.DisplayName;
            OnExecutionRequested(this, load);
        }
    }
}
