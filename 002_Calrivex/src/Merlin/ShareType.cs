using System;

namespace Calrivex.Merlin
{
    /// <summary>
    /// Share resource type
    /// </summary>
    [Flags]
    public enum ShareType
    {
        /// <summary>
        /// Disk device
        /// </summary>
        Disk = 0x00000000,

        /// <summary>
        /// Printer queue device
        /// </summary>
        Printer = 0x00000001,

        /// <summary>
        /// Communications device
        /// </summary>
        Device = 0x00000002,

        /// <summary>
        /// IPC
        /// </summary>
        IPC = 0x00000003,

        /// <summary>
        /// Special share reserved for plugins
        /// </summary>
        Special = unchecked((int)0x80000000),
    }
}
