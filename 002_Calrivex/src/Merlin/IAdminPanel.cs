using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;

namespace Calrivex.Merlin
{
    /// <summary>
    /// This extends IRepoBrowser with administration. Users, Groups and Reports are keyed by Guid
    /// and map to names, and FillUsers, FillGroups and FillReports populate them from the data
    /// source. Users and groups are otherwise addressed by name, not by Guid, so names are expected
    /// to identify a single row. SetRprt2GrpAccess takes an integer report id, while Reports is
    /// keyed by Guid, so callers need the right id for each call. The Usr2GrpFlag argument chooses
    /// whether SetUsr2GrpAccess reads, inserts or deletes the link. The boolean results report
    /// success, and nothing here says whether a failure also throws. Run the Fill methods again
    /// after changes if the dictionaries must reflect them.
    /// </summary>
    public interface IAdminPanel : IRepoBrowser
    {
        /// <summary>
        /// Gets all users in the system
        /// </summary>
        Dictionary<Guid, string> Users { get; set; }

        /// <summary>
        /// Gets all groups in the system
        /// </summary>
        Dictionary<Guid, string> Groups { get; set; }

        /// <summary>
        /// Gets all reports in the system
        /// </summary>
        Dictionary<Guid, string> Reports { get; set; }

        /// <summary>
        /// Registers a user
        /// </summary>
        /// <param name="username">Username for the user</param>
        /// <param name="password">Password for the user</param>
        /// <returns>True on success, false otherwise</returns>
        bool RegisterUser(string username, string password);

        /// <summary>
        /// Adds a usergroup
        /// </summary>
        /// <param name="groupName">Name of the group to be added</param>
        /// <returns>True on success, false otherwise</returns>
        bool AddGroup(string groupName);

        /// <summary>
        /// Removes a usergroup
        /// </summary>
        /// <param name="groupName">Name of the group to be removed</param>
        /// <returns>True on success, false otherwise</returns>
        bool RemoveGroup(string groupName);

        /// <summary>
        /// Modifies user-to-group access privileges
        /// </summary>
        /// <param name="userName">Username</param>
        /// <param name="groupName">Name of the group</param>
        /// <param name="type">Type of query to communicate over USR_2_GRP table</param>
        /// <returns>True on success, false otherwise</returns>
        bool SetUsr2GrpAccess(string userName, string groupName, Usr2GrpFlag type);

        /// <summary>
        /// Modifies report to group access
        /// </summary>
        /// <param name="analysisId">Report identification</param>
        /// <param name="groupName">Group name for access</param>
        /// <returns>True on success, false otherwise</returns>
        bool SetRprt2GrpAccess(int analysisId, string groupName);

        /// <summary>
        /// Dissables a user's account (prevents him/her from logging in)
        /// </summary>
        /// <param name="username">User in question</param>
        /// <returns>True on success, false otherwise</returns>
        bool DissableUser(string username);

        /// <summary>
        /// Enables a user's account (allows him/her to log in)
        /// </summary>
        /// <param name="username">User in question</param>
        /// <returns>True on success, false otherwise</returns>
        bool EnableUser(string username);

        /// <summary>
        /// Fills the users from the source data 
        /// </summary>
        void FillUsers();

        /// <summary>
        /// Fills the groups from the source data 
        /// </summary>
        void FillGroups();

        /// <summary>
        /// Fills the reports from the source data 
        /// </summary>
        void FillReports();
    }
}
