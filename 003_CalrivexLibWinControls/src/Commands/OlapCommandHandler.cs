/*
 * Dispatches queued commands by their concrete type. HandleCommand picks a route for each: running
 * it directly, handing it to the window or control that is its target, sending it to the notifier,
 * or loading and re-queueing it through RENDARA; it returns whether the type was recognized.
 * Loading takes two passes: a LoadCommand not yet executed is loaded and queued again, and on its
 * return its ExecuteCommands are queued to fill the window. Each of those then runs and hands its
 * executable to a viewer or window. Windows are made and shown through the static FormCreate and
 * FormShow delegates.
 */
using System;
using System.Collections.Generic;
using Calrivex.Lib.Extensions;
using System.Windows.Forms;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Objects;
using Calrivex.Lib.WinControls.Viewers;
using Calrivex.Lib.WinControls.Commands.Mdx;
using Calrivex.Orion.Documents;
using Calrivex.Lib.Layout;

namespace Calrivex.Lib.WinControls.Commands
{
    public class OlapCommandHandler : List<ICommandHandler>, ICommandHandler
    {
        /// <summary>
        /// Set by the host; while it is unset CreateWindow returns null and CreateReportWindow
        /// throws.
        /// </summary>
        public static NewDocumentFormDelegate FormCreate;
        /// <summary>
        /// While this is unset, ShowWindow does nothing.
        /// </summary>
        public static ShowDocumentFormDelegate FormShow;

        public OlapCommandHandler()
            : base()
        {
        }

        /// <summary>
        /// Returns false only for command types not listed below; a recognized command returns true
        /// even when its handling threw, because the exception is caught and sent to the notifier.
        /// </summary>
        public bool HandleCommand(IExecutableCommand cmd)
        {
            // Starts true so that recognized branches and caught exceptions both count as handled;
            // only the final else clears it.
            bool handled = true;
            try
            {
                // Commands already in error go straight to the notifier and count as handled, so
                // they are disposed below. An export is asked for anew each time (its viewer keeps
                // one command), so it runs whatever its last run ended in.
                if (cmd.CommandStatus == CommandStatusEnum.Error && !(cmd is ExportCommand))
                {
                    Utility.Log(String.Format("OHC: CommandStatus=ERROR Command: {0} '{1}' pid={2}", cmd, cmd.Caption, cmd.Identification), new object[] { });
                    Notify(cmd);
                    return true;
                }

                Utility.Log(String.Format("OHC: handling command: {0} '{1}' pid={2}", cmd, cmd.Caption, cmd.Identification), new object[] { });

                if (cmd is ShowDocumentWindowCommand)
                {
                    ShowDocumentWindow(cmd);
                }
                else if (cmd is DuplicateDocumentCommand || cmd is ExportCommand || cmd is PrintPreviewCommand)
                {
                    // An export shows the save dialog: it runs on its viewer's thread, which draws
                    // the window, as the viewer's own dialogs do (ExecuteAtTarget).
                    Control viewer = cmd is ExportCommand ? cmd.Target as Control : null;
                    // Control.Invoke blocks until the export has run on the viewer's thread, so
                    // the disposal below happens only afterwards.
                    if (viewer != null && viewer.InvokeRequired)
                        viewer.Invoke(new Func<object, object>(cmd.Execute), new object[] { null });
                    else
                        cmd.Execute(null);
                }
                else if (cmd is DuplicateCommand)
                {
                    cmd.Execute("Duplicate");
                }
                else if (cmd is ChangeParameterCommand)
                {
                    ChangeParameter(cmd);
                }
                else if (cmd is LoadCommand)
                {
                    LoadDocument(cmd);
                }
                else if (cmd is ChangeReportConfigurationCommand || cmd is SetGraphTypeCommand || cmd is SetVisualizationCommand)
                {
                    // These are ExecuteCommands that change the report instead of running it.
                    ExecuteAtTarget(cmd);
                }
                else if (cmd is CancelExecutionCommand)
                {
                    CancelExecution(cmd);
                }
                else if (cmd is RequeryCommand)
                {
                    // RequeryCommand, like the report-changing commands above, derives from
                    // ExecuteCommand, so these branches must stay above the ExecuteCommand branch
                    // or they would be run as plain executes.
                    Requery(cmd);
                }
                else if (cmd is ExecuteCommand)
                {
                    Execute(cmd);
                }
                else if (cmd is MdxTransformCommandBase)
                {
                    TransformMdx(cmd);
                }
                else if (cmd is LiteralCommand)
                {
                    // A LiteralCommand is not run; it is put on the notifier queue as is.
                    Notify(cmd);
                } else if (cmd is CreateNewDocumentCommand )
                {
                    // These three run directly on the thread calling HandleCommand, with a null
                    // argument.
                    cmd.Execute(null);
                } else if (cmd is ShowPropertiesCommand){
                    cmd.Execute(null);
                } else if (cmd is ChangeLayoutCommand) {
                    cmd.Execute(null);
                }
                else if (cmd is HistoryCommand || cmd is ChangePanelOrientationCommand || cmd is CreateNewDocumentWindow
                    || cmd is OpenDocumentCommand || cmd is ShowDocumentInNewTabPage || cmd is ShowSelectionAsGraph
                    || cmd is NoOperationCommand || cmd is DesignCommand || cmd is EditCommand
                    || cmd is CommandCollection || cmd is MdxTransformCommands)
                {
                    // The target decides where these run; see ExecuteAtTarget.
                    ExecuteAtTarget(cmd);
                }
                else
                {
                    // Unrecognized commands are neither run nor disposed, and the caller learns
                    // this from the false result.
                    handled = false;
                }
            }
            catch (Exception ex)
            {
                // The exception is wrapped in a LiteralCommand and queued to the notifier instead
                // of being rethrown; handled stays true.
                Notify(new LiteralCommand(ex));
            }
            // Disposal covers every command that reached a branch, including one whose handling
            // threw.
            if (handled)
                // only cast if handled!
                if (cmd is IDisposable)
                    ((IDisposable)cmd).Dispose();
            return handled;
        }

