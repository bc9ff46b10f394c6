using System;
using System.Drawing;
using System.Windows.Forms;
using Calrivex.i18n;
using Calrivex.Lib;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Olap.Data;
using Calrivex.Meta.Presentation;

namespace Calrivex.Lib.WinControls.Forms
{
    /// <summary>
    /// The settings of a report on three tabs: general (caption, view, number format, merged
    /// cells), analysis (how the result is shown: sums, ranks, percents...) and graph (type,
    /// stacking, legend, labels). OK writes them into the report between BeginInit and EndInit,
    /// so the report's viewers show them at once. Opened with no report (the application
    /// configuration), it shows the defaults of new reports that the application's settings keep
    /// (chart and table style, colour scheme, value format, merged cells) and OK saves them.
    /// </summary>
    public class FrmConfiguration : Form
    {
        private static readonly ResultDisplayModeEnum[] DisplayModes =
        {
            ResultDisplayModeEnum.Normal, ResultDisplayModeEnum.SumsRight, ResultDisplayModeEnum.SumsBottom,
            ResultDisplayModeEnum.SumsBoth, ResultDisplayModeEnum.NormalSubTotal, ResultDisplayModeEnum.Average,
            ResultDisplayModeEnum.Difference, ResultDisplayModeEnum.DissipationInSet, ResultDisplayModeEnum.MaxMin,
            ResultDisplayModeEnum.PercentInSeries, ResultDisplayModeEnum.PercentInSet, ResultDisplayModeEnum.Rank
        };

        private static readonly VisualizationModeEnum[] ViewModes =
        {
            VisualizationModeEnum.Table, VisualizationModeEnum.Graph, VisualizationModeEnum.TableAndGraph
        };

        private static readonly string[] ValueFormats = { "client", "server", "client_short", "client_short_decimal" };

        private Report report;
        private bool readOnly;
        private TabControl tabs = new TabControl();
        private TextBox txtCaption = new TextBox();
        private TextBox txtDescription = new TextBox();
        private ComboBox cbView = new ComboBox();
        private ComboBox cbFormat = new ComboBox();
        private CheckBox chkMerge = new CheckBox();
        private ListBox lbDisplayMode = new ListBox();
        private ComboBox cbGraphType = new ComboBox();
        private CheckBox chkStacked = new CheckBox();
        private CheckBox chkLegend = new CheckBox();
        private CheckBox chkLabels = new CheckBox();
        private ComboBox cbChartStyle = new ComboBox();
        private ComboBox cbTableStyle = new ComboBox();
        private ComboBox cbColors = new ComboBox();
        private ComboBox cbDefaultFormat = new ComboBox();
        private CheckBox chkDefaultMerge = new CheckBox();
        private Button btnOk = new Button();
        private Button btnCancel = new Button();

        /// <param name="report">The report to set; null for the application's defaults.</param>
        /// <param name="tab">The tab shown first: 0 general, 1 analysis, 2 graph.</param>
        /// <param name="readOnly">Shows the settings without letting them change.</param>
        public FrmConfiguration(Report report, int tab, bool readOnly)
        {
            this.report = report;
            this.readOnly = readOnly;
            InitializeComponent();
            LoadSettings();
            if (tab >= 0 && tab < tabs.TabPages.Count)
                tabs.SelectedIndex = tab;
        }

        private void InitializeComponent()
        {
            Text = Language.WINCTRL_FrmConfig_RprtConf;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 330);

            tabs.Location = new Point(8, 8);
            tabs.Size = new Size(404, 280);
            TabPage general = new TabPage(Language.WINCTRL_FrmConfig_Gnrl);
            TabPage analysis = new TabPage(Language.WINCTRL_FrmConfig_Analysis);
            TabPage graph = new TabPage(Language.WINCTRL_FrmConfig_Grf);
            TabPage application = new TabPage(Language.WINCTRL_FrmConfig_Def);
            tabs.TabPages.AddRange(report != null ? new[] { general, analysis, graph } : new[] { application });

