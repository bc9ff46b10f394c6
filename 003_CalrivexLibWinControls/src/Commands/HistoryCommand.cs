/*
 * Steps a report one entry back or forward in its history and then requeries the new entry. If
 * there is no entry in that direction, the original report is restored and nothing happens.
 * Otherwise the data of the report being left is cleared, and a RequeryCommand aimed at the
 * current Target is queued. The report field keeps the new entry, so repeated runs keep walking
 * through the history.
 */
using System;
using System.Windows.Forms;

using Calrivex.i18n;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Extensions;

namespace Calrivex.Lib.WinControls.Commands
{
    [Serializable]
    public class HistoryCommand : CommandBase, IExecutableProvider
    {
        Boolean isUndo;
        IAnalysis report;

        public HistoryCommand()
        {
            this.Key = "HistoryCommand";
            this.Caption = Language.WINCTRL_HstryCom_Capt;
            this.Description = Language.WINCTRL_HstryCom_Des;
        }

        public HistoryCommand(String key, String identificationKey)
            : this()
        {
            this.Key = key;
            this.Identification.Key = identificationKey;
        }

        public HistoryCommand(IAnalysis r, Boolean isUndo)
            : this()
        {
            this.report= r;
            this.isUndo = isUndo;
        }

        #region IExecutableProvider

        public IExecutableObject Executable
        {
            get { return report; }
            set { report = (IAnalysis)value; }
        }

        public IExecutableObjectCollection Find(string key)
        {
            return ExecutableFinder.Find(Executable, key);
        }

        public void Execute()
        {
            IAnalysis orgReport = report;
            // The held analysis must be a Report so that History can be read; otherwise the cast
            // throws.
            if (isUndo) report = ((Report)report).History.Previous;
            else report = ((Report)report).History.Next;
            if (report == null)
            {
                report = orgReport;
                return;
            }
            ((PlayerReport)orgReport).ClearData();
            RequeryCommand command = new RequeryCommand(report)
            {
                Target = this.Target
            };
            RENDARA.Enqueue((ISubParticle)command);
        }

        /// <summary>
        /// args becomes Target, which the queued requery is aimed at.
        /// </summary>
        public override object Execute(object args)
        {
            this.Target = args;
            Execute();
            return null;
        }

        #endregion
    }
}
