using System.Data;
using System.Data.SqlClient;

namespace Calrivex.Lib.Storage
{
    /// <summary>
    /// Enforces base class implementation
    /// </summary>
    public interface IBaza
    {
        /// <summary>
        /// ODBC connection string
        /// </summary>
        string DSN { get; set; }
        /// <summary>
        /// Default server
        /// </summary>
        bool Default { get; set; }
        /// <summary>
        /// Username
        /// </summary>
        string Korisnik { get; set; }
        /// <summary>
        /// Password (obfuscated)
        /// </summary>
        string Zaporka { get; set; }
        /// <summary>
        /// Database name
        /// </summary>
        string Baza { get; set; }

        /// <summary>
        /// Tests if database is accessible with given parameters
        /// </summary>
        /// <returns>TRUE if everything is ok</returns>
        bool Dostupna();

        /// <summary>
        /// Executes stored procedure
        /// </summary>
        /// <param name="stora">Name of stored procedure</param>
        /// <param name="args">Parameters of stored procedure</param>
        /// <returns>Resulting table</returns>
        DataTable ExecuteStoredProcedure(string stora, params SqlParameter[] args);
    }
}
