/*
 * Declares the delegates through which scheduler controls report a finished connection test, save
 * or edit a task, save repetition data, list item data, settings or the server list, remove a list
 * item or a server entry, and signal that their control count changed.
 */
using Calrivex.Lib.Configuration;
using System.Collections.Generic;
using Calrivex.Lib.Scheduler;

namespace Calrivex.Lib.WinControls.Scheduler
{
    #region Delegates

    public delegate void TestCompleted(bool state);

    public delegate void SaveTask(SchedulerTask task);

    public delegate void ControlCountChanged();

    public delegate void EditTask(SchedulerTask task);

    public delegate void RepetitionDataSaveDelegate(RepetitionData data);

    public delegate void RemoveFromListDelegate(SchedulerListItem toRemove);

    public delegate void SetDataDelegate(SchedulerListItemData data);

    public delegate void SaveSettings(SchedulerSettings settings);

    public delegate void SaveServerList(List<string> servers);

    public delegate void RemoveServer(ServerListItem control);

    #endregion


}
