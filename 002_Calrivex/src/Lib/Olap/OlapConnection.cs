/*
 * Wraps an ADOMD.NET connection to an Analysis Services cube: it opens the connection when needed
 * before queries and schema reads, and reuses one server session across reopenings. Query and
 * schema methods first call OpenConnection(). That method builds the connection string from the
 * connection data plus any cached session ID, creates or recreates the AdomdConnection field
 * through the private overload, copies the server's session ID back, and raises SesionIDChanged.
 * Execute returns either XMLA (XmlaDataSource) or a CellSet (CellSetDataSource), chosen by the
 * connection data's ExecutionType. The schema DataSet is cached until GetDataSource or
 * ExecuteCellSet clears it. One lock object guards opening, XMLA and ExecuteCellSet execution, and
 * schema reads; C# locks are reentrant, so the nested lock inside OpenConnection does not block
 * the same thread.
 */
namespace Calrivex.Lib.Olap
{
#region Using

using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;
using System.Xml;
using Microsoft.AnalysisServices.AdomdClient;
using System.Threading;

using Calrivex.Meta.Document;
using Calrivex.Lib.Core;
using Calrivex.Lib.Olap.Mdx;
using Calrivex.Lib.Olap.Data;

#endregion

/// <summary>
/// Manages an OlapConnection with the OlapSource provider.
/// </summary>
[Serializable]
public class OlapConnection : Particle, IMDXConnection, ISerializable
{
	#region Ctor

    /// <summary>
    /// Serialization constructor.
    /// </summary>
    /// <param name="info">SerializationInfo</param>
    /// <param name="ctxt">StreamingContext</param>
    public OlapConnection(SerializationInfo info, StreamingContext ctxt) : base()
    {
        // Only the connection data is restored. The ADOMD connection starts unopened and is
        // replaced by the first OpenConnection() call, and the session ID field stays unset, so no
        // earlier server session is rejoined.
        this.adomdConnection = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection();
        // The stored value must be an OlapConnectionData, because the ConnectionData setter casts
        // it.
        this.ConnectionData = (IConnectionData)info.GetValue("ConnectionData", typeof(IConnectionData));
    }
	/// <summary>
	/// Serialization support.
	/// </summary>
	/// <param name="info">SerializationInfo</param>
	/// <param name="context">StreamingContext</param>
    [System.Security.SecurityCritical]
    [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Writes the same "ConnectionData" key that the serialization constructor reads; the
        // connection, session ID and schema are not written.
        info.AddValue("ConnectionData", this.ConnectionData);
    }

    /// <summary>
    /// Cobstructor for OlapConnection.
    /// </summary>
    public OlapConnection()
        : base()
    {
        this.ConnectionData = new OlapConnectionData();
    }
    /// <summary>
    /// Supports singleton state.
    /// </summary>
    /// <param name="data">OlapConnectionData</param>
    /// <param name="useThreading">bool</param>
    public OlapConnection(IConnectionData data, bool useThreading)
        : this(data)
    {
    }
    /// <summary>
    /// Provides the OlapConnectionData.
    /// </summary>
    /// <param name="data">OlapConnectionData</param>
    public OlapConnection(IConnectionData data)
        : base()
    {
        // Goes through the ConnectionData setter, so anything other than an OlapConnectionData or
        // null throws InvalidCastException.
        this.ConnectionData = data;
        // An empty session ID makes BuildConnectionString add no SessionID, so the first open
        // starts a new server session.
        this.sessionID = "";
    }

    /// <summary>
    /// Contructs the server connection information from the respective items.
    /// </summary>
    /// <param name="server">string</param>
    /// <param name="database">string</param>
    /// <param name="cube">string</param>
    public OlapConnection(string server, string database, string cube)
        : this(new OlapConnectionData(server, database, cube))
    {
    }
    /// <summary>
    /// Contructs the server connection information from the respective items.
    /// </summary>
    /// <param name="server">string</param>
    /// <param name="database">string</param>
    /// <param name="cube">string</param>
    /// <param name="serverType">ServerTypeEnum</param>
    public OlapConnection(string server, string database, string cube, ServerTypeEnum serverType)
        : this(new OlapConnectionData(server, database, cube, serverType))
    {
    }
	#endregion
 
    /// <summary>
    /// IConnection implementation.
    /// </summary>
    public void Dispose()
    {
        if (this.disposed)
            return;
        if (this.adomdConnection != null)
        {
            try
            {
                // Close(true) also ends the server session, unlike Close(), which keeps it so the
                // cached SessionID can be rejoined later.
                if (this.adomdConnection.State == ConnectionState.Open)
                    this.adomdConnection.Close(true);
                this.adomdConnection.Dispose();
            }
            catch { }
        }
        // The cached schema DataSet belongs to this instance and is disposed with it.
        if (this.schema != null)
            this.schema.Dispose();
        // Nulling the fields makes a later OpenConnection() build a new AdomdConnection instead of
        // touching the disposed one.
        this.adomdConnection = null;
        this.schema = null;
    }

