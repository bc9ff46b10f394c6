/*
 * Persists arbitrary objects as one serialized file each under the repository location, in a
 * subfolder named after the object's runtime type, and reads them back by scanning the subfolder
 * for a requested type. Put and Delete build the file path through the nested RepositoryEntry,
 * which also creates the subfolder, while GetAll and DeleteAll rebuild the same folder from
 * typeof(T). Failures in Put, Delete and per-file reads go to RENDARA.DispatchException rather
 * than propagating.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Calrivex.Lib.Objects;
using Calrivex.XmlSerialization;

namespace Calrivex.Lib.Core
{
    [Serializable]
    public class SimpleRepositoryEngine : SubParticle, IRepositoryEngine, ILocation
    {
        /// <summary>
        /// Root folder for everything stored here; every path is this value joined to a type
        /// subfolder with a hardcoded backslash.
        /// </summary>
        private string location;
        private LocationTypeEnum locationType;

        public SimpleRepositoryEngine(string location, LocationTypeEnum locationType)
        {
            this.location = location;
            this.locationType = locationType;
        }

        #region IRepositoryEngine Members

        public string Location
        {
            get { return location; }
            set { location = value; }
        }

        public LocationTypeEnum LocationType
        {
            get { return locationType; }
            set { locationType = value; }
        }

        /// <summary>
        /// Errors are handed to RENDARA.DispatchException instead of being thrown, so callers see no
        /// exception from a failed save.
        /// </summary>
        public void Put(object p)
        {
            try
            {
                // Without an explicit name the file is named by the IOID key, or by a fresh Guid
                // for any other object, so repeated Puts of a non-IOID object add new files
                // instead of replacing one.
                RepositoryEntry entry = new RepositoryEntry(p, location);
                Serializer serializer = new Serializer();
                serializer.Serialize(p, entry.path);
            }
            catch (Exception err)
            {
                RENDARA.DispatchException(err, true);
            }
        }

        public void Put(object p, string name)
        {
            try
            {
                RepositoryEntry entry = new RepositoryEntry(p, location, name);
                Serializer serializer = new Serializer();
                serializer.Serialize(p, entry.path);
            }
            catch (Exception err)
            {
                RENDARA.DispatchException(err, true);
            }
        }

        public T Get<T>(Predicate<T> p)
        {
            return GetAll<T>().Find(p);
        }

        public List<T> GetAll<T>()
        {
            List<T> list = new List<T>();
            // Uses the static type T, while Put files objects under their runtime type, so an
            // object stored as a subclass is not found when asking for a base type.
            string folder = location + @"\" + typeof(T).Name + @"\";
            if (!Directory.Exists(folder)) return list;

            string[] dirs = Directory.GetFiles(folder);
            Deserializer deserializer = new Deserializer();
            // Every file in the folder is read regardless of extension; a file that fails to
            // deserialize or cast to T is reported and skipped, so the remaining files still load.
            foreach (string file in dirs)
            {
                try
                {
                    T o = (T)deserializer.Deserialize(file);
                    if (o != null) list.Add(o);
                }
                catch (Exception err)
                {
                    RENDARA.DispatchException(err, true);
                }
            }
            return list;
        }
        public void Delete(object p)
        {
            try
            {
                // An object that is not IOID fails this cast and ends in the catch; building the
                // entry also creates the type folder if it is absent.
                string key = ((IOID)p).Identification.Key;

                RepositoryEntry entry = new RepositoryEntry(p, location, key);
                File.Delete(entry.path);
            }
            catch (Exception err)
            {
                RENDARA.DispatchException(err, true);
            }
        }
        public void DeleteAll<T>()
        {
            string folder = location + @"\" + typeof(T).Name + @"\";
            if (!Directory.Exists(folder)) return;
            string[] files = Directory.GetFiles(folder);
            foreach (string file in files)
            {
                try
                {
                    // Errors deleting single files are swallowed without being reported, unlike
                    // the other methods, and the loop moves on to the next file.
                    File.Delete(file);
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion

        private class RepositoryEntry
        {
            internal string folder;
            internal string name;
            internal string extension;
            internal string path;

            internal RepositoryEntry(object p, string location)
            {
                if (p is IOID) name = ((IOID)p).Identification.Key;
                else name = Guid.NewGuid().ToString();
                init(location, p, name);
            }

            internal RepositoryEntry(object p, string location, string name)
            {
                init(location, p, name);
            }

            /// <summary>
            /// Example: a Report with key "abc" under location "C:\repo" gives folder
            /// "C:\repo\Report\" and path "C:\repo\Report\abc.Report".
            /// </summary>
            private void init(string location, object p, string name)
            {
                extension = p.GetType().Name;
                folder = location + @"\" + extension + @"\";
                path = folder + name + @"." + extension;
                if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
            }
        }
    }

}
