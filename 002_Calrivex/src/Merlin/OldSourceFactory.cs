/*
 * Builds legacy IOldSource objects from a LocationTypeEnum and checks credentials before it
 * constructs one. Disk needs no credentials. Server needs a user name and password, and WebDAV
 * also needs a domain. Any other value throws.
 */
using System;
using Calrivex.Lib.Objects;

namespace Calrivex.Merlin
{
    internal class OldSourceFactory
    {
        internal static IOldSource GetSourceByType(LocationTypeEnum initRepo, string username = "", string password = "", string domain = "")
        {
            #region Source Construction

            // A null or empty credential counts as missing, so a Server request with only a user
            // name throws instead of building a source.
            switch (initRepo)
            {
                    case LocationTypeEnum.Disk:
                    return new FileSystemSourceOld();

                    case LocationTypeEnum.Server:
                    if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password))
                        return new SqlDbSourceOld(username, password);
                    throw new Exception("No credentials given!");

                    case LocationTypeEnum.WebDAV:
                    if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password) && !string.IsNullOrEmpty(domain))
                        return new WebDavSourceOld(username, password, domain);
                    throw new Exception("No credentials given!");

                    // HTTP has no body of its own and falls into default, so it throws the same
                    // unsupported-type exception as an unknown value.
                    case LocationTypeEnum.HTTP:
                    default: throw new Exception("Not a supported type!");
            }

            #endregion
        }

        internal static ISource Get(SourceType type, string username, string password, string domain, string path)
        {
            ISource source = null;

            switch (type)
            {
                case SourceType.SqlDb:

                    break;

                case SourceType.Disk:

                    break;

                case SourceType.WebDAV:

                    break;
            }

            return source;
        }
    }
}