    #region IConnection Members

    /// <summary>
    /// Implements IConnection.ConnectionData
    /// </summary>
    public IConnectionData ConnectionData
    {
        get { return this.connectionData; }
        // A direct cast: a null value is accepted, and any other IConnectionData implementation
        // throws InvalidCastException.
        set { this.connectionData = (OlapConnectionData)value; }
    }

    /// <summary>
    /// Gets/sets the servername of the Analysis Services connection.
    /// </summary>
    public string Server
    {
        // Server, Database and Cube read and write the connection data directly, so they throw
        // NullReferenceException when it is null. Changes reach the server only when a new
        // AdomdConnection is created, because an already open connection is reused as it is.
        get
        {
            return this.connectionData.Server;
        }
        set
        {
            this.connectionData.Server = value;
        }
    }

    /// <summary>
    /// Gets/sets the Analysis Services database.
    /// </summary>
    public string Database
    {
        get
        {
            return this.connectionData.Database;
        }
        set
        {
            this.connectionData.Database = value;
        }
    }

    /// <summary>
    /// Gets/sets the datasource cube name.
    /// </summary>
    public string Cube
    {
        get
        {
            return this.connectionData.Cube;
        }
        set
        {
            this.connectionData.Cube = value;
        }
    }
    /// <summary>
    /// Raised when the session ID of the opened connection changes.
    /// </summary>
    public event SessionIDChangedHandler SesionIDChanged;
    /// <summary>
    /// Gets/Sets AS session ID. 
    /// </summary>
    public string SessionID
    {
        get { return this.sessionID; }
        set
        {
            // Every assignment is logged, even an unchanged value. Setting this property never
            // raises SesionIDChanged; only OpenConnection() does.
            Utility.Log("CONNECTION: set_SessionID('{0}' -> '{1}')",this.sessionID, value);
            if (sessionID != value)
                this.sessionID = value;
        }
    }

    /// <summary>
    /// Gets the ConnectionString used to open AdomdConnections.
    /// </summary>
    public string ConnectionString
    {
        #region get
        get
        {
            // Rebuilt on every read, so it always reflects the current connection data and session
            // ID.
            return this.BuildConnectionString();
        }
        #endregion
    }

    /// <summary>
    /// Provides the AdomdConnection used for interfacing the OLAP server.
    /// </summary>
    public AdomdConnection AdomdConnection
    {
        get
        {
            return this.adomdConnection;
        }
        set
        {
            // Replaces the connection that OpenConnection opens and reuses; the previous
            // connection is neither closed nor disposed here.
            this.adomdConnection = value;
        }
    }

    #region IConnection

    /// <summary>
    /// Executes a IQueryCommand (CellSetDataCommand) and returns Recordset.
    /// </summary>
    /// <param name="q">Returns IDataSource (CellSetDataSource).</param>
    /// <returns>Returns IDataSource (CellSetDataSource) </returns>
    public IDataSource Execute(IQueryCommand q)
    {
        IDataSource result = null;
        // A null command or empty MDX text is not sent to the server. The connection is still
        // opened, which may throw, and an empty data source of the configured kind is returned.
        if (q == null || String.IsNullOrEmpty(q.Code))
        {
            Utility.Log("{0}#{1}: IQueryCommand.Code is null or empty. Nothing to execute. Connection will be opened and empty datasource ({2}) returned.",
                this.GetType().Name, this.GetHashCode(), this.connectionData.ExecutionType);
            this.OpenConnection();
            switch (this.connectionData.ExecutionType)
            {
                case Core.OlapDataSourceType.XmlaDataSource:
                    result = new XmlaDataSource();
                    break;
                default:
                    // With no command, a new GeneratedMdx is passed as the query, so
                    // CellSetDataSource gets a null CellSet and a non-null IMDX. A non-null
                    // command must implement IMDX or the cast throws.
                    result = new CellSetDataSource(null, this, (q == null ? new GeneratedMdx() : (IMDX)q));
                    break;
            }
            return result;
        }
        // OpenConnection throws QueryExecutionException for most failures. When it returns false
        // instead, as with an empty connection string, Execute returns null.
        if (!this.OpenConnection())
            return null;
        switch (this.connectionData.ExecutionType)
        {
            case Calrivex.Lib.Olap.Core.OlapDataSourceType.XmlaDataSource:
                result = this.GetDataSource(q);
                break;
            case Calrivex.Lib.Olap.Core.OlapDataSourceType.ClassicAdomdDataSource:
            // ClassicAdomdDataSource and every other execution type fall through to the CellSet
            // path.
            default:
                result = GetCellSetDataSource(q, result);
                break; 
        }
        return result;
    }

