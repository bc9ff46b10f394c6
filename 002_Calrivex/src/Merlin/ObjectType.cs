using System;

namespace Calrivex.Merlin
{
    /// <summary>
    /// Type of object combined with Args to call a certain web-method
    /// </summary>
    public enum ObjectType
    {
        /// <summary>
        /// Repository settings
        /// </summary>
        RepoSettings = 0,

        /// <summary>
        /// Scheduling task
        /// </summary>
        Task = 1
    }
}
