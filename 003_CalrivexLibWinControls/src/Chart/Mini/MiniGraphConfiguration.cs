/*
 * Lets a user edit a minigraph's C1ChartConfiguration through tabbed controls and shows a preview
 * of it. SetChartConfiguration copies a configuration's typed properties and string-keyed values
 * into the controls, and GetChartConfiguration builds a new configuration from them, so each read
 * of Configuration is a fresh snapshot. Apply, the two theme combos and repository loads hand a
 * configuration to TriggerConfigChange, which raises OnGraphConfigurationChanged and redraws the
 * preview when a subscriber supplies a renderer. Theme changes rebuild the serialized chart
 * through InitializeC1GraphSettingsForMinigraph, which maps GraphSettings sections onto a new
 * C1Chart. CreateDefault and CreateDefault_Only build starting configurations from a graph type
 * name.
 */
using C1.Win.C1Chart;

using Calrivex.Lib.Configuration;
using Calrivex.Lib.CP3;
using Calrivex.Lib.WinControls.Finders;
using Calrivex.Lib.WinControls.Repository.Forms;
using Calrivex.Merlin;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Calrivex.Lib.WinControls.Chart.Mini
{
    public partial class MiniGraphConfiguration : C1.Win.C1Ribbon.C1RibbonForm, Calrivex.i18n.ITranslatable

    {
        /// <summary>
        /// Measure the edited graph belongs to; TriggerConfigChange passes it in each
        /// MinigraphEventArgs, and MeasureName reads its name.
        /// </summary>
        MeasureIdentity referenceMeasure;

        /// <summary>
        /// Repository handed to the save and load dialogs. It stays null when the form is built by
        /// a constructor that takes none, and the dialogs then receive null.
        /// </summary>
        RepositoryExplorerControl repository = null;

        /// <summary>
        /// Renderer used by GeneratePreview. The full constructor sets it, and it is replaced
        /// whenever an OnGraphConfigurationChanged subscriber returns one in the event args.
        /// </summary>
        IChartRenderer sampleRenderer = null;

        public MeasureIdentity ReferenceMeasure
        {
            get { return referenceMeasure; }
            set { referenceMeasure = value; }
        }

        /// <summary>
        /// Returns the reference measure's name, or an empty string while no measure has been
        /// assigned.
        /// </summary>
        public string MeasureName
        {
            get
            {
                if (ReferenceMeasure != null)
                    return ReferenceMeasure.MeasureName;
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Chart the form draws into when GeneratePreview runs without a renderer.
        /// </summary>
        C1.Win.C1Chart.C1Chart graph = new C1.Win.C1Chart.C1Chart();

        /// <summary>
        /// Backing delegate for OnGraphConfigurationChanged; it is null while nobody subscribes,
        /// which TriggerConfigChange checks before invoking it.
        /// </summary>
        GraphConfigurationChangedDelegate OnGraphConfigurationChanged_BASE;

        /// <summary>
        /// Explicit accessors forward subscriptions to the backing field so TriggerConfigChange can
        /// invoke it directly; subscribers receive the form as sender and a MinigraphEventArgs.
        /// </summary>
        public event GraphConfigurationChangedDelegate OnGraphConfigurationChanged
        {
            add
            {
                this.OnGraphConfigurationChanged_BASE += value;
            }
            remove
            {
                this.OnGraphConfigurationChanged_BASE -= value;
            }
        }



        /// <summary>
        /// Publishes a configuration to subscribers and refreshes the preview. Each call builds new
        /// event args holding the configuration and the reference measure, so a renderer set during
        /// one call does not carry over into the args of the next.
        /// </summary>
        private void TriggerConfigChange(Calrivex.Lib.Configuration.C1ChartConfiguration config)
        {
            MinigraphEventArgs OnGC2 = new MinigraphEventArgs(config, this.ReferenceMeasure);

            // Subscribers run synchronously on the same args object; any of them may set renderer,
            // and the last value written is what the check below sees.
            if (this.OnGraphConfigurationChanged_BASE != null)
                this.OnGraphConfigurationChanged_BASE(this, OnGC2);

            // When no subscriber supplies a renderer, the previous sampleRenderer is kept and the
            // preview is left as it was.
            if (OnGC2.renderer != null)
            {
                sampleRenderer = OnGC2.renderer;
                GeneratePreview(config);
            }
        }

        /// <summary>
        /// Builds the controls, fills the dropdowns and translates the texts. The other
        /// constructors chain to this one, so every construction path runs these steps first.
        /// </summary>
        public MiniGraphConfiguration()
        {
            // Must come first: the populate calls below use the controls that InitializeComponent
            // creates.
            InitializeComponent();
            PopulateColorDropDowns();
            PopulateGraphTypeDropDown();
            PopulateBackgroundThemeDropDown();
            PopulateGraphThemeDropDown();
            // The language code comes from the active application settings. Only the two settings
            // types tested here supply one; for any other type the designer texts stay.
            if (RENDARA.Instance.ActiveConfiguration.AppSettings is Calrivex.Lib.Configuration.ACSettings)
                this.ApplyTranslations(((Calrivex.Lib.Configuration.ACSettings)RENDARA.Instance.ActiveConfiguration.AppSettings).LanguageCode);
            else if (RENDARA.Instance.ActiveConfiguration.AppSettings is Calrivex.Lib.Configuration.MDXDesignerSettings)
                this.ApplyTranslations(((Calrivex.Lib.Configuration.MDXDesignerSettings)RENDARA.Instance.ActiveConfiguration.AppSettings).LanguageCode);
        }

        /// <summary>
        /// Fills the graph type list. These names are the values stored under cp_graph_type and
        /// matched again in SetChartConfiguration, and SetMiniGraphType maps each of them to a
        /// MiniChartType, so a name added here needs a matching case there.
        /// </summary>
        private void PopulateGraphTypeDropDown()
        {
            string[] items = new string[]{
                "numeric", "bar", "bar_horizontal", "line", "pin", "area","data_bar","data_bar_percent"
            };

            // Binding a string array makes each item a string, which GetChartConfiguration relies
            // on when it casts SelectedItem to String.
            this.cbxGraphType.DataSource = items;
        }

        /// <summary>
        /// Gives the five colour selectors the same items and selects the first entry in each, so
        /// GetChartConfiguration and GenerateTrendString find a selected item even before any
        /// configuration is loaded.
        /// </summary>
        private void PopulateColorDropDowns()
        {
            csAverage.Items.AddRange(DropDownItem.DropDownColorItems);
            csMaximum.Items.AddRange(DropDownItem.DropDownColorItems);
            csMinimum.Items.AddRange(DropDownItem.DropDownColorItems);
            csMovingAverage.Items.AddRange(DropDownItem.DropDownColorItems);
            csSingleSerieColor.Items.AddRange(DropDownItem.DropDownColorItems);
            // The chained assignment is evaluated right to left, and each selector ends with index
            // 0.
            this.csSingleSerieColor.SelectedIndex = this.csMovingAverage.SelectedIndex = this.csMinimum.SelectedIndex = 
                this.csMaximum.SelectedIndex = this.csAverage.SelectedIndex = 0;
        }

        /// <summary>
        /// Lists the scheme names from ColorSchemaManager in the order it returns them and
        /// preselects the first.
        /// </summary>
        private void PopulateGraphThemeDropDown()
        {
            Calrivex.Lib.CP3.ColorSchemaManager csm = new Calrivex.Lib.CP3.ColorSchemaManager();
            foreach (string schemaName in csm.AvailableSchemes)
            {
                cbxGraphTheme.Items.Add(schemaName);
            }
            // The handler wired in InitializeComponent is detached while index 0 is set. Otherwise
            // filling the list would run cbxGraphTheme_SelectedIndexChanged, which takes a
            // snapshot, rebuilds the chart and raises the change event during construction.
            // Removing a new delegate for the same method and target unhooks the existing one.
            cbxGraphTheme.SelectedIndexChanged -= new EventHandler(cbxGraphTheme_SelectedIndexChanged);
            cbxGraphTheme.SelectedIndex = 0;
            cbxGraphTheme.SelectedIndexChanged += new EventHandler(cbxGraphTheme_SelectedIndexChanged);
        }

        /// <summary>
        /// Lists the embedded background setting names and preselects the first, with the handler
        /// detached for the same reason as in PopulateGraphThemeDropDown.
        /// </summary>
        private void PopulateBackgroundThemeDropDown()
        {
            foreach (string settingName in Calrivex.Lib.CP3.GraphSettings.EmbededSettingNames)
            {
                cbxBackgroundTheme.Items.Add(settingName);
            }
            cbxBackgroundTheme.SelectedIndexChanged -= new EventHandler(cbxBackgroundTheme_SelectedIndexChanged);
            cbxBackgroundTheme.SelectedIndex = 0;
            cbxBackgroundTheme.SelectedIndexChanged += new EventHandler(cbxBackgroundTheme_SelectedIndexChanged);
        }

        /// <summary>
        /// Runs the parameterless constructor first, then records the measure.
        /// </summary>
        public MiniGraphConfiguration(MeasureIdentity measureIdentity) : this()
        {
            this.ReferenceMeasure = measureIdentity;
        }

        /// <summary>
        /// Full constructor: loads an existing configuration into the controls and, when a renderer
        /// is given, draws its preview straight away.
        /// </summary>
        public MiniGraphConfiguration(MeasureIdentity measureIdentity, C1ChartConfiguration c1ChartConfiguration, RepositoryExplorerControl repository = null, IChartRenderer renderer = null) : this(measureIdentity)
        {
            // Goes through SetChartConfiguration, which fills loadedConfiguration. GeneratePreview
            // below reads that field, so this assignment must come before it.
            this.Configuration = c1ChartConfiguration;

            if (RENDARA.Instance.ActiveConfiguration.AppSettings is ACSettings)
                this.ApplyTranslations(((ACSettings)RENDARA.Instance.ActiveConfiguration.AppSettings).LanguageCode);
            else if(RENDARA.Instance.ActiveConfiguration.AppSettings is MDXDesignerSettings)
                this.ApplyTranslations(((MDXDesignerSettings)RENDARA.Instance.ActiveConfiguration.AppSettings).LanguageCode);

            // Without a renderer the picture box stays empty until a subscriber supplies one
            // through TriggerConfigChange.
            if(renderer !=null)
            {
                this.sampleRenderer = renderer;
                GeneratePreview(c1ChartConfiguration);
            }

            // Stored last; only the save and load buttons read it.
            this.repository = repository;
        }

        /// <summary>
        /// Draws a preview bitmap sized to the picture box and shows it. With a renderer, it
        /// rebuilds the renderer's chart from the saved graph strings and lets the renderer paint.
        /// Numeric graphs are not drawn, so the picture box gets a blank bitmap.
        /// </summary>
        private void GeneratePreview(C1ChartConfiguration c1ChartConfiguration)
        {
            // Taken from the configuration passed in, not from the renderer, and written onto the
            // renderer's configuration before rendering.
            bool minmax_y = (bool)c1ChartConfiguration.GetValue<bool>("min_max_y");

            // A new bitmap is made on each call. It is assigned to the picture box at the end even
            // when nothing is drawn on it.
            Bitmap ic = new Bitmap(pbxPreview.Width, pbxPreview.Height);
            Graphics g = Graphics.FromImage(ic);

            // Path without a renderer: styles the form's own chart like
            // InitializeC1GraphSettingsForMinigraph_BASE, without the font changes, and draws
            // loadedConfiguration's saved graph, which must be set by then.
            if (sampleRenderer == null)
            {
                graph.ChartArea.AxisX.AutoMax = true;
                graph.ChartArea.AxisY.AutoMax = true;
                graph.ChartArea.AxisX.Origin = -1;
                graph.ChartArea.AxisX.Visible = false;
                graph.ChartArea.AxisY.Visible = false;
                graph.ChartArea.AxisX.TickMajor = TickMarksEnum.None;
                graph.ChartArea.AxisX.TickMinor = TickMarksEnum.None;
                graph.ChartArea.AxisX.TickLabels = TickLabelsEnum.None;
                graph.ChartArea.AxisY.TickMajor = TickMarksEnum.None;
                graph.ChartArea.AxisY.TickMinor = TickMarksEnum.None;
                graph.ChartArea.AxisY.TickLabels = TickLabelsEnum.None;
                graph.Header.Visible = false;
                graph.Footer.Visible = false;
                graph.Style.Border.Thickness = 1;
                graph.BackColor = Color.Transparent;
                graph.ChartArea.Style.BackColor = Color.Transparent;
                graph.ChartArea.PlotArea.BackColor = Color.Transparent;
                graph.ChartArea.Margins.Bottom = 2;
                graph.ChartArea.Margins.Left = 1;
                graph.ChartArea.Margins.Right = 2;
                graph.ChartArea.Margins.Top = 1;

                graph.LoadChartFromString(((MiniChartConfigurationBase)loadedConfiguration).SavedGraph);

                graph.Draw(g, new Rectangle(0, 0, ic.Width, ic.Height));
            }
            else
            {

                // Numeric minigraphs are not drawn here.
                if (sampleRenderer.Configuration.MiniGraphType != MiniChartType.Numeric)
                {
                    C1.Win.C1Chart.C1Chart hcv1 = new C1.Win.C1Chart.C1Chart();

                    // Why all this mess?
                    // It is so the actual type of graph doesn't matter. It will ALWAYS display the minigraph correcly and be visually similar
                    // to the one in the template itself.
                    hcv1.LoadChartFromString(sampleRenderer.Configuration.SavedGraph);
                    // Stacked and inverted come from the configuration being previewed and are
                    // applied to group 0 of a new chart loaded from the renderer's saved graph.
                    hcv1.ChartGroups[0].Stacked = ((MiniChartConfigurationBase) c1ChartConfiguration).Stacked;
                    hcv1.ChartArea.Inverted = ((MiniChartConfigurationBase) c1ChartConfiguration).Inverted;

                    // The renderer loads two chart strings in turn: first the adjusted chart, then
                    // loadedConfiguration's saved graph.
                    sampleRenderer.LoadGraphFromString(hcv1.SaveChartToString());
                    sampleRenderer.LoadGraphFromString(((Calrivex.Lib.Configuration.MiniChartConfigurationBase)this.loadedConfiguration).SavedGraph);

                    double MinGrafYValue = sampleRenderer.Configuration.GetValue<double>("min_graf_value");
                    double MaxGrafYValue = sampleRenderer.Configuration.GetValue<double>("max_graf_value");

                    sampleRenderer.Configuration.SetValue("min_graf_value", MinGrafYValue);
                    sampleRenderer.Configuration.SetValue("max_graf_value", MaxGrafYValue);

                    // Carries the Maximum Y flag read at the top into the renderer's
                    // configuration.
                    sampleRenderer.Configuration.SetValue("min_max_y", minmax_y);

                    // Cleared so that an image from an earlier render cannot pass the check below.
                    sampleRenderer.BufferedImage = null;
                    sampleRenderer.Render(g, new System.Drawing.Rectangle(0, 0, ic.Width, ic.Height));
                    // When the renderer produced a buffered image, a copy of it replaces the
                    // bitmap drawn through g.
                    if (sampleRenderer.BufferedImage != null)
                    {
                        ic = new Bitmap(sampleRenderer.BufferedImage);
                    }
                }
            }

            // Assigning a new bitmap replaces the previous preview image.
            this.pbxPreview.Image = ic;
        }

        /// <summary>
        /// Sets every translated text from i18n.Language. A non-empty code first switches the
        /// shared Language culture, which affects all later lookups; an empty code keeps the
        /// current culture. Controls not assigned here keep their designer text.
        /// </summary>
        public void ApplyTranslations(string regionCode = "")
        {
            // The CultureInfo constructor throws for a culture name the platform does not
            // recognize, so the code must be a valid culture name.
            if (!String.IsNullOrEmpty(regionCode))
                i18n.Language.Culture = new System.Globalization.CultureInfo(regionCode);


            this.Text = i18n.Language.WINCTRL_MiniGrphCnfg_Ttl;

            tpGeneral.Text = i18n.Language.GLBL_General;

            grpbxGraphSpec.Text = i18n.Language.WINCTRL_MiniGrphCnfg_GrphSpec;
            grpbxPin.Text = i18n.Language.WINCTRL_MiniGrphCnfg_Pin;
            ckbxRelativeSize.Text = i18n.Language.WINCTRL_MiniGrphCnfg_RltSize;
            grpbxNumeric.Text = i18n.Language.WINCTRL_MiniGrphCnfg_Numeric;
            rbtnFirst.Text = i18n.Language.WINCTRL_MiniGrphCnfg_Frst;
            rbtnLast.Text = i18n.Language.WINCTRL_MiniGrphCnfg_Lst;
            rbtnSum.Text = i18n.Language.WINCTRL_MiniGrphCnfg_Sum;
            grpbxDataBar.Text = i18n.Language.WINCTRL_MiniGrphCnfg_DtBr;
            ckbxValAndPercent.Text = i18n.Language.WINCTRL_MiniGrphCnfg_ValPrct;
            grpbxInformation.Text = i18n.Language.WINCTRL_MiniGrphCnfg_Info;
            ckbxShowExceptions.Text = i18n.Language.WINCTRL_MiniGrphCnfg_ShwExcp;
            ckbxMinMaxDots.Text = i18n.Language.WINCTRL_MiniGrphCnfg_MinMaxDots;
            ckbxShowNegative.Text = i18n.Language.WINCTRL_MiniGrphCnfg_ShwNegVal;
            grpbxPresentation.Text = i18n.Language.WINCTRL_MiniGrphCnfg_Presentation;
            ckbxInvertAxis.Text = i18n.Language.WINCTRL_MiniGrphCnfg_InvrtAxis;
            ckbxSpread.Text = i18n.Language.WINCTRL_MiniGrphCnfg_Spread;
            ckbxStacked.Text = i18n.Language.WINCTRL_MiniGrphCnfg_Stacked;
            grpbxBehavior.Text = i18n.Language.WINCTRL_MiniGrphCnfg_Behavior;
            ckbxMergeColumns.Text = i18n.Language.WINCTRL_MiniGrphCnfg_MrgClmns;
            ckbxMaxY.Text = i18n.Language.WINCTRL_MiniGrphCnfg_MaxY;
            ckbxMergeRows.Text = i18n.Language.WINCTRL_MiniGrphCnfg_MrgRws;
            grpbxMain.Text = i18n.Language.GLBL_Main;
            ckbxSingleSerieColor.Text = i18n.Language.WINCTRL_MiniGrphCnfg_SingSerClr;
            lblGraphType.Text = i18n.Language.WINCTRL_MiniGrphCnfg_GrphTyp;

            tpClrGrd.Text = i18n.Language.WINCTRL_MiniGrphCnfg_ClrGrd;
            grpbxMisc.Text = i18n.Language.WINCTRL_MiniGrphCnfg_Misc;
            ckbxKTrans3.Text = i18n.Language.WINCTRL_MiniGrphCnfg_KConvert1;
            ckbxMinMaxVal.Text = i18n.Language.WINCTRL_MiniGrphCnfg_MinMaxVal;
            ckbxAvgVal.Text = i18n.Language.WINCTRL_MiniGrphCnfg_AvgVal;
            grpbxAxiCtrl.Text = i18n.Language.WINCTRL_MiniGrphCnfg_AxCtrl;
            grpbxYAxis.Text = i18n.Language.WINCTRL_MiniGrphCnfg_YAxis;
            ckbxShowNumbers.Text = i18n.Language.WINCTRL_MiniGrphCnfg_ShwNum;
            ckbxShowYAxis.Text = i18n.Language.WINCTRL_MiniGrphCnfg_ShwYAxis;
            lblFntSizeY.Text = i18n.Language.WINCTRL_MiniGrphCnfg_FntSize;
            lblTxtRotationY.Text = i18n.Language.WINCTRL_MiniGrphCnfg_TxtRot;
            grpbxXAxis.Text = i18n.Language.WINCTRL_MiniGrphCnfg_XAxis;
            ckbxShowLbls.Text = i18n.Language.WINCTRL_MiniGrphCnfg_ShwLbls;
            ckbxShowXAxis.Text = i18n.Language.WINCTRL_MiniGrphCnfg_ShwXAxis;
            lblTxtRotX.Text = i18n.Language.WINCTRL_MiniGrphCnfg_TxtRot;
            lblFntSizeX.Text = i18n.Language.WINCTRL_MiniGrphCnfg_FntSize;
            ckbxKTrans1.Text = i18n.Language.WINCTRL_MiniGrphCnfg_KConvert1;
            ckbxKTrans2.Text = i18n.Language.WINCTRL_MiniGrphCnfg_KConvert2;
            grpbxDisplay.Text = i18n.Language.WINCTRL_MiniGrphCnfg_Display;
            ckbxShwLegends.Text = i18n.Language.WINCTRL_MiniGrphCnfg_ShwLgnd;
            lblLegWdth.Text = i18n.Language.WINCTRL_MiniGrphCnfg_LgndWdth;
            lblFntSize.Text = i18n.Language.WINCTRL_MiniGrphCnfg_FntSize;
            grpbxAppearance.Text = i18n.Language.WINCTRL_MiniGrphCnfg_Appearance;
            ckbxShowOutline.Text = i18n.Language.WINCTRL_MiniGrphCnfg_Outline;
            ckbxBckwrdDiagnl.Text = i18n.Language.WINCTRL_MiniGrphCnfg_BckDgnl;
            ckbxBckWht.Text = i18n.Language.WINCTRL_MiniGrphCnfg_BckWht;
            ckbxFwdDiagn.Text = i18n.Language.WINCTRL_MiniGrphCnfg_FwdDgnl;
            ckbxVertical.Text = i18n.Language.WINCTRL_MiniGrphCnfg_Vertical;
            ckbxHorizontal.Text = i18n.Language.WINCTRL_MiniGrphCnfg_Horizontal;

            ckbxMesRowsHeightAuto.Text = i18n.Language.WINCTRL_MiniGrphCnfg_Automatic;
            ckbxMesWdthAutomatic.Text = i18n.Language.WINCTRL_MiniGrphCnfg_Automatic;
            lblRowsHeight.Text = i18n.Language.WINCTRL_MiniGrphCnfg_RwHght;
            lblMeasureWidth.Text = i18n.Language.WINCTRL_MiniGrphCnfg_MsrWdth;
            lblBarWillCvrSfx.Text = i18n.Language.WINCTRL_MiniGrphCnfg_PrcOfDefBrArea;
            lblbarWillCvrPfx.Text = i18n.Language.WINCTRL_MiniGrphCnfg_BrWllCvr;
            lblSinglBarSizeSfx.Text = i18n.Language.WINCTRL_MiniGrphCnfg_pixel;
            lblSinglBarSizePfx.Text = i18n.Language.WINCTRL_MiniGrphCnfg_SngBrSz;
            tpOther.Text = i18n.Language.WINCTRL_MiniGrphCnfg_Other;
            grpbxCellBarSize.Text = i18n.Language.WINCTRL_MiniGrphCnfg_CellBarSize;

            grpbxForecast.Text = i18n.Language.WINCTRL_MiniGrphCnfg_Forecast;
            label14.Text = i18n.Language.WINCTRL_MiniGrphCnfg_FrcstPrd;
            grpbxTransformations.Text = i18n.Language.WINCTRL_MiniGrphCnfg_Transformations;
            ckbxMovingAvg.Text = i18n.Language.WINCTRL_MiniGrphCnfg_MvngAvg;
            cbxFourier.Text = i18n.Language.WINCTRL_MiniGrphCnfg_Fourier;
            ckbxPolynom.Text = i18n.Language.WINCTRL_MiniGrphCnfg_Polynom;
            cbxExponent.Text = i18n.Language.WINCTRL_MiniGrphCnfg_Exponent;
            grpbxTrend.Text = i18n.Language.WINCTRL_MiniGrphCnfg_Trend;
            ckbxAverage.Text = i18n.Language.WINCTRL_MiniGrphCnfg_Average;
            ckbxMaximum.Text = i18n.Language.WINCTRL_MiniGrphCnfg_Maximum;
            ckbxMinimum.Text = i18n.Language.WINCTRL_MiniGrphCnfg_Minimum;

            this.btnLoadConfiguration.Text = i18n.Language.WINCTRL_MiniGrphCnfg_LdConf;
            this.btnSaveConfiguration.Text = i18n.Language.WINCTRL_MiniGrphCnfg_SvConf;
            this.gpbxPrev.Text = i18n.Language.WINCTRL_MiniGrphCnfg_Preview;
            this.btnClose.Text = i18n.Language.GLBL_Close;
            this.btnApply.Text = i18n.Language.GLBL_Apply;
        }

        /// <summary>
        /// Reads and writes the whole editor state. The getter builds a new C1ChartConfiguration
        /// from the controls on each access, and the setter loads one into the controls and keeps
        /// it as loadedConfiguration. Changing the returned object does not change the controls.
        /// </summary>
        public C1ChartConfiguration Configuration
        {
            get { return GetChartConfiguration(); }
            set {  SetChartConfiguration(value); }
        }

        /// <summary>
        /// Serialized C1Chart string written into each configuration built by
        /// GetChartConfiguration. It is set on load and replaced by each theme change.
        /// </summary>
        string loadedC1Graph;

        /// <summary>
        /// Last configuration loaded or rebuilt by a theme change. GetChartConfiguration copies its
        /// SavedGraph key, and GeneratePreview reads its SavedGraph property.
        /// </summary>
        C1ChartConfiguration loadedConfiguration = null;

        /// <summary>
        /// Data arrays passed unchanged from the loaded configuration to each configuration the
        /// form builds; the form never edits them.
        /// </summary>
        double[,] valuesX = null;
        double[,] valuesY = null;

        /// <summary>
        /// Colour scheme string and scheme name. They are loaded from the configuration, replaced
        /// by the graph theme handler, and written back under color_schema and color_schema_name.
        /// </summary>
        string currentSchema;
        string currentSchemaName;

        /// <summary>
        /// Set initial/loaded values to this GUI control
        /// </summary>
        private void SetChartConfiguration(C1ChartConfiguration config)
        {
            // Loads a configuration into the controls. Keyed values are read with GetValue and
            // typed properties directly, and the font sizes are clamped so they fit their
            // controls. Both theme combos are set with their handlers detached, so loading does
            // not raise a configuration change. The trend string is parsed last.
            this.loadedC1Graph = config.SavedGraph;
            loadedConfiguration = config;
            valuesX = config.ValuesX;
            valuesY = config.ValuesY;


            // Picks the list item whose text equals cp_graph_type. When none matches, as for the
            // bar_stacked name that CreateDefault accepts but the list lacks, the current
            // selection stays.
            object selectedGraphType = null;
            foreach (object type in cbxGraphType.Items)
            {
                if (config.GetValue<string>("cp_graph_type") == type.ToString())
                {
                    selectedGraphType = type;
                    break;
                }
            }
            if (selectedGraphType != null) cbxGraphType.SelectedItem = selectedGraphType;

            ckbxKTrans1.Checked = config.GetValue<bool>("use_databar_numeric_nkm");
            ckbxKTrans2.Checked = config.GetValue<bool>("use_databar_numeric_nkm_nodecimal");
            ckbxMaxY.Checked = config.GetValue<bool>("min_max_y");
            ckbxMergeRows.Checked = config.MergeRows;
            ckbxMergeColumns.Checked = config.MergeColumns;
            ckbxSpread.Checked = config.Spread;
            ckbxStacked.Checked = config.Stacked;
            ckbxInvertAxis.Checked = config.Inverted;
            ckbxGrayscale.Checked = config.Grayscale;
            ckbxShowNegative.Checked = config.GetValue<bool>("single_serie_negative_points_in_red");
            ckbxShowExceptions.Checked = config.GetValue<bool>("exception_use");
            ckbxMinMaxDots.Checked = config.GetValue<bool>("minmax_dots");

            // The controls show "automatic" while the stored key holds "manual", so the flag is
            // negated here and again in GetChartConfiguration.
            ckbxMesWdthAutomatic.Checked = !config.GetValue<bool>("manual_width");
            // nudMesWdth and nudMesHgth accept 0 to 1000. NumericUpDown throws for a value outside
            // its range, so stored widths and heights must fall within it. The other numeric
            // controls set below without clamping keep the default range of 0 to 100.
            this.nudMesWdth.Value = config.GetValue<decimal>("width");

            ckbxMesRowsHeightAuto.Checked = !config.GetValue<bool>("manual_hight");
            this.nudMesHgth.Value = config.GetValue<decimal>("hight");


            ckbxShowXAxis.Checked = config.GetValue<bool>("Xaxis");
            ckbxShowYAxis.Checked = config.GetValue<bool>("Yaxis");

            ckbxShwLegends.Checked = config.GetValue<bool>("legend");
            ckbxShowOutline.Checked = config.GetValue<bool>("outline");

            this.nudBarCoverPrcnt.Value = config.GetValue<decimal>("overlap");

            this.nudSngBarSize.Value = config.GetValue<decimal>("barwidth");

            // Compares colour numbers rather than item texts, so any item that
            // CalculateColorNumber maps to the same value matches; the first such item wins.
            object selectedColor = null;
            int colorCode = config.GetValue<int>("singleseriecolor");
            foreach (object selecteditem in csSingleSerieColor.Items)
            {
                if (CalculateColorNumber(selecteditem.ToString()) == colorCode)
                {
                    selectedColor = selecteditem;
                    break;
                }
            }
            // The matched item is selected; the match and the read-back in GetChartConfiguration
            // use the item's text. If nothing matches, the selector keeps its previous colour.
            if (selectedColor != null)
                csSingleSerieColor.SelectedItem = selectedColor;

            ckbxSingleSerieColor.Checked = config.GetValue<bool>("single_serie_color");
            ckbxShowNumbers.Checked = config.GetValue<bool>("Ynumbers");

            // The font size controls have a minimum of 5, and NumericUpDown throws for a smaller
            // value, so stored sizes below 5 are raised to 5. Example: Yfontsize 3 shows as 5,
            // while 8 shows as 8.
            if (config.GetValue<decimal>("Yfontsize") < 5)
                this.nudYAxisFntSize.Value = 5;
            else
                this.nudYAxisFntSize.Value = config.GetValue<decimal>("Yfontsize");

            ckbxShowLbls.Checked = config.GetValue<bool>("Xlabels");

            if (config.GetValue<decimal>("XFontSize") < 5)
                this.nudXAxisFntSize.Value = 5;
            else
                this.nudXAxisFntSize.Value = config.GetValue<decimal>("XFontSize");

            // manual_background backs the ckbxBckWht checkbox.
            ckbxBckWht.Checked = config.GetValue<bool>("manual_background");

            this.nudLegWidth.Value = config.GetValue<decimal>("LegendWidth");

            if (config.GetValue<decimal>("LegendFontSize") < 5)
                this.nudFntSize.Value = 5;
            else
                this.nudFntSize.Value = config.GetValue<decimal>("LegendFontSize");

            // The four hatch checkboxes map to Srafure keys: ckbxHorizontal to Srafure2,
            // ckbxVertical to Srafure3, ckbxBckwrdDiagnl to Srafure and ckbxFwdDiagn to Srafure1.
            // GetChartConfiguration writes the same pairing.
            ckbxHorizontal.Checked = config.GetValue<bool>("Srafure2");
            ckbxVertical.Checked = config.GetValue<bool>("Srafure3");
            ckbxBckwrdDiagnl.Checked = config.GetValue<bool>("Srafure");
            ckbxFwdDiagn.Checked = config.GetValue<bool>("Srafure1");

            this.nudXTxtRot.Value = config.GetValue<decimal>("Xrotation");
            this.nudYTxtRot.Value = config.GetValue<decimal>("Yrotation");


            ckbxRelativeSize.Checked = config.GetValue<bool>("pin_relative");

            ckbxMinMaxVal.Checked = config.GetValue<bool>("min_max_values");
            ckbxAvgVal.Checked = config.GetValue<bool>("avg_values");
            ckbxFirstLast.Checked = config.GetValue<bool>("first_last_values");

            ckbxKTrans3.Checked = config.GetValue<bool>("NumericVSF");

            // These are kept in fields rather than controls. The graph theme combo shows only the
            // name, and the colour string is written back unchanged unless a theme change replaces
            // it.
            this.currentSchema = config.GetValue<string>("color_schema");
            this.currentSchemaName = config.GetValue<string>("color_schema_name");

            // An empty name selects Office. The handler is detached so this selection does not
            // rebuild the chart or raise a change.
            cbxGraphTheme.SelectedIndexChanged -= new EventHandler(cbxGraphTheme_SelectedIndexChanged);
            this.cbxGraphTheme.SelectedItem = string.IsNullOrEmpty(this.currentSchemaName) ? "Office" : this.currentSchemaName;
            cbxGraphTheme.SelectedIndexChanged += new EventHandler(cbxGraphTheme_SelectedIndexChanged);


            // The SavedGraph key holds the background theme name, not the serialized chart held in
            // the SavedGraph property; an empty name selects Default.
            String SettingsFile = config.GetValue<String>("SavedGraph");
            cbxBackgroundTheme.SelectedIndexChanged -= new EventHandler(cbxBackgroundTheme_SelectedIndexChanged);
            this.cbxBackgroundTheme.SelectedItem = string.IsNullOrEmpty(SettingsFile) ? "Default" : SettingsFile;
            cbxBackgroundTheme.SelectedIndexChanged += new EventHandler(cbxBackgroundTheme_SelectedIndexChanged);

            // Trend rows are loaded last, after their colour selectors already hold items.
            this.SetTrendSettings(config.GetValue<string>("trend"));
        }

        /// <summary>
        /// Checks the trend's checkbox and selects the first selector item whose colour number
        /// equals colorCode; with no match, the selector keeps its current item. Unlike the single
        /// serie colour search, this one reads each item's Value.
        /// </summary>
        private static void SetTrendVisualElements(CheckBox boxToCheck, ColorSelector selectorToSet, int colorCode)
        {
            boxToCheck.Checked = true;
            object selectedColor = null;
            
            foreach (DropDownItem selecteditem in selectorToSet.Items)
            {
                if (colorCode == Calrivex.Lib.WinControls.Chart.Mini.MiniGraphConfiguration.CalculateColorNumber(selecteditem.Value))
                {
                    selectedColor = selecteditem;
                    break;
                }
            }
            if (selectedColor != null)
                selectorToSet.SelectedItem = selectedColor;
        }


        /// <summary>
        /// Parses a trend string of pipe-separated entries, as built by GenerateTrendString, and
        /// checks and colours the matching trend rows. Rows without an entry are left as they were,
        /// and a null or empty string changes nothing.
        /// </summary>
        void SetTrendSettings(string trendString)
        {
            if (string.IsNullOrEmpty(trendString)) return;
            char[] delimiter = { '|' };
            string[] trendStrings = trendString.Split(delimiter);
            foreach (string trendLine in trendStrings)
            {
                // Each entry is parsed by TrendConfiguration; entry types the switch does not
                // handle are ignored.
                TrendConfiguration trendConfig = new TrendConfiguration(trendLine);
                // One forecast control serves all trends, so each entry overwrites it and the last
                // entry's forecast is the one shown. Example: Minimum with forecast 2 followed by
                // Average with 5 leaves 5.
                nudForecastPeriod.Value = trendConfig.TrendLineForcast;
                switch (trendConfig.TrendLineType)
                {
                    case (TrendLineTypeEnum.Minimum):
                        SetTrendVisualElements(ckbxMinimum, csMinimum, trendConfig.ColorCode);
                        break;
                    case (TrendLineTypeEnum.Maximum):
                        SetTrendVisualElements(ckbxMaximum, csMaximum, trendConfig.ColorCode);
                        break;
                    case (TrendLineTypeEnum.Average):
                        SetTrendVisualElements(ckbxAverage, csAverage, trendConfig.ColorCode);
                        break;
                    case (TrendLineTypeEnum.MovingAverage):
                        SetTrendVisualElements(ckbxMovingAvg, csMovingAverage, trendConfig.ColorCode);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Returns configuration settings
        /// </summary>
        private C1ChartConfiguration GetChartConfiguration()
        {
            // Builds a new configuration from the controls and the stored fields; objects already
            // handed to callers are not touched.
            C1ChartConfiguration retval = new C1ChartConfiguration();

            // Undefined is only a starting value. SetMiniGraphType below overwrites it, and a null
            // or unknown type name leaves it Undefined.
            retval.MiniGraphType = MiniChartType.Undefined;

            retval.ValuesX = valuesX;
            retval.ValuesY = valuesY;

            // Copies the background theme name from the last loaded configuration; before any
            // load, this key is not set.
            if (loadedConfiguration != null)
            {
                retval.SetValue("SavedGraph", loadedConfiguration.GetValue<string>("SavedGraph"));
                retval.SavedGraph = loadedConfiguration.SavedGraph;
            }
            String chartTextName = (String)this.cbxGraphType.SelectedItem;
            SetMiniGraphType(retval, chartTextName);
            retval.SetValue("cp_graph_type", chartTextName);
            // This replaces the SavedGraph taken from loadedConfiguration above, so the serialized
            // chart in the result always comes from loadedC1Graph.
            retval.SavedGraph = this.loadedC1Graph;
            retval.SetValue("use_databar_numeric_nkm", ckbxKTrans1.Checked);
            retval.SetValue("use_databar_numeric_nkm_nodecimal", ckbxKTrans2.Checked);
            retval.SetValue("min_max_y", ckbxMaxY.Checked);
            retval.MergeRows = ckbxMergeRows.Checked;
            retval.MergeColumns = ckbxMergeColumns.Checked;
            retval.Spread = ckbxSpread.Checked;
            retval.Stacked = ckbxStacked.Checked;
            retval.Inverted = ckbxInvertAxis.Checked;
            retval.Grayscale = ckbxGrayscale.Checked;
            retval.SetValue("single_serie_negative_points_in_red", ckbxShowNegative.Checked);
            retval.SetValue("exception_use", ckbxShowExceptions.Checked);
            retval.SetValue("minmax_dots", ckbxMinMaxDots.Checked);

            // Stored as manual flags, the negation of the Automatic checkboxes. Example: with
            // Automatic checked, manual_width is written as false.
            retval.SetValue("manual_width", !ckbxMesWdthAutomatic.Checked);
            retval.SetValue("width", nudMesWdth.Value);

            retval.SetValue("manual_hight", !ckbxMesRowsHeightAuto.Checked);
            retval.SetValue("hight", nudMesHgth.Value);

            retval.SetValue("Xaxis", ckbxShowXAxis.Checked);
            retval.SetValue("Yaxis", ckbxShowYAxis.Checked);

            retval.SetValue("legend", ckbxShwLegends.Checked);
            retval.SetValue("outline", ckbxShowOutline.Checked);

            retval.SetValue("overlap", nudBarCoverPrcnt.Value);
            retval.SetValue("barwidth", nudSngBarSize.Value);
            // Colours are stored as numbers from CalculateColorNumber. This needs a selected item,
            // which PopulateColorDropDowns provides.
            retval.SetValue("singleseriecolor", CalculateColorNumber(csSingleSerieColor.SelectedItem.ToString()));
            retval.SetValue("single_serie_color", ckbxSingleSerieColor.Checked);
            retval.SetValue("Ynumbers", ckbxShowNumbers.Checked);
            retval.SetValue("Yfontsize", nudYAxisFntSize.Value);

            retval.SetValue("XFontSize", nudXAxisFntSize.Value);
            retval.SetValue("Xlabels", ckbxShowLbls.Checked);

            retval.SetValue("manual_background", ckbxBckWht.Checked);
            retval.SetValue("LegendWidth", nudLegWidth.Value);
            retval.SetValue("LegendFontSize", nudFntSize.Value);

            retval.SetValue("Srafure2", ckbxHorizontal.Checked);
            retval.SetValue("Srafure3", ckbxVertical.Checked);
            retval.SetValue("Srafure", ckbxBckwrdDiagnl.Checked);
            retval.SetValue("Srafure1", ckbxFwdDiagn.Checked);

            retval.SetValue("Xrotation", nudXTxtRot.Value);
            retval.SetValue("Yrotation", nudYTxtRot.Value);
            
            retval.SetValue("pin_relative", ckbxRelativeSize.Checked);

            retval.SetValue("min_max_values", ckbxMinMaxVal.Checked);
            retval.SetValue("avg_values", ckbxAvgVal.Checked);
            retval.SetValue("first_last_values", ckbxFirstLast.Checked);
            retval.SetValue("NumericVSF", ckbxKTrans3.Checked);

            // Written from the fields, so they carry the loaded values through unchanged unless
            // cbxGraphTheme_SelectedIndexChanged replaced them.
            retval.SetValue("color_schema", this.currentSchema);
            retval.SetValue("color_schema_name", this.currentSchemaName);

            // All trend rows are collapsed into one string under the trend key.
            string trendStr = this.GenerateTrendString();
            retval.SetValue("trend", trendStr);
            return retval;
        }

        /// <summary>
        /// Encodes each checked trend row as one entry and joins the entries with a pipe, in the
        /// order Minimum, Maximum, Average, Moving Average. Unchecked rows add nothing, and with
        /// none checked the result is an empty string.
        /// </summary>
        private string GenerateTrendString()
        {
            // The placeholders are out of order: {0} is the type name, {2} the colour, {3} the
            // line pattern and {1} the forecast. Example: Minimum checked with Red and a forecast
            // of 3 gives
            // TrendLineTypeEnum=Minimum;Color=255;LinePatternEnum=Dash;TrendLineForecast=3.
            string trendLineString = "TrendLineTypeEnum={0};Color={2};LinePatternEnum={3};TrendLineForecast={1}";
            string delimiter = "|";
            List<string> trendList = new List<string>();
            // All trend rows share this one forecast period.
            decimal forecastPeriod = nudForecastPeriod.Value;
            int color;

            if (ckbxMinimum.Checked)
            {
                color = CalculateColorNumber(csMinimum.SelectedItem.ToString());
                trendList.Add(string.Format(trendLineString, "Minimum", forecastPeriod,color,"Dash"));
            }
            if (ckbxMaximum.Checked)
            {
                color = CalculateColorNumber(csMaximum.SelectedItem.ToString());
                trendList.Add(string.Format(trendLineString, "Maximum", forecastPeriod,color,"DashDot"));
            }
            if (ckbxAverage.Checked)
            {
                color = CalculateColorNumber(csAverage.SelectedItem.ToString());
                trendList.Add(string.Format(trendLineString, "Average", forecastPeriod,color, "Dot"));
            }
            if (ckbxMovingAvg.Checked)
            {
                color = CalculateColorNumber(csMovingAverage.SelectedItem.ToString());
                trendList.Add(string.Format(trendLineString, "MovingAverage", forecastPeriod,color, "Solid"));
            }
            
            // Two entries give A|B, which matches the split in SetTrendSettings.
            return String.Join(delimiter, trendList);
        }

        /// <summary>
        /// Maps a graph type name to MiniChartType. numeric gives Numeric; bar and bar_horizontal
        /// give C1GraphBar; line and pin give C1GraphLine; area gives C1GraphArea; data_bar and
        /// data_bar_percent give DataBar. Any other name, null included, gives Undefined.
        /// </summary>
        private static void SetMiniGraphType(C1ChartConfiguration config, string chartTextName)
        {
            switch (chartTextName)
            {
                case "numeric": config.MiniGraphType = MiniChartType.Numeric;
                    break;
                case "bar":
                case "bar_horizontal": config.MiniGraphType = MiniChartType.C1GraphBar;
                    break;
                case "line":
                case "pin": config.MiniGraphType = MiniChartType.C1GraphLine;
                    break;
                case "area": config.MiniGraphType = MiniChartType.C1GraphArea;
                    break;
                case "data_bar":
                case "data_bar_percent": config.MiniGraphType = MiniChartType.DataBar;
                    break;
                default: config.MiniGraphType = MiniChartType.Undefined;
                    break;
            }
        }

        /// <summary>
        /// Turns a known colour name into an integer with red in the low byte, green in the middle
        /// byte and blue in the high byte. Example: Red (255,0,0) gives 255, and Blue (0,0,255)
        /// gives 255 * 65536 = 16711680. Null, empty and unknown names give 0, the same value as
        /// Black.
        /// </summary>
        private static int CalculateColorNumber(string colorName)
        {
            int retval = 0;
            if (string.IsNullOrEmpty(colorName)) return retval;
            Color c = Color.FromName(colorName);
            // Color.FromName returns a non-known colour for an unrecognized name, which is how
            // unknown names reach the 0 branch.
            if (c.IsKnownColor)
                retval = (c.B * 256 * 256) + (c.G * 256) + c.R;
            else
                retval = 0;
            return retval;

        }

        /// <summary>
        /// Publishes the current control state; subscribers receive a fresh snapshot.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            C1ChartConfiguration chartConfig = this.GetChartConfiguration();
            chartConfig.SavedGraph = this.loadedC1Graph;

            this.TriggerConfigChange(chartConfig);
        }

        /// <summary>
        /// Applies the compact minigraph look to the given chart: hidden axes, ticks, labels,
        /// header and footer, transparent backgrounds, thin margins, Tahoma fonts that keep their
        /// sizes, and black text. CreateDefault and CreateDefault_Only call it on their new charts.
        /// </summary>
        public void InitializeC1GraphSettingsForMinigraph_BASE(C1.Win.C1Chart.C1Chart c)
        {
            c.ChartArea.AxisX.AutoMax = true;
            c.ChartArea.AxisY.AutoMax = true;
            c.ChartArea.AxisX.Origin = -1;
            c.ChartArea.AxisX.Visible = false;
            c.ChartArea.AxisY.Visible = false;
            c.ChartArea.AxisX.TickMajor = TickMarksEnum.None;
            c.ChartArea.AxisX.TickMinor = TickMarksEnum.None;
            c.ChartArea.AxisX.TickLabels = TickLabelsEnum.None;
            c.ChartArea.AxisY.TickMajor = TickMarksEnum.None;
            c.ChartArea.AxisY.TickMinor = TickMarksEnum.None;
            c.ChartArea.AxisY.TickLabels = TickLabelsEnum.None;
            c.Header.Visible = false;
            c.Footer.Visible = false;
            c.Style.Border.Thickness = 1;
            c.BackColor = System.Drawing.Color.Transparent;
            c.ChartArea.Style.BackColor = System.Drawing.Color.Transparent;
            c.ChartArea.PlotArea.BackColor = System.Drawing.Color.Transparent;
            c.ChartArea.Margins.Bottom = 2;
            c.ChartArea.Margins.Left = 1;
            c.ChartArea.Margins.Right = 2;
            c.ChartArea.Margins.Top = 1;
            c.Font = new System.Drawing.Font( "Tahoma" , c.Font.Size );
            c.ForeColor = System.Drawing.Color.Black;
            c.ChartArea.AxisX.Font = new System.Drawing.Font("Tahoma", c.ChartArea.AxisX.Font.Size);
            // The Y axis font takes the X axis font's size.
            c.ChartArea.AxisY.Font = new System.Drawing.Font("Tahoma", c.ChartArea.AxisX.Font.Size);
            c.Legend.Style.Font = new System.Drawing.Font("Tahoma", c.Legend.Style.Font.Size);
        }

        /// <summary>
        /// Builds a default configuration for a graph type name. The first switch picks the chart
        /// type and layout flags, which shape a new C1Chart that is serialized into SavedGraph; the
        /// second switch adds keyed values per type. Unrecognized names, bar included, take the
        /// C1GraphBar default in the first switch.
        /// </summary>
        public IMiniChartConfiguration CreateDefault(string measureName, string cmd_graphType, double MeasureMax, double MeasureMin )
        {
            C1.Win.C1Chart.C1Chart chart = new C1.Win.C1Chart.C1Chart();
            MiniChartType chartType;
            
            string savedGraph = string.Empty;
            bool min_max_y_def = true;
            bool mergerows_def = false;
            bool mergecols_def = true;
            bool stacked_def = false;
            bool inverted_def = false;
            bool grayscale_def = false;
            bool istwentyfourhour_def = false;
            int bar_width = 80;

            bool singleSerieRed = true;
            bool exceptionUse = true;
            bool autoOrigin = true;

            bool defaultHorizontalAxis = false;

            decimal minimal_height_def = 30;

            // Per-type choices used for the chart and the typed properties below. Example: area
            // gives C1GraphArea with stacked true; bar_horizontal gives C1GraphBar with stacked,
            // 100 percent, inverted and Spread all true.
            switch (cmd_graphType)
            {
                case "numeric":

                    chartType = MiniChartType.Numeric;
                    mergecols_def = true;
                    min_max_y_def = false;
                    break;
                case "bar_stacked":
                    
                    chartType = MiniChartType.C1GraphBar;
                    stacked_def = true;
                    break;

                case "bar_horizontal":
                    chartType = MiniChartType.C1GraphBar;

                    stacked_def = true;
                    istwentyfourhour_def = true;
                    inverted_def = true;
                    break;

                case "line":
                    chartType = MiniChartType.C1GraphLine;
                    break;

                case "area":
                    chartType = MiniChartType.C1GraphArea;
                    stacked_def = true;
                    break;

                case "data_bar":
                case "data_bar_percent":
                    chartType = MiniChartType.DataBar;
                    bar_width = 90;
                    mergecols_def = true;
                    mergerows_def = false;
                    inverted_def = true;
                    break;

                case "pin":
                    chartType = MiniChartType.C1GraphLine;
                    min_max_y_def = true;

                    exceptionUse = false;
                    autoOrigin = false;

                    defaultHorizontalAxis = true;

                    inverted_def = false;
                    break;

                default:
                    chartType = MiniChartType.C1GraphBar;
                    break;
            }

            // Group 0 then receives the cluster width, 100 percent, stacked, inverted and
            // AxisX.AutoOrigin values picked above; only pin turns AutoOrigin off.
            InitializeC1GraphSettingsForMinigraph_BASE(chart);
            //set attributes
            
            chart.ChartGroups[0].Bar.ClusterWidth = bar_width;
            chart.ChartGroups[0].Is100Percent = istwentyfourhour_def;
            chart.ChartGroups[0].Stacked = stacked_def;
            chart.ChartArea.Inverted = inverted_def;
            chart.ChartArea.AxisX.AutoOrigin = autoOrigin;
            
            chart.Font = new System.Drawing.Font("Tahoma", chart.Font.Size);
            chart.ChartArea.AxisX.Font = new System.Drawing.Font("Tahoma", chart.ChartArea.AxisX.Font.Size);
            chart.ChartArea.AxisY.Font = new System.Drawing.Font("Tahoma", chart.ChartArea.AxisX.Font.Size);
            chart.Legend.Style.Font = new System.Drawing.Font("Tahoma", chart.Legend.Style.Font.Size);
            // The chart string is stored in the configuration; the chart object itself is not
            // kept.
            savedGraph = chart.SaveChartToString();
            // The configuration key and constructor argument are the chart type's enum name, not
            // the graph type name, which goes under cp_graph_type.
            IMiniChartConfiguration config = new Calrivex.Lib.Configuration.C1ChartConfiguration(chartType.ToString());
            config.MiniGraphType = chartType;
            config.SetValue("version", 1);
            config.SetValue("measure", measureName);
            config.SetValue("min_max_y", min_max_y_def);
            config.SetValue("single_serie_negative_points_in_red", singleSerieRed);
            config.SetValue("Xaxis", true);
            //Init chart configuration

            config.Key = chartType.ToString();
            config.MiniGraphType = chartType;
            config.SavedGraph = savedGraph;
            config.MergeRows = mergerows_def;
            config.MergeColumns = mergecols_def;
            config.Grayscale = grayscale_def;
            config.Stacked = stacked_def;
            config.Inverted = inverted_def;
            config.Spread = istwentyfourhour_def;
            config.SetValue("cp_graph_type", cmd_graphType);
            config.SetValue("exception_use", exceptionUse);

            config.SetValue("measure_max", MeasureMax);
            config.SetValue("measure_min", MeasureMin);

            // This overwrites the Xaxis true set above with defaultHorizontalAxis, which is false
            // except for pin. The second switch sets it true again for bar, bar_stacked, line,
            // area and pin, so numeric, bar_horizontal, data_bar, data_bar_percent and unknown
            // names end without an X axis.
            config.SetValue("Xaxis", defaultHorizontalAxis);

            // Adds keyed defaults per type. Example: line sets Xaxis, outline, exception_use and
            // minmax_dots true, negative points in red false, and a manual height of 30.
            switch (cmd_graphType)
            {
                case "numeric":

                    break;
                // bar appears only in this switch, so it keeps the default C1GraphBar chart from
                // the first switch but gains these axis, outline, dot and height values.
                case "bar":
                    config.SetValue("Xaxis", true);
                    config.SetValue("outline", true);
                    defaultHorizontalAxis = true;

                    config.SetValue("single_serie_negative_points_in_red", false);
                    config.SetValue("minmax_dots", true);
                    config.SetValue("exception_use", true);

                    config.SetValue("hight", minimal_height_def);
                    config.SetValue("manual_hight", true);
                    break;
                case "bar_stacked":
                    config.SetValue("Xaxis", true);
                    config.SetValue("outline", true);
                    defaultHorizontalAxis = true;
                    break;
                case "bar_horizontal":

                    chartType = MiniChartType.C1GraphBar;
                    stacked_def = true;
                    istwentyfourhour_def = true;
                    inverted_def = true;
                    break;

                case "line":
                    config.SetValue("Xaxis", true);
                    defaultHorizontalAxis = true;
                    config.SetValue("outline", true);
                    config.SetValue("exception_use", true);
                    config.SetValue("single_serie_negative_points_in_red", false);
                    config.SetValue("minmax_dots", true);
                    config.SetValue("hight", minimal_height_def);
                    config.SetValue("manual_hight", true);
                    break;

                case "area":
                    config.SetValue("Xaxis", true);
                    defaultHorizontalAxis = true;
                    config.SetValue("outline", true);
                    config.SetValue("exception_use", true);
                    config.SetValue("hight", minimal_height_def);
                    config.SetValue("manual_hight", true);
                    break;

                case "data_bar":
                case "data_bar_percent":
                    chartType = MiniChartType.DataBar;
                    bar_width = 90;
                    mergecols_def = true;
                    mergerows_def = false;
                    inverted_def = true;

                    config.SetValue("exception_use", true);
                    config.SetValue("single_serie_negative_points_in_red", false);
                    break;

                case "pin":
                    chartType = MiniChartType.C1GraphLine;
                    min_max_y_def = true;

                    exceptionUse = false;
                    autoOrigin = false;

                    defaultHorizontalAxis = true;

                    inverted_def = false;

                    config.SetValue("single_serie_negative_points_in_red", false);
                    config.SetValue("minmax_dots", true);
                    config.SetValue("exception_use", true);

                    mergecols_def = true;
                    config.SetValue("Xaxis", true);
                    config.SetValue("outline", true);
                    defaultHorizontalAxis = true;
                    config.SetValue("pin_relative", true);
                    config.SetValue("hight", minimal_height_def);
                    config.SetValue("manual_hight", true);
                    break;

            }


            return config;
        }

        /// <summary>
        /// Builds a default configuration for a graph type while carrying display settings over
        /// from OldCfg and restyling the given chart string. Unlike CreateDefault, pin here is
        /// inverted with merged columns off, and no X axis default is set before the copy.
        /// </summary>
        public IMiniChartConfiguration CreateDefault_Only(IMiniChartConfiguration OldCfg, string measureName, string cmd_graphType, double MeasureMax, double MeasureMin, String savedGraphSettings = "")
        {
            C1.Win.C1Chart.C1Chart chart = new C1.Win.C1Chart.C1Chart();
            MiniChartType chartType;
            
            string savedGraph = string.Empty;
            bool min_max_y_def = true;
            bool mergerows_def = false;
            bool mergecols_def = true;
            bool stacked_def = false;
            bool inverted_def = false;
            bool grayscale_def = false;
            bool istwentyfourhour_def = false;
            int bar_width = 80;
            bool singleSerieRed = true;
            bool exceptionUse = true;
            bool autoOrigin = true;

            // Same type table as CreateDefault except for pin.
            switch (cmd_graphType)
            {
                case "numeric":

                    chartType = MiniChartType.Numeric;
                    mergecols_def = true;
                    min_max_y_def = false;
                    break;
                case "bar_stacked":
                    
                    chartType = MiniChartType.C1GraphBar;
                    stacked_def = true;
                    break;

                case "bar_horizontal":
                    chartType = MiniChartType.C1GraphBar;

                    stacked_def = true;
                    istwentyfourhour_def = true;
                    inverted_def = true;
                    break;

                case "line":
                    chartType = MiniChartType.C1GraphLine;
                    break;

                case "area":
                    chartType = MiniChartType.C1GraphArea;
                    stacked_def = true;
                    break;

                case "data_bar":
                case "data_bar_percent":
                    chartType = MiniChartType.DataBar;
                    bar_width = 90;
                    mergecols_def = true;
                    mergerows_def = false;
                    inverted_def = true;
                    break;

                case "pin":
                    chartType = MiniChartType.C1GraphLine;
                    singleSerieRed = true;
                    min_max_y_def = true;

                    exceptionUse = false;
                    autoOrigin = false;

                    inverted_def = true;

                    mergecols_def = false;
                    break;

                default:
                    chartType = MiniChartType.C1GraphBar;
                    break;
            }

            InitializeC1GraphSettingsForMinigraph_BASE(chart);
            //set attributes
            
            chart.ChartGroups[0].Bar.ClusterWidth = bar_width;
            chart.ChartGroups[0].Is100Percent = istwentyfourhour_def;
            chart.ChartGroups[0].Stacked = stacked_def;
            chart.ChartArea.Inverted = inverted_def;
            chart.ChartArea.AxisX.AutoOrigin = autoOrigin;

            savedGraph = chart.SaveChartToString();
            IMiniChartConfiguration config = new Calrivex.Lib.Configuration.C1ChartConfiguration(chartType.ToString());
            config.MiniGraphType = chartType;
            config.SetValue("version", 1);
            config.SetValue("measure", measureName);
            config.SetValue("min_max_y", min_max_y_def);
            config.SetValue("single_serie_negative_points_in_red", singleSerieRed);
            //Init chart configuration

            config.Key = chartType.ToString();
            config.MiniGraphType = chartType;
            config.SavedGraph = savedGraph;
            config.MergeRows = mergerows_def;
            config.MergeColumns = mergecols_def;
            config.Grayscale = grayscale_def;
            config.Stacked = stacked_def;
            config.Inverted = inverted_def;
            config.Spread = istwentyfourhour_def;
            config.SetValue("cp_graph_type", cmd_graphType);
            config.SetValue("exception_use", exceptionUse);

            config.SetValue("measure_max", MeasureMax);
            config.SetValue("measure_min", MeasureMin);

            // Failures while copying or restyling go to RENDARA.DispatchException, and the
            // configuration is still returned with whatever was set before the failure.
            try
            {

                // With no previous configuration, only the type defaults above remain.
                if (OldCfg != null)
                {
                    config.SetValue("manual_width", OldCfg.GetValue<bool>("manual_width"));
                    config.SetValue("width", OldCfg.GetValue<decimal>("width"));

                    config.SetValue("manual_hight", OldCfg.GetValue<bool>("manual_hight"));
                    config.SetValue("hight", OldCfg.GetValue<decimal>("hight"));

                    config.SetValue("Xaxis", OldCfg.GetValue<bool>("Xaxis"));
                    config.SetValue("Yaxis", OldCfg.GetValue<bool>("Yaxis"));

                    config.SetValue("legend", OldCfg.GetValue<bool>("legend"));
                    config.SetValue("outline", OldCfg.GetValue<bool>("outline"));

                    config.SetValue("overlap", OldCfg.GetValue<decimal>("overlap"));
                    config.SetValue("barwidth", OldCfg.GetValue<decimal>("barwidth"));
                    config.SetValue("singleseriecolor", OldCfg.GetValue<int>("singleseriecolor"));
                    config.SetValue("single_serie_color", OldCfg.GetValue<bool>("single_serie_color"));
                    config.SetValue("Ynumbers", OldCfg.GetValue<bool>("Ynumbers"));
                    config.SetValue("Yfontsize", OldCfg.GetValue<decimal>("Yfontsize"));

                    config.SetValue("manual_background", OldCfg.GetValue<bool>("manual_background"));
                    // trend is copied only when it is non-empty; MeasureFormat falls back to n
                    // when the old one is empty.
                    if (!string.IsNullOrEmpty(OldCfg.GetValue<string>("trend"))) config.SetValue("trend", OldCfg.GetValue<string>("trend"));

                    if (!string.IsNullOrEmpty(OldCfg.GetValue<string>("MeasureFormat"))) config.SetValue("MeasureFormat", OldCfg.GetValue<string>("MeasureFormat"));
                    else config.SetValue("MeasureFormat", "n");

                    // Legend sizes are copied only when the copied legend flag is on.
                    if (config.GetValue<bool>("legend"))
                    {

                        // The width is kept when strictly between 0 and 500; otherwise -1 is
                        // stored. Example: 120 stays 120, while 0 or 600 becomes -1.
                        if (OldCfg.GetValue<decimal>("LegendWidth") > 0 && OldCfg.GetValue<decimal>("LegendWidth") < 500)
                        {
                            config.SetValue("LegendWidth", OldCfg.GetValue<decimal>("LegendWidth"));
                        }
                        else
                        {
                            config.SetValue("LegendWidth", Convert.ToDecimal(-1));
                        }


                        // The font size is kept when strictly between 5 and 21; otherwise 5 is
                        // stored. Example: 12 stays 12, while 5 or 24 becomes 5.
                        if (OldCfg.GetValue<decimal>("LegendFontSize") > 5 && OldCfg.GetValue<decimal>("LegendFontSize") < 21)
                        {
                            config.SetValue("LegendFontSize", OldCfg.GetValue<decimal>("LegendFontSize"));
                        }
                        else
                        {
                            config.SetValue("LegendFontSize", Convert.ToDecimal(5));
                        }
                    }


                }

                // For every type but bar_horizontal, the supplied chart string is loaded, given
                // this type's stacked and inverted flags on group 0, serialized again and used as
                // SavedGraph in place of the fresh default. bar_horizontal keeps the default
                // chart.
                if (cmd_graphType != "bar_horizontal")
                {
                    if (savedGraphSettings != null)
                    {
                        C1.Win.C1Chart.C1Chart c1chart = new C1.Win.C1Chart.C1Chart();
                        c1chart.LoadChartFromString(savedGraphSettings);
                        c1chart.ChartGroups[0].Stacked = stacked_def;
                        
                        c1chart.ChartArea.Inverted = inverted_def;
                        savedGraphSettings = c1chart.SaveChartToString();
                        config.SavedGraph = savedGraphSettings;
                    }
                }
            }
            catch (Exception ex)
            {
                RENDARA.DispatchException(ex, true);
            }
            return config;
        }

        /// <summary>
        /// Applies the chosen colour scheme. It encodes the scheme's colours into a string,
        /// rebuilds the serialized chart from the current background theme's settings, stores both,
        /// and publishes the result.
        /// </summary>
        private void cbxGraphTheme_SelectedIndexChanged(object sender, EventArgs e)
        {
            string selectedSchemaName = (sender as ComboBox).SelectedItem as string;            
            // Snapshot taken before the scheme fields change; its color_schema values are
            // overwritten explicitly further down.
            C1ChartConfiguration mcfg = this.Configuration;

            Calrivex.Lib.CP3.ColorSchemaManager csm = new Calrivex.Lib.CP3.ColorSchemaManager();
            Calrivex.Lib.CP3.GraphColorSchema gcs = csm.GetSchema(selectedSchemaName);

            string cust_Colors = string.Empty;

            // The string is a run of key=value pairs, each ending in a semicolon, with colours
            // written as ToArgb integers: plot area, background, then one pair per
            // GetColorForIndex call.
            cust_Colors += string.Format("PlotAreaColor={0};", gcs.PlotAreaColor.ToArgb());
            cust_Colors += string.Format("BackgroundColor={0};", gcs.BackgroundColor.ToArgb());
            cust_Colors += string.Format("1={0};", gcs.GetColorForIndex(1).ToArgb());
            cust_Colors += string.Format("2={0};", gcs.GetColorForIndex(2).ToArgb());
            cust_Colors += string.Format("3={0};", gcs.GetColorForIndex(3).ToArgb());
            cust_Colors += string.Format("4={0};", gcs.GetColorForIndex(4).ToArgb());
            cust_Colors += string.Format("5={0};", gcs.GetColorForIndex(5).ToArgb());
            cust_Colors += string.Format("6={0};", gcs.GetColorForIndex(6).ToArgb());
            cust_Colors += string.Format("7={0};", gcs.GetColorForIndex(7).ToArgb());
            cust_Colors += string.Format("8={0};", gcs.GetColorForIndex(8).ToArgb());
            cust_Colors += string.Format("9={0};", gcs.GetColorForIndex(9).ToArgb());
            cust_Colors += string.Format("10={0};", gcs.GetColorForIndex(10).ToArgb());
            cust_Colors += string.Format("11={0};", gcs.GetColorForIndex(11).ToArgb());
            cust_Colors += string.Format("12={0};", gcs.GetColorForIndex(12).ToArgb());
            cust_Colors += string.Format("13={0};", gcs.GetColorForIndex(13).ToArgb());
            cust_Colors += string.Format("14={0};", gcs.GetColorForIndex(14).ToArgb());
            cust_Colors += string.Format("15={0};", gcs.GetColorForIndex(15).ToArgb());
            cust_Colors += string.Format("16={0};", gcs.GetColorForIndex(16).ToArgb());
            cust_Colors += string.Format("17={0};", gcs.GetColorForIndex(17).ToArgb());
            cust_Colors += string.Format("18={0};", gcs.GetColorForIndex(18).ToArgb());
            cust_Colors += string.Format("19={0};", gcs.GetColorForIndex(19).ToArgb());
            cust_Colors += string.Format("10={0};", gcs.GetColorForIndex(20).ToArgb());
            cust_Colors += string.Format("11={0};", gcs.GetColorForIndex(21).ToArgb());
            cust_Colors += string.Format("12={0};", gcs.GetColorForIndex(22).ToArgb());
            cust_Colors += string.Format("13={0};", gcs.GetColorForIndex(23).ToArgb());
            cust_Colors += string.Format("14={0};", gcs.GetColorForIndex(24).ToArgb());
            cust_Colors += string.Format("15={0};", gcs.GetColorForIndex(25).ToArgb());
            cust_Colors += string.Format("16={0};", gcs.GetColorForIndex(26).ToArgb());
            cust_Colors += string.Format("17={0};", gcs.GetColorForIndex(27).ToArgb());
            cust_Colors += string.Format("18={0};", gcs.GetColorForIndex(28).ToArgb());
            cust_Colors += string.Format("19={0};", gcs.GetColorForIndex(29).ToArgb());
            cust_Colors += string.Format("20={0};", gcs.GetColorForIndex(30).ToArgb());
            cust_Colors += string.Format("21={0};", gcs.GetColorForIndex(31).ToArgb());
            cust_Colors += string.Format("22={0};", gcs.GetColorForIndex(32).ToArgb());
            cust_Colors += string.Format("23={0};", gcs.GetColorForIndex(33).ToArgb());
            cust_Colors += string.Format("24={0};", gcs.GetColorForIndex(34).ToArgb());
            cust_Colors += string.Format("25={0};", gcs.GetColorForIndex(35).ToArgb());
            cust_Colors += string.Format("26={0};", gcs.GetColorForIndex(36).ToArgb());
            cust_Colors += string.Format("27={0};", gcs.GetColorForIndex(37).ToArgb());
            cust_Colors += string.Format("28={0};", gcs.GetColorForIndex(38).ToArgb());
            cust_Colors += string.Format("29={0};", gcs.GetColorForIndex(39).ToArgb());
            cust_Colors += string.Format("30={0};", gcs.GetColorForIndex(40).ToArgb());
            cust_Colors += string.Format("31={0};", gcs.GetColorForIndex(41).ToArgb());
            cust_Colors += string.Format("32={0};", gcs.GetColorForIndex(42).ToArgb());
            cust_Colors += string.Format("33={0};", gcs.GetColorForIndex(43).ToArgb());
            cust_Colors += string.Format("34={0};", gcs.GetColorForIndex(44).ToArgb());
            cust_Colors += string.Format("35={0};", gcs.GetColorForIndex(45).ToArgb());
            cust_Colors += string.Format("36={0};", gcs.GetColorForIndex(46).ToArgb());
            cust_Colors += string.Format("37={0};", gcs.GetColorForIndex(47).ToArgb());
            cust_Colors += string.Format("38={0};", gcs.GetColorForIndex(48).ToArgb());
            cust_Colors += string.Format("39={0};", gcs.GetColorForIndex(49).ToArgb());
            cust_Colors += string.Format("40={0};", gcs.GetColorForIndex(40).ToArgb());
            cust_Colors += string.Format("41={0};", gcs.GetColorForIndex(41).ToArgb());
            cust_Colors += string.Format("42={0};", gcs.GetColorForIndex(42).ToArgb());
            cust_Colors += string.Format("43={0};", gcs.GetColorForIndex(43).ToArgb());
            cust_Colors += string.Format("44={0};", gcs.GetColorForIndex(44).ToArgb());
            cust_Colors += string.Format("45={0};", gcs.GetColorForIndex(45).ToArgb());
            cust_Colors += string.Format("46={0};", gcs.GetColorForIndex(46).ToArgb());
            cust_Colors += string.Format("47={0};", gcs.GetColorForIndex(47).ToArgb());
            cust_Colors += string.Format("48={0};", gcs.GetColorForIndex(48).ToArgb());
            cust_Colors += string.Format("49={0};", gcs.GetColorForIndex(49).ToArgb());
            cust_Colors += string.Format("50={0};", gcs.GetColorForIndex(50).ToArgb());

            // Stored in the fields so that later snapshots from GetChartConfiguration carry the
            // new scheme.
            currentSchema = cust_Colors;
            currentSchemaName = selectedSchemaName;

            // Reads the background-theme name from the current configuration. Empty falls back to
            // "Default", otherwise it must name an embedded Styles resource.
            String SettingsFile = mcfg.GetValue<String>("SavedGraph");
            if (string.IsNullOrEmpty(SettingsFile)) SettingsFile = "Default";

            // Reloading the current background settings keeps the background unchanged while the
            // scheme changes.
            Calrivex.Lib.CP3.GraphSettings gs = Calrivex.Lib.CP3.GraphSettings.LoadFromAssembly("Calrivex.Lib.Resources.Styles." + SettingsFile.ToLower() + ".xml");
            gs.ColorSchema = gcs; gs.SchemaName = gcs.Name;
            string savedGraph = this.InitializeC1GraphSettingsForMinigraph(gs);
            mcfg.SavedGraph = savedGraph;

            // loadedC1Graph is updated as well, so GetChartConfiguration and Apply use the rebuilt
            // chart.
            loadedC1Graph = savedGraph;

            mcfg.SetValue("color_schema_name", selectedSchemaName);
            mcfg.SetValue("color_schema", cust_Colors);

            this.loadedConfiguration = mcfg;

            // Subscribers may return a renderer, which also redraws the preview.
            this.TriggerConfigChange(mcfg);
        }

        /// <summary>
        /// Loads the chosen background settings, rebuilds the serialized chart from them and
        /// publishes the result; the colour scheme fields are left unchanged.
        /// </summary>
        private void cbxBackgroundTheme_SelectedIndexChanged(object sender, EventArgs e)
        {
            string selectedSchemaName = (sender as ComboBox).SelectedItem as string;
            C1ChartConfiguration mcfg = this.Configuration;
            // The resource name is the lower-cased theme name. Example: "Default" loads
            // "Calrivex.Lib.Resources.Styles.default.xml".
            Calrivex.Lib.CP3.GraphSettings gs = Calrivex.Lib.CP3.GraphSettings.LoadFromAssembly("Calrivex.Lib.Resources.Styles." + selectedSchemaName.ToLower() + ".xml");

            string savedGraph = this.InitializeC1GraphSettingsForMinigraph(gs);
            mcfg.SavedGraph = savedGraph;
            // The SavedGraph key records the theme name so that SetChartConfiguration and the
            // graph theme handler can find this background again; the property holds the chart
            // string.
            mcfg.SetValue("SavedGraph", selectedSchemaName);
            loadedC1Graph = savedGraph;

            this.loadedConfiguration = mcfg;

            this.TriggerConfigChange(mcfg);
        }


        /// <summary>
        /// Creates a new C1Chart with the compact minigraph look, then overlays each section of the
        /// given settings that is present: chart style, chart area with both axes, plot area,
        /// header, footer, labels, legend and visual effects. Numeric codes are range-checked and
        /// cast to the C1Chart enums; a code out of range leaves the fallback set just before the
        /// check. Returns the serialized chart.
        /// </summary>
        public string InitializeC1GraphSettingsForMinigraph(Calrivex.Lib.CP3.GraphSettings gs)
        {
            C1.Win.C1Chart.C1Chart c = new C1.Win.C1Chart.C1Chart();
            Calrivex.Lib.CP3.GraphSettings cds = gs;

            // Same base look as InitializeC1GraphSettingsForMinigraph_BASE, without the font
            // changes; the sections below may override it, for example by making the header or an
            // axis visible.
            c.ChartArea.AxisX.AutoMax = true;
            c.ChartArea.AxisY.AutoMax = true;
            c.ChartArea.AxisX.Origin = -1;
            c.ChartArea.AxisX.Visible = false;
            c.ChartArea.AxisY.Visible = false; 
            c.ChartArea.AxisX.TickMajor = TickMarksEnum.None;
            c.ChartArea.AxisX.TickMinor = TickMarksEnum.None;
            c.ChartArea.AxisX.TickLabels = TickLabelsEnum.None;
            c.ChartArea.AxisY.TickMajor = TickMarksEnum.None;
            c.ChartArea.AxisY.TickMinor = TickMarksEnum.None;
            c.ChartArea.AxisY.TickLabels = TickLabelsEnum.None;
            c.Header.Visible = false;
            c.Footer.Visible = false;
            c.Style.Border.Thickness = 1;
            c.BackColor = Color.Transparent;
            c.ChartArea.Style.BackColor = Color.Transparent;
            c.ChartArea.PlotArea.BackColor = Color.Transparent;
            c.ChartArea.Margins.Bottom = 2;
            c.ChartArea.Margins.Left = 1;
            c.ChartArea.Margins.Right = 2;
            c.ChartArea.Margins.Top = 1;

            GraphStyle gso;

            // Each style block follows one pattern. Colours, font, border colour and border width
            // are copied directly. Border style, gradient, hatch, both alignments and rotation are
            // set to a fallback, and each is replaced by the settings' code only when that code
            // lies in the accepted range.
            if (cds.GraphStyle != null)
            {
                gso = cds.GraphStyle;
                c.Style.BackColor = gso.BackColor1; c.Style.BackColor2 = gso.BackColor2;
                c.Style.Font = gso.Font; c.Style.ForeColor = gso.ForeColor;
                c.Style.Border.BorderStyle = (C1.Win.C1Chart.BorderStyleEnum)0;
                // Example: border style code 5 lies within 0 to 11 and is cast directly, while
                // code 14 keeps the value 0 set just above.
                if (gso.BorderStyle >= 0 && gso.BorderStyle <= 11)
                {
                    c.Style.Border.BorderStyle = (C1.Win.C1Chart.BorderStyleEnum)gso.BorderStyle;
                }
                c.Style.Border.Color = gso.BorderColor;
                c.Style.Border.Thickness = gso.BorderWidth;
                c.Style.GradientStyle = (C1.Win.C1Chart.GradientStyleEnum)0;
                if (gso.Gradient >= 0 && gso.Gradient <= 10)
                {
                    c.Style.GradientStyle = (C1.Win.C1Chart.GradientStyleEnum)gso.Gradient;
                }
                // Hatch accepts codes from -1 to 52, and -1 is also the fallback.
                c.Style.HatchStyle = unchecked((C1.Win.C1Chart.HatchStyleEnum)(-1));
                if (gso.Hatch >= -1 && gso.Hatch <= 52)
                {
                    c.Style.HatchStyle = (C1.Win.C1Chart.HatchStyleEnum)gso.Hatch;
                }
                c.Style.HorizontalAlignment = (C1.Win.C1Chart.AlignHorzEnum)0;
                if (gso.Horizontal >= 0 && gso.Horizontal <= 4)
                {
                    c.Style.HorizontalAlignment = (C1.Win.C1Chart.AlignHorzEnum)gso.Horizontal;
                }

                c.Style.VerticalAlignment = (C1.Win.C1Chart.AlignVertEnum)1;
                if (gso.Vertical >= 0 && gso.Vertical <= 2)
                {
                    c.Style.VerticalAlignment = (C1.Win.C1Chart.AlignVertEnum)gso.Vertical;
                }
                c.Style.Rotation = (C1.Win.C1Chart.RotationEnum)0;
                if (gso.Rotation >= 0 && gso.Rotation <= 3)
                {
                    c.Style.Rotation = (C1.Win.C1Chart.RotationEnum)gso.Rotation;
                }
            }

            ChartAxis ax;
            // Chart area section: its style follows the pattern above, then each axis present in
            // the settings overrides rotation, position, grids, direction and visibility.
            if (cds.ChartArea != null)
            {
                if (cds.ChartArea.Style != null)
                {
                    gso = cds.ChartArea.Style;
                    c.ChartArea.Style.BackColor = gso.BackColor1; c.ChartArea.Style.BackColor2 = gso.BackColor2;
                    c.ChartArea.Style.Font = gso.Font; c.ChartArea.Style.ForeColor = gso.ForeColor;
                    c.ChartArea.Style.Border.BorderStyle = (C1.Win.C1Chart.BorderStyleEnum)0;
                    if (gso.BorderStyle >= 0 && gso.BorderStyle <= 11)
                    {
                        c.ChartArea.Style.Border.BorderStyle = (C1.Win.C1Chart.BorderStyleEnum)gso.BorderStyle;
                    }
                    c.ChartArea.Style.Border.Color = gso.BorderColor;
                    c.ChartArea.Style.Border.Thickness = gso.BorderWidth;
                    c.ChartArea.Style.GradientStyle = (C1.Win.C1Chart.GradientStyleEnum)0;
                    if (gso.Gradient >= 0 && gso.Gradient <= 10)
                    {
                        c.ChartArea.Style.GradientStyle = (C1.Win.C1Chart.GradientStyleEnum)gso.Gradient;
                    }
                    c.ChartArea.Style.HatchStyle = unchecked((C1.Win.C1Chart.HatchStyleEnum)(-1));
                    if (gso.Hatch >= -1 && gso.Hatch <= 52)
                    {
                        c.ChartArea.Style.HatchStyle = (C1.Win.C1Chart.HatchStyleEnum)gso.Hatch;
                    }
                    c.ChartArea.Style.HorizontalAlignment = (C1.Win.C1Chart.AlignHorzEnum)0;
                    if (gso.Horizontal >= 0 && gso.Horizontal <= 4)
                    {
                        c.ChartArea.Style.HorizontalAlignment = (C1.Win.C1Chart.AlignHorzEnum)gso.Horizontal;
                    }

                    c.ChartArea.Style.VerticalAlignment = (C1.Win.C1Chart.AlignVertEnum)1;
                    if (gso.Vertical >= 0 && gso.Vertical <= 2)
                    {
                        c.ChartArea.Style.VerticalAlignment = (C1.Win.C1Chart.AlignVertEnum)gso.Vertical;
                    }
                    c.ChartArea.Style.Rotation = (C1.Win.C1Chart.RotationEnum)0;
                    if (gso.Rotation >= 0 && gso.Rotation <= 3)
                    {
                        c.ChartArea.Style.Rotation = (C1.Win.C1Chart.RotationEnum)gso.Rotation;
                    }
                }
                if (cds.ChartArea.AxisX != null)
                {
                    ax = cds.ChartArea.AxisX;
                    c.ChartArea.AxisX.AnnotationRotation = 0;
                    // X axis annotation rotation is kept only within -45 to 45; any other value
                    // leaves 0.
                    if (ax.AnnotationRotation >= -45 && ax.AnnotationRotation <= 45)
                    {
                        c.ChartArea.AxisX.AnnotationRotation = ax.AnnotationRotation;
                    }
                    // Compass codes 0 and 1 map to enum values 0 and 1; any other code keeps the
                    // value 1 set here.
                    c.ChartArea.AxisX.Compass = (C1.Win.C1Chart.CompassEnum)1;
                    switch (ax.Compass)
                    {
                        case 0:
                            c.ChartArea.AxisX.Compass = (C1.Win.C1Chart.CompassEnum)0; break;
                        case 1:
                            c.ChartArea.AxisX.Compass = (C1.Win.C1Chart.CompassEnum)1; break;
                        default:

                            break;
                    }

                    c.ChartArea.AxisX.GridMajor.Visible = ax.GridMajor;
                    c.ChartArea.AxisX.GridMinor.Visible = ax.GridMinor;
                    c.ChartArea.AxisX.Reversed = ax.Reversed;
                    c.ChartArea.AxisX.Visible = ax.Visible;
                    c.ChartArea.AxisX.ScrollBar.Visible = ax.Scrollbar;
                }
                if (cds.ChartArea.AxisY != null)
                {
                    ax = cds.ChartArea.AxisY;
                    c.ChartArea.AxisY.AnnotationRotation = 0;
                    // The Y axis allows a wider rotation range, -140 to 140.
                    if (ax.AnnotationRotation >= -140 && ax.AnnotationRotation <= 140)
                    {
                        c.ChartArea.AxisY.AnnotationRotation = ax.AnnotationRotation;
                    }
                    // Y axis codes are shifted: 0 maps to enum value 2 and 1 to 3, with 2 as the
                    // fallback. The Y scrollbar is forced off whatever the settings say.
                    c.ChartArea.AxisY.Compass = (C1.Win.C1Chart.CompassEnum)2;
                    switch (ax.Compass)
                    {
                        case 0:
                            c.ChartArea.AxisY.Compass = (C1.Win.C1Chart.CompassEnum)2; break;
                        case 1:
                            c.ChartArea.AxisY.Compass = (C1.Win.C1Chart.CompassEnum)3; break;
                        default:

                            break;
                    }

                    c.ChartArea.AxisY.GridMajor.Visible = ax.GridMajor;
                    c.ChartArea.AxisY.GridMinor.Visible = ax.GridMinor;

                    c.ChartArea.AxisY.Reversed = ax.Reversed;

                    c.ChartArea.AxisY.Visible = ax.Visible;
                    c.ChartArea.AxisY.ScrollBar.Visible = false;
                }
            }
            Calrivex.Lib.CP3.PlotAreaBar parb; Calrivex.Lib.CP3.PlotAreaPie parp;

            ChartDataSeries cds0;

            // Plot area style copies colours and fill only; it sets no font, border, alignment or
            // rotation.
            if (cds.PlotArea != null)
            {
                if (cds.PlotArea.Style != null)
                {
                    gso = cds.PlotArea.Style;
                    c.ChartArea.PlotArea.BackColor = gso.BackColor1; c.ChartArea.PlotArea.BackColor2 = gso.BackColor2;
                    c.ChartArea.PlotArea.ForeColor = gso.ForeColor;
                    c.ChartArea.PlotArea.GradientStyle = (C1.Win.C1Chart.GradientStyleEnum)0;
                    if (gso.Gradient >= 0 && gso.Gradient <= 10)
                    {
                        c.ChartArea.PlotArea.GradientStyle = (C1.Win.C1Chart.GradientStyleEnum)gso.Gradient;
                    }
                    c.ChartArea.PlotArea.HatchStyle = unchecked((C1.Win.C1Chart.HatchStyleEnum)(-1));
                    if (gso.Hatch >= -1 && gso.Hatch <= 52)
                    {
                        c.ChartArea.PlotArea.HatchStyle = (C1.Win.C1Chart.HatchStyleEnum)gso.Hatch;
                    }
                }
                if (cds.PlotArea.AreaBar != null)
                {
                    parb = cds.PlotArea.AreaBar;

                    // Bar settings: appearance accepts 0 to 3, overlap and width 0 to 100. Out of
                    // range, width falls back to 85 and overlap to 0. Example: a ClusterWidth of
                    // 120 leaves 85.
                    c.ChartGroups.Group0.Bar.Appearance = (C1.Win.C1Chart.BarAppearanceEnum)0;
                    if (parb.Appearance >= 0 && parb.Appearance <= 3)
                    {
                        c.ChartGroups.Group0.Bar.Appearance = (C1.Win.C1Chart.BarAppearanceEnum)parb.Appearance;
                    }

                    c.ChartGroups.Group0.Bar.ClusterOverlap = 0;
                    c.ChartGroups.Group0.Bar.ClusterWidth = 85;
                    if (parb.ClusterOverlap >= 0 && parb.ClusterOverlap <= 100)
                    {
                        c.ChartGroups.Group0.Bar.ClusterOverlap = parb.ClusterOverlap;
                    }
                    if (parb.ClusterWidth >= 0 && parb.ClusterWidth <= 100)
                    {
                        c.ChartGroups.Group0.Bar.ClusterWidth = parb.ClusterWidth;
                    }
                    c.ChartGroups.Group0.Bar.MultiRow = parb.Multirow;
                }
                // Pie settings fall back to 0. Start is accepted only up to 66; inner radius and
                // offset up to 100.
                if (cds.PlotArea.AreaPie != null)
                {
                    parp = cds.PlotArea.AreaPie;
                    c.ChartGroups.Group0.Pie.InnerRadius = 0;
                    c.ChartGroups.Group0.Pie.OtherOffset = 0;
                    c.ChartGroups.Group0.Pie.Start = 0;
                    if (parp.InnerRadius >= 0 && parp.InnerRadius <= 100)
                    {
                        c.ChartGroups.Group0.Pie.InnerRadius = parp.InnerRadius;
                    }
                    if (parp.Offset >= 0 && parp.Offset <= 100)
                    {
                        c.ChartGroups.Group0.Pie.OtherOffset = parp.Offset;
                    }
                    if (parp.Start >= 0 && parp.Start <= 66)
                    {
                        c.ChartGroups.Group0.Pie.Start = parp.Start;
                    }

                }
                // An alpha within 0 to 255 is applied to each series present in group 0 of this
                // new chart; Boxed is copied whatever the alpha.
                if (cds.PlotArea.AreaFillStyle != null)
                {
                    if (cds.PlotArea.AreaFillStyle.Alpha >= 0 && cds.PlotArea.AreaFillStyle.Alpha <= 255)
                    {
                        if (c.ChartGroups.Group0.ChartData != null)
                            if (c.ChartGroups.Group0.ChartData.SeriesList != null)
                            {
                                cds0 = null;
                                foreach (ChartDataSeries cds00 in c.ChartGroups.Group0.ChartData.SeriesList)
                                {
                                    cds00.FillStyle.Alpha = Convert.ToByte(cds.PlotArea.AreaFillStyle.Alpha);
                                }
                            }
                    }
                    c.ChartArea.PlotArea.Boxed = cds.PlotArea.AreaFillStyle.Boxed;
                }
            }
            GraphTitle gt;
            // Header styling follows the common pattern. Its visibility comes from Enabled,
            // overriding the hidden default set at the top, and compass codes 0 to 3 map one to
            // one, with 2 as the fallback.
            if (cds.HeaderTitle != null)
            {
                if (cds.HeaderTitle.Style != null)
                {
                    gso = cds.HeaderTitle.Style;
                    c.Header.Style.BackColor = gso.BackColor1; c.Header.Style.BackColor2 = gso.BackColor2;
                    c.Header.Style.Font = gso.Font; c.Header.Style.ForeColor = gso.ForeColor;
                    c.Header.Style.Border.BorderStyle = (C1.Win.C1Chart.BorderStyleEnum)0;
                    if (gso.BorderStyle >= 0 && gso.BorderStyle <= 11)
                    {
                        c.Header.Style.Border.BorderStyle = (C1.Win.C1Chart.BorderStyleEnum)gso.BorderStyle;
                    }
                    c.Header.Style.Border.Color = gso.BorderColor;
                    c.Header.Style.Border.Thickness = gso.BorderWidth;
                    c.Header.Style.GradientStyle = (C1.Win.C1Chart.GradientStyleEnum)0;
                    if (gso.Gradient >= 0 && gso.Gradient <= 10)
                    {
                        c.Header.Style.GradientStyle = (C1.Win.C1Chart.GradientStyleEnum)gso.Gradient;
                    }
                    c.Header.Style.HatchStyle = unchecked((C1.Win.C1Chart.HatchStyleEnum)(-1));
                    if (gso.Hatch >= -1 && gso.Hatch <= 52)
                    {
                        c.Header.Style.HatchStyle = (C1.Win.C1Chart.HatchStyleEnum)gso.Hatch;
                    }
                    c.Header.Style.HorizontalAlignment = (C1.Win.C1Chart.AlignHorzEnum)0;
                    if (gso.Horizontal >= 0 && gso.Horizontal <= 4)
                    {
                        c.Header.Style.HorizontalAlignment = (C1.Win.C1Chart.AlignHorzEnum)gso.Horizontal;
                    }

                    c.Header.Style.VerticalAlignment = (C1.Win.C1Chart.AlignVertEnum)1;
                    if (gso.Vertical >= 0 && gso.Vertical <= 2)
                    {
                        c.Header.Style.VerticalAlignment = (C1.Win.C1Chart.AlignVertEnum)gso.Vertical;
                    }
                    c.Header.Style.Rotation = (C1.Win.C1Chart.RotationEnum)0;
                    if (gso.Rotation >= 0 && gso.Rotation <= 3)
                    {
                        c.Header.Style.Rotation = (C1.Win.C1Chart.RotationEnum)gso.Rotation;
                    }
                }
                if (cds.HeaderTitle != null)
                {
                    gt = cds.HeaderTitle;
                    c.Header.Visible = gt.Enabled;
                    c.Header.Compass = (C1.Win.C1Chart.CompassEnum)2;
                    switch (gt.Compass)
                    {
                        case 0:
                            c.Header.Compass = (C1.Win.C1Chart.CompassEnum)0; break;
                        case 1:
                            c.Header.Compass = (C1.Win.C1Chart.CompassEnum)1; break;
                        case 2:
                            c.Header.Compass = (C1.Win.C1Chart.CompassEnum)2; break;
                        case 3:
                            c.Header.Compass = (C1.Win.C1Chart.CompassEnum)3; break;
                        default:

                            break;
                    }

                    c.Header.Text = gt.Text;
                }
            }
            // The footer goes through the same steps as the header.
            if (cds.FooterTitle != null)
            {
                if (cds.FooterTitle.Style != null)
                {
                    gso = cds.FooterTitle.Style;
                    c.Footer.Style.BackColor = gso.BackColor1; c.Footer.Style.BackColor2 = gso.BackColor2;
                    c.Footer.Style.Font = gso.Font; c.Footer.Style.ForeColor = gso.ForeColor;
                    c.Footer.Style.Border.BorderStyle = (C1.Win.C1Chart.BorderStyleEnum)0;
                    if (gso.BorderStyle >= 0 && gso.BorderStyle <= 11)
                    {
                        c.Footer.Style.Border.BorderStyle = (C1.Win.C1Chart.BorderStyleEnum)gso.BorderStyle;
                    }
                    c.Footer.Style.Border.Color = gso.BorderColor;
                    c.Footer.Style.Border.Thickness = gso.BorderWidth;
                    c.Footer.Style.GradientStyle = (C1.Win.C1Chart.GradientStyleEnum)0;
                    if (gso.Gradient >= 0 && gso.Gradient <= 10)
                    {
                        c.Footer.Style.GradientStyle = (C1.Win.C1Chart.GradientStyleEnum)gso.Gradient;
                    }
                    c.Footer.Style.HatchStyle = unchecked((C1.Win.C1Chart.HatchStyleEnum)(-1));
                    if (gso.Hatch >= -1 && gso.Hatch <= 52)
                    {
                        c.Footer.Style.HatchStyle = (C1.Win.C1Chart.HatchStyleEnum)gso.Hatch;
                    }
                    c.Footer.Style.HorizontalAlignment = (C1.Win.C1Chart.AlignHorzEnum)0;
                    if (gso.Horizontal >= 0 && gso.Horizontal <= 4)
                    {
                        c.Footer.Style.HorizontalAlignment = (C1.Win.C1Chart.AlignHorzEnum)gso.Horizontal;
                    }

                    c.Footer.Style.VerticalAlignment = (C1.Win.C1Chart.AlignVertEnum)1;
                    if (gso.Vertical >= 0 && gso.Vertical <= 2)
                    {
                        c.Footer.Style.VerticalAlignment = (C1.Win.C1Chart.AlignVertEnum)gso.Vertical;
                    }
                    c.Footer.Style.Rotation = (C1.Win.C1Chart.RotationEnum)0;
                    if (gso.Rotation >= 0 && gso.Rotation <= 3)
                    {
                        c.Footer.Style.Rotation = (C1.Win.C1Chart.RotationEnum)gso.Rotation;
                    }
                }
                if (cds.FooterTitle != null)
                {
                    gt = cds.FooterTitle;
                    c.Footer.Visible = gt.Enabled;
                    c.Footer.Compass = (C1.Win.C1Chart.CompassEnum)2;
                    switch (gt.Compass)
                    {
                        case 0:
                            c.Footer.Compass = (C1.Win.C1Chart.CompassEnum)0; break;
                        case 1:
                            c.Footer.Compass = (C1.Win.C1Chart.CompassEnum)1; break;
                        case 2:
                            c.Footer.Compass = (C1.Win.C1Chart.CompassEnum)2; break;
                        case 3:
                            c.Footer.Compass = (C1.Win.C1Chart.CompassEnum)3; break;
                        default:

                            break;
                    }

                    c.Footer.Text = gt.Text;
                }
            }
            // Label settings only restyle the default label style; no labels are created.
            if (cds.Label != null)
            {
                if (cds.Label.Style != null)
                {
                    gso = cds.Label.Style;
                    c.ChartLabels.DefaultLabelStyle.BackColor = gso.BackColor1; c.ChartLabels.DefaultLabelStyle.BackColor2 = gso.BackColor2;
                    c.ChartLabels.DefaultLabelStyle.Font = gso.Font; c.ChartLabels.DefaultLabelStyle.ForeColor = gso.ForeColor;
                    c.ChartLabels.DefaultLabelStyle.Border.BorderStyle = (C1.Win.C1Chart.BorderStyleEnum)0;
                    if (gso.BorderStyle >= 0 && gso.BorderStyle <= 11)
                    {
                        c.ChartLabels.DefaultLabelStyle.Border.BorderStyle = (C1.Win.C1Chart.BorderStyleEnum)gso.BorderStyle;
                    }
                    c.ChartLabels.DefaultLabelStyle.Border.Color = gso.BorderColor;
                    c.ChartLabels.DefaultLabelStyle.Border.Thickness = gso.BorderWidth;
                    c.ChartLabels.DefaultLabelStyle.GradientStyle = (C1.Win.C1Chart.GradientStyleEnum)0;
                    if (gso.Gradient >= 0 && gso.Gradient <= 10)
                    {
                        c.ChartLabels.DefaultLabelStyle.GradientStyle = (C1.Win.C1Chart.GradientStyleEnum)gso.Gradient;
                    }
                    c.ChartLabels.DefaultLabelStyle.HatchStyle = unchecked((C1.Win.C1Chart.HatchStyleEnum)(-1));
                    if (gso.Hatch >= -1 && gso.Hatch <= 52)
                    {
                        c.ChartLabels.DefaultLabelStyle.HatchStyle = (C1.Win.C1Chart.HatchStyleEnum)gso.Hatch;
                    }
                    c.ChartLabels.DefaultLabelStyle.HorizontalAlignment = (C1.Win.C1Chart.AlignHorzEnum)0;
                    if (gso.Horizontal >= 0 && gso.Horizontal <= 4)
                    {
                        c.ChartLabels.DefaultLabelStyle.HorizontalAlignment = (C1.Win.C1Chart.AlignHorzEnum)gso.Horizontal;
                    }

                    c.ChartLabels.DefaultLabelStyle.VerticalAlignment = (C1.Win.C1Chart.AlignVertEnum)1;
                    if (gso.Vertical >= 0 && gso.Vertical <= 2)
                    {
                        c.ChartLabels.DefaultLabelStyle.VerticalAlignment = (C1.Win.C1Chart.AlignVertEnum)gso.Vertical;
                    }
                    c.ChartLabels.DefaultLabelStyle.Rotation = (C1.Win.C1Chart.RotationEnum)0;
                    if (gso.Rotation >= 0 && gso.Rotation <= 3)
                    {
                        c.ChartLabels.DefaultLabelStyle.Rotation = (C1.Win.C1Chart.RotationEnum)gso.Rotation;
                    }
                }
            }
            GraphLegend gl;
            // Legend style follows the common pattern; visibility, compass (codes 0 to 3, fallback
            // 2), orientation (codes 0 to 4, fallback 0) and reversal then come from the legend
            // settings.
            if (cds.Legend != null)
            {
                if (cds.Legend.Style != null)
                {
                    gso = cds.Legend.Style;
                    c.Legend.Style.BackColor = gso.BackColor1; c.Legend.Style.BackColor2 = gso.BackColor2;
                    c.Legend.Style.Font = gso.Font; c.Legend.Style.ForeColor = gso.ForeColor;
                    c.Legend.Style.Border.BorderStyle = (C1.Win.C1Chart.BorderStyleEnum)0;
                    if (gso.BorderStyle >= 0 && gso.BorderStyle <= 11)
                    {
                        c.Legend.Style.Border.BorderStyle = (C1.Win.C1Chart.BorderStyleEnum)gso.BorderStyle;
                    }
                    c.Legend.Style.Border.Color = gso.BorderColor;
                    c.Legend.Style.Border.Thickness = gso.BorderWidth;
                    c.Legend.Style.GradientStyle = (C1.Win.C1Chart.GradientStyleEnum)0;
                    if (gso.Gradient >= 0 && gso.Gradient <= 10)
                    {
                        c.Legend.Style.GradientStyle = (C1.Win.C1Chart.GradientStyleEnum)gso.Gradient;
                    }
                    c.Legend.Style.HatchStyle = unchecked((C1.Win.C1Chart.HatchStyleEnum)(-1));
                    if (gso.Hatch >= -1 && gso.Hatch <= 52)
                    {
                        c.Legend.Style.HatchStyle = (C1.Win.C1Chart.HatchStyleEnum)gso.Hatch;
                    }
                    c.Legend.Style.HorizontalAlignment = (C1.Win.C1Chart.AlignHorzEnum)0;
                    if (gso.Horizontal >= 0 && gso.Horizontal <= 4)
                    {
                        c.Legend.Style.HorizontalAlignment = (C1.Win.C1Chart.AlignHorzEnum)gso.Horizontal;
                    }

                    c.Legend.Style.VerticalAlignment = (C1.Win.C1Chart.AlignVertEnum)1;
                    if (gso.Vertical >= 0 && gso.Vertical <= 2)
                    {
                        c.Legend.Style.VerticalAlignment = (C1.Win.C1Chart.AlignVertEnum)gso.Vertical;
                    }
                    c.Legend.Style.Rotation = (C1.Win.C1Chart.RotationEnum)0;
                    if (gso.Rotation >= 0 && gso.Rotation <= 3)
                    {
                        c.Legend.Style.Rotation = (C1.Win.C1Chart.RotationEnum)gso.Rotation;
                    }
                }
                if (cds.Legend != null)
                {
                    gl = cds.Legend;
                    c.Legend.Visible = gl.Enabled;
                    c.Legend.Compass = (C1.Win.C1Chart.CompassEnum)2;
                    switch (gl.Compass)
                    {
                        case 0:
                            c.Legend.Compass = (C1.Win.C1Chart.CompassEnum)0; break;
                        case 1:
                            c.Legend.Compass = (C1.Win.C1Chart.CompassEnum)1; break;
                        case 2:
                            c.Legend.Compass = (C1.Win.C1Chart.CompassEnum)2; break;
                        case 3:
                            c.Legend.Compass = (C1.Win.C1Chart.CompassEnum)3; break;
                        default:

                            break;
                    }

                    c.Legend.Orientation = (C1.Win.C1Chart.LegendOrientationEnum)0;
                    switch (gl.Orientation)
                    {
                        case 0:
                            c.Legend.Orientation = (C1.Win.C1Chart.LegendOrientationEnum)0; break;
                        case 1:
                            c.Legend.Orientation = (C1.Win.C1Chart.LegendOrientationEnum)1; break;
                        case 2:
                            c.Legend.Orientation = (C1.Win.C1Chart.LegendOrientationEnum)2; break;
                        case 3:
                            c.Legend.Orientation = (C1.Win.C1Chart.LegendOrientationEnum)3; break;
                        case 4:
                            c.Legend.Orientation = (C1.Win.C1Chart.LegendOrientationEnum)4; break;
                        default:

                            break;
                    }

                    c.Legend.Reversed = gl.Reversed;
                }
            }
            // visual effects
            if (cds.VisualEffects != null)
            {
                // Visual effect values go into the first style slot without range checks. Only the
                // gradient and shape codes are matched, and codes other than 0, 1 or 2 leave both
                // at enum value 0.
                c.VisualEffects.Styles[0].Enabled = cds.VisualEffects.Enabled;
                c.VisualEffects.Styles[0].Colors.Brightness = cds.VisualEffects.Brightness;
                c.VisualEffects.Styles[0].Colors.Saturation = cds.VisualEffects.Saturation;
                c.VisualEffects.Styles[0].Colors.HueShift = cds.VisualEffects.HueShift;
                c.VisualEffects.Styles[0].Angle = cds.VisualEffects.Angle;
                c.VisualEffects.Styles[0].Edge.Rounding = (float)cds.VisualEffects.Rounding;
                c.VisualEffects.Styles[0].Edge.Width = cds.VisualEffects.Width;
                c.VisualEffects.Styles[0].Light.Focus = cds.VisualEffects.Focus;
                c.VisualEffects.Styles[0].Light.Intensity = cds.VisualEffects.Intensity;
                c.VisualEffects.Styles[0].Light.Scale = cds.VisualEffects.Scale;
                c.VisualEffects.Styles[0].Light.Shift = cds.VisualEffects.Shift;
                c.VisualEffects.Styles[0].Light.Size = cds.VisualEffects.Size;
                c.VisualEffects.Styles[0].Shadow.Offset = cds.VisualEffects.Offset;
                c.VisualEffects.Styles[0].Shadow.Transparency = cds.VisualEffects.Transparency;
                c.VisualEffects.Styles[0].Shadow.Soft = cds.VisualEffects.Soft;
                c.VisualEffects.Styles[0].Light.Gradient = (C1.Win.C1Chart.LightGradientEnum)0;
                switch (cds.VisualEffects.Gradient)
                {
                    case 0:
                        c.VisualEffects.Styles[0].Light.Gradient = (C1.Win.C1Chart.LightGradientEnum)0; break;
                    case 1:
                        c.VisualEffects.Styles[0].Light.Gradient = (C1.Win.C1Chart.LightGradientEnum)1; break;
                    case 2:
                        c.VisualEffects.Styles[0].Light.Gradient = (C1.Win.C1Chart.LightGradientEnum)2; break;
                }
                c.VisualEffects.Styles[0].Light.Shape = (C1.Win.C1Chart.LightShapeEnum)0;
                switch (Convert.ToInt32(cds.VisualEffects.Shape))
                {
                    case 0:
                        c.VisualEffects.Styles[0].Light.Shape = (C1.Win.C1Chart.LightShapeEnum)0; break;
                    case 1:
                        c.VisualEffects.Styles[0].Light.Shape = (C1.Win.C1Chart.LightShapeEnum)1; break;
                    case 2:
                        c.VisualEffects.Styles[0].Light.Shape = (C1.Win.C1Chart.LightShapeEnum)2; break;
                }
            }

            // The chart object is discarded; callers store this string as SavedGraph and as
            // loadedC1Graph.
            return c.SaveChartToString();
        }

        /// <summary>
        /// Closes the form without publishing anything, so changes that were not applied are
        /// dropped.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Sends a fresh snapshot of the controls to the repository save dialog; the dialog result
        /// is not acted on here.
        /// </summary>
        private void btnSaveConfiguration_Click(object sender, EventArgs e)
        {
            C1ChartConfiguration config = this.Configuration;
            Calrivex.Lib.WinControls.Repository.Forms.FrmSaveToRepository frm = new Calrivex.Lib.WinControls.Repository.Forms.FrmSaveToRepository(this.repository, config);
            DialogResult res = frm.ShowDialog(this.FindForm());
        }

        /// <summary>
        /// Opens the repository load dialog, filtered to C1ChartConfiguration nodes;
        /// frm_OnLoadFromNode applies whatever the dialog delivers.
        /// </summary>
        private void btnLoadConfiguration_Click(object sender, EventArgs e)
        {
            List<NodeType> filters = new List<NodeType>() { NodeType.C1ChartConfiguration };
            Calrivex.Lib.WinControls.Repository.Forms.FrmLoadFromRepository frm = new Calrivex.Lib.WinControls.Repository.Forms.FrmLoadFromRepository(this.repository, filters);
            // The handler is attached before ShowDialog so the dialog can call back with a node's
            // payload.
            frm.OnLoadFromNode += new Repository.Forms.FrmLoadFromRepository.OnLoadFromNodeDelegate(this.frm_OnLoadFromNode);
            DialogResult res = frm.ShowDialog(this.FindForm());
        }

        /// <summary>
        /// Validates and applies a payload chosen in the load dialog, reporting the outcome through
        /// e.Message and e.Success.
        /// </summary>
        void frm_OnLoadFromNode(object sender, Repository.Forms.FrmLoadFromRepository.LoadFromNodeEventArgs e)
        {
            // A payload of any other type is rejected with a translated message, and the controls
            // are not touched.
            if ((e.Payload is Calrivex.Lib.Configuration.C1ChartConfiguration) == false)
            {
                e.Message = i18n.Language.WINCTRL_MiniGrphCnfg_ErrLoad01;
                e.Success = false;
            }
            else
            {
                // Goes through the Configuration setter, which loads the controls and replaces
                // loadedConfiguration, loadedC1Graph and the data arrays.
                this.Configuration = e.Payload as Calrivex.Lib.Configuration.C1ChartConfiguration;
                e.Success = true;
                // Publishes the loaded object itself rather than a snapshot of the controls, so
                // subscribers receive the stored values as they were.
                this.TriggerConfigChange(e.Payload as Calrivex.Lib.Configuration.C1ChartConfiguration );
            }
        }


    }
}
