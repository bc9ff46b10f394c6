using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Calrivex.Lib.Core;
using Calrivex.i18n;

namespace Calrivex.MdxDesigner
{
    /// <summary>
    /// The state the XOD (Visual Studio) variant of the designer keeps: the XOD document editor,
    /// the module it is set up for, and the execution-time line above the analysis center.
    /// </summary>
    public partial class ReportDesignerControl : UserControl, ITranslatable
    {
        XodIntegrationElements.XodDocumentEditor xMdxEditorControl;

        /// <summary>The XOD module the designer was set up for (SetupControl).</summary>
        object ModuleReport;

        TextBox txtExecTime;

        /// <summary>
        /// The module's general part: the connection it runs on.
        /// </summary>
        public class XodGeneral
        {
            public OlapConnectionDataRow connectionData;
        }

        XodGeneral General
        {
            get { return new XodGeneral() { connectionData = this.connectionData as OlapConnectionDataRow }; }
        }

        /// <summary>
        /// Map options a new map report starts with.
        /// </summary>
        Dictionary<string, object> DefaultMapOptions
        {
            get { return new Dictionary<string, object>() { { "diameter", 50 }, { "overlap_bubbles", false } }; }
        }

        /// <summary>
        /// Shows the execution-time line above the analysis center, which then fills the rest of
        /// the panel, and keeps the module's options.
        /// </summary>
        void SetupXodPanel(XodIntegrationElements.ReportDesignerTypeEnum reportType, Dictionary<string, object> options)
        {
            if (txtExecTime == null)
            {
                txtExecTime = new TextBox() { ReadOnly = true, BorderStyle = BorderStyle.None, Top = toolStrip1.Bottom + 2, Left = 4 };
                Controls.Add(txtExecTime);
                analysisCenterControl.Dock = DockStyle.None;
                Resize += PanelContextual_Resize;
            }
            ModuleReport = new ModuleWinForms();
            foreach (KeyValuePair<string, object> option in options)
                ((ModuleWinForms)ModuleReport).Options[option.Key] = option.Value;
            PanelContextual_Resize(this, EventArgs.Empty);
        }

        /// <summary>
        /// Checks a style button when the MDX text, from the caret on, sets its style key.
        /// </summary>
        void RadioButton_Style(ToolStripButton button, string key)
        {
            TextBox text = xMdxEditorControl.GetMDXEditorControl();
            button.Checked = text.Text.IndexOf(key, text.SelectionStart, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Checks the chart style item the selected element uses; with apply, the clicked item
        /// becomes that style first.
        /// </summary>
        void onChartStylePopupClick(object sender, EventArgs e, bool apply)
        {
            var config = xMdxEditorControl.GetConfigOfCurrentNode();
            if (apply && sender is ToolStripItem)
            {
                config.SetValue("chart_style", ((ToolStripItem)sender).Text);
                NotifyConfigurationChanged(config);
            }
            string style = config.GetValue<string>("chart_style");
            foreach (ToolStripItem item in sbChartStyle.DropDownItems)
                if (item is ToolStripMenuItem)
                    ((ToolStripMenuItem)item).Checked = item.Text == style;
        }

        /// <summary>
        /// Closes every open analysis when the host closes the designers.
        /// </summary>
        void ExitDesigners()
        {
            analysisCenterControl.CloseAllPages();
        }

        /// <summary>
        /// Follows the host's colour theme: the toolbar takes the system colours for a custom
        /// theme.
        /// </summary>
        void ThemeColorChanged(int themeColor)
        {
            toolStrip1.BackColor = System.Drawing.SystemColors.Control;
            toolStrip1.ForeColor = System.Drawing.SystemColors.ControlText;
            toolStrip1.Invalidate();
        }

        /// <summary>
        /// A new report asked for by the XOD document: a map shows the active report on the map,
        /// a table opens a new analysis on the default connection.
        /// </summary>
        public void NewOlapReport(OlapReportType type)
        {
            if (type == OlapReportType.Map)
                tb_Click(misDisplayMap, EventArgs.Empty);
            else
                NewAnalysis(true);
        }
    }
}