        private void TransformMdx(IExecutableCommand cmd)
        {

            if (cmd is MdxTransformCommandBase)
            {
                MdxTransformCommandBase tc = (MdxTransformCommandBase)cmd;
                tc.Execute(null);
                // The transform runs synchronously first; then a RequeryCommand for the
                // transform's executable is queued with the same target, so the query runs again
                // afterwards.
                RENDARA.Enqueue(new RequeryCommand(tc.Executable) { Target = cmd.Target });
            }
        }

        /// <summary>
        /// A document window or the analysis center runs the command on its own thread; any other
        /// target is handed to the command.
        /// </summary>
        private void ExecuteAtTarget(IExecutableCommand cmd)
        {
            // The IDocumentOperations test comes first, so a target implementing it is never
            // treated as an AnalysisCenterControl. Any other target is run on the calling thread
            // and receives its own target as argument.
            if (cmd.Target is IDocumentOperations)
                ((IDocumentOperations)cmd.Target).ExecuteCommand(cmd);
            else if (cmd.Target is AnalysisCenterControl)
                ((AnalysisCenterControl)cmd.Target).ExecuteCommand(cmd);
            else
                cmd.Execute(cmd.Target);
        }

        /// <summary>
        /// Both Notify overloads queue onto the active configuration's notifier, so RENDARA's
        /// instance and its active configuration must already exist.
        /// </summary>
        internal static void Notify(Exception ex)
        {
            RENDARA.Instance.ActiveConfiguration.Notifier.Enqueue(new LiteralCommand(ex));
        }

        internal static void Notify(IExecutableCommand cmd)
        {
            RENDARA.Instance.ActiveConfiguration.Notifier.Enqueue(cmd);
        }

        private void ShowDocumentWindow(IExecutableCommand cmd)
        {
            IExecutableCommand loadCommand = null;

            ShowDocumentWindowCommand showCommand = (ShowDocumentWindowCommand)cmd;
            // The command gets or makes its window and hands it the load command.
            if (showCommand.Executable == null)
                showCommand.Execute();
            // Pointing the window's load command at the window makes the queued load come back to
            // LoadDocument with a window as target, which is the case that fills it.
            if (showCommand.Executable is IDocumentWindow)
            {
                loadCommand = ((IDocumentWindow)showCommand.Executable).LoadCommand;
                loadCommand.Target = showCommand.Executable;
            }
            else
            {
                Form f = ((Form)showCommand.Executable);
                IDocumentWindow dw = ((IDocumentWindow)f);
                ShowWindow(f);
                loadCommand = dw.LoadCommand;
            }
            // The load is queued rather than run, so HandleCommand processes it later as a
            // LoadCommand.
            RENDARA.Enqueue(loadCommand);
        }

