/*
 * Builds a ribbon group of mini-graph controls for one measure and handles the clicks that change
 * that measure's chart configuration. GenerateMeasureMiniGraphControl wraps the measure identity
 * and its C1ChartConfiguration in a WrappedRibbonGroup. It fills the group with a chart-type menu,
 * toggle buttons, a settings button, a colour-scheme menu and a reset button, then adds the group
 * to rtMiniGraph. The handlers follow each control's Tag back to that group to reach the
 * configuration and the measure. The scheme and reset handlers change the configuration and pass
 * it, with the measure, to NotifyConfigurationChanged, while the all-settings handler hands both
 * to a modal dialog.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Calrivex.Lib.Configuration;
using Calrivex.i18n;
using Calrivex.Lib.WinControls.Table.Controls;
using Calrivex.Lib.WinControls.Finders;
using C1.Win.C1Ribbon;
using Calrivex.Lib.WinControls.Chart.Mini;
using Calrivex.AC.Properties;
using Calrivex.Lib;
using Calrivex.Lib.Resources;
using Microsoft.AnalysisServices.AdomdClient;
using Calrivex.Lib.CP3;

namespace Calrivex.AC.Center
{
    public partial class FrmAnalysisCenter : C1RibbonForm, ITranslatable
    {
        /// <summary>
        /// Adds one ribbon group per call for the given measure. A null config means the measure
        /// has no chart settings yet, so the menu shows None and every option except the chart-type
        /// menu starts disabled.
        /// </summary>
        private void GenerateMeasureMiniGraphControl(string measureName, string uniqueMeasureName, C1ChartConfiguration config = null)
        {
            MeasureIdentity mi = new MeasureIdentity(measureName, uniqueMeasureName);
            // The group is the shared state for every handler here: they read
            // rg.ChartConfiguration and rg.ReferenceMeasure from it, so it must hold the same
            // config object that was passed in.
            WrappedRibbonGroup rg = new WrappedRibbonGroup(mi, config);
            RibbonMenu rmGraphTypes = new RibbonMenu();
            // The menu's caption and image come from the "cp_graph_type" string in the
            // configuration, while the enabled state further down is decided by
            // config.MiniGraphType, so the two are read from different values.
            SetGraphTypeImageAndCaption(rmGraphTypes, config);

            rmGraphTypes.Name = "rmGraphTypes";
            // The chart-type buttons get this menu as their Tag rather than the group, so reaching
            // the group from one of them takes two steps: button Tag to menu, then menu Tag to
            // group.
            rmGraphTypes.Tag = rg;

            // The second argument is a string key that matches the case labels in
            // SetGraphTypeImageAndCaption. Several buttons share one MiniChartType, so the key is
            // what tells them apart.
            WrappedRibbonButton rbNone = new WrappedRibbonButton(MiniChartType.None, "none");
            rbNone.LargeImage = Resources.mg_none_32;
            rbNone.Name = "rbNone";
            rbNone.SmallImage = Resources.mg_none_16;
            rbNone.Text = Language.GLBL_None;
            rbNone.Click += new EventHandler(ChangeGraphType_Click);
            rbNone.Tag = rmGraphTypes;

            WrappedRibbonButton rbNumeric = new WrappedRibbonButton(MiniChartType.Numeric, "numeric");
            rbNumeric.LargeImage = Resources.mg_numeric_32;
            rbNumeric.Name = "rbNumeric";
            rbNumeric.SmallImage = Resources.mg_numeric;
            rbNumeric.Text = Language.AC_FrmAnalCent_Nmrc;
            rbNumeric.Click += new EventHandler(ChangeGraphType_Click);
            rbNumeric.Tag = rmGraphTypes;

            WrappedRibbonButton rbBar = new WrappedRibbonButton(MiniChartType.C1GraphBar, "bar");
            rbBar.LargeImage = Resources.mg_bar;
            rbBar.Name = "rbBar";
            rbBar.SmallImage = Resources.mg_bar_16;
            rbBar.Text = Language.AC_FrmAnalCent_Bar;
            rbBar.Click += new EventHandler(ChangeGraphType_Click);
            rbBar.Tag = rmGraphTypes;

            // Shares MiniChartType.C1GraphBar with rbBar, so only the "bar_horizontal" key
            // separates the two.
            WrappedRibbonButton rbBarHorizontal = new WrappedRibbonButton(MiniChartType.C1GraphBar, "bar_horizontal");
            rbBarHorizontal.LargeImage = Resources.mg_bar_horizontal_32;
            rbBarHorizontal.Name = "rbBarHorizontal";
            rbBarHorizontal.SmallImage = Resources.mg_bar_horizontal_16;
            rbBarHorizontal.Text = Language.AC_FrmAnalCent_BarHrzntl;
            rbBarHorizontal.Click += new EventHandler(ChangeGraphType_Click);
            rbBarHorizontal.Tag = rmGraphTypes;

            WrappedRibbonButton rbArea = new WrappedRibbonButton(MiniChartType.C1GraphArea, "area");
            rbArea.LargeImage = Resources.mg_area_32;
            rbArea.Name = "rbArea";
            rbArea.SmallImage = Resources.mg_area_16;
            rbArea.Text = Language.AC_FrmAnalCent_Area;
            rbArea.Click += new EventHandler(ChangeGraphType_Click);
            rbArea.Tag = rmGraphTypes;

            WrappedRibbonButton rbLine = new WrappedRibbonButton(MiniChartType.C1GraphLine, "line");
            rbLine.LargeImage = Resources.mg_line_32;
            rbLine.Name = "rbLine";
            rbLine.SmallImage = Resources.mg_line_16_1;
            rbLine.Text = Language.AC_FrmAnalCent_Line;
            rbLine.Click += new EventHandler(ChangeGraphType_Click);
            rbLine.Tag = rmGraphTypes;

            // Shares MiniChartType.C1GraphLine with rbLine, and the "pin" key marks the
            // difference.
            WrappedRibbonButton rbPin = new WrappedRibbonButton(MiniChartType.C1GraphLine, "pin");
            rbPin.LargeImage = Resources.mg_pin_32_1;
            rbPin.Name = "rbPin";
            rbPin.SmallImage = Resources.mg_pin_16;
            rbPin.Text = Language.AC_FrmAnalCent_Pin;
            rbPin.Click += new EventHandler(ChangeGraphType_Click);
            rbPin.Tag = rmGraphTypes;

            WrappedRibbonButton rbDataBarNumeric = new WrappedRibbonButton(MiniChartType.DataBar, "data_bar");
            rbDataBarNumeric.LargeImage = Resources.mg_barnumeric_32;
            rbDataBarNumeric.Name = "rbDataBarNumeric";
            rbDataBarNumeric.SmallImage = Resources.mg_barnumeric_16;
            rbDataBarNumeric.Text = Language.AC_FrmAnalCent_DataBarNum;
            rbDataBarNumeric.Click += new EventHandler(ChangeGraphType_Click);
            rbDataBarNumeric.Tag = rmGraphTypes;

            // Uses the same MiniChartType.DataBar as rbDataBarNumeric and is told apart by the
            // "data_bar_percent" key.
            WrappedRibbonButton rbDataBarPercent = new WrappedRibbonButton(MiniChartType.DataBar, "data_bar_percent");
            rbDataBarPercent.LargeImage = Resources.mg_barpercentage_32;
            rbDataBarPercent.Name = "rbDataBarPercent";
            rbDataBarPercent.SmallImage = Resources.mg_barpercentage_16;
            rbDataBarPercent.Text = Language.AC_FrmAnalCent_DataBarPrcnt;
            rbDataBarPercent.Click += new EventHandler(ChangeGraphType_Click);
            rbDataBarPercent.Tag = rmGraphTypes;

            // The order of these Add calls is the order in which the types appear in the drop-down
            // menu.
            rmGraphTypes.Items.Add(rbNone);
            rmGraphTypes.Items.Add(rbNumeric);
            rmGraphTypes.Items.Add(rbBar);
            rmGraphTypes.Items.Add(rbBarHorizontal);
            rmGraphTypes.Items.Add(rbArea);
            rmGraphTypes.Items.Add(rbLine);
            rmGraphTypes.Items.Add(rbPin);
            rmGraphTypes.Items.Add(rbDataBarNumeric);
            rmGraphTypes.Items.Add(rbDataBarPercent);

            RibbonToggleButton rtbMinMaxY = new RibbonToggleButton();
            rtbMinMaxY.Name = "rtbMinMaxY";
            rtbMinMaxY.SmallImage = Resources.mg_normalize;
            rtbMinMaxY.Click += new EventHandler(rtbMinMaxY_Click);
            rtbMinMaxY.Text = Language.AC_FrmAnalCent_MinMaxY;
            // Unlike the chart-type buttons, every option control below holds the group directly
            // in its Tag, so its handler casts Tag straight to WrappedRibbonGroup.
            rtbMinMaxY.Tag = rg;

            RibbonToggleButton rtbMergeRows = new RibbonToggleButton();
            rtbMergeRows.Name = "rtbMergeRows";
            rtbMergeRows.SmallImage = Resources.mg_mergerows_16;
            rtbMergeRows.Click += new EventHandler(rtbMergeRows_Click);
            rtbMergeRows.Text = Language.AC_FrmAnalCent_MrgRws;
            rtbMergeRows.Tag = rg;

            RibbonToggleButton rtbMergeColumns = new RibbonToggleButton();
            rtbMergeColumns.Name = "rtbMergeColumns";
            rtbMergeColumns.SmallImage = Resources.mg_mergecolumns16;
            rtbMergeColumns.Click += new EventHandler(rtbMergeColumns_Click);
            rtbMergeColumns.Text = Language.AC_FrmAnalCent_MrgClmns;
            rtbMergeColumns.Tag = rg;

            RibbonToggleButton rtbShowStacked = new RibbonToggleButton();
            rtbShowStacked.Name = "rtbShowStacked";
            rtbShowStacked.SmallImage = Resources.mg_stacked_16;
            rtbShowStacked.Click += new EventHandler(rtbShowStacked_Click);
            rtbShowStacked.Text = Language.AC_FrmAnalCent_ShowStck;
            rtbShowStacked.Tag = rg;

            RibbonToggleButton rtbShowInverted = new RibbonToggleButton();
            rtbShowInverted.Name = "rtbShowInverted";
            rtbShowInverted.SmallImage = Resources.mg_inverted_16;
            rtbShowInverted.Click += new EventHandler(rtbShowInverted_Click);
            rtbShowInverted.Text = Language.AC_FrmAnalCent_ShwInvrt;
            rtbShowInverted.Tag = rg;

            RibbonButton rtbAllSettings = new RibbonButton();
            rtbAllSettings.Name = "rtbAllSettings";
            rtbAllSettings.SmallImage = Resources.mg_settings;
            rtbAllSettings.Click += new EventHandler(rtbAllSettings_Click);
            rtbAllSettings.Text = Language.AC_FrmAnalCent_AllStngs;
            rtbAllSettings.Tag = rg;

            RibbonMenu rtbColorScheme = new RibbonMenu();
            rtbColorScheme.Name = "rtbColorScheme";
            rtbColorScheme.SmallImage = Resources.mg_schema_16_1;
            rtbColorScheme.Text = Language.AC_FrmAnalCent_ClrSchm;
            rtbColorScheme.Tag = rg;

            ColorSchemaManager csm = new ColorSchemaManager();
            RibbonButton rbcs;

            // Creates one menu entry per scheme the manager reports, so an empty AvailableSchemes
            // list leaves the colour-scheme menu with no entries.
            foreach (var schemeName in csm.AvailableSchemes)
            {
                // The scheme name passed here is the button text that rb_ChangeScheme_Click later
                // uses to look the scheme up again, so the text must not be altered or translated.
                rbcs = new RibbonButton(schemeName, Media.book);
                rtbColorScheme.Items.Add(rbcs);
                rbcs.Tag = rg;
                rbcs.Click += new EventHandler(rb_ChangeScheme_Click);
            }

            RibbonButton rtbResetGraph = new RibbonButton();
            rtbResetGraph.Name = "rtbResetGraph";
            rtbResetGraph.SmallImage = Resources.mg_refresh;
            rtbResetGraph.Click += new EventHandler(rtbResetGraph_Click);
            rtbResetGraph.Text = Language.AC_FrmAnalCent_RstGrph;
            rtbResetGraph.Tag = rg;

            // The group's items appear in this order, with the chart-type menu first.
            rg.Items.Add(rmGraphTypes);
            rg.Items.Add(rtbMinMaxY);
            rg.Items.Add(rtbMergeRows);
            rg.Items.Add(rtbMergeColumns);
            rg.Items.Add(rtbShowStacked);
            rg.Items.Add(rtbShowInverted);
            rg.Items.Add(rtbAllSettings);
            rg.Items.Add(rtbColorScheme);
            rg.Items.Add(rtbResetGraph);

            // Each group built here gets the same Name, so groups are told apart by their
            // ReferenceMeasure rather than by Name.
            rg.Name = "myCtrl";
            rg.Text = mi.MeasureName;

            // The toggle states are read only when a configuration exists; without one they keep
            // their defaults. The min/max-Y state comes from the "min_max_y" key, while the other
            // four come from typed properties.
            if (config != null)
            {
                rtbMinMaxY.Pressed = config.GetValue<bool>("min_max_y");
                rtbMergeRows.Pressed = config.MergeRows;
                rtbMergeColumns.Pressed = config.MergeColumns;
                rtbShowStacked.Pressed = config.Stacked;
                rtbShowInverted.Pressed = config.Inverted;
            }

            // When no configuration exists, or its chart type is None, every option except the
            // chart-type menu is disabled, so the user must pick a type before any other setting
            // can be changed. The null case and the None case disable the same eight controls.
            if (config != null && config.MiniGraphType == MiniChartType.None)
            {
                rtbMinMaxY.Enabled = false;
                rtbMergeRows.Enabled = false;
                rtbMergeColumns.Enabled = false;
                rtbShowStacked.Enabled = false;
                rtbShowInverted.Enabled = false;
                rtbAllSettings.Enabled = false;
                rtbColorScheme.Enabled = false;
                rtbResetGraph.Enabled = false;
            }
            else if (config == null)
            {
                rtbMinMaxY.Enabled = false;
                rtbMergeRows.Enabled = false;
                rtbMergeColumns.Enabled = false;
                rtbShowStacked.Enabled = false;
                rtbShowInverted.Enabled = false;
                rtbAllSettings.Enabled = false;
                rtbColorScheme.Enabled = false;
                rtbResetGraph.Enabled = false;
            }
            else
            {
                // Any configuration whose MiniGraphType is not None enables all eight option
                // controls.
                rtbMinMaxY.Enabled = true;
                rtbMergeRows.Enabled = true;
                rtbMergeColumns.Enabled = true;
                rtbShowStacked.Enabled = true;
                rtbShowInverted.Enabled = true;
                rtbAllSettings.Enabled = true;
                rtbColorScheme.Enabled = true;
                rtbResetGraph.Enabled = true;
            }

            // The group only becomes visible once it is added to the mini-graph tab, after all of
            // its items and states are set.
            rtMiniGraph.Groups.Add(rg);
        }

        /// <summary>
        /// Applies the clicked colour scheme by writing it as one string into the "color_schema"
        /// setting of the group's configuration, then notifying listeners with that configuration
        /// and the group's measure.
        /// </summary>
        private void rb_ChangeScheme_Click(object sender, EventArgs e)
        {
            RibbonButton rb = sender as RibbonButton;
            WrappedRibbonGroup rg = rb.Tag as WrappedRibbonGroup;
            C1ChartConfiguration config = rg.ChartConfiguration;

            // The scheme is found by the button's text, which was set to the scheme name when the
            // menu was built.
            string schemeName = rb.Text;
            var cm = new ColorSchemaManager();
            GraphColorSchema cs = cm.GetSchema(schemeName);

            // The value is a run of "key=ARGB;" pairs. For example, a scheme with a white plot
            // area, a black background and the colours red and lime gives
            // "PlotAreaColor=-1;BackgroundColor=-16777216;1=-65536;2=-16711936;", because ToArgb
            // returns the 32-bit ARGB value as a signed int.
            string schemeValue = string.Empty;
            if (cs != null)
            {
                schemeValue += string.Format("PlotAreaColor={0};", cs.PlotAreaColor.ToArgb());
                schemeValue += string.Format("BackgroundColor={0};", cs.BackgroundColor.ToArgb());

                // Series colours are keyed by position starting at 1, in the order the scheme
                // lists them.
                int i = 1;
                foreach (Color cl in cs.Colors)
                {
                    schemeValue += string.Format("{0}={1};", i++, cl.ToArgb());
                }
            }
            // When GetSchema finds no scheme, schemeValue is still empty here, and that empty
            // value is what gets stored and announced.
            config.SetValue("color_schema", schemeValue);
            NotifyConfigurationChanged(config, rg.ReferenceMeasure);
        }

        /// <summary>
        /// Shared by every path in SetGraphTypeImageAndCaption that should show None: a null
        /// configuration, an empty type string, and the "none" key.
        /// </summary>
        private void SetGraphNone(RibbonMenu rmGraphTypes)
        {
            rmGraphTypes.LargeImage = Resources.mg_none_32;
            rmGraphTypes.SmallImage = Resources.mg_none_16;
            rmGraphTypes.Text = Language.GLBL_None;
        }

        /// <summary>
        /// Maps the "cp_graph_type" string to the menu's large image, small image and caption,
        /// using the same keys and resources that GenerateMeasureMiniGraphControl gives the
        /// matching buttons.
        /// </summary>
        private void SetGraphTypeImageAndCaption(RibbonMenu rmGraphTypes, C1ChartConfiguration config)
        {
            if (config == null)
            {
                this.SetGraphNone(rmGraphTypes);
                return;
            }

            string mgt = config.GetValue<string>("cp_graph_type");

            if (string.IsNullOrEmpty(mgt))
            {
                this.SetGraphNone(rmGraphTypes);
                return;
            }

            // There is no default case, so a type string that matches no label leaves the menu's
            // image and text unchanged.
            switch (mgt)
            {
                case "none":
                    this.SetGraphNone(rmGraphTypes);
                    break;
                case "numeric":
                    rmGraphTypes.LargeImage = Resources.mg_numeric_32;
                    rmGraphTypes.SmallImage = Resources.mg_numeric;
                    rmGraphTypes.Text = Language.AC_FrmAnalCent_Nmrc;
                    break;
                case "bar":
                    rmGraphTypes.LargeImage = Resources.mg_bar;
                    rmGraphTypes.SmallImage = Resources.mg_bar_16;
                    rmGraphTypes.Text = Language.AC_FrmAnalCent_Bar;
                    break;
                case "bar_horizontal":
                    rmGraphTypes.LargeImage = Resources.mg_bar_horizontal_32;
                    rmGraphTypes.SmallImage = Resources.mg_bar_horizontal_16;
                    rmGraphTypes.Text = Language.AC_FrmAnalCent_BarHrzntl;
                    break;
                case "area":
                    rmGraphTypes.LargeImage = Resources.mg_area_32;
                    rmGraphTypes.SmallImage = Resources.mg_area_16;
                    rmGraphTypes.Text = Language.AC_FrmAnalCent_Area;
                    break;
                case "line":
                    rmGraphTypes.LargeImage = Resources.mg_line_32;
                    rmGraphTypes.SmallImage = Resources.mg_line_16_1;
                    rmGraphTypes.Text = Language.AC_FrmAnalCent_Line;
                    break;
                case "pin":
                    rmGraphTypes.LargeImage = Resources.mg_pin_32_1;
                    rmGraphTypes.SmallImage = Resources.mg_pin_16;
                    rmGraphTypes.Text = Language.AC_FrmAnalCent_Pin;
                    break;
                case "data_bar":
                    rmGraphTypes.LargeImage = Resources.mg_barnumeric_32;
                    rmGraphTypes.SmallImage = Resources.mg_barnumeric_16;
                    rmGraphTypes.Text = Language.AC_FrmAnalCent_DataBarNum;
                    break;
                case "data_bar_percent":
                    rmGraphTypes.LargeImage = Resources.mg_barpercentage_32;
                    rmGraphTypes.SmallImage = Resources.mg_barpercentage_16;
                    rmGraphTypes.Text = Language.AC_FrmAnalCent_DataBarPrcnt;
                    break;
            }
        }

        private void NotifyNotImplemented()
        {
            MessageBox.Show("Čekaj malo, nisam još gotov s ovime!");
        }

        /// <summary>
        /// Replaces the group's configuration with the defaults for its measure and announces the
        /// result.
        /// </summary>
        private void rtbResetGraph_Click(object sender, EventArgs e)
        {
            RibbonButton rb = sender as RibbonButton;
            WrappedRibbonGroup rg = rb.Tag as WrappedRibbonGroup;
            C1ChartConfiguration config = rg.ChartConfiguration;
            MeasureIdentity mi = rg.ReferenceMeasure;

            // The reset uses the configuration SetMiniGraphDefaults returns, and that returned
            // object is what is passed on; rg.ChartConfiguration itself is not reassigned here.
            config = this.SetMiniGraphDefaults(mi, config);

            this.NotifyConfigurationChanged(config, mi);
        }

        private void rtbColorScheme_Click(object sender, EventArgs e)
        {
            this.NotifyNotImplemented();
        }

        /// <summary>
        /// Opens the full settings dialog for the clicked group's measure, using that group's
        /// current configuration.
        /// </summary>
        private void rtbAllSettings_Click(object sender, EventArgs e)
        {
            RibbonButton rb = sender as RibbonButton;
            WrappedRibbonGroup rg = rb.Tag as WrappedRibbonGroup;
            // The renderer is looked up for the group's measure and handed to the dialog together
            // with the repository explorer control.
            var renderer = GetRendererForMeasure(rg.ReferenceMeasure);

            var mgc = new MiniGraphConfiguration(rg.ReferenceMeasure, rg.ChartConfiguration, repositoryExplorerControl1, renderer);
            // The handler is attached to each new dialog instance, so every dialog that is opened
            // reports its changes through mgc_OnGraphConfigurationChanged.
            mgc.OnGraphConfigurationChanged += new GraphConfigurationChangedDelegate(mgc_OnGraphConfigurationChanged);
            // ShowDialog is modal, so this click handler does not return until the dialog has
            // closed.
            mgc.ShowDialog();
        }
    }
}
