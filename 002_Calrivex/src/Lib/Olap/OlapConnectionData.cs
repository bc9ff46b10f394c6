using System;
using System.Text;
using Calrivex.Lib.Core;
using Calrivex.Lib.Olap.Core;
using Calrivex.Meta.Document;

namespace Calrivex.Lib.Olap
{
    /// <summary>
    /// Settings of an ADOMD.NET connection (OlapConnection): server, database, cube and
    /// credentials, or an explicit connection string.
    /// </summary>
    [Serializable]
    public class OlapConnectionData : BaseConnectionData, IOlapConnectionData
    {
        private string server;
        private string database;
        private string cube;
        private bool useIntegratedSecurity;
        private string explicitConnectionString;
        private ConnectionTypeEnum connectionType = ConnectionTypeEnum.ADOMD;
        private string connectionName;
        private string dataSourceInfo;
        private string uri;

        public OlapConnectionData()
            : base(ServerTypeEnum.MicrosoftAnalysisServicesAutodetect, OlapDataSourceType.CellSet)
        {
        }

        public OlapConnectionData(string server, string database, string cube)
            : this()
        {
            this.server = server;
            this.database = database;
            this.cube = cube;
        }

        public OlapConnectionData(string server, string database, string cube, ServerTypeEnum serverType)
            : this(server, database, cube)
        {
            ServerType = serverType;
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

        public string Cube
        {
            get { return cube; }
            set { cube = value; }
        }

        /// <summary>
        /// When set, the Windows identity of the process is used and Username/Password are not sent.
        /// </summary>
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

        public ConnectionTypeEnum ConnectionType
        {
            get { return connectionType; }
            set { connectionType = value; }
        }

        public string ConnectionName
        {
            get { return connectionName; }
            set { connectionName = value; }
        }

        public string DataSourceInfo
        {
            get { return dataSourceInfo; }
            set { dataSourceInfo = value; }
        }

        public string Uri
        {
            get { return uri; }
            set { uri = value; }
        }

        /// <summary>
        /// The explicit connection string when it is asked for (UseExplicitConnectionString or
        /// ServerType UseConnectionString) and given; otherwise "Data Source=server;Initial
        /// Catalog=database;" with Integrated Security=SSPI or the user and password.
        /// </summary>
        public override string ConstructConnectionString()
        {
            if ((UseExplicitConnectionString || ServerType == ServerTypeEnum.UseConnectionString)
                && !String.IsNullOrEmpty(explicitConnectionString))
                return explicitConnectionString;

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Data Source={0};", server);
            if (!String.IsNullOrEmpty(database))
                sb.AppendFormat("Initial Catalog={0};", database);
            if (useIntegratedSecurity)
                sb.Append("Integrated Security=SSPI;");
            else if (!String.IsNullOrEmpty(Username))
                sb.AppendFormat("User ID={0};Password={1};", Username, Password);
            return sb.ToString();
        }

        /// <summary>
        /// Server, database and cube: the identity ConnectionStore compares connections by.
        /// </summary>
        public override string ToString()
        {
            return String.Format("{0}/{1}/{2}", server, database, cube);
        }
    }
}