    private IDataSource GetCellSetDataSource(IQueryCommand q, IDataSource ds)
    {
        #region Create CellSetDataCommand, Execute

        // Runs without taking the lock and leaves the cached schema in place, unlike
        // ExecuteCellSet. Errors from ExecuteCellSet propagate unchanged, and the incoming ds
        // value is simply replaced.
        AdomdCommand cmd = new AdomdCommand(q.Code, this.AdomdConnection);
        CellSet resultSet = null;
        resultSet = cmd.ExecuteCellSet();
        ds = new CellSetDataSource(resultSet, this, (IMDX)q);

        #endregion

        return ds;

    }

    /// <summary>
    /// Returns an IDataSource containing XMLA generated by the IMDX.
    /// </summary>
    /// <param name="mdx">IQueryCommand</param>
    /// <returns>XmlaDataSource</returns>
    public XmlaDataSource GetDataSource(IQueryCommand mdx)
    {
        lock(this.locker)
        {
            XmlaDataSource result = null;
            // Clearing the cached schema makes the next Schema read fetch fresh metadata after a
            // query has run.
            this.schema = null;
            // When the connection cannot be opened without an exception, null is returned and no
            // command is sent.
            if (this.OpenConnection())
            {
                #region Original

                AdomdCommand cmd = this.adomdConnection.CreateCommand();
                cmd.CommandText = mdx.Code;
                XmlReader reader = null;
                try
                {
                    reader = cmd.ExecuteXmlReader();
                }
                catch (Exception ex)
                {
                    // On failure the query is retried once on a second AdomdConnection built from
                    // the current one. The field keeps the original connection, so later calls
                    // still use it.
                    System.Exception firstEx = ex;
                    // Retry
                    AdomdConnection newConn = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(this.adomdConnection);
                    cmd = newConn.CreateCommand();
                    cmd.CommandText = mdx.Code;
                    reader = null;
                    try
                    {
                        reader = cmd.ExecuteXmlReader();
                    }
                    catch (Exception ex2)
                    {
                        // If the retry also fails, a plain Exception is thrown that carries only
                        // the first failure's message.
                        if (firstEx == null)
                        {
                            throw (new Exception(ex2.Message));
                        }
                        else 
                        {
                            throw (new Exception(firstEx.Message));
                        }
                    }

                }
                
                // The reader is closed right after the data source is constructed, so
                // XmlaDataSource cannot read from it afterwards.
                result = new XmlaDataSource(reader);
                reader.Close();
                // An error reported inside the XMLA response is turned into an exception, even
                // though execution itself succeeded.
                if (!String.IsNullOrEmpty(result.Error))
                    throw new Exception(result.Error);
                
                #endregion
            }
            return result;
        }
    }
    /// <summary>
    /// Executes the MDX and returns the resulting CellSet.
    /// </summary>
    /// <param name="mdx">IMDX</param>
    /// <returns>CellSet</returns>
    public CellSet ExecuteCellSet(IMDX mdx)
    {
        lock (this.locker)
        {
            CellSet cs = null;
            // Like GetDataSource, this drops the cached schema before executing.
            this.schema = null;
            // Returns null, without executing, when the connection reports it could not open.
            if (this.OpenConnection())
            {
                AdomdCommand cmd = new AdomdCommand(mdx.Code, this.AdomdConnection);
                cs = cmd.ExecuteCellSet();
            }
            return cs;
        }
    }

    /// <summary>
    /// Attempts to quit a pending query. Operation is not safe with AdomdConnection and thus not guaranteed.
    /// </summary>
    /// <returns>bool</returns>
    public bool CancelExecute()
    {
        bool result = true;
        try
        {
            // Cancels by closing and disposing the ADOMD connection without ending the server
            // session. The next OpenConnection() creates a new connection and, because SessionID
            // is kept, asks to rejoin that session. Close catches its own errors, so false comes
            // back only if something outside those catches throws.
            this.Close();
        }
        catch
        {
            result = false;
        }
        return result;
    }
    /// <summary>
    /// Gets the connection Schema as DataSet.
    /// The Schema is cached during the lifetime this connection instance.
    /// </summary>
    public DataSet Schema
    {
        get
        {
            return this.GetSchema();
        }
    }
    /// <summary>
    /// Gets the connection Schema as DataSet.
    /// </summary>
    /// <returns>DataSet</returns>
    private DataSet GetSchema()
    {
        lock (this.locker)
        {
            // Built lazily on first read and then returned unchanged until GetDataSource,
            // ExecuteCellSet or Dispose clears it.
            if (this.schema == null)
                this.schema = this.GetSchemaDataSet();
            return this.schema;
        }
    }

    #region ADOMD

    /// <summary>
    /// Gets the connection Schema as DataSet.
    /// </summary>
    /// <returns>DataSet</returns>
    public DataSet GetSchemaDataSet()
    {
        lock (this.locker)
        {
            // Always builds a new DataSet and does not store it; only the Schema property keeps
            // the result.
            return this.GetSchemaDataSet_Adomd();
        }
    }

