/*
 * Administers repository users, groups, user-group links and report access by calling stored
 * procedures through an IDatabaseCloak, and grants report access through a second Database object.
 * ValidateUser must succeed first: it sets IsAuthenticated and ActiveUser, and most mutating
 * methods throw a plain Exception while IsAuthenticated is false. Each store method builds a fixed
 * parameter array for one procedure, uses a flag to select the operation, and returns either the
 * scalar result or a DataTable. FillUsers and FillReports turn those tables into id-to-name
 * dictionaries that stay on the instance until Logoff clears them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Calrivex.Merlin
{
    /// <summary>
    /// This class administers users, groups and report access in the repository database.
    /// </summary>
    public class RepositoryAdministration : IAdminPanel, IRepoBrowser
    {
        #region Stores

        /// <summary>
        /// Shorthand parameter types reused by the folder and role store methods when they build
        /// SqlParameters.
        /// </summary>
        internal SqlDbType _tVarChar = SqlDbType.VarChar;
        internal SqlDbType _tBit = SqlDbType.Bit;
        internal SqlDbType _tInt = SqlDbType.Int;
        internal SqlDbType _tUnqId = SqlDbType.UniqueIdentifier;
        internal SqlDbType _tXml = SqlDbType.Xml;

        #endregion

        #region properties

        /// <summary>
        /// Id-to-name maps filled by FillUsers and FillReports; they are null until filled and
        /// again after Logoff.
        /// </summary>
        private Dictionary<Guid, string> _users;
        private Dictionary<Guid, string> _groups;
        private Dictionary<Guid, string> _reports;
        /// <summary>
        /// Two handles to the same server and database: _database runs every stored procedure here,
        /// and _newDatabase runs only the report access grant.
        /// </summary>
        private IDatabaseCloak _database;
        private Database _newDatabase;
        private List<OldNode> _nodesOwned;
        private List<OldNode> _nodesShared;
        /// <summary>
        /// Set together by ValidateUser and cleared by Logoff; ActiveUser is also sent as the owner
        /// name in folder queries.
        /// </summary>
        private bool _isAuthenticated;
        private string _activeUser;

        public string ActiveUser
        {
            get { return _activeUser; }
            set { _activeUser=value; }
        }
        public bool IsAuthenticated
        {
            get { return _isAuthenticated; }
            set { _isAuthenticated=value; }
        }
        public Dictionary<Guid, string> Users
        {
            get { return _users; }
            set { _users = value; }
        }
        public Dictionary<Guid, string> Groups
        {
            get { return _groups; }
            set { _groups = value; }
        }
        public Dictionary<Guid, string> Reports
        {
            get { return _reports; }
            set { _reports = value; }
        }

        public Database NewDatabase
        {
            get { return _newDatabase; }
            set { _newDatabase = value; }
        }

        public IDatabaseCloak Database
        {
            get { return _database; }
            set { _database = value; }
        }

        public List<OldNode> NodesOwned
        {
            get { return _nodesOwned; }
            set { _nodesOwned = value; }
        }
        public List<OldNode> NodesShared
        {
            get { return _nodesShared; }
            set { _nodesShared = value; }
        }

        #endregion

        public RepositoryAdministration(string username, string password, string database, string server)
        {
            // The two constructors take the same credentials in different orders: user, password,
            // database, server for DatabaseCloak, and server, database, user, password for
            // Database.
            Database = new DatabaseCloak(username, password, database, server);
            _newDatabase = new Database(server,database,username,password);
        }
        public bool ValidateUser(string username, string password)
        {
            // The GetHash call also sends a freshly salted hash of the candidate password, which
            // differs on every call. The returned scalar is taken as the stored hash string and
            // checked locally, and null means no such user.
            object o = UserAuditStore(UserAuditFlag.GetHash,username,password,"","","");
            if (o == null) return false;
            bool p = PasswordHash.ValidatePassword(password, (String)o);
            // Authentication needs both a matching password and a true IsAdmin result, so a valid
            // non-admin login leaves IsAuthenticated false and ActiveUser empty. The IsAdmin query
            // runs even when the password did not match.
            bool a = (bool)UserAuditStore(UserAuditFlag.IsAdmin, username, password, "","","");
            IsAuthenticated = (!p ? false : a);
            ActiveUser = IsAuthenticated ? username : "";
            return IsAuthenticated;
        }
        public bool RemoveGroup(string groupName)
        {
            // The same guard appears in every method that changes users, user-group links or
            // folders, and it throws while no ValidateUser call has succeeded.
            if (!IsAuthenticated) throw new Exception("err_xx520");
            // The group name is passed unchanged as both the role name and the lowered role name,
            // together with a fixed description.
            object o = RoleAuditStore(GroupAuditFlag.RemoveGroup, groupName, groupName, "neka grupa");
            return (Boolean)o;
        }
        /// <summary>
        /// An authenticated administrator registers a user with a name and the hash of its password.
        /// </summary>
        public bool RegisterUser(string username, string password)
        {
            if (!IsAuthenticated) throw new Exception("err_xx520");
            // The username also fills the mobile alias, and a null or a false result from the
            // procedure both give false.
            object o = UserAuditStore(UserAuditFlag.AddUser, username, password, username,"","");
            if (o != null && (bool)o) return true;
            return false;
        }
        public void Logoff()
        {
            // Clearing IsAuthenticated makes the guarded methods throw again until the next
            // ValidateUser; the database handles are kept, so the same instance can log in again.
            ActiveUser = null;
            IsAuthenticated = false;
            Users = null;
            Groups = null;
            NodesOwned = null;
            Reports = null;
            NodesShared = null;
        }

        /// <summary>
        /// Runs the folder procedure with the node's id, caption and parent id and the active user
        /// as owner, and returns its result set; it requires authentication.
        /// </summary>
        public DataTable RepositoryAuditStoreDT(FolderAuditFlag flag, OldNode node)
        {
            if (!IsAuthenticated) throw new Exception("err_xx520");
            string spName = "[dbo].[spDml_audit_RepositoryFolders]";
            int varcharlength = 256;

            SqlParameter[] storeParams = {
                Database.BldParam("@Flag",_tInt,(int)flag),
				Database.BldParam("@IdRepository",_tUnqId,node.Identifier),
				Database.BldParam("@RepositoryName",_tVarChar,varcharlength,node.Caption),
				Database.BldParam("@GroupRepositoryId",_tUnqId,node.ParentId),
				Database.BldParam("@OwnerName",_tVarChar, varcharlength,ActiveUser),
				Database.BldParam("@Output",_tBit,0,0)
			};

            DataTable q = this.Database.ExecStoredProcedureDT(spName, storeParams);
            return q;
        }
        /// <summary>
        /// Has no authentication check because ValidateUser calls it before logging in. Every call
        /// runs CreateHash on the password, even an empty one, so each call costs a full PBKDF2
        /// derivation with a new salt.
        /// </summary>
        public Object UserAuditStore(UserAuditFlag flag, string username, string password, string mobAlias,string domain,string WinUser)
        {
            string spName = "[dbo].[spDml_audit_Users]";
            SqlDbType t1 = SqlDbType.VarChar;
            SqlDbType t2 = SqlDbType.Int;
            SqlDbType t3 = SqlDbType.Bit;

            SqlParameter[] storeParams = {
				Database.BldParam("@UserName",t1,256,username),
				Database.BldParam("@PasswordHash",t1,256,PasswordHash.CreateHash(password)),
				Database.BldParam("@Flag",t2,(int)flag),
				Database.BldParam("@Output",t3,1),
                Database.BldParam("@MobileAlias",t1,16,mobAlias),
                Database.BldParam("@Domain",t1,50,domain),
                Database.BldParam("@WinUser",t1,256,WinUser)
			};

            object q = this.Database.ExecStoredProcedureScalar(spName, storeParams);
            return q;
        }

        /// <summary>
        /// Takes the same parameters as UserAuditStore but returns the procedure's result set;
        /// FillUsers calls it with the GetUsers flag.
        /// </summary>
        public DataTable UserAuditStoreDT(UserAuditFlag flag, string username, string password, string mobAlias, string domain, string WinUser)
        {
            string spName = "[dbo].[spDml_audit_Users]";
            SqlDbType t1 = SqlDbType.VarChar;
            SqlDbType t2 = SqlDbType.Int;
            SqlDbType t3 = SqlDbType.Bit;

            SqlParameter[] storeParams = {
				Database.BldParam("@UserName",t1,256,username),
				Database.BldParam("@PasswordHash",t1,256,PasswordHash.CreateHash(password)),
				Database.BldParam("@Flag",t2,(int)flag),
				Database.BldParam("@Output",t3,1),
                Database.BldParam("@MobileAlias",t1,16,mobAlias),
                Database.BldParam("@Domain",t1,50,domain),
                Database.BldParam("@WinUser",t1,256,WinUser)
			};

            DataTable q = this.Database.ExecStoredProcedureDT(spName, storeParams);
            return q;
        }
        internal Object RoleAuditStore(GroupAuditFlag flag, string groupName, string lowGrpName, string desc)
        {
            string spName = "[dbo].[spDml_audit_Roles]";
            const int varcharlength = 200;

            var storeParams = new[] {
				Database.BldParam("@Flag",_tInt,(int)flag),
				Database.BldParam("@RoleName",_tVarChar,varcharlength,groupName),
				Database.BldParam("@LoweredRoleName",_tVarChar,varcharlength,lowGrpName),
				Database.BldParam("@Description",_tVarChar,varcharlength,desc),
				Database.BldParam("@Output",_tBit,0)
			};

            object q = this.Database.ExecStoredProcedureScalar(spName, storeParams);
            // Anything other than a boxed bool becomes false, so the bool casts in AddGroup and
            // RemoveGroup always receive a bool.
            if (q == null || !(q is bool)) return false;
            return q;
        }
        /// <summary>
        /// Table-returning twin of RoleAuditStore, using the same procedure and parameters.
        /// </summary>
        internal DataTable RoleAuditStoreDT(GroupAuditFlag flag, string groupName, string lowGrpName, string desc)
        {
            string spName = "[dbo].[spDml_audit_Roles]";
            const int varcharlength = 200;

            var storeParams = new[] {
				Database.BldParam("@Flag",_tInt,(int)flag),
				Database.BldParam("@RoleName",_tVarChar,varcharlength,groupName),
				Database.BldParam("@LoweredRoleName",_tVarChar,varcharlength,lowGrpName),
				Database.BldParam("@Description",_tVarChar,varcharlength,desc),
				Database.BldParam("@Output",_tBit,0)
			};

            DataTable q = this.Database.ExecStoredProcedureDT(spName, storeParams);
            return q;
        }
        public bool AddGroup(string groupName)
        {
            object o = RoleAuditStore(GroupAuditFlag.AddGroup, groupName, groupName, "neka grupa");
            return (bool)o;
        }
        /// <summary>
        /// Links or unlinks a user and a role as the flag selects, and returns the procedure's raw
        /// scalar result.
        /// </summary>
        public object usersInRolesStore(Usr2GrpFlag flag, string grpName, string usrName)
        {
            string spName = "[dbo].[spDml_audit_UsersInRoles]";
            var storeParams = new[] {
				Database.BldParam("@Flag",System.Data.SqlDbType.Int,(int)flag),
				Database.BldParam("@RoleName",System.Data.SqlDbType.VarChar,200,grpName),
				Database.BldParam("@UserName",System.Data.SqlDbType.VarChar,200,usrName),
				Database.BldParam("@Output",System.Data.SqlDbType.Bit,0)
			};

            return Database.ExecStoredProcedureScalar(spName, storeParams);
        }
        /// <summary>
        /// The group name comes before the user name when this forwards to usersInRolesStore.
        /// </summary>
        public bool SetUsr2GrpAccess(string UserName, string GroupName, Usr2GrpFlag type)
        {
            if (!IsAuthenticated) throw new Exception("err_xx520");
            return (Boolean)usersInRolesStore(type, GroupName, UserName);
        }
        public bool DissableUser(string username)
        {
            if (!IsAuthenticated) throw new Exception("err_xx520");
            // Also passes the username as the mobile alias and the Windows user, along with an
            // empty password, which is still hashed before it is sent.
            object o = this.UserAuditStore(UserAuditFlag.DissableUser,username,"" ,username,"",username);
            if (o != null && (bool)o) return true;
            else return false;
        }
        public bool EnableUser(string username)
        {
            if (!IsAuthenticated) throw new Exception("err_xx520");
            // Mirrors DissableUser with the EnableUser flag; a null or a false result gives false.
            object o = this.UserAuditStore(UserAuditFlag.EnableUser, username, "", username,"",username);
            if (o != null && (bool)o) return true;
            else return false;
        }

        public void FillReports()
        {
            // Replaces the dictionary on each call. It goes through RepositoryAuditStoreDT, so it
            // throws unless authenticated, and a new OldNode supplies the node parameters.
            _reports = new Dictionary<Guid, string>();
            DataTable dt = this.RepositoryAuditStoreDT(FolderAuditFlag.GetAll, new OldNode());
            foreach (DataRow dr in dt.Rows)
            {
                // Each row must have a Guid in its first column and a string in its second. A
                // repeated Guid makes Dictionary.Add throw and leaves the map partly filled.
                _reports.Add((Guid)dr.ItemArray[0], (String)dr.ItemArray[1]);
            }
        }
        public void FillNodes()
        {
        }

        public void FillGroups()
        {
            
        }
        public void FillUsers()
        {
            // Rebuilt on each call with the same column layout and duplicate rule as FillReports,
            // but with no authentication guard, since UserAuditStoreDT has none.
            _users = new Dictionary<Guid, string>();
            DataTable dt = this.UserAuditStoreDT(UserAuditFlag.GetUsers, "", "", "","","");
            foreach (DataRow dr in dt.Rows)
            {
                _users.Add((Guid)dr.ItemArray[0], (String)dr.ItemArray[1]);
            }
        }
        public object GetNodeContent(OldNode node)
        {
            throw new NotImplementedException();
        }
        public bool AddNode(OldNode node)
        {
            throw new NotImplementedException();
        }
        public bool RemoveNode(OldNode node)
        {
            throw new NotImplementedException();
        }
        public bool Win2DbUsr(string domainName, string winUsername, string dbUsername)
        {
            throw new NotImplementedException();
        }
        public bool SetRprt2UsrAccess(int analysisId, string userName, string groupName, NodeAccess permissions)
        {
            // Grants access through the Database object rather than the cloak, passing the user
            // and group names, empty Guids and the flags of the given NodeAccess.
            return (bool)_newDatabase.ReportAccessStore(ReportAccessFlag.GrantAccess, userName, groupName, Guid.Empty, Guid.Empty, permissions, true);
        }

        public bool SetRprt2GrpAccess(int analysisId, string groupName)
        {
            throw new NotImplementedException();
        }
    }
}
