/*
 * Administers users, groups, node privileges and settings in a SQL-backed repository for a bound
 * view. Each change goes through a Database store call chosen by a flag. Methods that change data
 * cast the store result to bool and, on success, reload the group, user and privilege lists. Login
 * checks a stored password hash, loads the user's groups and accepts only members of
 * Administrator. The credential constructor also builds a NeoRepo and keeps its SqlDbSource, which
 * GetUserRepository hands to the RootNode of each node it returns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Calrivex.Lib.Core;
using Calrivex.Lib.Objects;

namespace Calrivex.Merlin
{
    public class SqlRepositoryAdmin: ViewModelBase
    {
        #region Fields

        private User _activeUser;
        private Database _repositoryDatabase;
        private List<Role> _groupsInRrepository;
        private List<User> _usersInRepository;
        private bool _isAuthenticated;
        /// <summary>
        /// This stays null unless the credential constructor runs. GetUserRepository passes it into
        /// the RootNode of every node it builds.
        /// </summary>
        private ISource source = null;

        /// <summary>
        /// Only the credential constructor builds this, from the same SqlDbSource that it stores in
        /// source.
        /// </summary>
        private NeoRepo repository;
        private List<Privileges> privilegesInRepository; 
        #endregion

        #region Constructors
        /// <summary>
        /// Loads all repository lists at once without logging anyone in, so ActiveUser stays null
        /// and IsAuthenticated false. Repository and source are not built.
        /// </summary>
        public SqlRepositoryAdmin(string connectionString)
        {
            RepositoryDatabase = new Database(connectionString);
            FillRepositoryData();
        }

        public SqlRepositoryAdmin(string username, string password, string connectionString)
        {
            RepositoryDatabase = new Database(connectionString);

            // Invalid credentials throw err_xx534 here, and a valid non-administrator throws
            // err_xx535 inside LoginUser. A constructed instance therefore always has an
            // authenticated administrator.
            if (!LoginUser(username, password))
                throw new Exception("err_xx534");

            //This is here to support older code, it should actually be only in the NeoRepo class
            SqlDbSource src = new SqlDbSource(username, password, connectionString);
            // This is reached only after a successful administrator login, so Repository and
            // source are never set for a rejected user.
            RepositorySettings settings = new RepositorySettings(src);
            repository = new NeoRepo(settings);
            source = src;
        }
        #endregion
        
        #region Propeties

        public User ActiveUser
        {
            get { return _activeUser; }
            set
            {
                _activeUser = value;
            }
        }
        
        public Database RepositoryDatabase
        {
            get { return _repositoryDatabase; }
            set
            {
                _repositoryDatabase = value;
            }
        }

        /// <summary>
        /// Setting this raises a change notification, as UsersInRepository does.
        /// PrivilegesInRepository raises none.
        /// </summary>
        public List<Role> GroupsInRepository
        {
            get { return _groupsInRrepository; }
            set
            {
                _groupsInRrepository = value;

                OnPropertyChanged("GroupsInRepository");
            }
        }

        public List<User> UsersInRepository
        {
            get { return _usersInRepository; }
            set
            {
                _usersInRepository = value;

                OnPropertyChanged("UsersInRepository");
            }
        }

        /// <summary>
        /// LoginUser sets this to true and LogOffUser sets it back to false.
        /// </summary>
        public bool IsAuthenticated
        {
            get { return _isAuthenticated; }
            set
            {
                _isAuthenticated = value;
            }
        }

        public NeoRepo Repository
        {
            get { return repository; }
            set { repository = value; }
        }


        public List<Privileges> PrivilegesInRepository
        {
            get { return privilegesInRepository; }
            set { privilegesInRepository = value;}
        }

        #endregion

        #region Methods

        public bool DissableUser(User user)
        {
            // The store returns object, and the cast expects a boxed bool, so a null or other
            // result throws. Blank strings fill the parameters this flag does not use. On true,
            // all three lists reload.
            bool retVal = (bool)RepositoryDatabase.UserAuditStore(UserAuditFlag.DissableUser, user.UserName, "", "", "", "", "");

            if(retVal)
                FillRepositoryData();


            return retVal;
        }

        public bool EnableUser(User user)
        {
            bool retVal = (bool)RepositoryDatabase.UserAuditStore(UserAuditFlag.EnableUser, user.UserName, "", "", "", "", "");

            if (retVal)
                FillRepositoryData();

            return retVal;
        }

        public bool CreateUser(string userName, string password)
        {
            bool retVal = (bool)RepositoryDatabase.UserAuditStore(UserAuditFlag.AddUser, userName, password, "", "", "", "");

            if(retVal)
                FillRepositoryData();


            return retVal;
        }


        public bool RemoveUserFromGroup(User user, Role group)
        {
            bool retVal = (bool)RepositoryDatabase.User2GroupStore(Usr2GrpFlag.Delete, user.UserName, group.RoleName);

            if (retVal)
                FillRepositoryData();

            return retVal;
        }

        public bool AddUserToGroup(User user, Role group)
        {
            bool retVal = (bool)RepositoryDatabase.User2GroupStore(Usr2GrpFlag.Insert, user.UserName, group.RoleName);

            if (retVal)
                FillRepositoryData();

            return retVal;
        }

        public bool AlterPassword(User user, string newPassword)
        {
            // Unlike the other user changes, a password change does not reload the lists.
            bool retVal = (bool)RepositoryDatabase.UserAuditStore(UserAuditFlag.AlterPassword, user.UserName, newPassword, "", "", "", "");

            return retVal;
        }


        public bool CreateGroup(Role group)
        {
            bool retVal = (bool)RepositoryDatabase.RoleAuditStore(GroupAuditFlag.AddGroup, group.RoleName, "", "", group.IdRole);

            if(retVal)
                FillRepositoryData();

            return retVal;
        }

        public bool AlterGroup(Role group)
        {
            bool retVal = (bool)RepositoryDatabase.RoleAuditStore(GroupAuditFlag.AlterGroup, group.RoleName, "", "", group.IdRole);

            if (retVal)
                FillRepositoryData();

            return retVal;
        }

        public bool DeleteGroup(Role group)
        {
            bool retVal = (bool)RepositoryDatabase.RoleAuditStore(GroupAuditFlag.RemoveGroup, group.RoleName, "", "", group.IdRole);

            if (retVal)
                FillRepositoryData();

            return retVal;
        }


        public bool ShareNodeWithGroup(Node node, string group, NodeAccess privilages)
        {
            bool retVal = false;

            // A group share passes an empty user name and the node identifier, with Guid.Empty in
            // the privilege-identifier slot. AlterPrivileges does the reverse and sends Guid.Empty
            // for the node.
            retVal = (bool)RepositoryDatabase.ReportAccessStore(ReportAccessFlag.GrantAccess, "", group, node.Identifier, Guid.Empty, privilages, false);

            if (retVal)
                FillRepositoryData();

            return retVal;
        }

        public bool ShareNodeWithUser(Node node, string user, NodeAccess permissions)
        {
            bool retVal = false;

            // Same grant as ShareNodeWithGroup, with the user and group arguments swapped.
            retVal = (bool)RepositoryDatabase.ReportAccessStore(ReportAccessFlag.GrantAccess, user, "", node.Identifier, Guid.Empty, permissions, false);

            if (retVal)
                FillRepositoryData();

            return retVal;
        }

        public bool AlterPrivileges(Guid premissionIdentifier, NodeAccess newPermissions)
        {
            bool retVal = false;

            retVal = (bool)RepositoryDatabase.ReportAccessStore(ReportAccessFlag.UpdateAccess, "", "", Guid.Empty, premissionIdentifier, newPermissions, false);

            if (retVal)
                FillRepositoryData();

            return retVal;
        }

        public bool RemovePrivilage(Guid premissionIdentifier)
        {
            bool retVal = false;
            // Deletion is keyed by the privilege identifier, and an all-false NodeAccess fills the
            // required access argument.
            NodeAccess nd = new NodeAccess(Guid.Empty, false,false,false);
            retVal = (bool)RepositoryDatabase.ReportAccessStore(ReportAccessFlag.DeletePrivilege, "", "", Guid.Empty, premissionIdentifier, nd, false);

            if (retVal)
                FillRepositoryData();

            return retVal;
        }

        #endregion

        #region System Management

        /// <summary>
        /// FillUserData must run before IsAdministrator, which reads ActiveUser.UserGroups. The
        /// method returns false only for invalid credentials. A valid non-administrator throws
        /// err_xx535 with ActiveUser already set and IsAuthenticated unchanged.
        /// </summary>
        public bool LoginUser(string username, string password)
        {
            if (UserIsValid(username, password))
            {
                FillUserData(username);

                if (IsAdministrator())
                {
                    FillRepositoryData();
                }
                else
                    throw new Exception("err_xx535");

                IsAuthenticated = true;
                return IsAuthenticated;
            }

            return false;
        }

        public bool IsAdministrator()
        {
            // The role name must match exactly, including case. ActiveUser must be set, or the
            // call throws.
            return ActiveUser.UserGroups.Any(g => g.RoleName == "Administrator");
        }

        public void LogOffUser()
        {
            // This calls IsAdministrator, so ActiveUser must still be set. Clearing through the
            // properties notifies the view, while PrivilegesInRepository keeps its data.
            if (IsAdministrator())
            {
                GroupsInRepository = null;
                UsersInRepository = null;
            }

            ActiveUser = null;
            IsAuthenticated = false;
        }

        //AdministrativeInterface
        public void DeleteUser(User u)
        {
            // Dependent data is removed first: privileges, owned nodes, group memberships and
            // settings, then the user row. The results of those steps are not checked. Each
            // successful group removal reloads all lists, so a user in three groups causes up to
            // three reloads before the final one.
            DeleteAllAsociatedWith(u);
            bool retVal = (bool)RepositoryDatabase.UserAuditStore(UserAuditFlag.Delete, u.UserName, "", "", "", "", "");

            if (retVal)
                FillRepositoryData();
        }

        private void DeleteAllAsociatedWith(User u)
        {
            DeleteNodePrivelages(u);
            DeleteNodesOf(u);
            RemoveFromGroups(u);
            RemoveUserSettings(u);
        }


        private void RemoveUserSettings(User u)
        {
            RepositoryDatabase.SettingsAuditStore(SettingsAuditFlag.Delete, u.UserName, "");
        }

        private void RemoveFromGroups(User u)
        {
            List<Role> g = RepositoryDatabase.GetGroups(u.UserName);
            foreach (Role gr in g)
            {
                RemoveUserFromGroup(u, gr);
            }
        }

        private void DeleteNodesOf(User u)
        {
            // Only the flag and the user name carry values; the node arguments are null or empty.
            RepositoryDatabase.RepositoryAuditStore(FolderAuditFlag.RemoveAllForUser, null, "", null, u.UserName, NodeType.Folder);
        }

        private void DeleteNodePrivelages(User u)
        {
            RepositoryDatabase.ReportAccessStore(ReportAccessFlag.RemoveAllForUser, u.UserName, "", Guid.Empty, Guid.Empty, new NodeAccess(Guid.Empty, true, true, true), false);
        }
        //AdministrativeInterface

        #endregion
        #region Helper Methods

        private void FillRepositoryData()
        {
            // All three queries run before any property is set, so if one throws, the previous
            // lists stay as they were.
            List<Role> groupsInRepository = RepositoryDatabase.GetAllGroups();
            List<User> users = RepositoryDatabase.GetAllUsers();
            List<Privileges> privileges = RepositoryDatabase.GetAllPrivileges();


            GroupsInRepository = groupsInRepository;
            UsersInRepository = users;
            PrivilegesInRepository = privileges;
        }

        private void FillUserData(string username)
        {
            List<Role> userGroups = RepositoryDatabase.GetGroups(username);
            // The GetGuid flag makes the same store return the user's Guid, which is unboxed here;
            // a null result throws.
            Guid userIdentifier = (Guid)RepositoryDatabase.UserAuditStore(UserAuditFlag.GetGuid, username, "", "", "", "", "");

            ActiveUser = new User { UserName = username, UserGroups = userGroups, IdUser = userIdentifier };
        }

        private bool UserIsValid(string username, string password)
        {
            // GetHash returns the stored hash. An unknown user yields null or empty and fails
            // without any hash check. Otherwise PasswordHash.ValidatePassword checks the plain
            // password against the hash.
            string retVal = (string)RepositoryDatabase.UserAuditStore(UserAuditFlag.GetHash, username, "", "", "", "", "");

            if (string.IsNullOrEmpty(retVal))
                return false;


            return PasswordHash.ValidatePassword(password, retVal);
        }

        #endregion

        public List<Node> GetUserRepository(User user)
        {
            List<Node> userRepository = new List<Node>();

            // The result is read as a DataTable by column position: 0 is the identifier, 1 the
            // caption and 6 the type name.
            object retVal = RepositoryDatabase.RepositoryAuditStore(FolderAuditFlag.GetChildren, null, "", null, user.UserName, NodeType.Folder);

            foreach (DataRow dr in (retVal as DataTable).Rows)
            {
                Guid identifier = (Guid)dr.ItemArray[0];
                string caption = (string) dr.ItemArray[1];
                NodeType type = GetNodeType((string)dr.ItemArray[6]);
                
                // Each node gets its own new RootNode around the shared source, so no two nodes
                // share a root instance or identifier. If source is null, this constructor throws.
                Node folder = new Node(caption, type, new RootNode("root", source), identifier);
                userRepository.Add(folder);
            }

            return userRepository;
        }

        private NodeType GetNodeType(string type)
        {
            // Names must match exactly, so "Dashboard" maps to NodeType.Dashboard while
            // "dashboard" throws err_xx519.
            switch (type)
            {
                case "Folder":
                    return NodeType.Folder;
                case "DynamicDocument":
                    return NodeType.DynamicDocument;
                case "StaticDocument":
                    return NodeType.StaticDocument;
                case "Dashboard":
                    return NodeType.Dashboard;
                case "Designer":
                    return NodeType.Designer;
                case "ControlPanel":
                    return NodeType.ControlPanel;
                case "ABCAnalysis":
                    return NodeType.ABCAnalysis;
                case "Analysis":
                    return NodeType.Analysis;
                case "Connection":
                    return NodeType.Connection;
                case "C1ChartConfiguration":
                    return NodeType.C1ChartConfiguration;
                    default: 
                        throw new Exception("err_xx519");
            }
        }


        public bool SaveConfigInfo(System.Xml.Linq.XDocument doc)
        {
            // The XML text is stored under the fixed key "application". XDocument.ToString leaves
            // out the XML declaration.
            string dc = doc.ToString();
            bool retVal = (bool)RepositoryDatabase.SettingsAuditStore(SettingsAuditFlag.SaveSettings, "application", dc);
            return retVal;
        }

        public object GetConfig()
        {
            // Returns the raw store result for the same "application" key without casting it, so
            // callers must convert it themselves.
            object retVal = RepositoryDatabase.SettingsAuditStore(SettingsAuditFlag.GetSettings, "application", "");
            return retVal;
        }
    }
}
