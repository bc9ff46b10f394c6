using System;
using Calrivex.Lib.Objects;
using Calrivex.Lib.Olap.Core;
using Calrivex.Meta.Document;

namespace Calrivex.Lib.Core
{
    /// <summary>
    /// What the settings of every connection (OlapConnectionData, SoapConnectionData,
    /// MicrosoftSqlConnectionData) keep alike: credentials, server type, execution type, whether an
    /// explicit connection string is used, and where the settings are stored.
    /// </summary>
    [Serializable]
    public abstract class BaseConnectionData : SubParticle, IConnectionData
    {
        private string username;
        private string password;
        private bool useExplicitConnectionString;
        private ServerTypeEnum serverType;
        private OlapDataSourceType executionType;
        private string location;
        private LocationTypeEnum locationType;

        protected BaseConnectionData(ServerTypeEnum serverType, OlapDataSourceType executionType)
        {
            this.serverType = serverType;
            this.executionType = executionType;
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

        public abstract string ConstructConnectionString();
    }
}