    private DataSet GetSchemaDataSet_Adomd()
    {
        DataSet adomdSchemaDataSet = null;
        if (this.OpenConnection())
        {
            AdomdConnection conn = this.adomdConnection;
            // Schema rowset restrictions are positional: catalog, schema, cube. The null leaves
            // the schema unrestricted, so every rowset is limited to this database and cube.
            Object[] restrictions = {this.Database, null,this.Cube};
            adomdSchemaDataSet = new DataSet();

            // Cubes
            DataSet dsSchema = conn.GetSchemaDataSet(AdomdSchemaGuid.Cubes, restrictions);
            DataTable dtSchemaCubes = dsSchema.Tables[0];
            // A DataTable can belong to only one DataSet at a time, so each table is removed from
            // the rowset result before it is renamed and added to the combined DataSet.
            dsSchema.Tables.Remove(dtSchemaCubes);
            dtSchemaCubes.TableName = "Cubes";
            adomdSchemaDataSet.Tables.Add(dtSchemaCubes);

            // Dimensions
            dsSchema = conn.GetSchemaDataSet(AdomdSchemaGuid.Dimensions, restrictions);
            DataTable dtSchemaDimensions = dsSchema.Tables[0];
            dsSchema.Tables.Remove(dtSchemaDimensions);
            dtSchemaDimensions.TableName = "Dimensions";
            adomdSchemaDataSet.Tables.Add(dtSchemaDimensions);

            // Hierarchies
            dsSchema = conn.GetSchemaDataSet(AdomdSchemaGuid.Hierarchies, restrictions);
            DataTable dtSchemaHierarchies = dsSchema.Tables[0];
            dsSchema.Tables.Remove(dtSchemaHierarchies);
            dtSchemaHierarchies.TableName = "Hierarchies";
            adomdSchemaDataSet.Tables.Add(dtSchemaHierarchies);

            // Dimension Levels
            dsSchema = conn.GetSchemaDataSet(AdomdSchemaGuid.Levels, restrictions);
            DataTable dtSchemaLevels = dsSchema.Tables[0];
            dsSchema.Tables.Remove(dtSchemaLevels);
            dtSchemaLevels.TableName = "Levels";
            adomdSchemaDataSet.Tables.Add(dtSchemaLevels);

            // Measures
            dsSchema = conn.GetSchemaDataSet(AdomdSchemaGuid.Measures, restrictions);
            DataTable dtSchemaMeasures = dsSchema.Tables[0];
            dsSchema.Tables.Remove(dtSchemaMeasures);
            dtSchemaMeasures.TableName = "Measures";
            adomdSchemaDataSet.Tables.Add(dtSchemaMeasures);

            // KPIs
            try
            {
                // KPIs and named sets are optional. If either request fails, an empty table with
                // the expected name is added instead, so a completed call holds Cubes, Dimensions,
                // Hierarchies, Levels, Measures, KPIs and Sets in that order. Failures in the
                // first five requests propagate.
                dsSchema = conn.GetSchemaDataSet(AdomdSchemaGuid.Kpis, new object[] { this.Database, null, this.Cube });
                DataTable dtSchemaKpis = dsSchema.Tables[0];
                dsSchema.Tables.Remove(dtSchemaKpis);
                dtSchemaKpis.TableName = "KPIs";
                adomdSchemaDataSet.Tables.Add(dtSchemaKpis);
            }
            catch { adomdSchemaDataSet.Tables.Add(new DataTable("KPIs")); }
            // Named sets
            try
            {
                dsSchema = conn.GetSchemaDataSet(AdomdSchemaGuid.Sets, restrictions);
                DataTable dtSchemaLibraries = dsSchema.Tables[0];
                dsSchema.Tables.Remove(dtSchemaLibraries);
                dtSchemaLibraries.TableName = "Sets";
                adomdSchemaDataSet.Tables.Add(dtSchemaLibraries);
            }
            catch { adomdSchemaDataSet.Tables.Add(new DataTable("Sets")); }

            // Check for datetime conversion problems
            List<string> col = new System.Collections.Generic.List<string>();
            // Each table's columns with a DateTimeMode other than UnspecifiedLocal are swapped for
            // new DateTime columns of the same name, which get the default UnspecifiedLocal mode.
            // The values are kept, but the swapped columns move to the end: columns A, D, B with D
            // in Utc mode become A, B, D.
            foreach (DataTable tbl in adomdSchemaDataSet.Tables)
            {
                col.Clear();
                foreach (DataColumn dc in tbl.Columns)
                {
                    if (dc.DateTimeMode != DataSetDateTime.UnspecifiedLocal)
                        col.Add(dc.ColumnName);
                }
                if (col.Count < 1)
                    continue;

                foreach (string fldName in col)
                {
                    string copyFldName = fldName;
                    // Renaming first frees the original name for the replacement column added
                    // next.
                    tbl.Columns[fldName].ColumnName += ("_ORIG");
                    tbl.Columns.Add(copyFldName, typeof(System.DateTime));
                }
                foreach (DataRow row in tbl.Rows)
                {
                    foreach (string fldName in col)
                    {
                        string copyFldName = fldName;

                        // Copies each value from the renamed column into its replacement, row by
                        // row, before the renamed column is dropped.
                        row[copyFldName] = row[copyFldName + "_ORIG"];

                    }
                }
                foreach (string fldName in col)
                {
                    string copyFldName = fldName;
                    tbl.Columns.Remove(copyFldName + "_ORIG");
                }
            }
            dsSchema.Dispose();
            dsSchema = null;

        }
        // Null when the connection could not be opened.
        return adomdSchemaDataSet;
    }

