using System;
using System.Text;
using Calrivex.Lib.Core;
using Calrivex.Lib.Olap.Core;
using Calrivex.Meta.Document;

namespace Calrivex.Lib.Olap
{
    /// <summary>
    /// Settings of an XMLA-over-HTTP connection (SoapConnection): the service Uri, an optional
    /// proxy, the catalog, cube, credentials and the DataSourceInfo sent with every request.
    /// </summary>
    [Serializable]
    public class SoapConnectionData : BaseConnectionData
    {
        private string serverName;
        private string uri;
        private string proxy;
        private string catalog;
        private string cube;
        private string dataSourceInfo;
        private string connectionString;
        private string connectionName;
        private string analysisName;

        public SoapConnectionData()
            : base(ServerTypeEnum.MicrosoftAnalysisServicesAutodetect, OlapDataSourceType.XmlaDataSource)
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

        /// <summary>
        /// The explicit ConnectionString when asked for and given; otherwise
        /// "Data Source=uri;Initial Catalog=catalog;" with the DataSourceInfo.
        /// </summary>
        public override string ConstructConnectionString()
        {
            if (UseExplicitConnectionString && !String.IsNullOrEmpty(connectionString))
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
