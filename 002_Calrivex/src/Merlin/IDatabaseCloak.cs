using System;
using System.Data.SqlClient;
using System.Data;

namespace Calrivex.Merlin
{
    /// <summary>
    /// This wraps a SqlConnection. Query helpers run against Con, and ConnectionString is read-only
    /// here, so it changes only through the SetConnectionString overloads. The two-argument
    /// overload takes only server and database, while the four-argument one adds SQL login
    /// credentials. BldParam has two overloads: one sets an explicit length, for sized column
    /// types, and one omits it. The stored procedure helpers take params arrays, so calling with no
    /// parameters is allowed. The scalar variants return only the first column of the first row and
    /// ignore the rest, and may return null when there are no rows. ExecuteSqlDT returns object, so
    /// callers cast the result.
    /// </summary>
    public interface IDatabaseCloak
    {
        /// <summary>
        /// The connection is settable, so a caller can replace it. Ownership and disposal of the
        /// connection are not defined here.
        /// </summary>
        SqlConnection Con { get; set; }

        /// <summary>
        /// This reflects the latest SetConnectionString call.
        /// </summary>
        string ConnectionString { get; }

        /// <summary>
        /// Builds SQL parameter with parameters indicated
        /// </summary>
        /// <param name="name">Name of column in database</param>
        /// <param name="type">Type of column in data base</param>
        /// <param name="length">Length of data in data base</param>
        /// <param name="value">Value to persist</param>
        /// <returns>Parameter useful for stored procedure executions</returns>
        SqlParameter BldParam(string name, SqlDbType type, int length, object value);

        /// <summary>
        /// Builds SQL parameter with parameters indicated
        /// </summary>
        /// <param name="name">Name of column in database</param>
        /// <param name="type">Type of column in data base</param>
        /// <param name="value">Value to persist</param>
        /// <returns>Parameter useful for stored procedure executions</returns>
        SqlParameter BldParam(string name, SqlDbType type, Object value);

        /// <summary>
        /// Executes stored procedure
        /// </summary>
        /// <param name="sp">Stored procedure name</param>
        /// <param name="args">Stored procedure parameters</param>
        /// <returns>First column of the first resulting row</returns>
        object ExecStoredProcedureScalar(string sp, params SqlParameter[] args);

        /// <summary>
        /// Executes stored procedure
        /// </summary>
        /// <param name="sp">Stored procedure name</param>
        /// <param name="args">Stored procedure parameters</param>
        /// <returns>Datatable with data</returns>
        DataTable ExecStoredProcedureDT(string sp, params SqlParameter[] args);

        /// <summary>
        /// Executes given sql statement
        /// </summary>
        /// <param name="sql">SQL statement to execute</param>
        /// <returns>First column of the first resulting row</returns>
        object ExecuteSql(string sql);

        /// <summary>
        /// Executes a certain SQL statement
        /// </summary>
        /// <param name="sql">Statement to be executed</param>
        /// <returns>DataTable object with all data</returns>
        object ExecuteSqlDT(string sql);

        /// <summary>
        /// Tests sql conection
        /// </summary>
        /// <returns>True if sql server instnace is accessible, false otherwise</returns>
        bool IsAccessible();



        /// <summary>
        /// Sets the connection string for SQL Server 2005
        /// </summary>
        /// <param name="server">SQL Server Address</param>
        /// <param name="database">SQL Database Name</param>
        void SetConnectionString(string server, string database);



        /// <summary>
        /// Sets the connection string for SQL Server 2005
        /// </summary>
        /// <param name="server">SQL Server Address</param>
        /// <param name="database">SQL Database Name</param>
        /// <param name="username">SQL Username</param>
        /// <param name="password">SQL Password</param>
        void SetConnectionString(string server, string database,
            string username, string password);
    }
}