    #endregion

    /// <summary>
    /// Gets the connection Schema as DataTable using AdomdClient.
    /// </summary>
    /// <param name="args">object[]: schema Guid (or its string form) and restrictions</param>
    /// <returns>DataTable</returns>
    public DataTable GetSchemaTable(object[] args)
    {
        DataTable adomdSchemaTable = null;
        if (this.OpenConnection())
        {
            AdomdConnection conn = this.adomdConnection;
            // The schema identifier may be a Guid or its string form. A malformed string makes
            // Guid.Parse throw, and args[1] must be an object[] of restrictions.
            Guid schemaGuid = (args[0] is Guid ? (Guid)args[0] : Guid.Parse(args[0] as string));
            object[] restrictions = (object[])args[1];
            DataSet dsSchema = conn.GetSchemaDataSet(schemaGuid, restrictions);
            adomdSchemaTable = dsSchema.Tables[0];
            // Only the first table of the rowset is returned, detached from its DataSet so the
            // caller can add it to another one.
            dsSchema.Tables.Remove(adomdSchemaTable);
        }
        return adomdSchemaTable;
    }

    /// <summary>
    /// Construct connection string.
    /// </summary>
    /// <returns>string</returns>
    private string BuildConnectionString()
    {
        string result = this.ConnectionData.ConstructConnectionString();
        // A cached session is appended so the server reattaches to it: with session abc, "Data
        // Source=s;Catalog=d" becomes "Data Source=s;Catalog=d;SessionID=abc;".
        if (!String.IsNullOrEmpty(this.sessionID))
            result += (";SessionID=" + this.sessionID + ";");
        return result;
    }

    /// <summary>
    /// Returns the connection string with password values masked, for logs and messages.
    /// </summary>
    /// <param name="dsn">string</param>
    /// <returns>string</returns>
    private static string MaskConnectionString(string dsn)
    {
        if (String.IsNullOrEmpty(dsn))
            return dsn;
        // Case-insensitive; each password or pwd value up to the next semicolon is masked, keeping
        // the key as written: "Pwd = x;Data Source=s" becomes "Pwd=*****;Data Source=s".
        return System.Text.RegularExpressions.Regex.Replace(dsn, @"(?i)\b(password|pwd)\s*=\s*[^;]*", "$1=*****");
    }

    /// <summary>
    /// Open connection using AdomdClient.
    /// Throws QueryExecutionException when the connection cannot be made.
    /// </summary>
    public bool OpenConnection()
    {
        bool result = false;
        // The field itself is passed by reference, so the private overload may dispose it and
        // store a newly created connection in it.
        if ((result = this.OpenConnection(ref adomdConnection, ConnectionString)))
        {
            // After an open, the server's session ID is copied into SessionID before
            // SesionIDChanged is raised, so handlers see the new value on the instance too.
            if (AdomdConnection.SessionID != this.SessionID)
            {
                this.SessionID = AdomdConnection.SessionID;
                if (this.SesionIDChanged != null)
                    this.SesionIDChanged(this.sessionID);
            }
        }
        return result;
    }

