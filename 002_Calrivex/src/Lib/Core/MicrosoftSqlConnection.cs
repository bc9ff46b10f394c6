/*
 * Runs SQL text and schema lookups through a DbConnection that
 * Calrivex.Merlin.Database.NewConnection builds from the connection string connectionData
 * constructs. Execute opens a connection, fills a DataTable through the provider factory's data
 * adapter, closes the connection and returns the table wrapped in a DataTableDataSource.
 * GetSchemaTable opens its own connection to list databases or tables and reports failures through
 * RENDARA.DispatchException. State, Schema, GetSchemaDataSet, Close and Dispose throw
 * NotSupportedException.
 */
using Calrivex.Meta.Document;
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace Calrivex.Lib.Core
{
    [Serializable]
    public class MicrosoftSqlConnection : Particle, IConnection
    {
        private IConnectionData connectionData;
        /// <summary>
        /// Reported only through ConnectionType; Execute and GetSchemaTable take their provider
        /// from the connection string (SqlClient, or Npgsql for PostgreSQL).
        /// </summary>
        private ConnectionTypeEnum serverType = ConnectionTypeEnum.MicrosoftSqlClient;

        public MicrosoftSqlConnection(IConnectionData cd)
        {
            connectionData = cd;
        }

        /// <summary>
        /// Builds connection data from the string; the parameterless constructor passes an empty
        /// string here.
        /// </summary>
        public MicrosoftSqlConnection(string connectionString) : this(new MicrosoftSqlConnectionData(connectionString))
        {
        }

        public MicrosoftSqlConnection() : this(string.Empty)
        {
        }

        public IConnectionData ConnectionData
        {
            get
            {
                return connectionData;
            }
            set
            {
                connectionData = value;
            }
        }

        /// <summary>
        /// Rebuilt from connectionData on each read, so replacing ConnectionData changes the target
        /// of later Execute calls.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return connectionData.ConstructConnectionString();
            }
        }

        public IDataSource Execute(IQueryCommand cmd)
        {
            DataTable dt = new DataTable();
            DbConnection conn = Calrivex.Merlin.Database.NewConnection(ConnectionString);
            conn.Open();
            // With a null or empty command code the connection is still opened and closed, and the
            // result wraps an empty table with no columns.
            if (!string.IsNullOrEmpty(cmd.Code))
            {
                // GetFactory(conn) picks the adapter type that matches the concrete opened
                // connection.
                DbDataAdapter adapter = DbProviderFactories.GetFactory(conn).CreateDataAdapter();
                adapter.SelectCommand = conn.CreateCommand();
                adapter.SelectCommand.CommandText = cmd.Code;
                adapter.Fill(dt);
            }
            conn.Close();

            return new DataTableDataSource(dt);
        }

        public ConnectionState State
        {
            get { throw new NotSupportedException(); }
        }

        public void Dispose()
        {
            throw new NotSupportedException();
        }

        public void Close(bool closeSession)
        {
            throw new NotSupportedException();
        }

        public Meta.Document.ConnectionTypeEnum ConnectionType
        {
            get
            {
                return serverType;
            }
            set
            {
                serverType = value;
            }
        }

        public DataSet Schema
        {
            get { throw new NotSupportedException(); }
        }

        public System.Data.DataSet GetSchemaDataSet()
        {
            throw new NotSupportedException();
        }

        public System.Data.DataTable GetSchemaTable(object[] args)
        {
            DataTable schemaTable = new DataTable();
            try
            {
                // A missing, null or non-string args[0] throws here; the catch hands it to
                // RENDARA.DispatchException and returns the empty table.
                string strType = (args[0] as string).ToLower();
                DbConnection conn = Calrivex.Merlin.Database.NewConnection(connectionData.ConstructConnectionString());
                conn.Open();
                // Matching is case-insensitive because of the ToLower above, so "Tables" and
                // "TABLES" both work; any other type, such as "columns", leaves the empty table.
                switch (strType)
                {
                    case "databases":
                        schemaTable = conn.GetSchema("Databases");
                        break;
                    case "tables":
                        schemaTable = conn.GetSchema("Tables");
                        break;
                }
                conn.Close();

            }
            catch (Exception e)
            {
                RENDARA.DispatchException(e, true);
            }
            return schemaTable;
        }
    }
}
