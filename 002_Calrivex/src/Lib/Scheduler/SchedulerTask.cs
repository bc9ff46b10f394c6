using System;
using System.Collections.Generic;

namespace Calrivex.Lib.Scheduler
{
    /// <summary>
    /// A task of the scheduler service: which reports to run, when and how often, and where the
    /// results go. Stored with XmlSerializer (".scheduler-task") and sent to ITaskManager.
    /// </summary>
    [Serializable]
    public class SchedulerTask
    {
        public Guid Id = Guid.NewGuid();
        public string Name = "";
        public string Description = "";

        /// <summary>
        /// Repository locations of the reports the task runs.
        /// </summary>
        public List<string> Reports = new List<string>();

        /// <summary>
        /// First execution.
        /// </summary>
        public DateTime StartTime = DateTime.Now;
        public RepetitionInterval Interval = RepetitionInterval.Once;
        public RepetitionEnd End = RepetitionEnd.Never;
        /// <summary>
        /// Last execution date when End is On; number of executions when End is After.
        /// </summary>
        public DateTime EndDate = DateTime.MaxValue;
        public int Occurrences = 0;

        public string ExecutionMachine = "";
        public string OutputLocation = "";
        public bool ExportToExcel = true;
        public bool Archive = false;
        public bool SendMail = false;
        public List<string> Recipients = new List<string>();
    }
}
