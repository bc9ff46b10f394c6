/*
 * Connects a report designer control to its mini-chart context menu and to a repository window.
 * Each mini-chart menu handler takes the C1ChartConfiguration from the clicked item's Tag. It then
 * changes that configuration, or rebuilds it from the measure's max and min statistics, and passes
 * it to NotifyConfigurationChanged. NotifyConfigurationChanged replaces that measure's entry in
 * the selected report's "MiniChart" setting, inside a BeginInit/EndInit pair. InitFrm creates the
 * repository form once and keeps it in repoForm; InitRepositories subscribes to the form's events
 * and then either leaves it passive or loads a disk, SQL or WebDAV source from the saved settings.
 * SetRepositorySettings writes the user's choice back and marks the repository as configured, so
 * the next InitRepositories takes the active path.
 */
namespace Calrivex.MdxDesigner {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using C1.Win.C1Command;
    using Lib;
    using Lib.Configuration;
    using Lib.Core;
    using Lib.CP3;
    using Lib.Extensions;
    using Lib.Objects;
    using Lib.WinControls;
    using Lib.WinControls.Viewers;

    using i18n;

    public partial class ReportDesignerControl : UserControl, ITranslatable {

        #region Constructor
        /// <summary>
        /// Chains to the parameterless constructor, then loads defaults, menus and language before
        /// the repository form is created. The last line reads repoForm.RepositoryControl, so
        /// InitFrm must have run by then. The null check keeps any form that already exists.
        /// </summary>
        public ReportDesignerControl(IConnectionData connectionData, Control dwWindow, System.ComponentModel.Design.ISelectionService selectionService) : this() {
            this.connectionData = connectionData;
            this.dwWindow = dwWindow;
            this.selectionService = selectionService;

            LoadDefaults();
            SyncMenu();
            PopulateLanguageDropDown();
            ApplyTranslations((RENDARA.Instance.ActiveConfiguration.AppSettings as MDXDesignerSettings).LanguageCode);

            if (repoForm == null) {
                InitFrm();
            }

            analysisCenterControl.UserRepositoryControl = repoForm.RepositoryControl;
        }
        #endregion

        #region Language
        /// <summary>
        /// Fills the language drop-down with each culture's display name, then selects the entry
        /// whose culture code equals the saved LanguageCode. If no entry matches, SelectedItem is
        /// set to null.
        /// </summary>
        void PopulateLanguageDropDown() {

            foreach (Culture culture in LanguageCollection.Cultures) {
                tsCbxLanguage.Items.Add(culture.Name);
            }

            MDXDesignerSettings mdxSettings = RENDARA.Instance.ActiveConfiguration.AppSettings as MDXDesignerSettings;

            object selectedItem = null;

            foreach (object item in tsCbxLanguage.Items) {
                // Each item is mapped back to its culture by name, so Single throws when two
                // cultures share a name or when none matches.
                if (mdxSettings.LanguageCode == LanguageCollection.Cultures.Where(c => c.Name == item.ToString()).Single().CultureCode) {
                    selectedItem = item;
                    break;
                }
            }

            // The handler is detached while the saved language is selected, so restoring the
            // selection does not run tsCbxLanguage_SelectedIndexChanged. It is attached again
            // right after.
            tsCbxLanguage.SelectedIndexChanged -= new EventHandler(tsCbxLanguage_SelectedIndexChanged);
            tsCbxLanguage.SelectedItem = selectedItem;
            tsCbxLanguage.SelectedIndexChanged += new EventHandler(tsCbxLanguage_SelectedIndexChanged);
        }
        #endregion

