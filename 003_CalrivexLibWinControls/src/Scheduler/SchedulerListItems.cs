using System;
using System.Windows.Forms;

namespace Calrivex.Lib.WinControls.Scheduler
{
    /// <summary>
    /// What a scheduler list row shows: the task's caption and when it runs next.
    /// </summary>
    public class SchedulerListItemData
    {
        public string Caption { get; set; }
        public DateTime NextRun { get; set; }
    }

    /// <summary>
    /// One row of the scheduler's task list; it asks its owner to remove it.
    /// </summary>
    public class SchedulerListItem : UserControl
    {
        public event RemoveFromListDelegate RemoveFromList;
        public event SetDataDelegate SetData;

        private SchedulerListItemData data;

        public SchedulerListItemData Data
        {
            get { return data; }
            set
            {
                data = value;
                if (SetData != null)
                    SetData(value);
            }
        }

        public void Remove()
        {
            if (RemoveFromList != null)
                RemoveFromList(this);
        }
    }

    /// <summary>
    /// One row of the list of scheduler servers.
    /// </summary>
    public class ServerListItem : UserControl
    {
        public event RemoveServer Remove;

        public string Server { get; set; }

        public void RemoveFromList()
        {
            if (Remove != null)
                Remove(this);
        }
    }

    /// <summary>
    /// How often a task repeats: every Interval units, from Start until End (no end when null).
    /// </summary>
    public class RepetitionData
    {
        public DateTime Start { get; set; }
        public DateTime? End { get; set; }
        public TimeSpan Interval { get; set; }
    }
}
