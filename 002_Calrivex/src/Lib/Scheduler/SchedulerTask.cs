using System;

namespace Calrivex.Lib.Scheduler
{
    /// <summary>
    /// A task of the scheduler service, stored in the repository with XmlSerializer
    /// (".scheduler-task") and sent to ITaskManager. Nothing in the tree reads its settings.
    /// </summary>
    [Serializable]
    public class SchedulerTask
    {
    }
}