        #region Settings Notification
        /// <summary>
        /// Stores one measure's chart configuration in the "MiniChart" list of the report being
        /// edited. For a Report, the list is read from SelectedAnalysis; for a DashBoard, it is
        /// read from the dashboard's SelectedReport. Every handler in this file saves through here,
        /// so the list holds at most one entry per MeasureIdentity for changes made this way.
        /// </summary>
        void NotifyConfigurationChanged(C1ChartConfiguration config) {
            List<C1ChartConfiguration> chartConfigurations = null;
            PlayerReport selectedReport = null;

            // ActiveAnalysis is put into init mode before the branch. The report that receives the
            // settings is put into init mode inside each branch, and both get EndInit at the end.
            analysisCenterControl.ActiveAnalysis.BeginInit();
            if (analysisCenterControl.ActiveAnalysis is Report) {
                chartConfigurations = (analysisCenterControl.SelectedAnalysis as ISettingsProvider).Settings.GetValue<List<C1ChartConfiguration>>("MiniChart");
                selectedReport = analysisCenterControl.SelectedAnalysis as PlayerReport;
                selectedReport.BeginInit();
            }
            else if (analysisCenterControl.ActiveAnalysis is DashBoard) {
                chartConfigurations = (analysisCenterControl.ActiveAnalysis as DashBoard).SelectedReport.Settings.GetValue<List<C1ChartConfiguration>>("MiniChart");
                selectedReport = (analysisCenterControl.ActiveAnalysis as DashBoard).SelectedReport;
                selectedReport.BeginInit();
            }

            // A report with no mini-chart setting yet starts from an empty list.
            if (chartConfigurations == null) {
                chartConfigurations = new List<C1ChartConfiguration>();
            }

            // Drops the old entry for the same measure before the new one is appended. For
            // example, [A, B] updated with a new B becomes [A, B'], so B moves to the end.
            if (chartConfigurations.Any(c => c.MeasureIdentity == config.MeasureIdentity)) {
                C1ChartConfiguration itemToRemove = chartConfigurations.Find(c => c.MeasureIdentity == config.MeasureIdentity);
                chartConfigurations.Remove(itemToRemove);
            }

            chartConfigurations.Add(config);

            // The list is written back before EndInit. The init scopes close in reverse order: the
            // report first, then the active analysis.
            selectedReport.Settings.SetValue("MiniChart", chartConfigurations);
            selectedReport.EndInit();
            analysisCenterControl.ActiveAnalysis.EndInit();
        }

        #endregion

        #region MiniChart Context Menu Event Handlers
        /// <summary>
        /// Rebuilds the clicked measure's chart from defaults for its current graph type and saves
        /// it. Like every menu handler here, it expects the configuration in the item's Tag and
        /// returns silently when the sender or the Tag is of another type.
        /// </summary>
        void tsmiResetGraph_Click(object sender, EventArgs e) {

            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;

            if (tsmi == null) return;

            C1ChartConfiguration config = tsmi.Tag as C1ChartConfiguration;

            if (config == null) return;

            config = SetMiniGraphDefaults(config.MeasureIdentity, config);

            NotifyConfigurationChanged(config);

        }
        /// <summary>
        /// Builds a default configuration for the measure from its max and min in the report's
        /// query statistics, keeping the graph type stored under "cp_graph_type". When the report
        /// has no statistics yet, the passed configuration is returned unchanged. This overload
        /// reads the Report from ActiveAnalysis, while the one-argument overload below reads it
        /// from SelectedAnalysis.
        /// </summary>
        C1ChartConfiguration SetMiniGraphDefaults(MeasureIdentity measureIdentity, C1ChartConfiguration config) {


            double max = 0.0;
            double min = 0.0;
            // The identity is saved first because config is replaced by the object CreateDefault
            // returns, and the identity is put back on that new object.
            MeasureIdentity mi = config.MeasureIdentity;

            Calrivex.Lib.WinControls.Chart.Mini.MiniGraphConfiguration mcc = new Calrivex.Lib.WinControls.Chart.Mini.MiniGraphConfiguration();
            if (analysisCenterControl.ActiveAnalysis is Report) {
                var report = analysisCenterControl.ActiveAnalysis as Report;
                if ((report.DataStructure as Calrivex.Lib.Olap.Structure.QueryStructure).Statistics == null) return config;
                max = Convert.ToDouble((report.DataStructure as Calrivex.Lib.Olap.Structure.QueryStructure).Statistics.MeasureMax[measureIdentity.UniqueMeasureName]);
                min = Convert.ToDouble((report.DataStructure as Calrivex.Lib.Olap.Structure.QueryStructure).Statistics.MeasureMin[measureIdentity.UniqueMeasureName]);
            } else if (analysisCenterControl.ActiveAnalysis is DashBoard) {
                var report = (analysisCenterControl.ActiveAnalysis as DashBoard).SelectedReport;
                if ((report.DataStructure as Calrivex.Lib.Olap.Structure.QueryStructure).Statistics == null) return config;
                max = Convert.ToDouble((report.DataStructure as Calrivex.Lib.Olap.Structure.QueryStructure).Statistics.MeasureMax[measureIdentity.UniqueMeasureName]);
                min = Convert.ToDouble((report.DataStructure as Calrivex.Lib.Olap.Structure.QueryStructure).Statistics.MeasureMin[measureIdentity.UniqueMeasureName]);
            }
            // If ActiveAnalysis is neither a Report nor a DashBoard, max and min stay at 0.0 and
            // are passed to CreateDefault as they are.
            config = mcc.CreateDefault(measureIdentity.UniqueMeasureName, config.GetValue<string>("cp_graph_type"), max, min) as C1ChartConfiguration;
            config.MeasureIdentity = mi;

            return config;
        }

