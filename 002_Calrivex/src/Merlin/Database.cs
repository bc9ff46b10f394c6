/*
 * Runs the repository, user, group, privilege, settings and metadata operations as stored
 * procedure calls against SQL Server or PostgreSQL. Each public store method packs its arguments
 * with GenParam into SqlParameter values and picks Reader or Scalar from its flag. It then passes
 * both to ExecStoredProcedure, which opens the shared Connection, translates the parameters when
 * the provider is not SqlClient, and closes the connection again. The internal Get methods sit on
 * top of the stores: each calls one store with a fixed flag, casts the result to a DataTable and
 * turns its rows into Role, User or Privileges objects by column position. A constructor must set
 * the connection before any store call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;
using Npgsql;

namespace Calrivex.Merlin
{
    /// <summary>
    /// Data access facade over one connection; every store method builds its parameters, picks
    /// Reader or Scalar by flag, and runs one stored procedure through ExecStoredProcedure. The
    /// provider comes from the connection string (see NewConnection).
    /// </summary>
    public class Database
    {
        /// <summary>
        /// Set through ConnectionString; the SetConnectionString overloads also rebuild Connection,
        /// but assigning the property alone does not.
        /// </summary>
        string _connectionString;
        /// <summary>
        /// One connection per instance. It is opened and closed inside each ExecStoredProcedure
        /// call rather than held open between calls.
        /// </summary>
        DbConnection _connection;

        /// <summary>
        /// Shorthands that the store methods pass to GenParam. Through ToProvider, their SqlDbType
        /// also decides the type a PostgreSQL parameter gets.
        /// </summary>
        internal SqlDbType _tVarChar = SqlDbType.VarChar;
        internal SqlDbType _tBit = SqlDbType.Bit;
        internal SqlDbType _tInt = SqlDbType.Int;
        internal SqlDbType _tUnqId = SqlDbType.UniqueIdentifier;
        internal SqlDbType _tXml = SqlDbType.Xml;

        /// <summary>
        /// Always SQL Server with Windows integrated security. The SqlConnection built inside
        /// SetConnectionString is replaced here by an equivalent one.
        /// </summary>
        public Database(string server, string database)
        {
            SetConnectionString(server, database);
            Connection = new SqlConnection(ConnectionString);
        }

        /// <summary>
        /// Always SQL Server with a SQL login. The connection string builder used by
        /// SetConnectionString quotes the values where needed.
        /// </summary>
        public Database(string server, string database, string username, string password)
        {
            SetConnectionString(server, database, username, password);
            Connection = new SqlConnection(ConnectionString);
        }

        /// <summary>
        /// The only constructor that can produce a PostgreSQL connection, because it goes through
        /// NewConnection.
        /// </summary>
        public Database(string connectionString)
        {
            ConnectionString = connectionString;
            Connection = NewConnection(ConnectionString);
        }

        /// <summary>
        /// A connection string that names a Host is PostgreSQL's (Npgsql); any other goes to SQL
        /// Server through SqlClient.
        /// </summary>
        public static DbConnection NewConnection(string connectionString)
        {
            // DbConnectionStringBuilder matches keys without regard to case, so "host=..." also
            // selects Npgsql. A string the builder cannot parse throws here, before any connection
            // is made.
            if (new DbConnectionStringBuilder { ConnectionString = connectionString }.ContainsKey("Host"))
                return new NpgsqlConnection(connectionString);
            return new SqlConnection(connectionString);
        }

        public string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }
        public DbConnection Connection
        {
            get { return _connection; }
            set { _connection = value; }
        }

        public void SetConnectionString(string server, string database)
        {
            // Values are joined as given. For server "db1" and database "Repo" the result is
            // "Server=db1;Database=Repo;Trusted_Connection=True;".
            ConnectionString = "Server=" + server + ";Database=" + database + ";Trusted_Connection=True;";
            Connection = new SqlConnection(ConnectionString);
        }

        public void SetConnectionString(string server, string database, string username, string password)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            // Null arguments are passed to the builder as empty strings.
            builder.DataSource = server ?? string.Empty;
            builder.InitialCatalog = database ?? string.Empty;
            builder.UserID = username ?? string.Empty;
            builder.Password = password ?? string.Empty;
            ConnectionString = builder.ConnectionString;
            Connection = new SqlConnection(ConnectionString);
        }

        /// <summary>
        /// Builds a SQL Server parameter and unboxes value according to the declared type, so a
        /// value of another boxed type throws InvalidCastException; a long passed for Int is one
        /// example. length is used only for the string types.
        /// </summary>
        public SqlParameter GenParam(string name, SqlDbType type, int length, object value)
        {
            SqlParameter p = new SqlParameter(name, type);

            switch (type)
            {
                case SqlDbType.Int:
                    p.Value = (int)value;
                    break;
                case SqlDbType.Bit:
                    // An int is stored as is and a bool becomes 1 or 0. Any other value, null
                    // included, leaves Value unset.
                    if (value is int) p.Value = (int)value;
                    if (value is bool) p.Value = ((bool)value) == true ? 1 : 0;
                    break;
                case SqlDbType.NVarChar:
                case SqlDbType.VarChar:
                    p.Size = length;
                    // A null string stays null here; ToProvider turns it into DBNull for
                    // PostgreSQL.
                    p.Value = (string)value;
                    break;
                case SqlDbType.UniqueIdentifier:
                    // A Guid? argument arrives boxed either as a Guid or as null. A null id
                    // therefore becomes DBNull instead of failing the cast.
                    p.Value = value==null? DBNull.Value: (object)(Guid)value;
                    break;
                case SqlDbType.Xml:
                    p.Value = (string)value;
                    break;
                case SqlDbType.Real:
                    break;
            }
            return p;
        }

        /// <summary>
        /// Opens and closes the shared connection on every call, so calls on one instance must not
        /// overlap. Reader returns a filled DataTable, Scalar returns the first column of the first
        /// row or null; any other ExecutionType returns null without executing. On PostgreSQL the
        /// procedure is a function of the same name without brackets that returns a cursor over
        /// its result, read in the same transaction.
        /// </summary>
        public object ExecStoredProcedure(string storedProcedure, ExecutionType type, params SqlParameter[] args)
        {
            DbDataReader reader = null;
            object result = null;
            DbTransaction transaction = null;

            // The command comes from the current Connection, so the connection's provider decides
            // which path is taken below.
            DbCommand procedure = Connection.CreateCommand();
            procedure.CommandType = CommandType.StoredProcedure;
            // SqlClient takes the SqlParameter objects directly; any other provider gets copies
            // made by ToProvider.
            if (procedure is SqlCommand)
                procedure.Parameters.AddRange(args);
            else
                procedure.Parameters.AddRange(args.Select(a => ToProvider(procedure, a)).ToArray());
            procedure.CommandText = storedProcedure;

            try
            {
                Connection.Open();

                if (!(procedure is SqlCommand))
                {
                    // Brackets are stripped only after the connection is open, so "[dbo].[Proc]"
                    // is called as dbo.Proc. The first ExecuteScalar returns the name of the
                    // cursor the function opened.
                    procedure.CommandText = storedProcedure.Replace("[", "").Replace("]", "");
                    // The transaction keeps the cursor alive between the function call and the
                    // FETCH, because a PostgreSQL cursor ends with its transaction.
                    procedure.Transaction = transaction = Connection.BeginTransaction();
                    string cursor = (string)procedure.ExecuteScalar();
                    // The FETCH runs on a fresh command with no parameters. From here on, Reader
                    // or Scalar reads the cursor's rows instead of calling the procedure.
                    procedure = Connection.CreateCommand();
                    procedure.Transaction = transaction;
                    // The cursor name is double-quoted so PostgreSQL keeps its case when looking
                    // it up.
                    procedure.CommandText = "FETCH ALL FROM \"" + cursor + "\"";
                }

                if (type == ExecutionType.Reader)
                {
                    // DataTable.Load consumes the whole reader, so the table is complete before
                    // the finally block closes the connection.
                    reader = procedure.ExecuteReader();
                    result = new DataTable();
                    ((DataTable)result).Load(reader);
                }
                else if (type == ExecutionType.Scalar)
                {
                    result = procedure.ExecuteScalar();
                }
                // Commit runs only on the PostgreSQL path, and only after reading has succeeded;
                // an exception skips it.
                if (transaction != null) transaction.Commit();
            }
            catch (Exception exc) { throw exc; }
            finally
            {
                // The reader is closed before the connection. The connection is closed whether the
                // call succeeded or threw.
                if (reader != null) reader.Close();
                if (Connection != null) Connection.Close();
            }

            return result;
        }

        /// <summary>
        /// The same parameter for another provider: Xml goes as text, a Bit given as a number as a
        /// boolean, and a missing value as NULL.
        /// </summary>
        private static DbParameter ToProvider(DbCommand command, SqlParameter p)
        {
            DbParameter q = command.CreateParameter();
            q.ParameterName = p.ParameterName;
            // SqlParameter derives DbType from its SqlDbType: Bit reads as Boolean,
            // UniqueIdentifier as Guid, Int as Int32 and VarChar as AnsiString. Only Xml is
            // remapped, to String.
            q.DbType = p.DbType == DbType.Xml ? DbType.String : p.DbType;
            // GenParam stores a Bit as 1 or 0, so this turns 1 into true and 0 into false. A null
            // value becomes DBNull, and every other value is copied unchanged.
            q.Value = p.Value is int && p.DbType == DbType.Boolean ? (int)p.Value != 0 : p.Value ?? DBNull.Value;
            return q;
        }

        #region Merlin Stores

        /// <summary>
        /// Always runs as Scalar. The settings string travels as Xml on SQL Server and as text on
        /// PostgreSQL.
        /// </summary>
        public object SettingsAuditStore(SettingsAuditFlag flag, string username, string settings)
        {
            SqlParameter[] args={
                GenParam("@Flag"       , _tInt, 0, (int)flag),
                GenParam("@UserName"   , _tVarChar, 200, username),
                GenParam("@XmlQuery"   , _tXml, 0, settings)
            };

            ExecutionType et = ExecutionType.Scalar;

            return ExecStoredProcedure(RepoStores.Settings, et, args);
        }

        public object ReportAccessStore(ReportAccessFlag flag, string userName, string roleName, Guid nodeIdentifier, Guid privilegeIdentifier, NodeAccess rules, bool output)
        {
            SqlParameter[] args={
                GenParam("@Flag"            ,_tInt, 0,(int)flag),
                GenParam("@UserName"        , _tVarChar, 200,userName),
                GenParam("@RoleName"        , _tVarChar, 200,roleName),
                GenParam("@RepositoryId"    , _tUnqId,0, nodeIdentifier),
                GenParam("@IdPrivilege"     , _tUnqId, 0, privilegeIdentifier),
                GenParam("@Delete"          , _tBit, 0,rules.Delete),
                GenParam("@Read"            , _tBit, 0,rules.Read),
                GenParam("@Write"           , _tBit, 0,rules.Write),
                GenParam("@Output"          , _tBit, 0,0)
            };

            ExecutionType et = flag == ReportAccessFlag.GrantAccess ||
                               flag == ReportAccessFlag.UpdateAccess||
                               flag == ReportAccessFlag.DeletePrivilege||
                               flag == ReportAccessFlag.RemoveAllForUser? 
                               ExecutionType.Scalar:ExecutionType.Reader;
    
            return ExecStoredProcedure(RepoStores.UserOrGroup2Node,et, args);
        }

        public object User2GroupStore(Usr2GrpFlag flag, string username, string groupname)
        {
            SqlParameter[] args = {
                GenParam("@UserName", _tVarChar, 200, username),
                GenParam("@Flag", _tInt, 0, (int)flag),
                GenParam("@Output", _tBit, 0, 1),
                GenParam("@RoleName", _tVarChar, 200, groupname)
            };

            ExecutionType et = flag == Usr2GrpFlag.GetGroupsForUser ? ExecutionType.Reader : ExecutionType.Scalar;

            return ExecStoredProcedure(RepoStores.User2Group, et, args);
        }

        /// <summary>
        /// password goes through PasswordHash.CreateHash on every call, whatever the flag,
        /// including when it keeps its empty default.
        /// </summary>
        public object UserAuditStore(UserAuditFlag flag, string username, string password = "", string mobAlias = "", string domain = "",
            string WinUser = "", string machineName = "")
        {
            SqlParameter[] args = {
                GenParam("@UserName", _tVarChar, 200, username),
                GenParam("@PasswordHash", _tVarChar, 200, PasswordHash.CreateHash(password)),
                GenParam("@Flag", _tInt, 0, (int)flag),
                GenParam("@Output", _tBit, 0, 1),
                GenParam("@MobileAlias", _tVarChar, 200, mobAlias),
                GenParam("@Domain", _tVarChar, 200, domain),
                GenParam("@WinUser", _tVarChar, 200, WinUser),
                GenParam("@MachineName", _tVarChar, 200, machineName)
            };

            // The ten flags listed return a scalar. All others, including GetUsers as called by
            // GetAllUsers, return a DataTable.
            ExecutionType et = flag == UserAuditFlag.GetHash ||
                               flag == UserAuditFlag.GetGuid ||
                               flag == UserAuditFlag.DissableUser ||
                               flag == UserAuditFlag.EnableUser ||
                               flag == UserAuditFlag.AddUser ||
                               flag == UserAuditFlag.Delete ||
                               flag == UserAuditFlag.LinkAccounts ||
                               flag == UserAuditFlag.GetMachine ||
                               flag == UserAuditFlag.SetMachine ||
                               flag == UserAuditFlag.AlterPassword ?
                               ExecutionType.Scalar : ExecutionType.Reader;

            object result = ExecStoredProcedure(RepoStores.User, et, args);

            return result;
        }

        public object RepositoryAuditStore(FolderAuditFlag flag, Guid? IdRepository, string repositoryName = "", Guid? parentId = null, string ownerName = "", NodeType type = NodeType.Folder)
        {
            int len = 256;
            SqlParameter[] args = {
                GenParam("@Flag",_tInt, 0,(int)flag),
                GenParam("@IdRepository",_tUnqId,0,IdRepository),
                GenParam("@RepositoryName",_tVarChar, len ,repositoryName),
                GenParam("@GroupRepositoryId",_tUnqId, 0,parentId),
                GenParam("@OwnerName",_tVarChar, len,ownerName),
                GenParam("@Type",_tVarChar, len, TypeToString(type)),
                GenParam("@Output",_tInt, 0,0)
            };

            // SelectOwned, SelectShared and GetChildren return a DataTable; all other flags return
            // a scalar.
            ExecutionType et = flag == FolderAuditFlag.SelectOwned ||
                               flag == FolderAuditFlag.SelectShared ||
                               flag == FolderAuditFlag.GetChildren ?
                               ExecutionType.Reader : ExecutionType.Scalar;

            return ExecStoredProcedure(RepoStores.NodeFolder, et, args);
        }

        /// <summary>
        /// Maps each node type to the name stored in the database; only Task differs from its enum
        /// name and becomes "SchedulerTask". Unlisted members fall back to their enum name, so
        /// C1ChartConfiguration is written as "C1ChartConfiguration", which GetNodeType reads back.
        /// </summary>
        private string TypeToString(NodeType type)
        {
            switch(type)
            {
                case NodeType.Folder:
                    return "Folder";
                case NodeType.DynamicDocument:
                    return "DynamicDocument";
                case NodeType.StaticDocument:
                    return "StaticDocument";
                case NodeType.Dashboard:
                    return "Dashboard";
                case NodeType.Designer:
                    return "Designer";
                case NodeType.ControlPanel:
                    return "ControlPanel";
                case NodeType.ABCAnalysis:
                    return "ABCAnalysis";
                case NodeType.Analysis:
                    return "Analysis";
                case NodeType.Connection:
                    return "Connection";
                case NodeType.Task:
                    return "SchedulerTask";
                case NodeType.SchedulerSettings:
                    return "SchedulerSettings";
                case NodeType.ACSettings:
                    return "ACSettings";
                case NodeType.ADESettings:
                    return "ADESettings";
                case NodeType.MDXDesignerSettings:
                    return "MDXDesignerSettings";
                case NodeType.GridTemplate:
                    return "GridTemplate";
                case NodeType.BipUserSettings:
                    return "BipUserSettings";
                default:
                    return type.ToString();
            }
        }

        /// <summary>
        /// Unlike RepositoryAuditStore, this method takes its execution type from GetExecutionType.
        /// A flag that GetExecutionType does not map throws err_xx516 before any database call.
        /// </summary>
        public object RepositoryAuditStoreDocuments(DocumentAuditFlag flag, Guid? IdRepository, string repositoryName, Guid? parentId, string ownerName, string content, NodeType type)
        {
            int len = 256;
            SqlParameter[] args = {
                GenParam("@Flag",_tInt, 0,(int)flag),
                GenParam("@IdRepository",_tUnqId,0,IdRepository),
                GenParam("@RepositoryName",_tVarChar, len ,repositoryName),
                GenParam("@GroupRepositoryId",_tUnqId, 0,parentId),
                GenParam("@OwnerName",_tVarChar, len,ownerName),
                GenParam("@Output",_tBit, 0,0),
                GenParam("@XmlQuery",_tXml, 0, content),
                GenParam("@Type",_tVarChar, len, TypeToString(type))
            };

            ExecutionType et = GetExecutionType(flag);

            if(et == ExecutionType.Undefined)
                throw new Exception("err_xx516");

            return ExecStoredProcedure(RepoStores.NodeDocument, et, args);
        }

        /// <summary>
        /// Takes the flag as object so that one method serves both DocumentAuditFlag and
        /// AppSettingsAuditFlag. Any other enum type, or a value not listed, gives Undefined, which
        /// the callers turn into err_xx516. For example, DocumentAuditFlag.GetAll yields Reader and
        /// Update yields Scalar.
        /// </summary>
        private ExecutionType GetExecutionType(object flag)
        {
            if (flag is DocumentAuditFlag)
            {
                switch ((DocumentAuditFlag) flag)
                {
                    case DocumentAuditFlag.GetNodeContent:
                        return ExecutionType.Scalar;
                    case DocumentAuditFlag.InsertWithContent:
                        return ExecutionType.Scalar;
                    case DocumentAuditFlag.Update:
                        return ExecutionType.Scalar;
                    case DocumentAuditFlag.GetAll:
                        return ExecutionType.Reader;
                    default:return ExecutionType.Undefined;
                }
            }

            if (flag is AppSettingsAuditFlag)
            {
                switch ((AppSettingsAuditFlag) flag)
                {
                    case AppSettingsAuditFlag.Get:
                        return ExecutionType.Scalar;
                    case AppSettingsAuditFlag.Set:
                        return ExecutionType.Scalar;
                    default: return ExecutionType.Undefined;
                }
            }

            return ExecutionType.Undefined;
        }

        /// <summary>
        /// Only GetAllGroups returns a DataTable, which the GetAllGroups method reads. id may be
        /// null and is then sent as DBNull.
        /// </summary>
        public object RoleAuditStore(GroupAuditFlag flag, string roleName, string loweredGroupName, string description, Guid? id)
        {
            SqlParameter[] args = {
                GenParam("@RoleName", _tVarChar, 200, roleName),
                GenParam("@RoleId", _tUnqId, 0, id),
                GenParam("@LoweredRoleName", _tVarChar, 200, loweredGroupName),
                GenParam("@Description", _tVarChar, 200, description),
                GenParam("@Output", _tBit, 0, 0),
                GenParam("@Flag", _tInt, 0, (int)flag)               
            };

            ExecutionType et = flag == GroupAuditFlag.GetAllGroups ? ExecutionType.Reader : ExecutionType.Scalar;

            return ExecStoredProcedure(RepoStores.Group,et, args);
        }

        /// <summary>
        /// Get and Set both run as Scalar; any other flag throws err_xx516 at the check below.
        /// </summary>
        public object AppSettingsAuditStore(AppSettingsAuditFlag flag, string xmlSettings)
        {
            SqlParameter[] args = {
                GenParam("@XmlSetting", _tXml, 0, xmlSettings),
                GenParam("@Flag", _tInt, 0, (int) flag)
            };

            ExecutionType et = this.GetExecutionType(flag);
            
            if (et == ExecutionType.Undefined)
                throw new Exception("err_xx516");

            return ExecStoredProcedure(RepoStores.AppSettings, et, args);
        }

        /// <summary>
        /// Reads column 3 as the group name and column 2 as its id. The casts need both columns to
        /// be non-null, and an empty result gives an empty list.
        /// </summary>
        internal List<Role> GetGroups(string username)
        {
            List<Role> d = new List<Role>();
            DataTable userGroups = (DataTable)User2GroupStore(Usr2GrpFlag.GetGroupsForUser, username, "");

            foreach (DataRow row in userGroups.Rows)
            {
                d.Add(new Role {
                    RoleName = (string)row.ItemArray[3] , 
                    IdRole = (Guid)row.ItemArray[2] 
                });
            }

            return d;
        }

        /// <summary>
        /// Reads column 1 as the group name and column 0 as its id.
        /// </summary>
        internal List<Role> GetAllGroups()
        {
            List<Role> d = new List<Role>();
            DataTable roles = (DataTable)RoleAuditStore(GroupAuditFlag.GetAllGroups, "", "", "", null);

            foreach (DataRow row in roles.Rows)
            {
                d.Add(new Role {
                    RoleName = (string)row.ItemArray[1] ,
                    IdRole = (Guid)row.ItemArray[0] 
                });
            }

            return d;
        }

        /// <summary>
        /// Columns 0 to 4 supply the user fields in turn, and a NULL in any of them fails its cast.
        /// Each user then costs a further GetGroups call that opens and closes the connection
        /// again, so n users mean n + 1 procedure calls.
        /// </summary>
        internal List<User> GetAllUsers()
        {
            List<User> d = new List<User>();
            DataTable users = (DataTable)this.UserAuditStore(UserAuditFlag.GetUsers, "", "", "", "", "", "");

            foreach (DataRow row in users.Rows)
            {
                User tmpu = new User
                {
                    IdUser = (Guid)row.ItemArray[0],
                    UserName = (string)row.ItemArray[1],
                    IsDissabled = (bool)row.ItemArray[2],
                    WindowsUsername = (string) row.ItemArray[3],
                    WindowsDomain = (string)row.ItemArray[4]
                };

                tmpu.UserGroups = this.GetGroups(tmpu.UserName);

                d.Add(tmpu);
            }

            return d;
        }

        /// <summary>
        /// Inverse of TypeToString for the strings read from the database. Strings it does not
        /// list throw err_xx517 and abort the whole list.
        /// </summary>
        private NodeType GetNodeType(string p)
        {
            // Matching is exact and case-sensitive, so "folder" throws err_xx517.
            switch (p)
            {
                case "Folder":
                    return NodeType.Folder;
                case "Analysis":
                    return NodeType.Analysis;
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
                case "Connection":
                    return NodeType.Connection;
                case "SchedulerTask":
                    return NodeType.Task;
                case "SchedulerSettings":
                    return NodeType.SchedulerSettings;
                case "ACSettings":
                    return NodeType.ACSettings;
                case "MDXDesignerSettings":
                    return NodeType.MDXDesignerSettings;
                case "ADESettings":
                    return NodeType.ADESettings;
                case "GridTemplate":
                    return NodeType.GridTemplate;
                case "BipUserSettings":
                    return NodeType.BipUserSettings;
                case "C1ChartConfiguration":
                    return NodeType.C1ChartConfiguration;
                default: throw new Exception("err_xx517");
            }
        }

        /// <summary>
        /// Lists every privilege row in the repository. Columns 4 to 6 build the node from its id
        /// and type string, and column 0 plus columns 2, 3 and 1, in that order, go to NodeAccess.
        /// </summary>
        internal List<Privileges> GetAllPrivileges()
        {
            List<Privileges> priv = new List<Privileges>();
            DataTable privileges = (DataTable)
                ReportAccessStore(ReportAccessFlag.GetAllInRepository, "", "", Guid.Empty, Guid.Empty, 
                new NodeAccess(Guid.Empty,true,true,true),false);
            foreach (DataRow row in privileges.Rows)
            {
                Privileges p;
                // A NULL in column 8 marks a group holder, taken from columns 7 and 9; otherwise
                // the holder is a user, taken from columns 8 and 10. The node part is built the
                // same way in both branches.
                if (row.ItemArray[8] is DBNull)
                {
                    Node tmpn = new Node((string)row.ItemArray[5], this.GetNodeType((string)row.ItemArray[6]),null,(Guid)row.ItemArray[4]);
                    NodeAccess a = new NodeAccess((Guid)row.ItemArray[0],(bool)row.ItemArray[2], (bool)row.ItemArray[3], (bool)row.ItemArray[1]);
                    tmpn.Permissions = a;

                    p = new Privileges((Guid)row.ItemArray[7], true, tmpn, (string)row.ItemArray[9]);
                }
                else
                {
                    Node tmpn = new Node((string)row.ItemArray[5], this.GetNodeType((string)row.ItemArray[6]), null, (Guid)row.ItemArray[4]);
                    NodeAccess a = new NodeAccess((Guid)row.ItemArray[0], (bool)row.ItemArray[2], (bool)row.ItemArray[3], (bool)row.ItemArray[1]);
                    tmpn.Permissions = a;

                    p = new Privileges((Guid)row.ItemArray[8], false, tmpn, (string)row.ItemArray[10]);
                }
                priv.Add(p);
            }
            return priv;
        }

        /// <summary>
        /// Rows that share a node id in column 5 collapse into one entry whose access bits are
        /// OR-ed together. For example, a row with only read set and a row with only write set give
        /// one entry with both read and write.
        /// </summary>
        internal List<Privileges> GetAllPrivilegesForUser(string username)
        {
            List<Privileges> priv = new List<Privileges>();
            DataTable privileges = (DataTable)
                ReportAccessStore(ReportAccessFlag.GetAllForUser, username, "", Guid.Empty, Guid.Empty, 
                new NodeAccess(Guid.Empty, true, true, true), false);

            foreach (DataRow row in privileges.Rows)
            {
                // The first row for a node fixes the holder, rule id and node. Later rows for that
                // node only add access bits from columns 9, 10 and 8.
                if (priv.Find(pat => pat.Node.Identifier == (Guid)row.ItemArray[5]) != null)
                {
                    Privileges p = priv.Find(pat => pat.Node.Identifier == (Guid)row.ItemArray[5]);
                    p.Node.Permissions.Read |= (bool) row.ItemArray[9];
                    p.Node.Permissions.Write |= (bool)row.ItemArray[10];
                    p.Node.Permissions.Delete |= (bool)row.ItemArray[8];

                    continue;
                }
                else
                {
                    Node tmpn = new Node((string)row.ItemArray[6], this.GetNodeType((string)row.ItemArray[7]), null, (Guid)row.ItemArray[5]);
                    NodeAccess a = new NodeAccess((Guid)row.ItemArray[0], (bool)row.ItemArray[9], (bool)row.ItemArray[10], (bool)row.ItemArray[8]);
                    tmpn.Permissions = a;

                    Privileges p;
                    // A NULL in column 1 marks a group holder, taken from columns 3 and 4;
                    // otherwise the holder is a user, taken from columns 1 and 2.
                    if (row.ItemArray[1] is DBNull)
                    {
                        p = new Privileges((Guid)row.ItemArray[3], true, tmpn, (string)row.ItemArray[4]);
                    }
                    else
                    {
                        p = new Privileges((Guid)row.ItemArray[1], false, tmpn, (string)row.ItemArray[2]);
                    }

                    priv.Add(p);
                }
            }

            return priv;
        }

        /// <summary>
        /// Null description, subType and groupBy are sent as empty strings. keyWords is joined with
        /// ";", so ["sales","q1"] is sent as "sales;q1", and a null array makes string.Join throw
        /// ArgumentNullException. Only Update runs as Scalar; every other flag returns a DataTable.
        /// </summary>
        internal object RepositoryAuditStoreMeta(MetaAuditFlag metaAuditFlag, Guid identifier, string description, string[] keyWords, string subType, string groupBy)
        {
            SqlParameter[] args = 
            {
            GenParam("@IdRepository",_tUnqId,0, identifier),
            GenParam("@GroupBy",_tVarChar,200,     (groupBy == null ? "" : groupBy)),
            GenParam("@SubType",_tVarChar,200,     (subType == null ? "" : subType)),
            GenParam("@KeyWord",_tVarChar,800,     string.Join(";",keyWords)),
            GenParam("@Description",_tVarChar,4000, (description == null ? "" : description)),
            GenParam("@Output",_tBit,0,            (0)),
            GenParam("@Flag",_tInt,0,              ((int)metaAuditFlag))
            };

            ExecutionType et = metaAuditFlag == MetaAuditFlag.Update ? ExecutionType.Scalar : ExecutionType.Reader;

            return ExecStoredProcedure(RepoStores.Meta, et, args);
        }
        #endregion    
    }
}