    /// <summary>
    /// Opens connection using AdomdClient.
    /// Throws QueryExecutionException when the connection cannot be made.
    /// </summary>
    /// <param name="conn">AdomdConnection</param>
    /// <param name="dsn">string</param>
    private bool OpenConnection(ref AdomdConnection conn, string dsn)
    {
        lock (this.locker)
        {
            var identity = Thread.CurrentPrincipal;
            bool connectionOpen = false;
            // With no connection yet, one is created from the connection string; an empty string
            // ends the attempt with false.
            if (conn == null)
            {
                #region Create connection

                if (String.IsNullOrEmpty(dsn))
                {
                    Utility.Log("{0}#{1}: CONNECTION: OpenConnection() - connection string is empty.", this.GetType().Name, this.GetHashCode().ToString());
                    return false;
                }
                conn = new AdomdConnection(dsn);
                Calrivex.Lib.Utility.Log("{0}#{1}: CONNECTION: OpenConnection() - created AdomdConnection to '{2}'", this.GetType().Name, this.GetHashCode().ToString(), MaskConnectionString(dsn));
                #endregion
            }
            else
            {
                #region Open connection with existing session

                // An open connection is not reopened; it is probed and, if the probe fails,
                // replaced through the retry logic in OpenConnection_ReopenByCalravik.
                if (conn.State == ConnectionState.Open)
                {
                    return this.OpenConnection_ReopenByCalravik(ref conn, dsn, ref connectionOpen);
                }

                // A connection in any other state is disposed and rebuilt from the current
                // connection string, which may carry the cached SessionID.
                Utility.Log("{0}#{1}: CONNECTION: OpenConnection() - connection exists in state '{2}'. Disposing and opening.", this.GetType().Name, this.GetHashCode().ToString(), conn.State);
                conn.Dispose();
                conn = null;

                #region Create connection

                if (String.IsNullOrEmpty(dsn))
                {
                    Utility.Log("{0}#{1}: CONNECTION: OpenConnection() - connection string is empty.", this.GetType().Name, this.GetHashCode().ToString());
                    return false;
                }
                conn = new AdomdConnection(dsn);
                Calrivex.Lib.Utility.Log("{0}#{1}: CONNECTION: OpenConnection() - disposed existing and created new AdomdConnection to '{2}'", this.GetType().Name, this.GetHashCode().ToString(), MaskConnectionString(dsn));
                #endregion
                #endregion
            }

            if (String.IsNullOrEmpty(dsn))
            {
                Utility.Log("{0}#{1}: CONNECTION: OpenConnection() - connection string is empty.", this.GetType().Name, this.GetHashCode().ToString());
                return false;
            }

            try
            {
                conn.ConnectionString = dsn;
                // Success is taken from the resulting state, so an Open that does not throw but
                // leaves the connection unopened returns false.
                conn.Open();
                connectionOpen = (conn.State == ConnectionState.Open);
            }
            catch (AdomdConnectionException aex)
            {
                // Unless a cached session is set and the inner error message names that session
                // ID, the failure is thrown at once as a QueryExecutionException.
                if (aex != null && (String.IsNullOrEmpty(sessionID) || aex.InnerException == null || !aex.InnerException.Message.Contains(SessionID)))
                {
                    AdomdConnectionException aacEx = (AdomdConnectionException)aex;
                    // Apart from a failed reconnect to the cached session, which is retried below
                    // with a new session, an AdomdConnectionException becomes a
                    // QueryExecutionException, with a hint chosen by whether authentication failed.
                    throw new Calrivex.Lib.Core.QueryExecutionException
                        ("A connection cannot be made."
                        , new Exception("Connection to OLAP server can not be established. "
                        + (aacEx.ExceptionCause == ConnectionExceptionCause.AuthenticationFailed
                                ? "Authentication has failed."
                                : "Error cause is unknown. Check user / machine permissions.")
                        + "\r\n---\r\n" + aacEx.Message
                        , aacEx));
                }
                // The connection that failed to join the cached session is closed without ending
                // any session, disposed and dropped from the field.
                if (conn != null && conn.State != ConnectionState.Closed)
                    conn.Close(false);
                conn.Dispose();
                conn = null;
                // Clearing SessionID makes the recursive OpenConnection() build a connection
                // string without it, so the server opens a new session. If that attempt also
                // fails, the session is empty and the exception is thrown instead, so the
                // recursion stops after one retry.
                if (!String.IsNullOrEmpty(sessionID) && aex.InnerException != null && aex.InnerException.Message.Contains(SessionID))
                {
                    Utility.Log("CONNECTION: OpenConnection() - failed to connect to session {0}. Creating new session.", SessionID);
                    SessionID = String.Empty;
                    return OpenConnection();
                }
                System.Security.Principal.WindowsIdentity user = System.Security.Principal.WindowsIdentity.GetCurrent();
                string identityData = String.Format("AuthenticationType: {0}" +
                    "\r\nGroups: {1}" +
                    "\r\nImpersonationLevel: {2}" +
                    "\r\nIsAnonymous: {3}" +
                    "\r\nIsAuthenticated: {4}" +
                    "\r\nIsGuest: {5}" +
                    "\r\nIsSystem: {6}" +
                    "\r\nName: {7}" +
                    "\r\nOwner: {8}" +
                    "\r\nToken: {9}" +
                    "\r\nUser: {10}\r\n",
                    user.AuthenticationType,
                    user.Groups,
                    user.ImpersonationLevel,
                    user.IsAnonymous,
                    user.IsAuthenticated,
                    user.IsGuest,
                    user.IsSystem,
                    user.Name,
                    user.Owner,
                    user.Token,
                    user.User);

                if (aex.InnerException != null && aex.InnerException.Message.ToUpper().Contains("TARGET MACHINE ACTIVELY REFUSED IT"))
                {
                    throw new Calrivex.Lib.Core.QueryExecutionException
                            ("A connection cannot be made."
                            , new Exception("Connection to OLAP server can not be established. Check user / machine permissions.\r\n"
                                + "---\r\n" + aex.InnerException.Message + "\r\n---\r\n" + identityData, aex));
                }
                throw new Calrivex.Lib.Core.QueryExecutionException
                        ("A connection cannot be made."
                        , new Exception(Utility.EMSG(aex)
                            + "\r\nConnection string: " + MaskConnectionString(dsn)
                            + "\r\nAuthentication information:\r\n" + identityData, aex));
            }
            catch(Microsoft.AnalysisServices.AdomdClient.AdomdErrorResponseException ex)
            {
                // Errors the server itself reports are wrapped with the server's message.
                throw new Calrivex.Lib.Core.QueryExecutionException("Server returned error.\r\n" + ex.Message, ex);
            }
            catch (Exception ex)
            {
                // Any other failure while opening is wrapped as a QueryExecutionException with the
                // original as inner exception.
                throw new Calrivex.Lib.Core.QueryExecutionException("A connection cannot be made.", ex);
            }
            if (connectionOpen)
            {
                // Logging only; OpenConnection() copies the new session ID into SessionID.
                if (this.SessionID != conn.SessionID)
                    Utility.Log("CONNECTION: OpenConnection() - setting sessionID from '{0}' to '{1}'", sessionID, conn == null ? "CONNECTION IS NULL" : adomdConnection.SessionID);
            }
            else
                Utility.Log("CONNECTION: OpenConnection() - failed to open connection - {0}.", MaskConnectionString(dsn)); 
            return connectionOpen;
        }
    }

