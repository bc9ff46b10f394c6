/*
 * Keeps a list of root nodes tied to one settings source, records what kind of location that
 * source is, and saves or loads through it.
 */
using System;
using System.Collections.Generic;
using Calrivex.Lib.Objects;

namespace Calrivex.Merlin
{
    /// <summary>
    /// RepositorySettings are a list of root nodes that is saved to and loaded from a source
    /// </summary>
    public class RepositorySettings : List<RootNode>
    {
        private ISource source;
        public LocationTypeEnum sType;

        public RepositorySettings(ISource s)
        {
            source = s;
            // Only SQL, file system and WebDAV sources set sType; any other source leaves it at
            // the enum's default value.
            if(s is SqlDbSource)
            {
                sType = LocationTypeEnum.Server;
            }
            else if (s is FileSystemSource)
            {
                sType = LocationTypeEnum.Disk;
            }
            else if(s is WebDavSource)
            {
                sType = LocationTypeEnum.WebDAV;
            }
        }
        public ISource Source
        {
            get { return source; }
            set { source = value; }
        }
        public bool Save()
        {
            bool ok = false;  
            // Any exception from SaveSettings is swallowed, so callers learn of a failure only
            // through the false return.
            try
            {
                source.SaveSettings(this);
                ok = !false;
            }
            catch (Exception)
            {

            }
            return ok;
        }
        public RepositorySettings Load()
        {
            // Returns the source's own settings object rather than filling this list, so callers
            // must use the returned value.
            return source.GetSettings();
        }
    }
}