            int y = 12;
            AddRow(general, Language.GLBL_Report, txtCaption, ref y);
            txtDescription.Multiline = true;
            txtDescription.Height = 48;
            AddRow(general, Language.GLBL_Properties, txtDescription, ref y);
            cbView.DropDownStyle = ComboBoxStyle.DropDownList;
            cbView.Items.AddRange(new object[] { Language.GLBL_Table, Language.GLBL_Graph, Language.WINCTRL_FrmConfig_TblAndGrf });
            AddRow(general, Language.WINCTRL_FrmConfig_ViewType, cbView, ref y);
            cbFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            cbFormat.Items.AddRange(new object[] { Language.WINCTRL_FrmConfig_CliFrmtVal, Language.WINCTRL_FrmConfig_SrvFrmt,
                Language.WINCTRL_FrmConfig_UseCliShrtFrmVal, Language.WINCTRL_FrmConfig_UseCliShrtFrmValDec });
            AddRow(general, Language.WINCTRL_FrmConfig_Frmtng, cbFormat, ref y);
            chkMerge.Text = Language.WINCTRL_FrmConfig_MrgClls;
            chkMerge.AutoSize = true;
            chkMerge.Location = new Point(130, y);
            general.Controls.Add(chkMerge);

            lbDisplayMode.Location = new Point(12, 12);
            lbDisplayMode.Size = new Size(370, 220);
            lbDisplayMode.Items.AddRange(new object[] { Language.WINCTRL_FrmConfig_Nrml, Language.WINCTRL_FrmConfig_SumRows,
                Language.WINCTRL_FrmConfig_SumClmns, Language.WINCTRL_FrmConfig_Sum, Language.WINCTRL_FrmConfig_SubTtl,
                Language.WINCTRL_FrmConfig_Avg, Language.WINCTRL_FrmConfig_Dif, Language.WINCTRL_FrmConfig_Dsptn,
                Language.WINCTRL_FrmConfig_MaxMin, Language.WINCTRL_FrmConfig_PrcntinSer, Language.WINCTRL_FrmConfig_PrcntinSt,
                Language.WINCTRL_FrmConfig_Rnk });
            analysis.Controls.Add(lbDisplayMode);

            y = 12;
            cbGraphType.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (GraphTypeEnum t in Enum.GetValues(typeof(GraphTypeEnum)))
                cbGraphType.Items.Add(GraphTypeCaption(t));
            AddRow(graph, Language.WINCTRL_FrmConfig_GrfTyp, cbGraphType, ref y);
            foreach (CheckBox c in new[] { chkStacked, chkLegend, chkLabels })
            {
                c.AutoSize = true;
                c.Location = new Point(130, y);
                graph.Controls.Add(c);
                y += 26;
            }
            chkStacked.Text = Language.AC_FrmAnalCent_Stacked;
            chkLegend.Text = Language.WINCTRL_FrmConfig_ShLgnd;
            chkLabels.Text = Language.WINCTRL_FrmConfig_ShwDtLbl;

            y = 12;
            foreach (ComboBox c in new[] { cbChartStyle, cbTableStyle, cbColors, cbDefaultFormat })
                c.DropDownStyle = ComboBoxStyle.DropDownList;
            cbChartStyle.Items.AddRange(GraphSettings.EmbededSettingNames);
            AddRow(application, Language.WINCTRL_FrmConfig_DfltChrtSty, cbChartStyle, ref y);
            cbTableStyle.Items.AddRange(TableSettings.EmbededSettingNames);
            AddRow(application, Language.WINCTRL_FrmConfig_DfltTblSty, cbTableStyle, ref y);
            cbColors.Items.AddRange(new ColorSchemaManager().AvailableSchemes.ToArray());
            AddRow(application, Language.WINCTRL_FrmConfig_DefClrSch, cbColors, ref y);
            // In the order of the settings' Formatting codes as new reports take them: 0 client,
            // 1 short, 2 short with decimals, 3 server.
            cbDefaultFormat.Items.AddRange(new object[] { Language.WINCTRL_FrmConfig_CliFrmtVal, Language.WINCTRL_FrmConfig_UseCliShrtFrmVal,
                Language.WINCTRL_FrmConfig_UseCliShrtFrmValDec, Language.WINCTRL_FrmConfig_SrvFrmt });
            AddRow(application, Language.WINCTRL_FrmConfig_DefFrmt, cbDefaultFormat, ref y);
            chkDefaultMerge.Text = Language.WINCTRL_FrmConfig_MrgClls;
            chkDefaultMerge.AutoSize = true;
            chkDefaultMerge.Location = new Point(130, y);
            application.Controls.Add(chkDefaultMerge);

