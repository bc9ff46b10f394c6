/*
 * Runs a single process-wide engine: Start or Initialize creates the one Instance, picks
 * application settings for the product found from the call stack, and starts a notification
 * dispatcher and an Organizer thread. The Organizer thread runs SanjaLoop, which drains queued
 * particles, passes each executable command to the configured command handler, times it and sends
 * a completion notice through the notifier. Enqueue, Notifier, Repository, SettingsRepository and
 * GetStatus all go through Instance or Organizer, so they need Initialize to have run and Stop not
 * yet to have run. Errors flow through DispatchException to error reporting and the notifier. Many
 * static properties build folder paths under the user's Documents folder and create each folder
 * when it is read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using Calrivex.Orion.Q;
using Calrivex.Lib.Core;
using Calrivex.Lib.Extensions;
using Calrivex.Merlin;
using Calrivex.Lib.Configuration;
using Calrivex.Licensing;

namespace Calrivex.Lib
{
    [LicenseProvider(typeof(CalrivexLicenseProvider))]
    public class RENDARA : SubParticle, IDisposable
    {
        public enum ProductEnum
        {
            Suite, // Calrivex Business Intelligence Suite
            SSMS, // Business Insights for SSMS
            VS, // Business Insights for VS
            BIDS, // Business Insights for BIDS
            OFFICE, // Business Insights for Office
            WINCTRL, // Business Insights Developer Components for Windows
            WEBCTRL, // Business Insights Developer Components for Web
            SP2010, // Business Insights WebParts for SharePoint 2010
            SP2013, // Business Insights WebParts for SharePoint 2013
            PORTAL, // Business Insights Portal
            AC, // Business Insights 2
            ADE, // Business Insights 4
            SCHEDULER, // Business Insights Scheduler service
            UNDEFINED,
            ErrorReportingService,

        };

        /// <summary>
        /// Running background tasks grouped by particle id. StartTask, its continuation and
        /// StopTask all lock this dictionary itself, so every read or change of it must hold that
        /// lock.
        /// </summary>
        public static Dictionary<IPID, List<AdeTask>> AdeTasks = new Dictionary<IPID, List<AdeTask>>();

        /// <summary>
        /// Handle for one background task. StartTask replaces the default Cancelation with the
        /// token of this object's own CancelationSource, so StopTask can cancel it.
        /// </summary>
        public class AdeTask
        {
            internal Task Task;
            internal CancellationToken Cancelation = new CancellationToken();
            internal CancellationTokenSource CancelationSource = new CancellationTokenSource();
        }

        /// <summary>
        /// Lock object that serializes Stop, so two concurrent stops cannot both tear down the
        /// Organizer and notifier.
        /// </summary>
        private static object stopper = new object();
        private static CancellationTokenSource CTSource = new CancellationTokenSource();
        public static string BuildName = "0";

        /// <summary>
        /// Display names indexed by (int)Product in ProductName, so their order must match the
        /// enum's first fourteen members; for example AC is 10 and maps to "Business Insights 2",
        /// and UNDEFINED is 13 and maps to "Unknown".
        /// </summary>
        public static string[] ProductNames = {
                                                "Calrivex Business Intelligence Suite", 
                                                "Business Insights for SSMS", 
                                                "Business Insights for VS", 
                                                "Business Insights for BIDS",
                                                "Business Insights for Office",
                                                "Business Insights Developer Components for Windows",
                                                "Business Insights Developer Components for Web",
                                                "Business Insights WebParts for SharePoint 2010",
                                                "Business Insights WebParts for SharePoint 2013",
                                                "Business Insights Portal",
                                                "Business Insights 2",
                                                "Business Insights 4",
                                                "Business Insights Scheduler",
                                                "Unknown"
                                              };

        /// <summary>
        /// Backing delegate for StatusChanged; the add and remove accessors swap it without a lock.
        /// </summary>
        ExtensionStatusChanged statusChangedHandlers;
        /// <summary>
        /// The single engine. Initialize sets it and Stop sets it back to null, and IsInitialzed
        /// simply tests it.
        /// </summary>
        public static RENDARA Instance;

        /// <summary>
        /// Command queue and worker thread owner; created by Initialize, stopped and nulled by
        /// Stop.
        /// </summary>
        public static Sanja Organizer;

        /// <summary>
        /// Stores the configuration first, so even the early return for the error reporting handler
        /// leaves ActiveConfiguration set, and that case keeps whatever AppSettings the
        /// configuration already carried.
        /// </summary>
        public RENDARA(EngineConfiguration cfg)
        {
            ActiveConfiguration = cfg;

            if (cfg.CommandHandler is ErrorReportingService.ErrorReporter.Handler)
                return;

            // Called from Initialize before Instance is assigned, so Product cannot see this
            // engine and resolves the product from the call stack. Suite, VS, UNDEFINED and
            // ErrorReportingService have no case and keep the AppSettings from the configuration.
            switch (Product)
            {
                case RENDARA.ProductEnum.AC:
                    ActiveConfiguration.AppSettings = new ACSettings();
                    break;
                case RENDARA.ProductEnum.PORTAL:
                    ActiveConfiguration.AppSettings = new BIPSettings();
                    break;
                case RENDARA.ProductEnum.ADE:
                    ActiveConfiguration.AppSettings = new ADESettings();
                    break;
                case RENDARA.ProductEnum.SCHEDULER:
                    ActiveConfiguration.AppSettings = new SchedulerSettings();
                    break;
                case RENDARA.ProductEnum.OFFICE:
                    ActiveConfiguration.AppSettings = new OfficeSettings();
                    break;
                case RENDARA.ProductEnum.SP2010:
                case RENDARA.ProductEnum.SP2013:
                    ActiveConfiguration.AppSettings = new SharepointSettings();
                    break;
                case RENDARA.ProductEnum.SSMS:
                case RENDARA.ProductEnum.BIDS:
                    ActiveConfiguration.AppSettings = new MDXDesignerSettings();
                    break;
                case RENDARA.ProductEnum.WEBCTRL:
                    ActiveConfiguration.AppSettings = new BIPSettings();
                    break;
                case RENDARA.ProductEnum.WINCTRL:
                    ActiveConfiguration.AppSettings = new ACSettings();
                    break;
            }
            // Init runs on whatever AppSettings now holds, whether chosen above or supplied by the
            // caller.
            ActiveConfiguration.AppSettings.Init();
        }

        /// <summary>
        /// Holds nothing to release; tearing down the engine's threads is done by the static Stop.
        /// </summary>
        public void Dispose()
        {
        }

        public EngineConfiguration ActiveConfiguration { get; set; }

        /// <summary>
        /// Reads through Instance, so it is valid only between Initialize and Stop.
        /// </summary>
        public static NeoRepo SettingsRepository
        {
            get
            {
                return Instance.ActiveConfiguration.AppSettings.Repository;
            }
        }

        public event ExtensionStatusChanged StatusChanged
        {
            add
            {
                // Lock-free add: read the current delegate, build the combined one, and publish it
                // only if the field still holds what was read; CompareExchange returns the field's
                // actual value, and a mismatch means another thread changed it, so the loop
                // retries from that newer value.
                ExtensionStatusChanged temp1 = statusChangedHandlers;
                ExtensionStatusChanged temp2;
                do
                {
                    temp2 = temp1;
                    ExtensionStatusChanged temp3 = (ExtensionStatusChanged)Delegate.Combine(temp2, value);
                    temp1 = System.Threading.Interlocked.CompareExchange<ExtensionStatusChanged>(ref statusChangedHandlers, temp3, temp2);
                } while ((object)temp1 != (object)temp2);
            }
            remove
            {
                // Same retry loop as add, but removes the handler; removing one that was never
                // added leaves the delegate unchanged.
                ExtensionStatusChanged temp1 = statusChangedHandlers;
                ExtensionStatusChanged temp2;
                do
                {
                    temp2 = temp1;
                    ExtensionStatusChanged temp3 = (ExtensionStatusChanged)Delegate.Remove(temp2, value);
                    temp1 = System.Threading.Interlocked.CompareExchange<ExtensionStatusChanged>(ref statusChangedHandlers, temp3, temp2);
                } while ((object)temp1 != (object)temp2);
            }
        }

        /// <summary>
        /// Forwards to the active configuration, so reading or setting it before Initialize
        /// dereferences a null Instance and throws.
        /// </summary>
        public static NotificationDispatcher Notifier
        {
            get
            {
                return Instance.ActiveConfiguration.Notifier;
            }
            set
            {
                Instance.ActiveConfiguration.Notifier = value;
            }
        }

        /// <summary>
        /// Like Notifier, this is only usable while an engine is initialized.
        /// </summary>
        public static IRepositoryEngine Repository
        {
            get
            {
                return Instance.ActiveConfiguration.Repository;
            }
            set
            {
                Instance.ActiveConfiguration.Repository = value;
            }
        }

        /// <summary>
        /// Reading RepositoryFolder creates that folder if missing before the file-system source is
        /// built over it.
        /// </summary>
        private void InitDefaultRepository()
        {
            var fso = new FileSystemSource(RepositoryFolder);
            var repo = new NeoRepo(new RepositorySettings(fso));
        }

        /// <summary>
        /// Teardown order is Organizer first, then the command handler and notifier, so the worker
        /// stops before the objects it calls are cleared. The handler and notifier are only cleared
        /// when an Organizer exists, but Instance is nulled in every initialized case.
        /// </summary>
        public static void Stop()
        {
            lock (stopper)
            {
                if(!IsInitialzed)
                    return;

                if (Organizer != null)
                {
                    Organizer.Stop();
                    Organizer = null;

                    if (Instance != null)
                    {
                        Instance.ActiveConfiguration.CommandHandler = null;
                        if (Instance.ActiveConfiguration.Notifier != null)
                        {
                            Instance.ActiveConfiguration.Notifier.Stop();
                            Instance.ActiveConfiguration.Notifier = null;
                        }
                    }
                }
                Instance = null;
            }
        }

        /// <summary>
        /// True from Initialize until Stop.
        /// </summary>
        public static bool IsInitialzed
        {
            get
            {
                return !(Instance == null);
            }
        }

        /// <summary>
        /// This builds a default configuration with local error logging, and server error logging to
        /// the configured ErrorReportingUri, then delegates to Initialize. It throws if an engine is
        /// already running.
        /// </summary>
        public static RENDARA Start(ICommandHandler cmdHandlers, NotificationDelegate notificationMethod)
        {
            Utility.Log("RENDARA: Starting with repository store '{0}'", RepositoryFolder);

            // AutoStart is not set here, so whether the notifier and Organizer thread start
            // depends on EngineConfiguration's default for it.
            EngineConfiguration cfg = new EngineConfiguration()
            {
                CommandHandler = cmdHandlers,
                Repository = new Calrivex.Lib.RendaraRepository(),
                NotificationMethod = notificationMethod,
                ExceptionLoggingLocalFile = BaseFolder + "Errors.log",
                ExceptionLoggingToServerEnabled = true,
                ExceptionLoggingUri = ErrorReportingUri
            };
            return Initialize(cfg);
        }
        /// <summary>
        /// Call order matters: reject a second engine, construct it, start the notifier, then
        /// create the Organizer. The Organizer is created even when AutoStart is off, so Enqueue
        /// still works, but nothing drains its queue until a thread is started.
        /// </summary>
        public static RENDARA Initialize(EngineConfiguration cfg)
        {
            Utility.Log("RENDARA: Initializing.");

            if (Instance != null)
                throw new Exception("Multiple RENDARA initializations are not supported.");

            // Instance is assigned only after the constructor returns, which is why product
            // detection during construction relies on the stack.
            Instance = new RENDARA(cfg);

            // Start notification process - this is what we always want - single notification thread.
            if (cfg.AutoStart && Instance.ActiveConfiguration.NotificationMethod != null)
            {
                Instance.ActiveConfiguration.Notifier = new NotificationDispatcher(Instance.ActiveConfiguration.NotificationMethod);
                Instance.ActiveConfiguration.Notifier.Start();
            }

            Organizer = new Sanja();
            // The name becomes the key under which GetStatus records the Organizer's own state.
            Organizer.Name = Organizer.GetType().Name;

            if(cfg.AutoStart)
                Organizer.Start(new ParameterizedThreadStart(SanjaLoop));
            
            Utility.Log("RENDARA: Initialized.");

            return Instance;
        }

        private void Organizer_StatusChanged(IExtensionState newStatus)
        {
            FireStatusChanged(newStatus);
        }

        /// <summary>
        /// Invokes every subscribed handler in order; with no subscribers nothing happens.
        /// </summary>
        private void FireStatusChanged(IExtensionState e)
        {
            if (statusChangedHandlers != null)
                statusChangedHandlers(e);
        }

        /// <summary>
        /// Builds a fresh state tree on each call: this engine's identity plus the Organizer's
        /// status nested under its name, so it needs a live Organizer.
        /// </summary>
        public IExtensionState GetStatus()
        {
            var s = new ExtensionState(GetType().Name, Identification.ToString(), Caption, Description);

            s.AddState(Organizer.Name, Organizer.GetStatus());

            return s;
        }

        /// <summary>
        /// Each call rebuilds the full status via GetStatus.
        /// </summary>
        public override string ToString()
        {
            var s = GetStatus();
            return s.ToString();
        }

        /// <summary>
        /// Placeholders are 0 particle key, 1 Organizer type, 2 particle type, 3 hash code and 4
        /// caption, giving a line like "RENDARA: Ns.Cmd#1234 'Load' with pid 'k1' enqueued into
        /// Organizer (Ns.Sanja)." The Organizer must exist, so this fails before Initialize or
        /// after Stop.
        /// </summary>
        public static void Enqueue(ISubParticle p)
        {
            Utility.Log(string.Format("RENDARA: {2}#{3} '{4}' with pid '{0}' enqueued into Organizer ({1}).",
                                      p.Identification.Key,
                                      Organizer.GetType().FullName,
                                      p.GetType().FullName,
                                      p.GetHashCode(),
                                      p.Caption
                                     )
                       );
            
            Organizer.Enqueue(p);
        }


        /// <summary>
        /// Starts a long-running background action for a particle and tracks it under the
        /// particle's id, so several tasks per id can run and be cancelled together by StopTask.
        /// </summary>
        public static void StartTask(ISubParticle p, Action<object> ExecuteInternal)
        {
            lock (AdeTasks)
            {
                List<AdeTask> list;

                // Gets or creates the id's list while the lock is held, so two calls for the same
                // id share one list.
                if (AdeTasks.ContainsKey(p.Identification))
                {
                    list = AdeTasks[p.Identification];
                }
                else
                {
                    list = new List<AdeTask>();
                    AdeTasks.Add(p.Identification, list);
                }

                AdeTask task = new AdeTask();
                // Every task receives its own token, so cancelling it affects only that task.
                task.Cancelation = task.CancelationSource.Token;

                // The AdeTask itself is passed as the action's state, which is how ExecuteInternal
                // reaches its token; cancelling before the action starts leaves the task Canceled
                // without running it.
                task.Task = Task.Factory.StartNew(ExecuteInternal, task, task.Cancelation, TaskCreationOptions.LongRunning, TaskScheduler.Default);
                // The cleanup runs for any ending, including fault or cancellation, and drops the
                // id from the dictionary once its last task is gone. It is scheduled through
                // TaskScheduler.FromCurrentSynchronizationContext, which throws when the calling
                // thread has no synchronization context, so StartTask must be called from such a
                // thread.
                task.Task.ContinueWith(t =>
                    {
                        lock (AdeTasks)
                        {
                            AdeTasks[p.Identification].Remove(task);
                            if (AdeTasks[p.Identification].Count == 0)
                                AdeTasks.Remove(p.Identification);
                        }

                    }, TaskScheduler.FromCurrentSynchronizationContext());

                // Adding while still holding the lock means the continuation, which waits for the
                // same lock, always finds the task in the list when it removes it.
                list.Add(task);
            }
        }

        /// <summary>
        /// Requests cancellation for every task of the id; an unknown id does nothing. Cancellation
        /// is cooperative: a running action stops only if it checks its token, and the tasks stay
        /// listed until their continuations remove them.
        /// </summary>
        public static void StopTask(IPID id)
        {
            lock (AdeTasks)
            {
                List<AdeTask> list = new List<AdeTask>();
                if (AdeTasks.ContainsKey(id))
                {
                    list = AdeTasks[id];
                    foreach (AdeTask task in list)
                    {
                        task.CancelationSource.Cancel();
                    }
                }
            }
        }

        public static void TaskCompleted()
        { 
            
        }

        /// <summary>
        /// Thread body for the Organizer. It runs until the Organizer's Shutdown flag is set,
        /// handing each queued executable command to the command handler in order, one at a time.
        /// </summary>
        public static void SanjaLoop(object args)
        {
            try
            {
                Sanja s = (Sanja)args;

                IPID Identification = s.Identification;
                ISubParticle org = null;

                s.Running = true;

                while (!s.Shutdown)
                {
                    // The 50 ms wait means Shutdown is checked at least that often even when
                    // nothing is queued.
                    if (s.Events.QueuedForOutput.WaitOne(50, false))
                    {
                        // The event is reset before the drain, so an item enqueued during the drain
                        // signals again. Items that are not IExecutableCommand are dequeued and dropped.
                        s.Events.QueuedForOutput.Reset();
                        // Drains until Dequeue returns null, so one signal can process many items.
                        while ((org = s.Dequeue()) != null)
                        {
                            try
                            {
                                if (org is IExecutableCommand)
                                {
                                    // Times only the HandleCommand call; the duration goes into
                                    // both the log line and the completion notice.
                                    HPC t = new HPC();

                                    t.Start();

                                    IExecutableCommand cmd = (IExecutableCommand)org;

                                    // The handler's boolean result is passed on unchanged as the
                                    // command's success flag.
                                    var cmdV = Instance.ActiveConfiguration.CommandHandler.HandleCommand(cmd);

                                    t.Stop();

                                    // Both branches log the same line apart from TRUE or FALSE;
                                    // placeholders are 0 handler type, 1 command type, 2 pid and 3
                                    // duration.
                                    if (!cmdV)
                                        Utility.Log(string.Format("RENDARA.SanjaLoop: t={3} {0}.HandleCommand('{1} pid={2}') = FALSE",
                                                                   Instance.ActiveConfiguration.CommandHandler.GetType().Name,
                                                                   org.GetType().Name,
                                                                   org.Identification,
                                                                   t.Duration
                                                                 )
                                                   );
                                    else
                                        Utility.Log(string.Format("RENDARA.SanjaLoop: t={3} {0}.HandleCommand('{1} pid={2}') = TRUE",
                                                                   Instance.ActiveConfiguration.CommandHandler.GetType().Name,
                                                                   org.GetType().Name,
                                                                   org.Identification,
                                                                   t.Duration
                                                                 )
                                                   );

                                    // Needs a non-null notifier. A failure here reaches
                                    // DispatchException, which rethrows when no notifier is
                                    // available, and that rethrow leaves the drain and ends the
                                    // loop through the outer catch.
                                    Instance.ActiveConfiguration.Notifier.Enqueue(new ExecutionCompletedCommand(cmd, cmdV, t.Duration));
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failing command does not stop the drain unless
                                // DispatchException itself throws.
                                DispatchException(ex);
                            }
                        }
                    }
                }
                // These two steps run only when the loop exits through Shutdown; an exception goes
                // straight to the outer catch and skips them.
                s.ShutdownDone.Set();
                s.Running = false;
            }
            catch (Exception ex)
            {
                // An error here stops the whole Organizer.
                Utility.E(ex, true);
            }

            // Whether the loop ended by shutdown or by error, the engine is torn down if it is
            // still initialized, so a crash here leaves IsInitialzed false.
            if (IsInitialzed)
                Stop();

            Utility.Log(string.Format("RENDARA.SanjaLoop: ended."));
        }

        /// <summary>
        /// Wrapping in UserException routes the error past error reporting, so it only reaches the
        /// notifier or is rethrown.
        /// </summary>
        public static void DispatchUserException(Exception ex, bool rethrowOnNotificationUnavailable = true)
        {
            if (ex is UserException)
                DispatchException(ex, rethrowOnNotificationUnavailable);
            else
                DispatchException(new UserException(ex), rethrowOnNotificationUnavailable);
        }

        /// <summary>
        /// Non-user exceptions are reported, then every exception goes to the notifier as a
        /// LiteralCommand when one exists; otherwise it is rethrown unless the caller passes false.
        /// </summary>
        public static void DispatchException(Exception ex, bool rethrowOnNotificationUnavailable = true)
        {
            // Report all non-user exceptions to the error reporting service...
            if (!(ex is UserException))
            {
                // The product label sent with each report is the fixed text "UNKNOWN", not the
                // detected product.
                var p = "UNKNOWN";
                // Reading BaseFolder creates the base folder if needed; the reporter is given its
                // logs subfolder.
                ErrorReportingClientWrapper.ErrorReporter er = new ErrorReportingClientWrapper.ErrorReporter(BaseFolder + "logs\\");

                // Without an engine, the report still goes to the configured service address with
                // server logging on.
                if (Instance != null && Instance.ActiveConfiguration != null)
                {
                    er.StoreExceptionDataAsync(ex, p, Instance.ActiveConfiguration.ExceptionLoggingUri, Instance.ActiveConfiguration.ExceptionLoggingToServerEnabled);
                }
                else
                {
                    er.StoreExceptionDataAsync(ex, p, ErrorReportingUri, true);
                }
            }

            if (IsInitialzed && Instance.ActiveConfiguration.Notifier != null)
            {
                Instance.ActiveConfiguration.Notifier.Enqueue(new LiteralCommand(ex));
            }
            else if(rethrowOnNotificationUnavailable)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Not cached: every read walks the current thread's stack, so callers such as ProductName,
        /// ProductUrl, LegalUrl and the registry setting repeat this work, and the result depends
        /// on the call path that reads it.
        /// </summary>
        public static ProductEnum Product
        {
            get
            {
                if (Instance != null && Instance.ActiveConfiguration.CommandHandler is ErrorReportingService.ErrorReporter.Handler)
                    return ProductEnum.ErrorReportingService;

                // Textual checks run before the assembly scan, so a matching namespace anywhere on
                // the stack wins, with the SharePoint check first.
                StackTrace st = new StackTrace();
                string s = st.ToString();
                if (s.Contains("Calrivex.SharePoint.BusinessInsights"))
                    return ProductEnum.SP2013;
                else if (s.Contains("SchedulerClient") || s.Contains("SchedulerService"))
                    return ProductEnum.SCHEDULER;
                else
                {
                    var currentAssembly = System.Reflection.Assembly.GetExecutingAssembly();

                    // This keeps only the assemblies on the stack that reference this library
                    // directly. Duplicates are dropped, and the outermost product among them is
                    // taken as the host.
                    var referencingAssemblies = st.GetFrames().Select(x => x.GetMethod().ReflectedType.Assembly).Distinct().Where(
                            x => x.GetReferencedAssemblies().Any(y => y.FullName == currentAssembly.FullName));
                    var ms = referencingAssemblies.Last();
                    // The match is on the assembly's name: this build carries neither the
                    // products' version numbers nor their signing key. A program that itself
                    // references this library around a product (a test, an example host) is
                    // passed over for the product it runs.
                    foreach (var a in referencingAssemblies.Reverse())
                    {
                        // Example: frames from this library, then the WinControls assembly, then
                        // an executable named "Business Insights 2". Both of the latter reference
                        // this library; reversed, the executable comes first, so the result is AC
                        // rather than WINCTRL.
                        switch (a.GetName().Name)
                        {
                            case "Business Insights 4":
                                return ProductEnum.ADE;
                            case "Business Insights 2":
                                return ProductEnum.AC;
                            case "Business Insights Portal":
                                return ProductEnum.PORTAL;
                            case "Calrivex.Lib.WebControls":
                                return ProductEnum.WEBCTRL;
                            case "Calrivex.Lib.WinControls":
                                return ProductEnum.WINCTRL;
                            case "Calrivex.MdxDesigner":
                                return ProductEnum.SSMS;
                        }
                    }
                    // Last fallback, reached when no known assembly name matched: a stack that
                    // passes through RENDARA.Start is treated as WINCTRL, so an engine started via
                    // Start in an unrecognized host still resolves.
                    if (s.Contains("Calrivex.Lib.WinControls") || s.Contains("Calrivex.Lib.RENDARA.Start"))
                        return ProductEnum.WINCTRL;
                    else
                        throw new Exception("BusinessInsights Product Information is unavailable.");
                }
            }
        }

        /// <summary>
        /// Example: with Product PORTAL (9) this returns "Business Insights Portal".
        /// </summary>
        static public string ProductName
        {
            get
            {
                return ProductNames[(int)Product];
            }
        }

        /// <summary>
        /// Address of the error reporting service, from the "ErrorReportingUri" application setting.
        /// Without it, exceptions are only written to the error log in the logs folder.
        /// </summary>
        static public string ErrorReportingUri
        {
            get
            {
                // ConfigurationManager returns null when the key is absent, and that null is
                // passed on as the reporting address.
                return System.Configuration.ConfigurationManager.AppSettings["ErrorReportingUri"];
            }
        }

        /// <summary>
        /// Ends with a slash, so the properties built on it append paths without adding one.
        /// </summary>
        static public string BaseUrl
        {
            get
            {
                return "http://www.product-site.example/"; 
            }
        }

        static public string HelpUrlBase
        {
            get
            {
                return BaseUrl + "help/";
            }
        }

        static public string ProductUrl
        {
            get
            {
                // Spaces become underscores, so PORTAL gives "Business_Insights_Portal/" after the
                // base; it inherits Product's stack walk and can throw with it.
                return BaseUrl + ProductName.Replace(" ", "_") + "/";
            }
        }

        static public string BaseUrlGarroTix
        {
            get
            {
                return "http://www.vendor-site.example/";
            }
        }

        /// <summary>
        /// The help properties append fixed paths to HelpUrlBase; the ENG and HR variants differ
        /// only in the path's language suffix.
        /// </summary>
        static public string ACHelpUrlENG
        {
            get
            {
                return HelpUrlBase + "H_ACNetHelp/NetHelp/default.htm";
            }
        }

        static public string ACHelpUrlHR
        {
            get
            {
                return HelpUrlBase + "H_ACNetHelp_HR/NetHelp/default.htm";
            }
        }



        static public string MDXDesignerHelpHR
        {
            get
            {
                return HelpUrlBase + "H_MDXdesignerNetHelp_HR/NetHelp/default.htm";
            }
        }

        static public string MDXDesignerHelpENG
        {
            get
            {
                return HelpUrlBase + "H_MDXdesignerNetHelp/NetHelp/default.htm";
            }
        }

        static public string SchedulerHelpENG
        {
            get
            {
                return HelpUrlBase + "H_SchNetHelp/NetHelp/default.htm";
            }
        }

        static public string SchedulerHelpHR
        {
            get
            {
                return HelpUrlBase + "H_SchNetHelp_HR/NetHelp/default.htm";
            }
        }

        static public string ADEHelpEng
        {
            get
            {
                return HelpUrlBase + "H_ADENetHelp/NetHelp/default.htm";    
            }
        }

        /// <summary>
        /// Checks the auto update configuration in the Windows registry.
        /// Registry access problems are ignored; the getter then returns true.
        /// </summary>
        static public bool ProductAutomaticUpdate
        {
            get
            {
                // Starts as true, so any exception below, including Product failing to resolve,
                // makes the getter report automatic updates as on.
                bool up = true;
                try
                {
                    Microsoft.Win32.RegistryKey tRegSoft = Microsoft.Win32.Registry.CurrentUser;

                    // Works under HKEY_CURRENT_USER\Software in a subkey named after the display
                    // product name, creating that subkey when absent, so even a read can write to
                    // the registry.
                    Microsoft.Win32.RegistryKey tRegSoftS = tRegSoft.OpenSubKey("Software", true);

                    Microsoft.Win32.RegistryKey tRegApp = null;
                    object tRet = null;
                    // Example: for AC the value named "AutoUpdate Business Insights 2" is read
                    // under Software\Business Insights 2.
                    string app_registry_key_name = "AutoUpdate " + ProductName;
                    if (tRegSoftS.GetSubKeyNames().Contains(ProductName))
                        tRegApp = tRegSoftS.OpenSubKey(ProductName, true);
                    else
                        tRegApp = tRegSoftS.CreateSubKey(ProductName);

                    tRet = tRegApp.GetValue(app_registry_key_name);

                    // A missing value is seeded with true. The registry stores a bool as its text,
                    // and Convert.ToBoolean turns "True" back into true.
                    if (tRet == null)
                    {
                        tRegApp.SetValue(app_registry_key_name, true);
                        tRet = tRegApp.GetValue(app_registry_key_name);
                    }
                    up = Convert.ToBoolean(tRet);
                }

                catch
                {
                }

                return up;
            }

            set
            {
                // Failures are swallowed, so a caller cannot tell whether the new setting was
                // saved.
                try
                {

                    Microsoft.Win32.RegistryKey tRegSoft = Microsoft.Win32.Registry.CurrentUser;
                    Microsoft.Win32.RegistryKey tRegSoftS = tRegSoft.OpenSubKey("Software", true);

                    Microsoft.Win32.RegistryKey tRegApp = null;
                    string app_registry_key_name = "AutoUpdate " + ProductName;

                    if (tRegSoftS.GetSubKeyNames().Contains(ProductName))
                        tRegApp = tRegSoftS.OpenSubKey(ProductName, true);
                    else
                        tRegApp = tRegSoftS.CreateSubKey(ProductName);

                    tRegApp.SetValue(app_registry_key_name, value);

                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Every read checks for the folder under the user's Documents folder and creates it if
        /// missing; the folder properties below build on this one, so reading any of them also
        /// ensures the base folder exists.
        /// </summary>
        static public string BaseFolder
        {
            get
            {
                var p = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\CPBIS\\";  

                if (!System.IO.Directory.Exists(p))
                    System.IO.Directory.CreateDirectory(p);

                return p;
            }
        }

        static public string LicenseFolder
        {
            get
            {
                var p = BaseFolder + "License\\";

                if (!System.IO.Directory.Exists(p))
                    System.IO.Directory.CreateDirectory(p);

                return p;
            }
        }

        static public string RepositoryFolder
        {
            get
            {
                var p = BaseFolder + "Repository\\";

                if (!System.IO.Directory.Exists(p))
                    System.IO.Directory.CreateDirectory(p);

                return p;
            }
        }

        static public string StylesFolder
        {
            get
            {
                var p = BaseFolder + "Styles\\";

                if (!System.IO.Directory.Exists(p))
                    System.IO.Directory.CreateDirectory(p);

                return p;
            }
        }

        static public string FileSystemSettingsFolder
        {
            get
            {
                var p = BaseFolder + "Settings\\";

                if (!System.IO.Directory.Exists(p))
                    System.IO.Directory.CreateDirectory(p);

                return p;
            }
        }

        static public string GeoDataFolder
        {
            get
            {
                var p = BaseFolder + "GeoData\\";

                if (!System.IO.Directory.Exists(p))
                    System.IO.Directory.CreateDirectory(p);

                return p;
            }
        }

        /// <summary>
        /// Nested under GeoDataFolder, so one read ensures both levels exist.
        /// </summary>
        static public string GeoDataFolderSvgMaps
        {
            get
            {
                var p = GeoDataFolder + "svgMaps\\";

                if (!System.IO.Directory.Exists(p))
                    System.IO.Directory.CreateDirectory(p);

                return p;
            }
        }

        /// <summary>
        /// Root for the MG subfolders below; each of them reads this property, which in turn reads
        /// BaseFolder.
        /// </summary>
        static public string MGConfig
        {
            get
            {
                var p = BaseFolder + "MG\\";

                if (!System.IO.Directory.Exists(p))
                    System.IO.Directory.CreateDirectory(p);

                return p;
            }
        }

        static public string MGConfigBar
        {
            get
            {
                var p = MGConfig + "bar\\";

                if (!System.IO.Directory.Exists(p))
                    System.IO.Directory.CreateDirectory(p);

                return p;
            }
        }

        static public string MGConfigBarHorizontal
        {
            get
            {
                var p = MGConfig + "bar_horizontal\\";

                if (!System.IO.Directory.Exists(p))
                    System.IO.Directory.CreateDirectory(p);

                return p;
            }
        }

        static public string MGConfigDataBar
        {
            get
            {
                var p = MGConfig + "data_bar\\";

                if (!System.IO.Directory.Exists(p))
                    System.IO.Directory.CreateDirectory(p);

                return p;
            }
        }

        static public string MGConfigDataBarPercent
        {
            get
            {
                var p = MGConfig + "data_bar_percent\\";

                if (!System.IO.Directory.Exists(p))
                    System.IO.Directory.CreateDirectory(p);

                return p;
            }
        }

        static public string MGConfigLine
        {
            get
            {
                var p = MGConfig + "line\\";

                if (!System.IO.Directory.Exists(p))
                    System.IO.Directory.CreateDirectory(p);

                return p;
            }
        }

        static public string MGConfigPin
        {
            get
            {
                var p = MGConfig + "pin\\";

                if (!System.IO.Directory.Exists(p))
                    System.IO.Directory.CreateDirectory(p);

                return p;
            }
        }


        /// <summary>
        /// Unlike the folder properties around it, this only builds the path and does not create
        /// the Local Repository folder, though reading RepositoryFolder still creates its parent.
        /// </summary>
        public static string DefaultLocalRepositoryLocation
        {
            get
            {
                return RepositoryFolder + "Local Repository\\";
            }
        }

        public static string DefaultLocalRepositorySettingsLocation
        {
            get
            {
                var p = RepositoryFolder + "RepositorySettings\\";  

                if (!System.IO.Directory.Exists(p))
                    System.IO.Directory.CreateDirectory(p);

                return p;
            }
        }
        /// <summary>
        /// Uses the enum member name, so PORTAL yields "product=PORTAL" rather than the display
        /// name, and it inherits Product's stack walk and its exception.
        /// </summary>
        public static string LegalUrl
        {
            get
            {
                return string.Format("{0}/product_legal.aspx?product={1}", BaseUrl, Product.ToString());
            }
        }
    }
}
