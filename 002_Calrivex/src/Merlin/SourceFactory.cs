using System;
using Calrivex.Lib.Objects;

namespace Calrivex.Merlin
{
    /// <summary>
    /// Builds the source for a root node from its location type. For a server location the path
    /// is the connection string, as in NeoRepo.EditRoot; disk and WebDAV paths are the root's
    /// folder or address.
    /// </summary>
    internal static class SourceFactory
    {
        internal static ISource Get(LocationTypeEnum type, string username, string password, string domain, string path)
        {
            switch (type)
            {
                case LocationTypeEnum.Server:
                    return new SqlDbSource(username, password, path);
                case LocationTypeEnum.Disk:
                    return new FileSystemSource(path, string.Empty);
                case LocationTypeEnum.WebDAV:
                    return string.IsNullOrEmpty(username) ? new WebDavSource(path) : new WebDavSource(username, password, domain, path);
                default:
                    throw new Exception("Not a supported type!");
            }
        }
    }
}