            btnOk.Text = Language.GLBL_Ok;
            btnOk.Location = new Point(256, 296);
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Click += btnOk_Click;
            btnOk.Enabled = !readOnly;
            btnCancel.Text = Language.GLBL_Cancel;
            btnCancel.Location = new Point(337, 296);
            btnCancel.DialogResult = DialogResult.Cancel;
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { tabs, btnOk, btnCancel });
        }

        private static void AddRow(TabPage page, string caption, Control c, ref int y)
        {
            Label l = new Label();
            l.Text = caption;
            l.Location = new Point(12, y + 3);
            l.Size = new Size(115, 20);
            c.Location = new Point(130, y);
            c.Width = 250;
            page.Controls.Add(l);
            page.Controls.Add(c);
            y += c.Height + 10;
        }

        private static string GraphTypeCaption(GraphTypeEnum t)
        {
            switch (t)
            {
                case GraphTypeEnum.StackedBar: return Language.WINCTRL_FrmConfig_StckBr;
                case GraphTypeEnum.Line: return Language.WINCTRL_FrmConfig_Ln;
                case GraphTypeEnum.Pie: return Language.WINCTRL_FrmConfig_pie;
                case GraphTypeEnum.Polar: return Language.WINCTRL_FrmConfig_Plr;
                case GraphTypeEnum.Radar: return Language.WINCTRL_FrmConfig_Rdr;
                default: return t.ToString();
            }
        }

        /// <summary>
        /// The graph settings of the report's settings ("GraphSettings"), made when missing.
        /// </summary>
        private IGenericConfiguration GraphConfiguration
        {
            get
            {
                IGenericConfiguration gc = report.Settings.GetValue<IGenericConfiguration>("GraphSettings");
                if (gc == null)
                {
                    gc = new GenericConfiguration();
                    report.Settings.SetValue("GraphSettings", gc);
                }
                return gc;
            }
        }

        private void LoadSettings()
        {
            if (report == null)
            {
                // The Analysis Center's and the designer's settings keep these under the same names.
                dynamic app = RENDARA.Instance.ActiveConfiguration.AppSettings;
                cbChartStyle.SelectedIndex = Array.IndexOf(GraphSettings.EmbededSettings, (string)app.ChartStyle);
                cbTableStyle.SelectedIndex = Array.IndexOf(TableSettings.EmbededSettings, (string)app.TableStyle);
                cbColors.SelectedIndex = cbColors.Items.IndexOf(app.ChartColors ?? "");
                cbDefaultFormat.SelectedIndex = Math.Min(Math.Max(0, (int)app.Formatting), 3);
                chkDefaultMerge.Checked = app.MergeCells;
                return;
            }
            txtCaption.Text = report.Caption;
            txtDescription.Text = report.Description;
            cbView.SelectedIndex = Math.Max(0, Array.IndexOf(ViewModes, report.Mode));
            cbFormat.SelectedIndex = Math.Max(0, Array.IndexOf(ValueFormats, report.Settings.GetValue<string>("table.values.format")));
            chkMerge.Checked = report.Settings.GetValue<string>("table.merge") == "auto";
            lbDisplayMode.SelectedIndex = Math.Max(0, Array.IndexOf(DisplayModes, report.ResultDisplayMode));
            GraphSettings gs = report.GraphSettings ?? new GraphSettings();
            IGenericConfiguration gc = report.Settings.GetValue<IGenericConfiguration>("GraphSettings");
            GraphTypeEnum type = gc != null && gc.Values != null && gc.Values.ContainsKey("GraphType")
                ? gc.GetValue<GraphTypeEnum>("GraphType") : (GraphTypeEnum)gs.GraphType;
            cbGraphType.SelectedIndex = Math.Max(0, Array.IndexOf(Enum.GetValues(typeof(GraphTypeEnum)), type));
            chkStacked.Checked = gc != null && gc.Values != null && gc.Values.ContainsKey("ShowStacked") ? gc.GetValue<bool>("ShowStacked") : gs.ShowStacked;
            // Legend and data labels as the ribbon and the designer read them: the graph settings'
            // "Legend" and "Label" first, else the report's.
            GraphLegend legend = (gc != null ? gc.GetValue<GraphLegend>("Legend") : null) ?? gs.Legend;
            GraphLabel label = (gc != null ? gc.GetValue<GraphLabel>("Label") : null) ?? gs.Label;
            chkLegend.Checked = legend == null || legend.Enabled;
            chkLabels.Checked = label != null && label.Enabled;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (report == null)
            {
                dynamic app = RENDARA.Instance.ActiveConfiguration.AppSettings;
                if (cbChartStyle.SelectedIndex >= 0)
                    app.ChartStyle = GraphSettings.EmbededSettings[cbChartStyle.SelectedIndex];
                if (cbTableStyle.SelectedIndex >= 0)
                    app.TableStyle = TableSettings.EmbededSettings[cbTableStyle.SelectedIndex];
                app.ChartColors = (string)cbColors.SelectedItem;
                app.Formatting = cbDefaultFormat.SelectedIndex;
                app.MergeCells = chkDefaultMerge.Checked;
                app.Save();
                return;
            }
            report.BeginInit();
            try
            {
                report.Caption = txtCaption.Text;
                report.Description = txtDescription.Text;
                report.Settings.SetValue("table.values.format", ValueFormats[Math.Max(0, cbFormat.SelectedIndex)]);
                report.Settings.SetValue("table.merge", chkMerge.Checked ? "auto" : "none");
                report.ResultDisplayMode = DisplayModes[Math.Max(0, lbDisplayMode.SelectedIndex)];
                GraphTypeEnum type = (GraphTypeEnum)Enum.GetValues(typeof(GraphTypeEnum)).GetValue(Math.Max(0, cbGraphType.SelectedIndex));
                IGenericConfiguration gc = GraphConfiguration;
                // The stored codes know no stacked bar: it is the bar (2) with ShowStacked.
                bool stacked = chkStacked.Checked || type == GraphTypeEnum.StackedBar;
                if (type == GraphTypeEnum.StackedBar)
                    type = GraphTypeEnum.Bar;
                gc.SetValue("GraphType", type);
                gc.SetValue("ShowStacked", stacked);
                if (gc.GetValue<GraphLegend>("Legend") != null)
                    gc.GetValue<GraphLegend>("Legend").Enabled = chkLegend.Checked;
                if (gc.GetValue<GraphLabel>("Label") != null)
                    gc.GetValue<GraphLabel>("Label").Enabled = chkLabels.Checked;
                if (report.GraphSettings != null)
                {
                    report.GraphSettings.GraphType = (int)type;
                    report.GraphSettings.ShowStacked = stacked;
                    report.GraphSettings.ShowLabels = chkLabels.Checked;
                    if (report.GraphSettings.Label != null)
                        report.GraphSettings.Label.Enabled = chkLabels.Checked;
                    if (report.GraphSettings.Legend != null)
                        report.GraphSettings.Legend.Enabled = chkLegend.Checked;
                }
                report.Mode = ViewModes[Math.Max(0, cbView.SelectedIndex)];
            }
            finally
            {
                report.EndInit();
            }
        }
    }
}
