using System;
using System.Text;
using Calrivex.Lib.Core;
using Calrivex.Lib.Objects;
using Calrivex.Lib.Olap.Core;
using Calrivex.Meta.Document;

namespace Calrivex.Lib.Olap
{
    /// <summary>
    /// Settings of an XMLA-over-HTTP connection (SoapConnection): the service Uri, an optional
    /// proxy, the catalog, cube, credentials and the DataSourceInfo sent with every request.
    /// </summary>
    [Serializable]
    public class SoapConnectionData : SubParticle, IConnectionData
    {
        private string serverName;
        private string uri;
        private string proxy;
        private string catalog;
        private string cube;
        private string username;
        private string password;
        private string dataSourceInfo;
        private string connectionString;
        private string connectionName;
        private string analysisName;
        private bool useExplicitConnectionString;
        private ServerTypeEnum serverType = ServerTypeEnum.MicrosoftAnalysisServicesAutodetect;
        private OlapDataSourceType executionType = OlapDataSourceType.XmlaDataSource;
        private string location;
        private LocationTypeEnum locationType;

        public SoapConnectionData()
        {
        }

        public string ServerName
        {
            get { return serverName; }
            set { serverName = value; }
        }

        public string Uri
        {
            get { return uri; }
            set { uri = value; }
        }

        public string Proxy
        {
            get { return proxy; }
            set { proxy = value; }
        }

        public string Catalog
        {
            get { return catalog; }
            set { catalog = value; }
        }

        /// <summary>
        /// The same value as Catalog.
        /// </summary>
        public string Database
        {
            get { return catalog; }
            set { catalog = value; }
        }

        public string Cube
        {
            get { return cube; }
            set { cube = value; }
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

        public string DataSourceInfo
        {
            get { return dataSourceInfo; }
            set { dataSourceInfo = value; }
        }

        /// <summary>
        /// An explicit connection string, used by ConstructConnectionString when
        /// UseExplicitConnectionString is set.
        /// </summary>
        public string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value; }
        }

        public string ConnectionName
        {
            get { return connectionName; }
            set { connectionName = value; }
        }

        public string AnalysisName
        {
            get { return analysisName; }
            set { analysisName = value; }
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
        /// The explicit ConnectionString when asked for and given; otherwise
        /// "Data Source=uri;Initial Catalog=catalog;" with the DataSourceInfo.
        /// </summary>
        public string ConstructConnectionString()
        {
            if (useExplicitConnectionString && !String.IsNullOrEmpty(connectionString))
                return connectionString;

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Data Source={0};", uri);
            if (!String.IsNullOrEmpty(catalog))
                sb.AppendFormat("Initial Catalog={0};", catalog);
            if (!String.IsNullOrEmpty(dataSourceInfo))
                sb.AppendFormat("DataSourceInfo={0};", dataSourceInfo);
            return sb.ToString();
        }

        /// <summary>
        /// Uri, catalog and cube: the identity ConnectionStore compares connections by.
        /// </summary>
        public override string ToString()
        {
            return String.Format("{0}/{1}/{2}", uri, catalog, cube);
        }
    }
}
