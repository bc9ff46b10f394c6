/*
 * Runs raw SQL and stored procedures against SQL Server only, through one SqlConnection that each
 * call opens and closes. Every execution method first probes the server with IsAccessible, then
 * opens the connection again to run its command. It returns null when the probe fails or the
 * command throws. Setting ConnectionString rebuilds the connection and probes at once, so a
 * constructor throws ConnectionStringNotSetException when the server cannot be reached.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Calrivex.Lib;
using System.Data;

namespace Calrivex.Merlin
{
    public class DatabaseCloak : IDatabaseCloak
    {
        private string _connectionString;
        private SqlConnection _con;

        public string ConnectionString {
            get { return _connectionString; }
            // Each assignment replaces Con and opens a test connection. An unreachable server
            // throws here, so both constructors fail in that case too.
            internal set {
                _connectionString = value;
                Con = new SqlConnection(value);
                if(!IsAccessible()) throw new ConnectionStringNotSetException();
            }
        }

        public SqlConnection Con {
            get { return _con; }
            set { _con = value; }
        }

        /// <summary>
        /// The parameters run username, password, database, server, which is not the order Database
        /// uses. Con has already been built by the setter and is replaced here.
        /// </summary>
        public DatabaseCloak(string username, string password, string database, string server)
        {
            this.SetConnectionString(server, database, username, password);
            Con = new SqlConnection(ConnectionString);
        }

        public DatabaseCloak(string server, string database)
        {
            this.SetConnectionString(server,database);
            Con = new SqlConnection(ConnectionString);
        }

        /// <summary>
        /// Only SqlException is caught; it is passed to Utility.E and the result stays false. An
        /// empty ConnectionString makes ConnectionStringNotSetException leave the method after the
        /// finally block has closed Con.
        /// </summary>
        public bool IsAccessible()
        {
            bool result = false;
            try {
                if (string.IsNullOrEmpty(this.ConnectionString))
                    throw new ConnectionStringNotSetException();
                this.Con.ConnectionString = this.ConnectionString;
                this.Con.Open();
                result = !result;
            } catch (SqlException e) {
                Utility.E(e,true);
            } finally {
                this.Con.Close();
            }
            
            return result;
        }

        public object ExecuteSql(string sql)
        {
            if (!IsAccessible()) return null;

            SqlCommand command = Con.CreateCommand();
            command.CommandText = sql;

            object result = null;

            // Any exception is swallowed, so a failed command returns null, the same as an
            // unreachable server.
            try
            {
                Con.Open();

                result = command.ExecuteScalar();
            }
            catch (Exception)
            {
            }
            finally
            {
                Con.Close();
            }

            return result;
        }

        public object ExecStoredProcedureScalar(string sp, params SqlParameter[] args)
        {
            if (!IsAccessible()) return null;

            object result = null;
            SqlCommand command = Con.CreateCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddRange(args);
            command.CommandText = sp;

            try
            {
                Con.Open();

                result = command.ExecuteScalar();
            }
            catch (Exception) { }
            finally { Con.Close(); }

            return result;
        }

        public DataTable ExecStoredProcedureDT(string sp, params SqlParameter[] args)
        {
            if (!IsAccessible()) return null;

            SqlDataReader reader;
            DataTable result = null;
            SqlCommand command = Con.CreateCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddRange(args);
            command.CommandText = sp;

            // If Load throws partway, the partly filled table is returned. A failure before the
            // table is created returns null.
            try
            {
                Con.Open();

                reader = command.ExecuteReader();

                result = new DataTable();
                result.Load(reader);
            }
            catch (Exception) { }
            finally { Con.Close(); }

            return result;
        }

        public object ExecuteSqlDT(string sql)
        {
            if (!IsAccessible())
                return null;

            SqlDataReader reader;
            object result = null;

            SqlCommand command = Con.CreateCommand();
            command.CommandText = sql;

            try
            {
                Con.Open();

                reader = command.ExecuteReader();

                result = new DataTable();
                ((DataTable)result).Load(reader);
            }
            catch (Exception) { }
            finally { Con.Close(); }    

            return result;
        }

        public SqlParameter BldParam(string name, SqlDbType type, object value){
            // Passes length 0, which suits the fixed-size types; a VarChar built this way gets
            // size 0.
            return BldParam(name, type, 0, value);
        }

        /// <summary>
        /// Handles only VarChar, Int, Bit and UniqueIdentifier; any other type returns null. Bit
        /// needs a boxed int, so a bool throws InvalidCastException here, unlike in
        /// Database.GenParam.
        /// </summary>
        public SqlParameter BldParam(string name, SqlDbType type, int length, object value)
        {
            SqlParameter result = null;

            switch (type)
            {
                case SqlDbType.VarChar:
                    result = new SqlParameter(name, type, length);
                    result.ParameterName = name;
                    result.Value = (string)value;
                    break;
                case SqlDbType.Int:
                    result = new SqlParameter(name, type);
                    result.Value = (int)value;
                    break;
                case SqlDbType.Bit:
                    result = new SqlParameter(name, type);
                    result.Value = (int)value;
                    break;
                case SqlDbType.UniqueIdentifier:
                    result = new SqlParameter(name, type);
                    result.Value = value==null?DBNull.Value:(object)(Guid)value;
                    break;
            }

            return result;
        }

        public void SetConnectionString(string server, string database, 
                                        string username, string password)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = server ?? string.Empty;
            builder.InitialCatalog = database ?? string.Empty;
            builder.UserID = username ?? string.Empty;
            builder.Password = password ?? string.Empty;
            // Assigning ConnectionString probes the server, so this call throws when the server
            // cannot be reached.
            this.ConnectionString = builder.ConnectionString;
        }

        public void SetConnectionString(string server, string database)
        {
            this.ConnectionString = "Server=" + server + ";Database=" + database + ";Trusted_Connection=True;";
        }
    }
}
