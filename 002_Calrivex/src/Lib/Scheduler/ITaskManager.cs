using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

namespace Calrivex.Lib.Scheduler
{
    /// <summary>
    /// Implements WCF service interface
    /// </summary>
    [ServiceContract]
    public interface ITaskManager
    {
        /// <summary>
        /// Sets the SourceProvider source to SQL source
        /// </summary>
        /// <param name="connectionString">Connection string</param>
        /// <param name="username">SQL Username</param>
        /// <param name="password">SQL Password</param>
        /// <returns>True on success, false otherwise</returns>
        [OperationContract]
        bool SetServiceSourceSql(string connectionString, string username, string password);

        /// <summary>
        /// Sets the SourceProvider source to WebDAV source
        /// </summary>
        /// <param name="address">WebDAV address</param>
        /// <param name="windowsUsername">Username</param>
        /// <param name="windowsPassword">Password</param>
        /// <param name="windowsDomain">Domain</param>
        /// <returns>True on success, false otherwise</returns>
        [OperationContract]
        bool SetServiceSourceWebDav(string address, string windowsUsername, string windowsPassword, string windowsDomain);

        /// <summary>
        /// Sets the SourceProvider source to the local server filesystem
        /// </summary>
        /// <param name="path">Path for data (reports, cubes)</param>
        /// <param name="settingPath"></param>
        /// <returns>True on success, false otherwise</returns>
        [OperationContract]
        bool SetServiceSourceFileSystem(string path, string settingPath);



        #region testing methods

        /// <summary>
        /// Reverses the given string (service connectivity test)
        /// </summary>
        /// <param name="value">String to be reversed</param>
        /// <returns>Reversed string</returns>
        [OperationContract]
        string ReverseString(string value);

        #endregion

        #region professional listing of entire service

        /// <summary>
        /// Gets all running tasks in scheduling service
        /// </summary>
        /// <returns>List of tasks</returns>
        [OperationContract]
        List<SchedulerTask> GetTasks();

        #endregion

        #region Get / Post / Put / Delete

        /// <summary>
        /// Sends the entire new task object
        /// </summary>
        /// <param name="task">Task for the service to be created with</param>
        /// <returns>True on success, false otherwise</returns>
        [OperationContract]
        bool PostTask(SchedulerTask task);

        /// <summary>
        ///  Alteres the existing task
        /// </summary>
        /// <param name="task">Task to be updated</param>
        /// <returns>True on success, false otherwise</returns>
        [OperationContract]
        bool EditTask(SchedulerTask task);

        /// <summary>
        /// Removes the task from service
        /// </summary>
        /// <param name="task">Task to be removed</param>
        /// <returns>True on success, false otherwise</returns>
        [OperationContract]
        bool DeleteTask(SchedulerTask task);

        /// <summary>
        /// Forces service to execute indicated task
        /// </summary>
        /// <param name="task">Task for forcing execution</param>
        /// <returns></returns>
        [OperationContract]
        bool RunTask(SchedulerTask task);

        #endregion

        #region Options

        /// <summary>
        /// Toggles data upload with the server
        /// </summary>
        /// <param name="allow">Allow the upload of data</param>
        /// <returns>True if everything went OK</returns>
        [OperationContract]
        bool SetDataUpload(bool allow);

        #endregion
    }
}
