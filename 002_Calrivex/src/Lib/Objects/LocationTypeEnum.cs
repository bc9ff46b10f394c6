/*
 * Serializable location kinds: Disk, HTTP and WebDAV count up from 0, while Server is 100 and
 * Memory is 900.
 */
using System;
using Calrivex.Meta;

namespace Calrivex.Lib.Objects
{
    [Serializable]
    public enum LocationTypeEnum
    {
        Unknown = 0,
        Disk,
        HTTP,
        WebDAV,
        Server = 100,
        Memory = 900
    }
}