    /// <summary>
    /// Attempts to resolve connection opening issue, if WindowsIdentity is different, but the connection exists.
    /// </summary>
    /// <param name="conn">Microsoft.AnalysisServices.AdomdClient.AdomdConnection</param>
    /// <param name="dsn">string</param>
    /// <param name="connectionOpen">bool</param>
    /// <returns>bool</returns>
    private bool OpenConnection_ReopenByCalravik(ref Microsoft.AnalysisServices.AdomdClient.AdomdConnection conn, string dsn, ref bool connectionOpen)
    {
        #region http://stackoverflow.com/questions/2329157/adomdconnection-tells-me-itsopen-but-is-it-really
        // The connection reports Open, so its Cubes collection is read as a probe; any exception
        // there marks the connection as unusable.
        int count = 0;
        try
        {
            if (conn.Cubes != null)
                count = conn.Cubes.Count;
        }
        catch (Exception ex)
        {
            // The failed connection is closed without ending the session, disposed, and removed
            // from the field through the ref parameter.
            if (conn != null && conn.State != ConnectionState.Closed)
                conn.Close(false);
            conn.Dispose();
            conn = null;

            #region Check if exception is caused by server not recognize cached SessionID
            // With a cached session, a new session is tried unless the exception has an inner
            // exception whose message does not mention the session and whose HResult is not
            // -2146233088. With no inner exception, the retry always happens.
            if (!String.IsNullOrEmpty(sessionID))
            {
                string eai = null;
                int hr = -1;
                if (ex != null)
                {
                    hr = ex.HResult;
                    eai = hr.ToString();
                }
                if (ex.InnerException != null)
                {
                    if (ex.InnerException.Message.Contains(SessionID) || eai == "-2146233088")
                    {
                        Utility.Log("CONNECTION: OpenConnection() - failed to connect to session {0}. Creating new session.", SessionID);
                        SessionID = String.Empty;
                        // The recursive call builds a fresh connection without SessionID; on that
                        // path the probe is not reached again, because the field is now null.
                        return OpenConnection();
                    }
                }
                else if (eai == "-2146233088")
                {
                    if (eai == "-2146233088")
                    {
                        Utility.Log("CONNECTION: OpenConnection() - failed to connect to session {0}. Creating new session.", SessionID);
                        SessionID = String.Empty;
                        return OpenConnection();
                    }
                }
                else
                {
                    Utility.Log("CONNECTION: OpenConnection() - failed to connect to session {0}. Creating new session.", SessionID);
                    SessionID = String.Empty;
                    return OpenConnection();
                }
            }
            #endregion

            // Details of the current Windows identity are added to the error text so permission
            // problems can be diagnosed.
            System.Security.Principal.WindowsIdentity user = System.Security.Principal.WindowsIdentity.GetCurrent();
            string identityData = String.Format("AuthenticationType: {0}" +
                "\r\nGroups: {1}" +
                "\r\nImpersonationLevel: {2}" +
                "\r\nIsAnonymous: {3}" +
                "\r\nIsAuthenticated: {4}" +
                "\r\nIsGuest: {5}" +
                "\r\nIsSystem: {6}" +
                "\r\nName: {7}" +
                "\r\nOwner: {8}" +
                "\r\nToken: {9}" +
                "\r\nUser: {10}\r\n",
                user.AuthenticationType,
                user.Groups,
                user.ImpersonationLevel,
                user.IsAnonymous,
                user.IsAuthenticated,
                user.IsGuest,
                user.IsSystem,
                user.Name,
                user.Owner,
                user.Token,
                user.User);

            // The message is upper-cased first, so this match ignores case; refused connections
            // get a permissions hint.
            if (ex.InnerException != null && ex.InnerException.Message.ToUpper().Contains("TARGET MACHINE ACTIVELY REFUSED IT"))
            {
                throw new Calrivex.Lib.Core.QueryExecutionException
                        ("A connection cannot be made."
                        , new Exception("Connection to OLAP server can not be established. Check user / machine permissions.\r\n"
                            + "---\r\n" + ex.InnerException.Message + "\r\n---\r\n" + identityData, ex));
            }
            // Other failures report the original error text, the masked connection string and the
            // identity details.
            throw new Calrivex.Lib.Core.QueryExecutionException
                    ("A connection cannot be made."
                    , new Exception(Utility.EMSG(ex)
                        + "\r\nConnection string: " + MaskConnectionString(dsn)
                        + "\r\nAuthentication information:\r\n" + identityData, ex));
        }
        // Also sets the caller's flag through the ref parameter.
        connectionOpen = true;
        return connectionOpen;
        #endregion
    }

