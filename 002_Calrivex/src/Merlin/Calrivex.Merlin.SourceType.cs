using System;

namespace Calrivex.Merlin
{
    /// <summary>
    /// Type of persistance medium inside the repository
    /// </summary>
    public enum SourceType
    {
        /// <summary>
        /// SQL Server database storage
        /// </summary>
        SqlDb = 0,

        /// <summary>
        /// WebDAV storage (under construction, untested functionality)
        /// </summary>
        WebDAV = 1,

        /// <summary>
        /// Direct disk access (under construction, untested functionality)
        /// </summary>
        Disk = 2
    }
}
