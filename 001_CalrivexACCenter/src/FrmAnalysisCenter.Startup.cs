/*
 * Sets up and tears down the analysis centre main form and routes its documents, notifications and
 * errors. Init needs ShowSplash to have run first. It loops on the licence dialog, starts the
 * engine with a command handler and NotificationMethod, and ensures the settings hold a
 * recent-documents list. Engine notifications arrive through NotificationMethod, which moves them
 * onto the UI thread and sends exceptions to ShowException. ShowException can prompt for
 * credentials and run a failed report again. Quick-access toolbar items, ribbon and sidebar state,
 * the last control panel and repository settings are all kept in the shared ACSettings object and
 * saved back at once.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Calrivex.Lib.WinControls.Viewers;
using Calrivex.Lib.Core;
using Calrivex.Lib.WinControls.Finders;
using Calrivex.Lib.WinControls;
using Calrivex.Lib.WinControls.Forms;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Configuration;
using C1.Win.C1Ribbon;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Olap;
using Calrivex.Lib.WinControls.Repository;
using Calrivex.Lib.WinControls.Repository.Classes;
using Calrivex.Lib.WinControls.Repository.Forms;
using Calrivex.Lib;
using Calrivex.Orion;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Extensions.Document;
using Calrivex.Merlin;
using System.Diagnostics;
using Calrivex.Orion.Documents;
using Calrivex.i18n;
using System.ComponentModel.Design;
using Microsoft.SqlServer.MessageBox;
using Calrivex.Lib.WinControls.Commands;
using System.Threading;
using Calrivex.Lib.Resources;
using Calrivex.Orion.Q;

namespace Calrivex.AC.Center
{
    public partial class FrmAnalysisCenter : C1RibbonForm, ITranslatable
    {
        #region Persist & Save
        /// <summary>
        /// Writes the quick-access toolbar to settings as a semicolon-joined list of item names, in
        /// toolbar order. Only ribbon buttons and split buttons are written. ParseQATstring reads
        /// the list back, and AddToQAT turns each name back into a control.
        /// </summary>
        void SaveQAT()
        {
            string qString = "";
            for (int i = 0; i < qat.Items.Count; i++)
            {
                if (qat.Items[i] is RibbonSplitButton)
                {
                    qString += ((RibbonSplitButton)qat.Items[i]).Name + ";";
                }
                else if (qat.Items[i] is RibbonButton)
                {
                    qString += ((RibbonButton)qat.Items[i]).Name + ";";
                }
            }
            // Drops the trailing separator, so "rbOpen;rbPrint;" is stored as "rbOpen;rbPrint".
            if (qString.Length > 2)
                qString = qString.Substring(0, qString.Length - 1);

            ACSettings settings = RENDARA.Instance.ActiveConfiguration.AppSettings as ACSettings;
            settings.QAT = qString;
            settings.Save();
        }
        /// <summary>
        /// Stores the sidebar toggle state, where the toolbar sits and whether the ribbon is
        /// minimized, then saves at once.
        /// </summary>
        void SaveAccSettings()
        {
            ACSettings settings = RENDARA.Instance.ActiveConfiguration.AppSettings as ACSettings;
            settings.SideBarShow = rtSidebar.Pressed;
            settings.QatBelowRibbon = ribbon.Qat.BelowRibbon;
            settings.RibbonMinimized = ribbon.Minimized;
            settings.Save();
        }
        /// <summary>
        /// Rebuilds the quick-access toolbar from the saved name list. Empty entries are dropped by
        /// the split, and names that are only blank are dropped by the trim check. For example,
        /// "rbOpen; ;rbPrint" adds rbOpen and then rbPrint, in that order.
        /// </summary>
        void ParseQATstring()
        {
            ACSettings settings = RENDARA.Instance.ActiveConfiguration.AppSettings as ACSettings;
            string qString = settings.QAT;
            string[] qatItemNames = qString.Split(new string[] { ";" },
                StringSplitOptions.RemoveEmptyEntries);
            if (qatItemNames.Length > 0)
            {
                foreach (string qatItem in qatItemNames)
                {
                    if (!String.IsNullOrEmpty(qatItem.Trim()))
                        AddToQAT(qatItem.Trim());
                }
            }
        }
        /// <summary>
        /// Maps a saved name to the ribbon control with the same field name and appends it to the
        /// toolbar. A name that no case matches is skipped without any message. A button saved by
        /// SaveQAT that has no case here is therefore lost on the next load.
        /// </summary>
        void AddToQAT(string qatItem)
        {
            switch (qatItem)
            {
                case "rsbNew":
                    qat.Items.Add(rsbNew);
                    break;
                case "rbOpen":
                    qat.Items.Add(rbOpen);
                    break;
                case "ramFavorites":
                    qat.Items.Add(ramFavorites);
                    break;
                case "rbSaveTo":
                    qat.Items.Add(rbSaveTo);
                    break;
                case "rbPrint":
                    qat.Items.Add(rbPrint);
                    break;
                case "rbDesktop":
                    qat.Items.Add(rbDesktop);
                    break;
                case "rbExecute":
                    qat.Items.Add(rbExecute);
                    break;
                case "rbNewWindow":
                    qat.Items.Add(rbNewWindow);
                    break;
                case "rsbUndoSingle":
                    qat.Items.Add(rsbUndoSingle);
                    break;
                case "rsbRedoSingle":
                    qat.Items.Add(rsbRedoSingle);
                    break;
                case "rsbTableView1":
                    qat.Items.Add(rsbTableView1);
                    break;
                case "rsbChartView1":
                    qat.Items.Add(rsbChartView1);
                    break;
                case "rbReportConfiguration":
                    qat.Items.Add(rbReportConfiguration);
                    break;
                case "rbExport":
                    qat.Items.Add(rbExport);
                    break;
                case "rbEditor":
                    qat.Items.Add(rbEditor);
                    break;
                case "rbMail":
                    qat.Items.Add(rbMail);
                    break;
            }
        }
        #endregion Persist & Save
        #region closing
        /// <summary>
        /// Runs once. The shutdownDone guard makes repeat calls return at once. The flag is set
        /// only after both settings saves succeed, so a failed save goes straight to the catch.
        /// </summary>
        void Shutdown()
        {
            if (shutdownDone)
                return;
            try
            {
                SaveQAT();
                SaveAccSettings();
                shutdownDone = true;

                // A splash form gives progress feedback while the engine stops.
                FrmSplash ss = new FrmSplash();
                ss.Info = $"{Language.AC_FrmAnalCent_Closing}...";
                ss.Progress = 10;
                ss.Show((IWin32Window)this);
                ss.Info = $"{Language.AC_FrmAnalCent_StpEng}...";
                ss.Progress = 80;
                // Pumps messages so the splash shows its new text before RENDARA.Stop() blocks the UI
                // thread.
                System.Windows.Forms.Application.DoEvents();
                Lib.RENDARA.Stop();
                ss.Progress = 100;
                ss.Close(2);
                // The flag is set before Close() so it is already true while the close runs.
                allowFormClose = true;
                Close();
            }
            catch
            {
                // Any failure during shutdown ends the process with exit code -1 instead of
                // leaving the form half closed.
                Environment.Exit(-1);
            }
        }
        #endregion closing
        #region Configuration

        /// <summary>
        /// Holds the style name that SaveApplicationStyle writes into the settings.
        /// </summary>
        public string ApplicationStyle
        {
            get { return applicationStyle; }
            set { applicationStyle = value; }
        }

        private void SaveApplicationStyle()
        {
            ACSettings settings = RENDARA.Instance.ActiveConfiguration.AppSettings as ACSettings;
            settings.ApplicationStyle = ApplicationStyle;
            settings.Save();
        }
        #endregion Configuration
        private void analysisCenterControl1_Load(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Must run before Init, because Init and its helpers use frmSplash straight away. If
        /// frmSplash is null, the Progress assignment in Init throws.
        /// </summary>
        internal void ShowSplash()
        {
            frmSplash = new FrmSplash();
            frmSplash.Show(this);
            frmSplash.Progress = 25;
        }
        /// <summary>
        /// The single analysis centre control that document loading goes to.
        /// </summary>
        AnalysisCenterControl ActiveCenter
        {
            get { return analysisCenterControl1; }
        }
        /// <summary>
        /// Finishes startup behind the splash. It checks the licence, starts the engine, prepares
        /// the settings, shows a trial notice when that edition is active, and then enables the
        /// ribbon.
        /// </summary>
        public void Init()
        {
            frmSplash.Progress = 35;

            // Repeats until the application reports itself licensed. The splash is hidden so the
            // licence dialog is not covered. Any result other than OK ends the process with code
            // 0. After an OK, the check runs again, so an invalid entry brings the dialog back.
            while (!AnalysisCenterApplication.IsApplicationLicensed)
            {
                frmSplash.Hide();
                FrmLicense frmLCE = new FrmLicense(new Calrivex.Licensing.AnalysisCenterLicenseProvider(),
                    AnalysisCenterApplication.ActiveLicence, true, AnalysisCenterApplication.IsLicenseValid);
                var dr = frmLCE.ShowDialog(this);
                if (dr != DialogResult.OK)
                {
                    Environment.Exit(0);
                }
                frmSplash.Show();
            }
            // Runs only after licensing passes. A LicenseException raised here also ends the
            // process, inside StartEngine.
            StartEngine();

            frmSplash.Info = $"{Language.AC_FrmAnalCent_LicTo}: {AnalysisCenterApplication.ActiveLicence.Customer}";
            frmSplash.Progress = 75;
            // Pumps messages so the customer line and the 75% progress are drawn before the
            // settings work.
            System.Windows.Forms.Application.DoEvents();

            try
            {

                ACSettings settings = RENDARA.Instance.ActiveConfiguration.AppSettings as ACSettings;
                // Replaces a missing recent-documents list with an empty one so later additions
                // have a collection to use. Any failure in this block is ignored and startup goes
                // on.
                if (settings.RecentDocuments == null)
                {
                    settings.RecentDocuments = new StringCollection();
                }
                settings.Save();

            }
            catch (Exception) { }

            try
            {
                // For the "Trial" edition only, offers to open the product base URL in the default
                // browser. Errors here go to the engine's exception dispatcher instead of stopping
                // startup.
                if (AnalysisCenterApplication.ActiveLicence.Edition == "Trial")
                {
                    if (MessageBox.Show(frmSplash, $"You are running a trial licence.\r\nWould you like to open our page and upgrade?", "Licence Information", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        Process.Start(RENDARA.BaseUrl);
                    }
                }
            }
            catch (Exception stmEx)
            {
                RENDARA.DispatchException(stmEx, true);
            }
            frmSplash.Progress = 100;
            // The splash is closed and the field cleared before the ribbon is enabled, so the user
            // can act only once startup has finished.
            frmSplash.Close(3);
            frmSplash = null;
            ribbon.Enabled = true;
        }
        /// <summary>
        /// Starts the engine with the command handler and the notification callback, then loads
        /// the settings. Init calls it once the licence is valid.
        /// </summary>
        void StartEngine()
        {
            try
            {

                // The handler that works on the analysis centre control gets an OLAP handler added
                // before it goes to the engine.
                AnalysisCenterCommandHandler commandExecutor =
              new AnalysisCenterCommandHandler(analysisCenterControl1);
                commandExecutor.Add(new Lib.WinControls.Commands.OlapCommandHandler());
                RENDARA.Start(commandExecutor, NotificationMethod);
                InitializeSettings();
            }
            catch (LicenseException licEx)
            {
                string msg = Utility.EMSG(licEx);
                FrmException expSrv = new FrmException(msg);
                expSrv.ShowDialog(this);
                Environment.Exit(0);
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
        }

        /// <summary>
        /// Receives engine notifications, which may come from a non-UI thread. When InvokeRequired
        /// is true, the call posts itself to the form's thread with Invoke and does the work there.
        /// SyncStatus runs after every kind of notification.
        /// </summary>
        void NotificationMethod(ISubParticle note)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new ShowNotificationMethodDelegate(NotificationMethod), note);
            }
            else
            {
                if (note is LiteralCommand)
                {
                    LiteralCommand note1 = (LiteralCommand)note;
                    object objException = note1.Data;
                    // A literal command with no data is a plain message. It gets the information
                    // icon only when its description is exactly "OK", and the error icon
                    // otherwise.
                    if (objException == null)
                    {
                        if (note1 != null && note1.Description == "OK")
                            System.Windows.Forms.MessageBox.Show(
                           note1.Description,
                           note1.Caption,
                           MessageBoxButtons.OK,
                           MessageBoxIcon.Asterisk);
                        else
                            System.Windows.Forms.MessageBox.Show(
                            note1.Description,
                            note1.Caption,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }
                    else
                    {
                        // Otherwise the data is cast to an exception. A missing document opens the
                        // load dialog, so the user can choose how to load it.
                        System.Exception ex = (System.Exception)(((LiteralCommand)note).Data);
                        if (ex is DocumentUnavailableException)
                        {
                            DocumentUnavailableException dex = (DocumentUnavailableException)ex;
                            LoadDocument(dex);
                        }
                        else if (NeoRepo.IsRepositoryException(ex.Message))
                        {
                            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                            ShowException(new Exception(Language.ResourceManager.GetString("LIB_Repository_" + ex.Message)));
                        }
                        else
                        {
                            ShowException(ex);
                        }
                    }
                }
                else if (note is ICancelCommand)
                {
                    // A cancelled command brings the menus and tools back in line with the current
                    // state.
                    SyncMenu();
                    SyncTools();
                }
                else if (note is ICommandStatusProvider)
                {
                    CommandStatusEnum rpts = ((ICommandStatusProvider)note).CommandStatus;

                }
                SyncStatus();
            }
        }
        /// <summary>
        /// Shows the load dialog for the document configuration carried by the exception. It loads
        /// the analysis only when the user confirms. Errors go to ShowException.
        /// </summary>
        private void LoadDocument(DocumentUnavailableException dex)
        {
            try
            {
                FrmLoadDocument frmLoadDoc = new FrmLoadDocument((Lib.CP3.DocumentConfiguration)dex.DocumentConfiguration);
                DialogResult dr = frmLoadDoc.ShowDialog(this);
                if (dr == DialogResult.OK)
                {
                    this.analysisCenterControl1.LoadAnalysis(frmLoadDoc.DocumentConfiguration);
                }
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
        }
        /// <summary>
        /// Reports an exception and, for query failures, tries to recover. It first walks the
        /// inner-exception chain. A ThreadAbortException anywhere in the chain suppresses the
        /// message box. The first QueryExecutionException found marks the matching report viewers.
        /// After the message, a query failure with a report in its Data can prompt for credentials
        /// and run the report again.
        /// </summary>
        private void ShowException(System.Exception ex)
        {
            bool skip = ex is ThreadAbortException;
            bool r = ex is QueryExecutionException;
            IAnalysis analysis = null;
            ReportViewerControl rvc = null;
            DashBoard db = default(DashBoard);
            AnalysisViewerControl avc = null;
            Exception ex1 = ex;
            while (ex1 != null)
            {
                if (ex1 is ThreadAbortException)
                {
                    skip = true;
                    break;
                }
                ex1 = ex1.InnerException;
            }
            ex1 = ex;
            while (ex1 != null)
            {
                if (ex1 is QueryExecutionException)
                {
                    r = true;

                    // The DocumentID, ReportID and Report entries are read from the exception's
                    // Data. If either ID is missing or empty, no viewer is marked, but the report,
                    // if present, is still kept for the retry below.
                    string docID = ex1.Data["DocumentID"] as string;
                    string repID = ex1.Data["ReportID"] as string;
                    if (ex1.Data.Contains("Report"))
                    {
                        analysis = (ex1.Data["Report"] as IAnalysis);
                    }
                    if (String.IsNullOrEmpty(repID) || String.IsNullOrEmpty(docID))
                    {
                        break;
                    }
                    // Searches every canvas for viewers that hold a report viewer under the
                    // failing report ID, and puts the red info marker and the exception on it. If
                    // the viewer's active analysis is a dashboard, the dashboard and its viewer
                    // are remembered so the retry can run again in that viewer.
                    foreach (IDocumentWindow vw in this.analysisCenterControl1.Viewers)
                    {
                        if (vw is AnalysisCanvasControl)
                        {
                            AnalysisCanvasControl acc = (AnalysisCanvasControl)vw;
                            foreach (AnalysisViewerControl avwr in acc.Viewers)
                            {
                                if (avwr.ReportControls.ContainsKey(repID) && avwr.ReportControls[repID] is ReportViewerControl)
                                {
                                    if (avwr.ActiveAnalysis != null && avwr.ActiveAnalysis is DashBoard)
                                    {
                                        db = avwr.ActiveAnalysis as DashBoard;
                                        avc = avwr;
                                    }
                                    rvc = avwr.ReportControls[repID] as ReportViewerControl;
                                    rvc.SetInfo(Media.info_red, ex);
                                }
                            }
                        }
                    }
                    break;
                }
                ex1 = ex1.InnerException;
            }

            if (!skip)
            {
                ExceptionMessageBox box = new ExceptionMessageBox(ex);
                box.Caption = System.Windows.Forms.Application.ProductName;
                // When the form is already disposed, the exception box cannot use it as owner, so
                // a plain message box marked critical shows the text instead.
                if (!this.IsDisposed)
                    box.Show(this);
                else
                    System.Windows.Forms.MessageBox.Show($"{Language.GLBL_CRITICAL}: {box.Message}");
            }

            if (r)
            {
                Calrivex.Lib.WinControls.Commands.ExecuteCommand cmd;
                if (analysis != null)
                {
                    bool isFaultyConnection = false;
                    IConnectionData cd = null;
                    // For a Report, the connection is handed to the faulty-connection store. The
                    // log-on prompt appears only when AddFaultyConnection returns true. For other
                    // analysis types, cd stays null and the prompt opens without connection data.
                    if (analysis is Report)
                    {
                        cd = (analysis as Report).Query.Connection.ConnectionData;
                        isFaultyConnection = !ConnectionStore.AddFaultyConnection(cd);
                    }
                    if (!isFaultyConnection)
                    {
                        FrmUserPass frmUP = new FrmUserPass("Log on", cd);
                        if (frmUP.ShowDialog() == DialogResult.OK && analysis is Report)
                        {
                            Report report = analysis as Report;
                            // OLAP connections take the integrated-security choice and take a
                            // username and password only when that choice is off. SOAP connections
                            // always take the username and password. Other connection types are
                            // left unchanged.
                            if (report.Query.Connection.ConnectionData is OlapConnectionData)
                            {
                                OlapConnectionData cData = report.Query.Connection.ConnectionData as OlapConnectionData;
                                cData.UseIntegratedSecurity = frmUP.UseIntegratedSecurity;
                                if (!frmUP.UseIntegratedSecurity)
                                {
                                    cData.Username = frmUP.Username;
                                    cData.Password = frmUP.Password;
                                }
                            }
                            if (report.Query.Connection.ConnectionData is SoapConnectionData)
                            {
                                SoapConnectionData cData = report.Query.Connection.ConnectionData as SoapConnectionData;
                                cData.Username = frmUP.Username;
                                cData.Password = frmUP.Password;
                            }
                            // A report inside a dashboard is run again by queuing an execute
                            // command on the dashboard's viewer. A report on its own is shown
                            // again through the analysis centre control.
                            if (db != null)
                            {
                                cmd = new ExecuteCommand((IExecutableObject)analysis);
                                cmd.Target = avc;
                                RENDARA.Enqueue(cmd);
                            }
                            else
                            {
                                analysisCenterControl1.ShowAnalysis(analysis as IAnalysisDocumentAC);
                            }
                        }
                    }
                }
            }
        }
        #region Took off, must apply to repo explorer
        /// <summary>
        /// Raised by the repository explorer. It copies only the fields that belong to the chosen
        /// location type into the app settings. HTTP copies none. It then records the type and
        /// marks the repository as configured, so the next InitRepositories call takes the active
        /// branch.
        /// </summary>
        public void SetRepositorySettings(DefaultRepositorySettings settings)
        {
            ACSettings _settings = RENDARA.Instance.ActiveConfiguration.AppSettings as ACSettings;
            switch (settings.LocationType)
            {
                case Lib.Objects.LocationTypeEnum.Disk:

                    _settings.DefaultFSRepoSettingsLocation = settings.FileSystemSettingsLocation;
                    break;
                case Lib.Objects.LocationTypeEnum.Server:
                    _settings.DefaultSQLRepoLocation = settings.DatabaseConnectionString;
                    break;
                case Lib.Objects.LocationTypeEnum.WebDAV:

                    _settings.WebDavUseCurrentUser = settings.UseCurrentWinAccount;
                    _settings.WebDavUsername = settings.WinUsername;
                    _settings.WebDavPassword = settings.WinPassword;
                    _settings.WebDavDomain = settings.WinDomain;
                    _settings.DefaultWebDavRepoAddress = settings.SharepointLocation;

                    break;
                case Lib.Objects.LocationTypeEnum.HTTP:
                    break;
            }
            _settings.RepositoryType = settings.LocationType;
            _settings.IsRepoConfigured = true;
            _settings.Save();
        }
        /// <summary>
        /// Connects the explorer's settings callback and sets up the repository explorer from
        /// settings. When nothing is configured yet, the explorer stays passive and its defaults
        /// are filled in, with the file-system settings path set to Settings.xml in the user's
        /// Personal folder. Otherwise the explorer is made active, and a source is built for the
        /// stored location type and loaded.
        /// </summary>
        void InitRepositories()
        {
            try
            {
                ACSettings settings = RENDARA.Instance.ActiveConfiguration.AppSettings as ACSettings;
                repositoryExplorerControl1.SetRepositorySettings += new OnSetRepositorySettings(SetRepositorySettings);
                if (!settings.IsRepoConfigured)
                {
                    repositoryExplorerControl1.Passive();
                    repositoryExplorerControl1.DefaultRepositorySettings = new DefaultRepositorySettings();
                    repositoryExplorerControl1.DefaultRepositorySettings.DatabaseConnectionString = settings.DefaultSQLRepoLocation;
                    repositoryExplorerControl1.DefaultRepositorySettings.SharepointLocation = settings.DefaultWebDavRepoAddress;
                    repositoryExplorerControl1.DefaultRepositorySettings.FileSystemSettingsLocation = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Settings.xml";
                }
                else
                {
                    repositoryExplorerControl1.DefaultRepositorySettings = new DefaultRepositorySettings();
                    repositoryExplorerControl1.DefaultRepositorySettings.DatabaseConnectionString = settings.DefaultSQLRepoLocation;
                    repositoryExplorerControl1.DefaultRepositorySettings.SharepointLocation = settings.DefaultWebDavRepoAddress;
                    repositoryExplorerControl1.DefaultRepositorySettings.FileSystemSettingsLocation = settings.DefaultFSRepoSettingsLocation;
                    repositoryExplorerControl1.Active();
                    ISource source = null;
                    string x = settings.RepositoryType.ToString();
                    if (String.IsNullOrEmpty(x))
                    {
                        InitRepositories();
                        return;
                    }

                    switch (settings.RepositoryType)
                    {
                        case Lib.Objects.LocationTypeEnum.Disk:
                            source = new FileSystemSource(settings.DefaultFSRepoSettingsLocation);


                            break;
                        case Lib.Objects.LocationTypeEnum.Server:
                            try
                            {
                                // Opens the SQL repository under the current Windows domain and
                                // user. One specific error message moves the explorer into its
                                // login state for the configured location, and no source is
                                // loaded. Any other error is thrown again and reaches the outer
                                // catch.
                                source = new SqlDbSource(Environment.UserDomainName, Environment.UserName, true, settings.DefaultSQLRepoLocation);
                            }
                            catch (Exception srcEx)
                            {
                                if (srcEx.Message == "err_xx529")
                                {
                                    repositoryExplorerControl1.LoginState(settings.DefaultSQLRepoLocation);
                                }
                                else
                                {
                                    throw srcEx;
                                }
                            }
                            break;
                        case Lib.Objects.LocationTypeEnum.WebDAV:
                            // WebDAV uses the current Windows account when the setting is on, and
                            // the stored username, password and domain otherwise.
                            if (settings.WebDavUseCurrentUser)
                            {
                                source = new WebDavSource(settings.DefaultWebDavRepoAddress);
                            }
                            else
                            {
                                source = new WebDavSource(settings.WebDavUsername,
                                    settings.WebDavPassword,
                                    settings.WebDavDomain,
                                    settings.DefaultWebDavRepoAddress);
                            }
                            break;
                        default:
                            break;
                    }
                    if (source != null)
                    {
                        repositoryExplorerControl1.LoadRepository(source, null);
                    }
                }

            }
            catch (Exception exLRP)
            {

                // Any setup failure is wrapped with a repository-initialisation message and passed
                // to the engine's exception dispatcher.
                RENDARA.DispatchException(new Exception("Error occured while initializing repository.", exLRP), true);
            }

        }
        #endregion

        #region Selection handling
        /// <summary>
        /// Returns the chosen path, or null when the dialog is cancelled. The filter lists the
        /// analysis file format and three CubePlayer configuration formats, in that order.
        /// </summary>
        private string SelectFile()
        {
            string fileName = null;
            openFileDialog1.AutoUpgradeEnabled = false;
            openFileDialog1.Filter = "Analysis file|*.analysis|CubePlayer documents|*.dyndoc-cfg|CubePlayer dashboards|*.dashboard-cfg|CubePlayer static reports|*.sreport-cfg";
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                fileName = openFileDialog1.FileName;
            }
            return fileName;
        }

        #endregion selection handling
        #region Repository Explorer
        private void repositoryExplorerControl1_OnExecutionRequested(object sender, IExecutableCommand command)
        {
            ShowDocument(command);
        }

        /// <summary>
        /// Handles only load commands and ignores other command types. The entry is added to the
        /// recent list before loading, so even a failed load leaves it there. A new load command is
        /// built from the configuration and loaded. Then the first document picks the path: a
        /// control panel is remembered and shown, a repository object is opened with NavigateACC,
        /// and anything else is loaded as an analysis.
        /// </summary>
        private void ShowDocument(IExecutableCommand command)
        {
            LoadCommand lc = null;
            try
            {
                if (command is LoadCommand)
                {
                    lc = command as LoadCommand;
                    AddRecent(lc.Caption, lc.Configuration);
                    LoadCommand ldc = LoadCommand.NewLoadCommand(lc.Configuration);
                    ldc.Load();
                    ACSettings settings = RENDARA.Instance.ActiveConfiguration.AppSettings as ACSettings;
                    if (ldc.Documents.Count > 0)
                    {
                        if (ldc.Documents[0] is ControlPanel)
                        {
                            settings.LastControlPanel = lc.Configuration.Location;
                            settings.Save();
                            ShowControlPanel((ControlPanel)ldc.Documents[0]);
                            SyncMenu_ControlPanel();
                            return;
                        }
                        else if (ldc.Documents[0] is Lib.WinControls.Repository.Classes.Object)
                        {
                            Lib.WinControls.Repository.Application.NavigateACC(analysisCenterControl1,
                                (Lib.WinControls.Repository.Classes.Object)ldc.Documents[0]);
                            return;
                        }
                    }
                    analysisCenterControl1.LoadAnalysis(ldc);
                }
            }
            catch (FormatUnsupportedException)
            {
                try
                {
                    if (lc != null)
                        Process.Start(lc.Configuration.Location);
                }
                catch (Exception ex)
                {
                    ShowException(ex);

                }
            }
            catch (Exception exGen)
            {
                ShowException(exGen);
            }
        }
        #endregion Repository Explorer
        #region Control Panel Explorer
        /// <summary>
        /// The cast throws for any command that is not a LoadCommand, and the catch below shows
        /// that error. The entry goes on the recent list only after the file loads successfully.
        /// Unsupported formats are passed to the shell, the same way ShowDocument does it.
        /// </summary>
        private void controlPanelControl1_ExecutionRequested(object sender, IExecutableCommand command)
        {
            LoadCommand lc = null;
            try
            {
                lc = (LoadCommand)command;
                DocumentConfiguration config = lc.Configuration;
                this.ActiveCenter.LoadAnalysisFromFile(config.Location);
                AddRecent(lc.Caption, config);
            }
            catch (Exception ex)
            {
                if (ex is FormatUnsupportedException)
                {
                    try
                    {
                        if (lc != null)
                            Process.Start(lc.Configuration.Location);
                    }
                    catch (Exception exFU2)
                    {
                        ShowException(exFU2);
                    }
                }
                else
                    ShowException(ex);
            }
        }
        #endregion Control Panel Explorer
        #region Navvy Bar
        /// <summary>
        /// Index 0 is the navigation bar button that ShowControlPanel also selects.
        /// </summary>
        private void ShowRepositoryPanel()
        {
            c1NavBar1.SelectedButtonIndex = 0;
        }
        #endregion Navvy Bar
        #region Last used Monitor
        /// <summary>
        /// Reopens the remembered control panel. It returns false when none is stored, and true
        /// only when the first loaded document is a control panel. Load errors are shown and give
        /// false.
        /// </summary>
        private bool LoadLastControlPanel()
        {
            bool done = false;
            ACSettings settings = RENDARA.Instance.ActiveConfiguration.AppSettings as ACSettings;
            try
            {

                string lastCP = settings.LastControlPanel;
                if (string.IsNullOrEmpty(lastCP))
                    return false;
                LoadCommand ldc = LoadCommand.NewLoadCommand(lastCP);
                ldc.Load();
                if (ldc.Documents.Count > 0)
                {
                    if (ldc.Documents[0] is ControlPanel)
                    {
                        ShowControlPanel((ControlPanel)ldc.Documents[0]);
                        done = true;
                    }
                }
                // The load command is disposed once its document has been handed over. The menu is
                // synced even when no panel was shown.
                ldc.Dispose();
                SyncMenu_ControlPanel();
            }
            catch (Exception exLLCP)
            {
                ShowException(exLLCP);
            }
            return done;
        }
        #endregion Last control panel used
        #region Last Control Panel Used Handling
        /// <summary>
        /// Makes the panel active, selects navigation button 0, puts the panel's name in its header
        /// and saves the panel location as the last one used. This is why ShowDocument's own save
        /// of that setting is followed by a second save here.
        /// </summary>
        private void ShowControlPanel(ControlPanel cp)
        {
            this.controlPanelControl1.ActiveControlPanel = cp;
            c1NavBar1.SelectedButtonIndex = 0;
            c1NavBar1.SelectedPanel.Button.PanelHeader = cp.Name;
            ACSettings settings = RENDARA.Instance.ActiveConfiguration.AppSettings as ACSettings;
            settings.LastControlPanel = cp.DocumentConfiguration.Location;
            settings.Save();
        }
        #endregion Last Control Panel Used Handling
        #region Create new Analysis
        /// <summary>
        /// Loads a file picked with SelectFile. A cancelled dialog gives null, and nothing is
        /// loaded.
        /// </summary>
        private void LoadFromFile()
        {
            string fileName = SelectFile();
            if (!String.IsNullOrEmpty(fileName))
            {
                ActiveCenter.LoadAnalysisFromFile(fileName);
            }
        }
        /// <summary>
        /// Builds a new analysis on the given connection with the document factory and opens it in
        /// design mode.
        /// </summary>
        private void NewAnalysis(IConnectionData cd)
        {
            DocumentFactory df = new DocumentFactory();
            analysisCenterControl1.DesignAnalysis((IAnalysisDocumentAC)df.NewAnalysis(cd));
        }
        /// <summary>
        /// When the properties dialog is cancelled, the New menu state is synced and nothing is
        /// created. When it is confirmed, the dialog's analysis opens in design mode and the theme
        /// is applied again.
        /// </summary>
        private void NewAnalysis()
        {
            FrmAnalysisProperties frmAP = new FrmAnalysisProperties();
            if (frmAP.ShowDialog(this) != DialogResult.OK)
            {
                SyncMenu_New();
                return;
            }

            analysisCenterControl1.DesignAnalysis((IAnalysisDocumentAC)frmAP.Analysis);
            ApplyTheme();
        }
        #endregion Create new Analysis

    }
}
