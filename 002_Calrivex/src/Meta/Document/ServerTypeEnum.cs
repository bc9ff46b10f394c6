using System;

namespace Calrivex.Meta.Document
{
    /// <summary>
    /// Olap server type definition
    /// </summary>
    [Serializable]
    public enum ServerTypeEnum
    {
        /// <summary>
        /// Microsoft Analysis server using autodetect to determine it's actual type (000)
        /// </summary>
        MicrosoftAnalysisServicesAutodetect = 0,

        /// <summary>
        /// Microsoft Analysis server 2000 (020)
        /// </summary>
        MicrosoftAnalysisServices2000 = 20,

        /// <summary>
        /// Microsoft Analysis server 2005 (025)
        /// </summary>
        MicrosoftAnalysisServices2005 = 25,

        /// <summary>
        /// Microsoft Analysis server 2008 (028)
        /// </summary>
        MicrosoftAnalysisServices2008 = 28,

        /// <summary>
        /// Microsoft SQL Server (7000)
        /// </summary>
        MicrosoftSqlServer = 7000,

        /// <summary>
        /// Mondrina's third version (9321)
        /// </summary>
        Mondrian3 = 9321,

        /// <summary>
        /// Hyperion server type (10000)
        /// </summary>
        Hyperion = 10000,

        /// <summary>
        /// Oracle type server (11000)
        /// NOTE: will never be supported in calrivex implementation (support for OLAP+ version only)
        /// </summary>
        OracleOLAP = 11000,

        /// <summary>
        /// Use connection string to resolve server type (9000)
        /// </summary>
        UseConnectionString = 9000
    }
}