        /// <summary>
        /// Looks for an open document window by the key of the parameter's parent. With none open,
        /// the change goes to the target if it is an AnalysisViewerControl and is otherwise
        /// dropped.
        /// </summary>
        private void ChangeParameter(IExecutableCommand cmd)
        {
            ChangeParameterCommand cpc = (ChangeParameterCommand)cmd;
            // Any window found must be a FrmDocument, since this cast throws otherwise.
            Forms.FrmDocument window = (Forms.FrmDocument)GetDocumentWindow(cpc.Parameter.Parent.Key);
            if (window == null)
            {
                if (cpc.Target != null)
                {
                    if (cpc.Target is AnalysisViewerControl)
                    {
                        ((AnalysisViewerControl)cpc.Target).ChangeParameter(cpc.Parameter);
                    }
                }
            }
            else
            {
                window.ChangeParameter(cpc.Parameter);
            }
        }

        private void Execute(IExecutableCommand cmd)
        {
            try
            {
                ExecuteCommand ec = (ExecuteCommand)cmd;
                // The command runs its executable here, on the engine's thread; a failed run has
                // already been dispatched and shows nothing. A dashboard is only initialized: the
                // viewer that shows it queues one command per report, which runs that report.
                if (ec.Executable is DashBoard)
                    ((DashBoard)ec.Executable).Initialize(ec);
                else if (ec.Executable is IExecuteProvider && ec.CommandStatus != CommandStatusEnum.Executed)
                {
                    ec.Execute();
                    if (ec.CommandStatus == CommandStatusEnum.Error || ec.CommandStatus == CommandStatusEnum.Aborted)
                        return;
                }
                // A command already Executed skips the run above and is only handed on here. The
                // executable goes to the target when that provides an executable, else to the
                // center's selected viewer, else to an open document window with a matching
                // executable key; with no such window the result is not shown.
                if (ec.Target is IExecutableProvider)
                {
                    IExecutableProvider epa = (IExecutableProvider)ec.Target;
                    epa.Executable = ec.Executable;
                }
                else if (ec.Target is AnalysisCenterControl)
                {
                    ((IExecutableProvider)((AnalysisCenterControl)ec.Target).SelectedViewer).Executable = ec.executable;
                }
                else
                {
                    IDocumentWindow window = null;

                    // The match is by the executable's key against each open window's loaded
                    // executable key; see GetDocumentWindow.
                    window = GetDocumentWindow(ec.Executable.Key);

                    if (window != null)
                        ((IExecutableProvider)window).Executable = ec.Executable;
                }
            }
            catch (ObjectDisposedException)
            {
                // the object is disposed, but probably replaced too
                // so no exception is thrown
            }
            catch (Exception ex)
            {
                // Failures here are notified locally and never reach HandleCommand's catch.
                Notify(new LiteralCommand(ex));
            }

        }

        /// <summary>
        /// A requery takes exactly the execute path, so whether it reruns depends on the command's
        /// status there.
        /// </summary>
        private void Requery(IExecutableCommand cmd)
        {
            Execute(cmd);
        }

        /// <summary>
        /// Cancellation is not acted on here; the command is only passed to the notifier queue.
        /// </summary>
        private void CancelExecution(IExecutableCommand cmd)
        {
            Notify(cmd);
        }

        private void LoadDocument(IExecutableCommand cmd)
        {
            LoadCommand lc = (LoadCommand)cmd;
            // A load that has not yet succeeded is loaded here and put back on the queue. Once
            // successful, it comes back here to fill the window.
            if (lc.CommandStatus == CommandStatusEnum.Executed)
            {
                // The executable must be null or an ExecuteCommands, since this cast throws for
                // any other type.
                ExecuteCommands commands = (ExecuteCommands)lc.Executable;


                // Only a window target is filled; for any other target an executed load does
                // nothing here.
                if (lc.Target is IDocumentWindow)
                {

                    IDocumentWindow dw = (IDocumentWindow)lc.Target;

                    string documentName = string.Empty;
                    if (commands != null)
                    {
                        // go through the successfully loaded documents and execute a command to load it in the window
                        foreach (ExecuteCommand executor in commands)
                        {
                            // Each caption is followed by the three-character separator " | ", and
                            // the last one is cut below: captions A and B give "A | B | ", then "A
                            // | B".
                            documentName += executor.Caption + " | ";

                            if (executor.Executable is ILayoutProvider)
                            {
                                dw.CreateLayout(((ILayoutProvider)executor.Executable).Layout);
                            }

                            // Each ExecuteCommand is queued with the target it already carries,
                            // after its layout has been created in the window.
                            RENDARA.Enqueue(executor);
                        }
                    }
                    else
                        documentName += lc.Configuration.Location + " | ";
                    // With no ExecuteCommands the caption is the configured location, e.g. "r.xml
                    // | " becomes "r.xml". The length check covers an empty collection, where
                    // nothing was added and Substring would get a negative length.
                    if (documentName.Length > 0)
                        documentName = documentName.Substring(0, documentName.Length - 3);

                    dw.SetCaption(documentName);
                }
            }
            else
            {
                // After loading, the same command is queued again and returns to this method,
                // taking the first branch once its status is Executed.
                lc.Load();
                RENDARA.Enqueue(cmd);
            }
        }

