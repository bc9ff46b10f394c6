/*
 * Walks folders and checks for files on local disk or on a WebDAV server, and lists file names
 * from a database table. The public GetDirectories, GetFiles, DoesFileExist and DoesDirectoryExist
 * methods switch on the location's LocationType and hand off to the _FileSystem or _WebDav
 * helpers. The helpers return bare names or flags, and the public methods turn names back into
 * full locations by adding them to PreparePath's output. Every WebDAV call builds its own session
 * through WebDavInit from the location's credentials and the system proxy, so no connection state
 * is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using Independentsoft.Webdav;
using WebDav = Independentsoft.Webdav;
using System.Net;
using Calrivex.Lib;
using Calrivex.Lib.Objects;

namespace Calrivex.Lib.Core
{
    public class DirectoryWalker
    {
        /// <summary>
        /// Returns one entry per child folder, each built as the parent path with separator plus
        /// the child's name, or null for a LocationType other than Disk or WebDAV.
        /// </summary>
        public List<IDocumentInformation> GetDirectories(IDocumentInformation location)
        {
            if (location == null || string.IsNullOrEmpty(location.Location)) throw new System.Exception("Location is empty (or null).");

            var path = PreparePath(location);

            switch (location.LocationType)
            {
                case LocationTypeEnum.Disk:
                    var list = GetDirectories_FileSystem(location.Location);
                    // Disk children carry only path and type; the user, password and domain of the
                    // parent are not copied.
                    return list.Select(s => new DocumentLocation(path + s, location.LocationType)).ToList<IDocumentInformation>();
                case LocationTypeEnum.WebDAV:
                    var result = GetDirectories_WebDav(location);
                    // WebDAV children copy the parent's user, password and domain so they can be
                    // passed straight back into this class and open the server with the same
                    // login.
                    return result.Select(s => new Lib.CP3.DocumentConfiguration()
                    {
                        Location = path + s,
                        LocationType = LocationTypeEnum.WebDAV,
                        User = location.User,
                        Password = location.Password,
                        Domain = location.Domain
                    }).ToList<IDocumentInformation>();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Same flow as GetDirectories, but over files; a Disk folder that cannot be read throws
        /// here, since GetFiles_FileSystem does not catch.
        /// </summary>
        public List<IDocumentInformation> GetFiles(IDocumentInformation location)
        {
            if (location == null || string.IsNullOrEmpty(location.Location)) throw new System.Exception("Location is empty (or null).");

            var path = PreparePath(location);

            switch (location.LocationType)
            {
                case LocationTypeEnum.Disk:
                    var list = GetFiles_FileSystem(location.Location);
                    return list.Select(s => new DocumentLocation(path + s, location.LocationType)).ToList<IDocumentInformation>();
                case LocationTypeEnum.WebDAV:
                    var result = GetFiles_WebDav(location);
                    return result.Select(s => new Lib.CP3.DocumentConfiguration()
                    {
                        Location = path + s,
                        LocationType = LocationTypeEnum.WebDAV,
                        User = location.User,
                        Password = location.Password,
                        Domain = location.Domain
                    }).ToList<IDocumentInformation>();
                default:
                    return null;
            }
        }

        private static string PreparePath(IDocumentInformation location)
        {
            string path;

            if (location.Location.EndsWith("/") || location.Location.EndsWith("\\"))
                path = location.Location;
            else if (location.LocationType == LocationTypeEnum.Disk)
                path = location.Location + "\\";
            else
                path = location.Location + "/";
            return path;
        }

        public bool DoesFileExist(IDocumentInformation location)
        {
            if (location == null || string.IsNullOrEmpty(location.Location)) return false;

            // On WebDAV a file and a folder are checked the same way, so this is true for a folder
            // too.
            switch (location.LocationType)
            {
                case LocationTypeEnum.Disk:
                    return DoesFileExist_FileSystem(location.Location);
                case LocationTypeEnum.WebDAV:
                    return DoesExist_WebDav(location);
            }
            return false;
        }

        public bool DoesDirectoryExist(IDocumentInformation location)
        {
            if (location == null || string.IsNullOrEmpty(location.Location)) return false;

            switch (location.LocationType)
            {
                case LocationTypeEnum.Disk:
                    return DoesDirectoryExist_FileSystem(location.Location);
                case LocationTypeEnum.WebDAV:
                    return DoesExist_WebDav(location);
            }
            return false;
        }

        /// <summary>
        /// FileInfo.Exists is false for a folder path, and any exception, such as from a malformed
        /// path, is reported as false.
        /// </summary>
        public bool DoesFileExist_FileSystem(string path)
        {
            try
            {
                var f = new System.IO.FileInfo(path);
                return f.Exists;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Any exception from DirectoryInfo is turned into false rather than thrown.
        /// </summary>
        public bool DoesDirectoryExist_FileSystem(string path)
        {
            try
            {
                var d = new DirectoryInfo(path);
                return d.Exists;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Opens a fresh session on every call; network or authentication failures count as not
        /// existing.
        /// </summary>
        public bool DoesExist_WebDav(IDocumentInformation location)
        {
            try
            {
                Resource resource = WebDavInit(location);
                return resource.Exists(location.Location);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Errors, including a folder that does not exist (EnumerateDirectories throws), are
        /// logged, and an empty list is returned.
        /// </summary>
        public List<string> GetDirectories_FileSystem(string path)
        {
            var retVal = new List<string>();
            try
            {
                DirectoryInfo directory;
                List<string> directories;
                // Throws a wrapped exception naming the path when DirectoryInfo cannot be built;
                // the catch below logs it.
                FileSystemSetup(path, out directories, out directory);

                if (directory != null)
                    retVal = directory.EnumerateDirectories().Select(d => d.Name).ToList();
            }
            catch (Exception e)
            {
                Utility.Log("DirectoryWalker", e);
            }

            return retVal;

        }

        /// <summary>
        /// Unlike GetDirectories_FileSystem, nothing is caught here, so a missing or unreadable
        /// folder throws to the caller.
        /// </summary>
        public List<string> GetFiles_FileSystem(string path)
        {
            List<string> directories;
            DirectoryInfo directory;
            FileSystemSetup(path, out directories, out directory);

            if (directory != null)
                directories = directory.EnumerateFiles().Select(d => d.Name).ToList();

            return directories;

        }

        /// <summary>
        /// Builds the DirectoryInfo and reads Exists so that a bad path fails here, with a message
        /// that names the path and the original exception as inner exception.
        /// </summary>
        private static void FileSystemSetup(string path, out List<string> directories, out DirectoryInfo directory)
        {
            directories = new List<string>();
            directory = null;
            try
            {
                directory = new System.IO.DirectoryInfo(path);
                bool directoryExists = directory.Exists;
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Can't access directory '" + (path ?? string.Empty) + "'.", ex);
            }
        }

        /// <summary>
        /// Keeps entries whose folder flag, lowercased, starts with "t", as in "true" or "T", and
        /// returns their display names.
        /// </summary>
        public List<string> GetDirectories_WebDav(IDocumentInformation location)
        {
            WebDav.ResourceInfo[] resourceInfo;
            var isFolderProperty = WebDavSetup(location, out resourceInfo);
            // The Address test matches only an exact string; WebDavSetup has already dropped the
            // listed folder itself when it differs only by a trailing slash.
            var directories = resourceInfo.Where(ri => ri.Properties[isFolderProperty].Value.ToLower().StartsWith("t") && ri.Address != location.Location).Select(ri => ri.Properties[DavProperty.DisplayName].Value).ToList();
            return directories.ToList();
        }

        public List<string> GetFiles_WebDav(IDocumentInformation location)
        {
            WebDav.ResourceInfo[] resourceInfo;
            var isFolderProperty = WebDavSetup(location, out resourceInfo);
            // Files are the entries whose folder flag starts with "f", so an entry with a missing
            // or other value is in neither list.
            var directories = resourceInfo.Where(ri => ri.Properties[isFolderProperty].Value.ToLower().StartsWith("f") && ri.Address != location.Location).Select(ri => ri.Properties[DavProperty.DisplayName].Value).ToList();
            return directories.ToList();
        }

        /// <summary>
        /// Lists the location's immediate children with only the display name and folder flag
        /// requested, and returns the property name that callers must use to read the flag.
        /// </summary>
        private static PropertyName WebDavSetup(IDocumentInformation location, out WebDav.ResourceInfo[] resourceInfo)
        {
            Resource resource = WebDavInit(location);
            WebDav.PropertyName[] properties = new WebDav.PropertyName[] { DavProperty.DisplayName, DavProperty.IsFolder };
            resourceInfo = resource.List(location.Location, properties);
            resourceInfo = resourceInfo.Where(r => r.Address.TrimEnd('/') != location.Location.TrimEnd('/')).ToArray();

            PropertyName isFolderProperty = DavProperty.IsFolder;
            // If no entry carries the standard IsFolder property, the flag is read from a property
            // named "isFolder" instead.
            if (!resourceInfo.Any(ri => ri.Properties[isFolderProperty] != null))
                isFolderProperty = new PropertyName("isFolder");
            return isFolderProperty;
        }

        /// <summary>
        /// Builds a WebDAV Resource for the location; an empty User gives an empty
        /// NetworkCredential instead of a named login.
        /// </summary>
        public static Resource WebDavInit(IDocumentInformation location)
        {
            NetworkCredential credentials;
            if (string.IsNullOrEmpty(location.User))
                credentials = new NetworkCredential();
            else
                credentials = new NetworkCredential(location.User, location.Password, location.Domain);

            var proxy = System.Net.WebRequest.DefaultWebProxy;
            // Location must be an absolute URI here, or the Uri constructor throws, which the
            // existence check turns into false.
            var uri = new Uri(location.Location);
            var proxyuri = proxy.GetProxy(uri);

            string[] bypasslist = null;
            // When the system proxy skips this address, the location itself is put on the bypass
            // list so the new WebProxy skips it too.
            if (proxy.IsBypassed(uri))
                bypasslist = new string[] { location.Location };

            // The second argument is the bypass-on-local flag, taken from whether the proxy's own
            // address is bypassed.
            WebProxy wproxy = new System.Net.WebProxy(proxyuri, proxy.IsBypassed(proxyuri), bypasslist);

            var session = wproxy == null ? new WebdavSession(credentials) : new WebdavSession(credentials, wproxy);
            Resource resource = new Resource(session, location.Location);
            return resource;
        }

        /// <summary>
        /// Reads every row's value in one column of one table as strings, in the order the reader
        /// returns them; the connection comes from the project's Database helper.
        /// </summary>
        public List<string> GetFiles_DataBase(string connectionString, string tableName, string columnName)
        {
            DbConnection dataConnection = Calrivex.Merlin.Database.NewConnection(connectionString);
            var fileNames = new List<string>();
            try
            {
                dataConnection.Open();
                DbCommand commandSelect = dataConnection.CreateCommand();
                // Table and column names are quoted through the provider's command builder before
                // being placed into the SQL text.
                commandSelect.CommandText = "SELECT " + QuoteIdentifier(columnName, dataConnection) + " FROM " + QuoteIdentifier(tableName, dataConnection);
                DbDataReader result = commandSelect.ExecuteReader();
                while (result.Read())
                {
                    // The value is read by the unquoted column name; a DBNull value comes back as
                    // an empty string from ToString.
                    fileNames.Add(result[columnName].ToString());
                }
                result.Close();
                dataConnection.Close();
            }
            catch (Exception e)
            {
                // Any failure is rethrown unchanged, with its stack trace kept.
                throw;
            }
            return fileNames;
        }
        /// <summary>
        /// Shortcut that lists the Name column of the Analysis table.
        /// </summary>
        public List<string> GetFiles_DataBase(string db_XmlAnalysisConnString) { return GetFiles_DataBase(db_XmlAnalysisConnString, "Analysis", "Name"); }

        /// <summary>
        /// Quotes each dot-separated part on its own, so "dbo.Analysis" becomes two quoted names
        /// joined by a dot, for example [dbo].[Analysis] on SQL Server. Null or empty input is
        /// returned unchanged.
        /// </summary>
        private static string QuoteIdentifier(string name, DbConnection connection)
        {
            if (string.IsNullOrEmpty(name)) return name;
            DbCommandBuilder builder = DbProviderFactories.GetFactory(connection).CreateCommandBuilder();
            return string.Join(".", name.Split('.').Select(part => builder.QuoteIdentifier(part)));
        }
    }
}
