using System.Windows.Forms;

namespace Calrivex.Lib.WinControls.Scheduler
{
    /// <summary>
    /// What a scheduler list row shows.
    /// </summary>
    public class SchedulerListItemData
    {
    }

    /// <summary>
    /// One row of the scheduler's task list.
    /// </summary>
    public class SchedulerListItem : UserControl
    {
    }

    /// <summary>
    /// One row of the list of scheduler servers.
    /// </summary>
    public class ServerListItem : UserControl
    {
    }

    /// <summary>
    /// How often a task repeats.
    /// </summary>
    public class RepetitionData
    {
    }
}