        void tsmiColorScheme_Click(object sender, EventArgs e) {

            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;

            if (tsmi == null) return;

            C1ChartConfiguration config = tsmi.Tag as C1ChartConfiguration;

            if (config == null) { }

        }

        /// <summary>
        /// Opens the full settings dialog for the measure. InitFrm makes sure repoForm exists,
        /// because the dialog is given its RepositoryControl. Changes come back through
        /// mgc_OnGraphConfigurationChanged.
        /// </summary>
        void tsmiAllSettings_Click(object sender, EventArgs e) {

            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;

            if (tsmi == null) return;

            C1ChartConfiguration config = tsmi.Tag as C1ChartConfiguration;

            if (config == null) return;

            // The renderer is looked up before the dialog opens and is null when no renderer on
            // the current table matches the measure.
            Calrivex.Lib.WinControls.Chart.Mini.IChartRenderer renderer = GetRenderer(config.MeasureIdentity);
            
            InitFrm();


            Calrivex.Lib.WinControls.Chart.Mini.MiniGraphConfiguration mgc =
                new Calrivex.Lib.WinControls.Chart.Mini.MiniGraphConfiguration(config.MeasureIdentity, config, repoForm.RepositoryControl,renderer);

            // Any change the dialog raises through OnGraphConfigurationChanged is saved by this
            // handler.
            mgc.OnGraphConfigurationChanged += new Calrivex.Lib.WinControls.Chart.Mini.GraphConfigurationChangedDelegate(mgc_OnGraphConfigurationChanged);

            mgc.ShowDialog();

        }

        /// <summary>
        /// Copies the event's MeasureIdentity onto the configuration before saving, because
        /// NotifyConfigurationChanged finds the entry to replace by that identity.
        /// </summary>
        void mgc_OnGraphConfigurationChanged(object sender, Calrivex.Lib.WinControls.Chart.Mini.MinigraphEventArgs e) {
            e.Configuration.MeasureIdentity = e.MeasureIdentity;
            NotifyConfigurationChanged(e.Configuration);
        }

        /// <summary>
        /// Walks from the analysis center's selected viewer, through the canvas and report viewer,
        /// down to the table. It returns the first mini-graph renderer whose configuration has the
        /// given MeasureIdentity, or null if none does.
        /// </summary>
        Calrivex.Lib.WinControls.Chart.Mini.IChartRenderer GetRenderer(MeasureIdentity measureIdentity) {
            #region get the chart renderer for the current miniGraph
            AnalysisCanvasControl analysisCanvasControl = analysisCenterControl.SelectedViewer as AnalysisCanvasControl;

            var rcc = analysisCanvasControl.SelectedViewer;

            var templateViewer = rcc.SelectedViewer as ReportViewerControl;

            var otcTableControl = templateViewer.Table;

            // Identities are compared with ==, which is reference equality unless MeasureIdentity
            // overloads that operator.
            var renderer = otcTableControl.MiniGraph.Renderers.Where(r => ((C1ChartConfiguration)r.Configuration).MeasureIdentity == measureIdentity).FirstOrDefault();

            #endregion
            return renderer;
        }

        /// <summary>
        /// Flips Inverted on the same object the Tag holds, so the Tag shows the new value on the
        /// next click. The toggles below work the same way for their own flags.
        /// </summary>
        void tsmiToggleShowInverted_Click(object sender, EventArgs e) {

            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;

            if (tsmi == null) return;

            C1ChartConfiguration config = tsmi.Tag as C1ChartConfiguration;

            if (config == null) return;

            config.Inverted = !config.Inverted;

            NotifyConfigurationChanged(config);
        }
        void tsmiToggleShowStacked_Click(object sender, EventArgs e) {

            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;

            if (tsmi == null) return;

            C1ChartConfiguration config = tsmi.Tag as C1ChartConfiguration;

            if (config == null) return;

            config.Stacked = !config.Stacked;

            NotifyConfigurationChanged(config);
        }