    /// <summary>
    /// Closes the connection.
    /// </summary>
    public void Close()
    {
        // Keeps the server session alive, so a later open can rejoin it through SessionID.
        this.Close(false);
    }
    /// <summary>
    /// Closes the connection.
    /// </summary>
    /// <param name="endSession">bool</param>
    public void Close(bool endSession)
    {
        lock (this.locker)
        {
            try
            {
                if (this.adomdConnection != null)
                {
                    try
                    {
                        // Errors while closing are ignored, so the connection is still disposed
                        // and the field cleared; the next OpenConnection() then creates a new
                        // connection.
                        if(this.adomdConnection.State != ConnectionState.Closed)
                            this.adomdConnection.Close(endSession);
                    }
                    catch { }
                    this.adomdConnection.Dispose();
                    this.adomdConnection = null;
                }
            }
            catch { }
        }
    }
    /// <summary>
    /// Gets the connection state.
    /// </summary>
    public ConnectionState State
    {
        get
        {
            // With no ADOMD connection, the state is reported as Closed.
            if (this.adomdConnection != null)
                return this.adomdConnection.State;
            return ConnectionState.Closed;
        }
    }

    /// <summary>
    /// Enum. Sql Server version used.
    /// </summary>
    public ServerTypeEnum ServerType
    {
        get
        {
            if (this.adomdConnection != null)
            {
                // Reading the server version also updates the connection data: a version starting
                // "10." stores MicrosoftAnalysisServices2008. Any other prefix leaves the stored
                // value as it was.
                if (adomdConnection.ServerVersion.StartsWith("8."))
                {
                    this.connectionData.ServerType = ServerTypeEnum.MicrosoftAnalysisServices2000;
                }
                else if (adomdConnection.ServerVersion.StartsWith("9."))
                {
                    this.connectionData.ServerType = ServerTypeEnum.MicrosoftAnalysisServices2005;
                }
                else if (adomdConnection.ServerVersion.StartsWith("10."))
                {
                    this.connectionData.ServerType = ServerTypeEnum.MicrosoftAnalysisServices2008;
                }
            }
            return this.connectionData.ServerType;
        }
        set
        {
            this.connectionData.ServerType = value;
        }
    }

    /// <summary>
    /// Enum. Allows different connection types to be specified.
    /// </summary>
    public ConnectionTypeEnum ConnectionType
    {
        get
        {
            // Only stored and returned; no connection logic in this class reads it.
            return this.connectionType;
        }
        set
        {
            this.connectionType = value;
        }
    }

    #endregion

    #endregion


    #region Members

    /// <summary>
    /// ConnectionData for this instance.
    /// </summary>
    private OlapConnectionData connectionData;
    /// <summary>
    /// The ADOMD connection.
    /// </summary>
	[NonSerialized]
    private AdomdConnection adomdConnection;
    /// <summary>
    /// Gets/Sets AS session ID. 
    /// </summary>
	[NonSerialized]
    private string sessionID;
    private bool disposed = false;
    /// <summary>
    /// Data schema for the connection.
    /// </summary>
    [NonSerialized]
    private DataSet schema;

    /// <summary>
    /// Locks methods restricting access to the connection.
    /// </summary>
    private System.Object locker = new Object();

    private ConnectionTypeEnum connectionType = ConnectionTypeEnum.ADOMD;
    #endregion
}
}
