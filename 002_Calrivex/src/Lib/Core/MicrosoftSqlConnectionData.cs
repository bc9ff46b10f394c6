using System;
using System.Data.SqlClient;
using Calrivex.Lib.Objects;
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
    public class MicrosoftSqlConnectionData : SubParticle, IConnectionData
    {
        private string server;
        private string database;
        private string username;
        private string password;
        private bool useIntegratedSecurity;
        private string explicitConnectionString;
        private bool useExplicitConnectionString;
        private ServerTypeEnum serverType = ServerTypeEnum.MicrosoftSqlServer;
        private OlapDataSourceType executionType = OlapDataSourceType.DataReader;
        private string location;
        private LocationTypeEnum locationType;

        public MicrosoftSqlConnectionData()
        {
        }

        /// <summary>
        /// Keeps the connection string in Location.
        /// </summary>
        public MicrosoftSqlConnectionData(string connectionString)
        {
            this.location = connectionString;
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

        public string Username
        {
            get { return username; }
            set { username = value; }
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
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

        public bool UseExplicitConnectionString
        {
            get { return useExplicitConnectionString; }
            set { useExplicitConnectionString = value; }
        }

        public ServerTypeEnum ServerType
        {
            get { return serverType; }
            set { serverType = value; }
        }

        public OlapDataSourceType ExecutionType
        {
            get { return executionType; }
            set { executionType = value; }
        }

        public string Location
        {
            get { return location; }
            set { location = value; }
        }

        public LocationTypeEnum LocationType
        {
            get { return locationType; }
            set { locationType = value; }
        }

        /// <summary>
        /// The explicit connection string when asked for and given, else the one kept in Location,
        /// else one built from server, database and credentials; credentials set here override
        /// those of Location.
        /// </summary>
        public string ConstructConnectionString()
        {
            if (useExplicitConnectionString && !String.IsNullOrEmpty(explicitConnectionString))
                return explicitConnectionString;

            SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder(location ?? String.Empty);
            if (!String.IsNullOrEmpty(server)) sb.DataSource = server;
            if (!String.IsNullOrEmpty(database)) sb.InitialCatalog = database;
            if (useIntegratedSecurity)
                sb.IntegratedSecurity = true;
            else if (!String.IsNullOrEmpty(username))
            {
                sb.IntegratedSecurity = false;
                sb.UserID = username;
                sb.Password = password ?? String.Empty;
            }
            return sb.ConnectionString;
        }

        /// <summary>
        /// Server and database: the identity ConnectionStore compares connections by.
        /// </summary>
        public override string ToString()
        {
            SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder(location ?? String.Empty);
            return String.Format("{0}/{1}", String.IsNullOrEmpty(server) ? sb.DataSource : server,
                String.IsNullOrEmpty(database) ? sb.InitialCatalog : database);
        }
    }
}