        void tsmiToggleMergeColumns_Click(object sender, EventArgs e) {

            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;

            if (tsmi == null) return;

            C1ChartConfiguration config = tsmi.Tag as C1ChartConfiguration;

            if (config == null) return;

            config.MergeColumns = !config.MergeColumns;
            
            NotifyConfigurationChanged(config);
        }
        void tsmiToggleMergeRows_Click(object sender, EventArgs e) {

            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;

            if (tsmi == null) return;

            C1ChartConfiguration config = tsmi.Tag as C1ChartConfiguration;

            if (config == null) return;

            config.MergeRows = !config.MergeRows;

            NotifyConfigurationChanged(config);
        }

        void tsmiToggleMinMaxY_Click(object sender, EventArgs e) {

            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;

            if (tsmi == null) return;

            C1ChartConfiguration config = tsmi.Tag as C1ChartConfiguration;

            if (config == null) return;

            // min_max_y is a named value rather than a property: GetValue<bool> reads the current
            // flag, and its negation is written back under the same key.
            config.SetValue("min_max_y", !config.GetValue<bool>("min_max_y"));

            NotifyConfigurationChanged(config);
        }

        /// <summary>
        /// The target chart type and its text come from the WrappedToolStripMenuItem itself, not
        /// from the configuration in its Tag.
        /// </summary>
        void tsmiChangeGraphType_Click(object sender, EventArgs e) {

            WrappedToolStripMenuItem tsmi = sender as WrappedToolStripMenuItem;

            if (tsmi == null) return;

            C1ChartConfiguration config = tsmi.Tag as C1ChartConfiguration;

            if (config == null) return;

            SetGraphType(tsmi.ChartType, tsmi.ChartTypeText, config);
        }

        /// <summary>
        /// Sets both the enum type and the "cp_graph_type" text. The text must be set before the
        /// rebuild, because SetMiniGraphDefaults passes it to CreateDefault. PlayerReportBullet
        /// keeps the existing settings with only the type changed; every other type is rebuilt from
        /// defaults for the new type before saving.
        /// </summary>
        void SetGraphType(MiniChartType miniChartType, string miniChartTypeText, C1ChartConfiguration config) {

            config.MiniGraphType = miniChartType;
            config.SetValue("cp_graph_type", miniChartTypeText);

            if (config.MiniGraphType != MiniChartType.PlayerReportBullet) {
                config = SetMiniGraphDefaults(config);
            }
            NotifyConfigurationChanged(config);
        }

        /// <summary>
        /// Works like the two-argument overload but takes the measure from config itself, and for a
        /// Report reads the statistics from SelectedAnalysis.
        /// </summary>
        C1ChartConfiguration SetMiniGraphDefaults(C1ChartConfiguration config) {
            double max = 0.0;
            double min = 0.0;
            MeasureIdentity mi = config.MeasureIdentity;

            Calrivex.Lib.WinControls.Chart.Mini.MiniGraphConfiguration mcc = new Calrivex.Lib.WinControls.Chart.Mini.MiniGraphConfiguration();
            if (analysisCenterControl.ActiveAnalysis is Report) {
                var report = analysisCenterControl.SelectedAnalysis as Report;
                if ((report.DataStructure as Calrivex.Lib.Olap.Structure.QueryStructure).Statistics == null) return config;
                max = Convert.ToDouble((report.DataStructure as Calrivex.Lib.Olap.Structure.QueryStructure).Statistics.MeasureMax[mi.UniqueMeasureName]);
                min = Convert.ToDouble((report.DataStructure as Calrivex.Lib.Olap.Structure.QueryStructure).Statistics.MeasureMin[mi.UniqueMeasureName]);
                
            }
            else if (analysisCenterControl.ActiveAnalysis is DashBoard) {
                var report = (analysisCenterControl.ActiveAnalysis as DashBoard).SelectedReport;
                if ((report.DataStructure as Calrivex.Lib.Olap.Structure.QueryStructure).Statistics == null) return config;
                max = Convert.ToDouble((report.DataStructure as Calrivex.Lib.Olap.Structure.QueryStructure).Statistics.MeasureMax[mi.UniqueMeasureName]);
                min = Convert.ToDouble((report.DataStructure as Calrivex.Lib.Olap.Structure.QueryStructure).Statistics.MeasureMin[mi.UniqueMeasureName]);
            }
            // CreateDefault returns a new configuration, so settings such as Inverted or Stacked
            // on the old one are carried over only if CreateDefault sets them. The identity is
            // restored on the next line.
            config = mcc.CreateDefault(mi.UniqueMeasureName, config.GetValue<string>("cp_graph_type"), max, min) as C1ChartConfiguration;
            config.MeasureIdentity = mi;
            return config;
        }


