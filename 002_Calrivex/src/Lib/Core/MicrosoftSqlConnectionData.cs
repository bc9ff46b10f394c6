using System;
using System.Data.SqlClient;
using Calrivex.Lib.Olap.Core;
using Calrivex.Meta.Document;

namespace Calrivex.Lib.Core
{
    /// <summary>
    /// Settings of a SQL Server connection (MicrosoftSqlConnection). Saved documents keep the
    /// whole connection string in Location; otherwise it is built from server, database and
    /// credentials.
    /// </summary>
    [Serializable]
    public class MicrosoftSqlConnectionData : BaseConnectionData
    {
        private string server;
        private string database;
        private bool useIntegratedSecurity;
        private string explicitConnectionString;

        public MicrosoftSqlConnectionData()
            : base(ServerTypeEnum.MicrosoftSqlServer, OlapDataSourceType.DataReader)
        {
        }

        /// <summary>
        /// Keeps the connection string in Location.
        /// </summary>
        public MicrosoftSqlConnectionData(string connectionString)
            : this()
        {
            Location = connectionString;
        }

        public string Server
        {
            get { return server; }
            set { server = value; }
        }

        public string Database
        {
            get { return database; }
            set { database = value; }
        }

        public bool UseIntegratedSecurity
        {
            get { return useIntegratedSecurity; }
            set { useIntegratedSecurity = value; }
        }

        public string ExplicitConnectionString
        {
            get { return explicitConnectionString; }
            set { explicitConnectionString = value; }
        }

        /// <summary>
        /// The explicit connection string when asked for and given, else the one kept in Location,
        /// else one built from server, database and credentials; credentials set here override
        /// those of Location.
        /// </summary>
        public override string ConstructConnectionString()
        {
            if (UseExplicitConnectionString && !String.IsNullOrEmpty(explicitConnectionString))
                return explicitConnectionString;

            SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder(Location ?? String.Empty);
            if (!String.IsNullOrEmpty(server)) sb.DataSource = server;
            if (!String.IsNullOrEmpty(database)) sb.InitialCatalog = database;
            if (useIntegratedSecurity)
                sb.IntegratedSecurity = true;
            else if (!String.IsNullOrEmpty(Username))
            {
                sb.IntegratedSecurity = false;
                sb.UserID = Username;
                sb.Password = Password ?? String.Empty;
            }
            return sb.ConnectionString;
        }

        /// <summary>
        /// Server and database: the identity ConnectionStore compares connections by.
        /// </summary>
        public override string ToString()
        {
            SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder(Location ?? String.Empty);
            return String.Format("{0}/{1}", String.IsNullOrEmpty(server) ? sb.DataSource : server,
                String.IsNullOrEmpty(database) ? sb.InitialCatalog : database);
        }
    }
}
