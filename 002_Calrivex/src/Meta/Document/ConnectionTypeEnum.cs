using System;

namespace Calrivex.Meta.Document
{
    /// <summary>
    /// Connection type available for all Olap+ dashboard analyses
    /// </summary>
    [Serializable]
    public enum ConnectionTypeEnum
    {
        /// <summary>
        /// UNKNOWN connection type
        /// </summary>
        Unknown,

        /// <summary>
        /// ADOMD s afe connection to all Microsoft server types
        /// </summary>
        ADOMD,

        /// <summary>
        /// Microsoft SQL Server 2005 only connection
        /// </summary>
        MicrosoftSqlClient,

        /// <summary>
        /// XmlA connection - all unsupported vendors on the market
        /// </summary>
        SOAP
    }
}