        #endregion


        #region Repository
        /// <summary>
        /// Shows the repository form without blocking. InitFrm reuses the existing instance, so
        /// repeated calls show the same form.
        /// </summary>
        void Repository() {

            InitFrm();

            repoForm.Show();

        }

        /// <summary>
        /// Creates the single repository form and subscribes its events only while repoForm is
        /// null, so handlers are not attached twice.
        /// </summary>
        private void InitFrm() {
            if (repoForm == null) {
                repoForm = new Calrivex.Lib.WinControls.Forms.FrmRepository();

                InitRepositories(repoForm);
            }
        }

        /// <summary>
        /// Subscribes the form's repository events, then fills in the default locations. Without a
        /// saved configuration, the control stays passive with a settings file in the user's
        /// Personal folder. Otherwise it goes active and loads the source named by RepositoryType.
        /// </summary>
        void InitRepositories(Calrivex.Lib.WinControls.Forms.FrmRepository f) {

            MDXDesignerSettings mdxSettings = RENDARA.Instance.ActiveConfiguration.AppSettings as MDXDesignerSettings;

            f.RepositoryControl.OnExecutionRequested += new ExecutionRequestedDelegate(repositoryControl_OnExecutionRequested);
            f.RepositoryControl.OnRepositoriesChanged += new RepositoriesChangedDelegate(repositoryControl_OnRepositoriesChanged);
            f.RepositoryControl.OnShowAnalysisRequest += new ShowAnalysisDelegateDenis(repositoryControl_OnShowAnalysisRequest);
            f.RepositoryControl.OnShowAnalysisWithNodeRequest += new ShowAnalysisAndProapagateNode(repositoryControl_OnShowAnalysisWithNodeRequest);
            f.RepositoryControl.OnSaveAnalysisToRepo += new GetAnalysisNodeDelegate(repositoryControl_OnGetAnalysisNodeRequest);
            f.RepositoryControl.OnRequestContentForNode += new GetNodeContentDelegate(repositoryControl_OnGetNodeContentRequest);
            
            // The control reports the user's chosen location through this callback. It saves the
            // choice and sets IsRepoConfigured, so the next InitRepositories call takes the active
            // branch.
            f.RepositoryControl.SetRepositorySettings += new Calrivex.Lib.WinControls.Finders.OnSetRepositorySettings(SetRepositorySettings);

            if (!mdxSettings.IsRepoConfigured) {
                #region MDX Designer Automatic Mode
                
                f.RepositoryControl.Passive();

                f.RepositoryControl.DefaultRepositorySettings = new Calrivex.Lib.WinControls.Repository.Classes.DefaultRepositorySettings();
                f.RepositoryControl.DefaultRepositorySettings.DatabaseConnectionString = mdxSettings.DefaultSQLRepoLocation;
                f.RepositoryControl.DefaultRepositorySettings.SharepointLocation = mdxSettings.DefaultWebDAVRepoAddress;
                f.RepositoryControl.DefaultRepositorySettings.FileSystemSettingsLocation = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Settings.xml";

                #endregion
            } else {
                
                // start initialisation
                
                f.RepositoryControl.DefaultRepositorySettings = new Calrivex.Lib.WinControls.Repository.Classes.DefaultRepositorySettings();
                f.RepositoryControl.DefaultRepositorySettings.DatabaseConnectionString = mdxSettings.DefaultSQLRepoLocation;
                f.RepositoryControl.DefaultRepositorySettings.SharepointLocation = mdxSettings.DefaultWebDAVRepoAddress;
                f.RepositoryControl.DefaultRepositorySettings.FileSystemSettingsLocation = mdxSettings.DefaultFileSystemSettingLocation;

                // The control is made active before the source is chosen. An empty RepositoryType
                // below switches it back to passive.
                f.RepositoryControl.Active();

                Merlin.ISource newSrc = null;

                string repoType = mdxSettings.RepositoryType;

                if (string.IsNullOrEmpty(repoType)) {
                    // invalid repository type - fall back to passive mode and exit
                    f.RepositoryControl.Passive();
                } else {
                    // Enum.Parse throws ArgumentException when the stored text is not a
                    // LocationTypeEnum name, and the match is case-sensitive.
                    switch ((LocationTypeEnum)Enum.Parse(typeof(LocationTypeEnum), mdxSettings.RepositoryType)) {
                        
                        case LocationTypeEnum.Disk:
                            newSrc = new Merlin.FileSystemSource(mdxSettings.DefaultFileSystemSettingLocation);
                            break;

                        case LocationTypeEnum.Server:
                            try {
                                // Builds the SQL source from the current Windows domain and user
                                // name plus the stored connection string.
                                newSrc = new Merlin.SqlDbSource(Environment.UserDomainName, Environment.UserName, true, mdxSettings.DefaultSQLRepoLocation);
                            }
                            catch (Exception ex) {
                                // For this one exception message, the control is put into its
                                // login state for the connection string and newSrc stays null. Any
                                // other exception propagates out of InitRepositories.
                                if (ex.Message == "err_xx529") {
                                    f.RepositoryControl.LoginState(mdxSettings.DefaultSQLRepoLocation);
                                } else
                                    throw ex;
                            }
                            break;
                        case LocationTypeEnum.WebDAV:
                            // With WebDavUseCurrentUser, the source is built from the address
                            // alone; otherwise the stored username, password and domain are passed
                            // as well.
                            if (mdxSettings.WebDavUseCurrentUser)
                            {
                                newSrc = new Merlin.WebDavSource(mdxSettings.DefaultWebDAVRepoAddress);
                            } else {
                                newSrc = new Merlin.WebDavSource(mdxSettings.WebDavUsername, mdxSettings.WebDavPassword, mdxSettings.WebDavDomain, mdxSettings.DefaultWebDAVRepoAddress);
                            }
                            break;
                            
                        case LocationTypeEnum.Unknown:
                            break;
                    }
                    
                    // The Unknown type, and a SQL connection that needs a login, leave newSrc
                    // null, so no repository is loaded.
                    if (newSrc != null) f.RepositoryControl.LoadRepository(newSrc, null);
                }

            }

        }


