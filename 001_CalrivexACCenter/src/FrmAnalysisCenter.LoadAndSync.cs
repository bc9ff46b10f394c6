/*
 * Loads the analysis center window after the engine starts, then keeps the ribbon and tool panels
 * in step with the selected analysis. LoadWindow runs its setup steps in a fixed order, applies
 * the configured language, and selects the matching language entry without firing its change
 * handler. Each change of the selected analysis runs SyncMenu and then SyncTools. Both move
 * themselves onto the UI thread with a synchronous Invoke when called from another thread.
 * SyncMenu uses ribbon.Tag as an in-progress flag around BeginUpdate and EndUpdate, so a nested
 * call during an update returns at once.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using C1.Win.C1Command;
using C1.Win.C1Ribbon;
using Calrivex.i18n;
using Calrivex.Lib;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.WinControls.Finders;

namespace Calrivex.AC.Center
{
    public partial class FrmAnalysisCenter : C1RibbonForm, ITranslatable
    {
        /// <summary>
        /// Runs the startup pair directly: Init first, because LoadWindow expects the engine to be
        /// started already.
        /// </summary>
        public void FrmAnalysisCenterLoad_Test()
        {
           
            Init();            
            LoadWindow();
        }

        /// <summary>
        /// Loads the window's settings, repositories, desktop, control panel, toolbars, menus and
        /// language, once Init has started the engine.
        /// </summary>
        void LoadWindow()
        {
            InitApplicationStyle();
            InitRepositories();
            ShowRepositoryPanel();            
            LoadDefaultDesktop();
            LoadLastControlPanel();
            InitQAT();
            InitAccSettings();
            SyncMenu();

            // AppSettings is read as ACSettings for its LanguageCode; the same value is read again
            // in the loop below to choose the combo item.
            ApplyTranslations((RENDARA.Instance.ActiveConfiguration.AppSettings as ACSettings).LanguageCode);
            // SelectedIndex of -1 means no language item is selected yet, so the item is looked up
            // by hand.
            if (rcbLang.SelectedIndex == -1)
            {
                // Unhooked so that setting SelectedItem during load does not run
                // rcbLang_SelectedIndexChanged; it is hooked again once the loop ends.
                rcbLang.SelectedIndexChanged -= new EventHandler(rcbLang_SelectedIndexChanged);
                foreach (var item in rcbLang.Items)
                {
                    // Each item's Text is matched to a culture Name. Single throws if no culture
                    // or more than one has that name, and nothing here catches it. The loop does
                    // not stop on a match, so the last matching item stays selected.
                    if (
                        LanguageCollection.Cultures.Where(c => c.Name == (item as RibbonButton).Text)
                            .Single()
                            .CultureCode ==
                        (RENDARA.Instance.ActiveConfiguration.AppSettings as ACSettings).LanguageCode)
                    {
                        rcbLang.SelectedItem = item as RibbonButton;
                    }
                }
                rcbLang.SelectedIndexChanged += new EventHandler(rcbLang_SelectedIndexChanged);
            }
            // Gives the analysis control the repository explorer as its user repository view.
            analysisCenterControl1.UserRepositoryControl = repositoryExplorerControl1;
        }

        private void FrmAnalysisCenter_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows the repository desktop in the document host, or brings its tab forward when it
        /// is already open.
        /// </summary>
        void LoadDefaultDesktop()
        {
            analysisCenterControl1.ShowDesktop();
        }



        private void rbNew_Click(object sender, EventArgs e)
        {
            NewAnalysis();
        }

        private void rbLoadFromFile_Click(object sender, EventArgs e)
        {
            LoadFromFile();
        }

        private void analysisCenterControl1_ActiveReportChanged(object sender, IAnalysis activeReportProvider)
        {
        }

        /// <summary>
        /// Ribbon state is synced before the tool panels for the newly selected analysis.
        /// </summary>
        private void analysisCenterControl1_OnSelectedAnalysisChanged(object sender, IAnalysis selectedReportProvider)
        {
            SyncMenu();
            SyncTools();
        }

        private void SyncTools()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(SyncTools));
            }
            else
            {
                try
                {
                    // A selected analysis fills the side panels; with none selected, the cube
                    // browser may be cleared instead.
                    IAnalysis report = analysisCenterControl1.SelectedAnalysis;

                    // The element list gets the selected viewer as its Executable. The cube
                    // browser is then shown the structure of all element types.
                    if (report != null)
                    {
                        // Flash info to element list control
                        if (analysisCenterControl1.SelectedElementList != null)
                            analysisCenterControl1.SelectedElementList.Executable =
                                analysisCenterControl1.SelectedViewer;

                        if (analysisCenterControl1.SelectedCubeBrowser != null)
                        {
                            analysisCenterControl1.SelectedCubeBrowser.ShowStructure(analysisCenterControl1,
                                BrowsabeElemetTypeEnum.All);
                        }
                    }
                    else if (analysisCenterControl1.SelectedCubeBrowser != null)
                    {
                        //Should not clear cube browser when it's geomap
                        if (analysisCenterControl1.ActiveAnalysis != null &&
                            analysisCenterControl1.ActiveAnalysis is Report &&
                            ((Report)analysisCenterControl1.ActiveAnalysis).Mode == VisualizationModeEnum.Map)
                        {
                            //nothing to do
                        }
                        else
                        {
                            // Cleared only when the active analysis is not a Report in Map mode; a
                            // map keeps its browser contents.
                            analysisCenterControl1.SelectedCubeBrowser.Clear();
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Errors are reported through Utility.E and not rethrown, so a failed sync
                    // leaves the panels as they were.
                    Utility.E(exception, true);
                }
            }
        }

        private void SyncMenu()
        {
            // These two run before the thread check, on whichever thread called SyncMenu.
            SyncMenu_MiniGraph();
            SyncMenu_Map();
            if (InvokeRequired)
            {
                Invoke(new SyncMenuDelegate(SyncMenu));
            }
            else
            {
                try
                {
                    // A non-null Tag means an update is already running (it is set just below).
                    // Returning here comes before BeginUpdate, so no EndUpdate is owed.
                    if (ribbon.Tag != null)
                    {
                        return;
                    }
                    IAnalysis report = analysisCenterControl1.SelectedAnalysis;
                    ribbon.BeginUpdate();
                    ribbon.Tag = true;

                    SyncMenu_Default();

                    SyncMenu_ControlPanel();

                    // A Report gets its own sync. With no selection, only the new-dashboard group
                    // stays enabled. Any other analysis enables the configuration and settings
                    // groups, and enables dashboard parameters only for a DashBoard.
                    if (report is Report)
                    {
                        SyncMenu_CubePlayerReport((Report)report);    
                    }
                    else if (report == null)
                    {
                        DashboardNewGroup.Enabled = true;
                        DashboardOrientationGroup.Enabled = false;
                        DashboardAddGroupsGroup.Enabled = false;
                        DashboardAddPanelsGroup.Enabled = false;

                        rbReportConfiguration.Enabled = false;
                        rbReportConfigurationTable.Enabled = false;
                        rbReportConfigurationGraph.Enabled = false;

                        rgTableSetting.Enabled = false;
                        rgGraphSettings.Enabled = false;
                        rgAnalysisParmeters.Enabled = false;

                        rgDashboardParmeters.Enabled = false;
                    }
                    else if (report != null)
                    {
                        rbReportConfiguration.Enabled = true;
                        rbReportConfigurationTable.Enabled = true;
                        rbReportConfigurationGraph.Enabled = true;

                        rgTableSetting.Enabled = true;
                        rgGraphSettings.Enabled = true;
                        rgAnalysisParmeters.Enabled = true;

                        if (report is DashBoard)
                        {
                            rgDashboardParmeters.Enabled = true;
                        }
                        else
                        {
                            rgDashboardParmeters.Enabled = false;
                        }
                    }
                    else
                    {
                        rbReportConfiguration.Enabled = false;
                        rbReportConfigurationTable.Enabled = false;
                        rbReportConfigurationGraph.Enabled = false;

                        rgTableSetting.Enabled = false;
                        rgGraphSettings.Enabled = false;
                        rgAnalysisParmeters.Enabled = false;

                        rgDashboardParmeters.Enabled = false;
                    }
                    
                    // If anything above throws, the catch below ends the update and clears the
                    // Tag, so later SyncMenu calls are not blocked.
                    SyncStatus();
                    // Ends the batch begun above and clears the flag, so the next SyncMenu can
                    // run.
                    ribbon.EndUpdate();
                    ribbon.Tag = null;

                    //handle issue about map control being disposed when report is selected
                    if (analysisCenterControl1.ActiveAnalysis is Report && ((Report)analysisCenterControl1.ActiveAnalysis).Mode == VisualizationModeEnum.Map)
                    {
                        // This runs after the flag is cleared, so it is not part of the ribbon
                        // batch. The map button is enabled only when the report's GeoQuery has at
                        // least one selected member; otherwise the whole new-dashboard group is
                        // disabled.
                        var report2 = analysisCenterControl1.ActiveAnalysis as Report;
                        if (((PlayerReport)report2).GeoQuery != null && ((PlayerReport)report2).GeoQuery.SelectedMembers.Count > 0)
                        {
                            DashboardNewGroup.Enabled = true;
                            DashboardNewGroup_Map.Enabled = true;
                        }
                        else
                        {
                            DashboardNewGroup.Enabled = false;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Tag is still set only if the exception came between setting the flag and
                    // clearing it. In that case the pending update is ended and the flag cleared.
                    // A failure in the map block after the flag is cleared skips this step.
                    if (ribbon.Tag != null)
                    {
                        ribbon.Tag = null;
                        ribbon.EndUpdate();
                    }
                    Utility.E(e, true);
                }
            }
        }
    }
}
