using System;
using Calrivex.Meta;

namespace Calrivex.Lib.Extensions
{
    /// <summary>
    /// Svima bi trebala omogučiti promjena stanja
    /// </summary>
    [Serializable]
    public enum CommandStatusEnum
    {
        /// <summary>
        /// Numbered in bands: 1 initialized, 100s running, 200 aborted, 500 disabled, 600 error.
        /// </summary>
        Unknown = 0,

        Initialized = 1,

        Executed = 100,

        Executing = 110,
        
        Aborted = 200,

        Disabled = 500,

        Error = 600,
    }
}
