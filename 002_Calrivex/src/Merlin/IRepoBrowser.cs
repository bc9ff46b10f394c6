using System;
using System.Collections.Generic;
using System.Linq;
using Calrivex.Merlin;

namespace Calrivex.Merlin
{
    /// <summary>
    /// Implementations common methods for repository browsing
    /// </summary>
    public interface IRepoBrowser
    {
        /// <summary>
        /// Gets the database cloak
        /// </summary>
        IDatabaseCloak Database { get; set; }

        /// <summary>
        /// Gets the current user private nodes
        /// </summary>
        List<OldNode> NodesOwned { get; set; }

        /// <summary>
        /// Gets the current user shared nodes nodes
        /// </summary>
        List<OldNode> NodesShared { get; set; }

        /// <summary>
        /// Gets or sets if the user is autheticated
        /// </summary>
        Boolean IsAuthenticated { get; set; }

        /// <summary>
        /// Gets the current active user
        /// </summary>
        String ActiveUser { get; set; }

        /// <summary>
        /// Validates user
        /// </summary>
        /// <param name="username">Given username</param>
        /// <param name="password">Given password</param>
        /// <returns>True if the user exists, false otherwise</returns>
        Boolean ValidateUser(String username, String password);

        /// <summary>
        /// Logs the user off
        /// </summary>
        void Logoff();

        /// <summary>
        /// Fills private and public nodes for the current user
        /// </summary>
        void FillNodes();

        /// <summary>
        /// Gets content of given node
        /// </summary>
        /// <param name="node">Given node</param>
        /// <returns>All available info on given node</returns>
        Object GetNodeContent(OldNode node);

        /// <summary>
        /// Attaches a node to this user's list of saved reports
        /// </summary>
        /// <param name="node">The node to be associated</param>
        /// <returns>True on success, false otherwise</returns>
        Boolean AddNode(OldNode node);

        /// <summary>
        /// Removes indicated node from this user's list of saved reports
        /// </summary>
        /// <param name="node">The node to be removed from list</param>
        /// <returns>True on success, false otherwise</returns>
        Boolean RemoveNode(OldNode node);

        /// <summary>
        /// Makes connection between windows user and database user account
        /// </summary>
        /// <param name="domainName">Name of the windows domain account is in</param>
        /// <param name="winUsername">Name of user as in Windows environment</param>
        /// <param name="dbUsername">Name of user as in Box repository</param>
        /// <returns>True on success, false otherwise</returns>
        bool Win2DbUsr(string domainName, string winUsername, string dbUsername);
    }
}
