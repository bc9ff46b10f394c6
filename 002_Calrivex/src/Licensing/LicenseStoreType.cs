using System;

namespace Calrivex.Licensing
{
    /// <summary>
    /// Type of store the license is located (like location of installed basic product
    /// </summary>
    public enum LicenseStoreType
    {
        /// <summary>
        /// Unknown type
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Machine specific data storage provider for Windows OS (recommended for WinForms apps)
        /// </summary>
        Registry = 10,

        /// <summary>
        /// Registry data storage via web connection (recommended for web-site application)
        /// </summary>
        WebConfig = 20,

        /// <summary>
        /// Direct file system information storage provider (recommended for console apps)
        /// </summary>
        LocalFileSystem = 30,
    }
}