        public static void Load(string file, IDocumentWindow target)
        {
            // Both Load overloads throw before anything is queued.
            if (!RENDARA.IsInitialzed)
                throw new Exception("RENDARA is not initialized.");

            RENDARA.Enqueue(new LoadCommand(new DocumentConfiguration(String.Format("{0}\\{1}", Environment.UserDomainName, Environment.UserName), file))
            {
                Target = target
            });
        }

        /// <summary>
        /// Queues a load for an analysis document; the target passed here is where LoadDocument
        /// later fills the result.
        /// </summary>
        public static void Load(IAnalysisDocumentAC d, object target)
        {
            if (!RENDARA.IsInitialzed)
                throw new Exception("RENDARA is not initialized.");

            LoadCommand lc = new LoadCommand(d, target);
            RENDARA.Enqueue(lc);

        }

        /// <summary>
        /// A viewer target opens a new window through the viewer. With no target, FormCreate builds
        /// one from the executable, which must then be an IReportProvider; any other non-null
        /// target yields null.
        /// </summary>
        public static IDocumentWindow CreateWindow(ExecuteCommand cmd)
        {
            object t = cmd.Target;
            IDocumentWindow window = null;
            AnalysisViewerControl viewer = null;
            if (t != null)
            {
                if (t is AnalysisViewerControl)
                {
                    viewer = (AnalysisViewerControl)t;
                    window = viewer.NewWindow(null);
                }
            }
            else
            {

                // this should be the default rule .. as ExecuteCommand doesn't specify how to show a new window (like ShowWindowCommand does)

                window = CreateWindow((IReportProvider)cmd.Executable);
            }

            return window;
        }

        public static IDocumentWindow GetDocumentWindow(String documentID)
        {
            IDocumentWindow dw = null;

            IDocumentWindow targetWindow = null;

            // Open forms are scanned in order and the first document window with a matching loaded
            // executable key wins; with no match the result is null.
            foreach (Form f in System.Windows.Forms.Application.OpenForms)
            {
                if (f is IDocumentWindow)
                {
                    targetWindow = (IDocumentWindow)f;

                    if (targetWindow.Executable == null)
                    {
                        // in this case, the target window was never loaded, which results in an error if we don't do the following
                        continue;
                    }
                    if (((IDocumentWindow)f).Executable.Key == documentID)
                    {
                        dw = (IDocumentWindow)f;
                        break;
                    }
                }
            }

            return dw;
        }

        /// <summary>
        /// Showing is left entirely to the host's FormShow delegate.
        /// </summary>
        public static void ShowWindow(Form f)
        {
            if (FormShow != null)
                FormShow(f);
        }

        /// <summary>
        /// Returns null while FormCreate is unset, unlike CreateReportWindow, which throws.
        /// </summary>
        public static IDocumentWindow CreateWindow(IReportProvider reportProvider)
        {
            IDocumentWindow dw = null;
            if (FormCreate != null)
                dw = FormCreate(reportProvider);
            return dw;
        }

        /// <summary>
        /// A null report provider asks FormCreate for an empty window; ShowDocumentWindowCommand
        /// uses this when its target is neither a window nor a delegate.
        /// </summary>
        public static IDocumentWindow CreateReportWindow()
        {
            IDocumentWindow dw = null;
            if (FormCreate != null)
                dw = FormCreate(null);
            else
                throw new Exception("OlapCommandHandler.CreateReportWindow: FormCreate delegate on OlapCommandHandler is not set.");
            return dw;
        }
    }
}