        /// <summary>
        /// Callback to set the repostiory settings - to avoid repeated password prompts!
        /// </summary>
        void SetRepositorySettings(Calrivex.Lib.WinControls.Repository.Classes.DefaultRepositorySettings settings) {

            // Each location type updates only its own fields. RepositoryType and IsRepoConfigured
            // are set for every type, Unknown included, and the settings are then saved.
            MDXDesignerSettings mdxSettings = RENDARA.Instance.ActiveConfiguration.AppSettings as Calrivex.Lib.Configuration.MDXDesignerSettings;

            switch (settings.LocationType) {
                case LocationTypeEnum.Disk:
                    mdxSettings.FileSystemSettingsLocation = settings.FileSystemSettingsLocation;
                    break;
                case LocationTypeEnum.Server:
                    mdxSettings.DefaultSQLRepoLocation = settings.DatabaseConnectionString;
                    break;
                case LocationTypeEnum.WebDAV:
                    mdxSettings.WebDavUseCurrentUser = settings.UseCurrentWinAccount;
                    mdxSettings.WebDavUsername = settings.WinUsername;
                    mdxSettings.WebDavPassword = settings.WinPassword;
                    mdxSettings.WebDavDomain = settings.WinDomain;
                    break;
                case LocationTypeEnum.Unknown:
                    break;
            }

            // Stored as the enum name, so the Enum.Parse in InitRepositories can read it back.
            mdxSettings.RepositoryType = settings.LocationType.ToString();

            mdxSettings.IsRepoConfigured = true;

            mdxSettings.Save();

        }

        object repositoryControl_OnGetNodeContentRequest(object sender, Merlin.ShowAnalysisEventArgs e) {
            return null;
        }

        Merlin.Node repositoryControl_OnGetAnalysisNodeRequest(object sender, EventArgs e) {
            Merlin.Node n = null;
            return n;
        }

        void repositoryControl_OnShowAnalysisWithNodeRequest(object sender, Merlin.ShowAnalysisEventArgs e) {
        }

        /// <summary>
        /// Opens the analysis chosen in the repository in the analysis center.
        /// </summary>
        void repositoryControl_OnShowAnalysisRequest(object sender, IAnalysisDocumentAC analysisDocument) {
            analysisCenterControl.ShowAnalysis(analysisDocument);
        }

        void repositoryControl_OnRepositoriesChanged(Repositories r, System.ComponentModel.ListChangedEventArgs e) {
        }

        void repositoryControl_OnExecutionRequested(object sender, IExecutableCommand command) {
        }
        #endregion
    }
}
