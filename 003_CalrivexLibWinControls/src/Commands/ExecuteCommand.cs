/*
 * Wraps an executable object as a command that runs it on the calling thread and records the
 * outcome in CommandStatus. Both Execute overloads lead to DoWork, which picks a path by the
 * executable's type. Report providers with an empty Reports collection run directly, other report
 * providers are initialized, and any other executable runs with its errors rethrown. Dispose only
 * drops the references.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using Calrivex.i18n;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Core;

using Asd = Calrivex.Lib.CP3;
using CP = Calrivex.Lib.Core;
using Lib = Calrivex.Lib;
using Win = Calrivex.Lib.WinControls;
using WinV = Calrivex.Lib.WinControls.Viewers;

namespace Calrivex.Lib.WinControls.Commands {
  [Serializable]
  public class ExecuteCommand : CommandBase, IExecutableProvider, IExecuteProvider, IDisposable {
    #region Constructors and destructor

    public ExecuteCommand() {
      this.Key = "ExecuteDocument";
      this.Caption = Language.WINCTRL_ExeCom_Capt;
      this.Description = Language.WINCTRL_ExeCom_Des;
    }

    public ExecuteCommand(IExecutableObject exe)
      : this() {
      Init(exe);
    }

    private void Init(IExecutableObject exe) {
      this.executable = exe;
      if (exe != null) {
        // The caption gains the localized executing prefix only when the executable has a caption.
        if (exe.Caption != null)
          this.Caption = string.Format("{0} {1}", Language.WINCTRL_ExeCom_Executing, exe.Caption);
      }
    }
    #endregion

    #region fields
    internal IExecutableObject executable = null;
    #endregion

    #region IExecutableProvider Members

    public IExecutableObject Executable {
      get { return this.executable; }
      set { this.executable = value; }
    }

    #endregion

    public IExecutableObjectCollection Find(string key) {
      // Lookup by key is delegated to ExecutableFinder over the current executable.
      return ExecutableFinder.Find(Executable, key);
    }

    #region CommandBase members

    public override object Execute(object args) {
      Execute();
      return null;
    }

    #endregion

    #region IExecuteProvider Members

    public void Execute() {
      this.DoWork();
    }

    #endregion

    #region backGroundWorker For tearOfCommand
    /// <summary>
    /// Runs the executable synchronously and keeps CommandStatus up to date. A status still
    /// Executing at the end becomes Executed. Aborted or Error set earlier are kept.
    /// </summary>
    private void DoWork() {
      this.CommandStatus = CommandStatusEnum.Executing;
      if (executable is IReportProvider) {
        IReportProvider ar = (IReportProvider)executable as IReportProvider;
        // The provider runs directly only when Reports is non-null and empty; a null or non-empty
        // collection goes to initialization instead.
        if (ar.Reports != null && ((System.Collections.ICollection)ar.Reports).Count == 0) {
          try {
            ((IExecuteProvider)executable).Execute();
          } catch (ThreadAbortException) {
            // An abort, whether direct or wrapped as the inner exception, sets Aborted and
            // returns. Other failures set Error, attach the provider under "Report" and pass a
            // wrapped exception to RENDARA.DispatchException instead of throwing.
            this.CommandStatus = CommandStatusEnum.Aborted;
            return;
          } catch (Exception ex) {
            if (ex.InnerException != null && ex.InnerException is ThreadAbortException) {
              this.CommandStatus = CommandStatusEnum.Aborted;
              return;
            } else {
              this.CommandStatus = CommandStatusEnum.Error;
              ex.Data.Add("Report", ar);
              RENDARA.DispatchException(new Exception("Execution of '" + executable.Caption + "' failed.", ex), true);
            }
          }
        } else {
          ((IInitializationProvider)executable).Initialize(this);
          // Initialization receives this command. A DashBoard is then reset to its first group and
          // panel and executed, while other providers are only initialized.
          if (ar is Asd.DashBoard) { ((Asd.DashBoard)ar).SelectedGroup = 0; ((Asd.DashBoard)ar).SelectedPanel = 0; ((IExecuteProvider)executable).Execute(); }
        }
      } else {
        try {
          ((IExecuteProvider)executable).Execute();
        } catch (Exception ex) {
          // Here the failure is rethrown after Error is set; a null executable also ends here,
          // through a NullReferenceException.
          this.CommandStatus = CommandStatusEnum.Error;
          throw ex;
        }
      }
      if (this.CommandStatus == CommandStatusEnum.Executing)
        this.CommandStatus = CommandStatusEnum.Executed;
    }

    #endregion

    #region IDisposable Members

    public void Dispose() {
      // Only clears the references; neither object is disposed.
      executable = null;
      target = null;
    }

    #endregion
  }
}
