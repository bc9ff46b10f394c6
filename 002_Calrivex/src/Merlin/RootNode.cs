/*
 * Represents the top of a node tree and holds the ISource that works beneath it: local disk, SQL
 * server or WebDAV. Each constructor stores credentials, sets Path and builds or accepts a source.
 * For disk or WebDAV roots it also makes sure the storage location exists before returning.
 * Construction therefore has side effects: it can create local directories or folders on the
 * WebDAV server. Roots built from credentials for a server use the fixed path SQL\, and most disk
 * and WebDAV paths get a trailing separator.
 */
using System;
using System.IO;
using Calrivex.Lib.Core;
using Calrivex.Lib.Objects;

namespace Calrivex.Merlin
{
    public class RootNode : Node
    {
        #region Properties:
        /// <summary>
        /// Backing store for SourceType, which every constructor sets through the property.
        /// </summary>
        private LocationTypeEnum sourceType;
        private string username;
        private string password;
        private string domain;
        /// <summary>
        /// This is distinct from sourceType and only the ISource constructor assigns it.
        /// Constructor parameters named sType shadow it, so uses of sType inside those constructors
        /// refer to the parameter.
        /// </summary>
        private LocationTypeEnum sType;
        /// <summary>
        /// This and winDomain are set only by the Windows-authentication constructor, in place of
        /// username and password.
        /// </summary>
        private string winUsername;
        private string winDomain;
        /// <summary>
        /// Only the database and Windows-authentication constructors set this; the other
        /// constructors leave it null.
        /// </summary>
        private string connectionString;
        #endregion

        #region Constructors:
        /// <summary>
        /// Builds a root from explicit credentials with a new identifier. Unlike the overload that
        /// takes an identifier, it keeps pth exactly as given and appends no separator.
        /// </summary>
        public RootNode(string capt, string un, string pwd, string dmn, string pth, 
            LocationTypeEnum sType)
            : base(capt, NodeType.Root, null)
        {
            this.username = un;
            this.password = pwd;
            this.domain = dmn;
            this.SourceType = sType;

            // A server root ignores pth for Path and uses SQL\, but pth is still passed to
            // SourceFactory.Get.
            if (sType == LocationTypeEnum.Server)
            {
                this.Path = @"SQL\";
            }
            else
            {
                this.Path = pth;
            }

            identifier = Guid.NewGuid();
            source = SourceFactory.Get(sType, un, pwd, dmn, pth);

            // Disk roots create their folder here, and any error from CreateDirectory propagates
            // out of the constructor.
            if (sType == LocationTypeEnum.Disk && !Directory.Exists(pth))
                Directory.CreateDirectory(pth);


            // The existence check uses the same credentials as the source. CreateFolder is reached
            // by casting source to WebDavSource, so this relies on SourceFactory.Get returning
            // that type for WebDAV.
            if (sType == LocationTypeEnum.WebDAV)
            {
                DirectoryWalker directoryWalker = new DirectoryWalker();

                if(!directoryWalker.DoesExist_WebDav(new DocumentLocation{
                    Location = pth,
                    Domain =  dmn,
                    User = un,
                    Password = pwd
                }))
                {
                    //Directory does not exist, we create it
                    ((source as WebDavSource).Resource).CreateFolder(pth);
                }
            } 
        }

        /// <summary>
        /// Same as the previous constructor, but it keeps the supplied identifier instead of
        /// generating a Guid, and it normalizes the path before anything uses it.
        /// </summary>
        public RootNode(string caption, string username, string password, string domain, string path, 
            LocationTypeEnum sType, Guid identifier)
            : base(caption, NodeType.Root, null)
        {
            this.username = username;
            this.password = password;
            this.domain = domain;

            if (sType == LocationTypeEnum.Server)
            {
                this.Path = @"SQL\";
            }
            else if (sType == LocationTypeEnum.WebDAV)
            {
                // The slash is added before the path reaches SourceFactory.Get and the existence
                // check, so "a/b" becomes "a/b/".
                if(!path.EndsWith("/"))
                    path += "/";
                this.Path = path;
            }
            else if(sType == LocationTypeEnum.Disk)
            {
                // For example, C:\Data becomes C:\Data\ before the source is built.
                if (!path.EndsWith("\\"))
                    path += "\\";
                this.Path = path;
            }
            
            this.SourceType = sType;
            this.identifier = identifier;
            source = SourceFactory.Get(sType, username, password, domain, path);

            if (sType == LocationTypeEnum.Disk && !Directory.Exists(path))
            {
                // A creation error is ignored here, so the constructor completes even when the
                // folder cannot be made.
                try
                {
                    Directory.CreateDirectory(path);
                }
                catch (Exception)
                {
                }
            }


            if (sType == LocationTypeEnum.WebDAV)
            {
                DirectoryWalker directoryWalker = new DirectoryWalker();

                if (!directoryWalker.DoesExist_WebDav(new DocumentLocation
                {
                    Location = path,
                    Domain = domain,
                    User = username,
                    Password = password
                }))
                {
                    //Directory does not exist, we create it
                    ((source as WebDavSource).Resource).CreateFolder(path);
                }
            } 
        }

        /// <summary>
        /// Wraps an existing source as a SharedRoot. SourceType comes from the source's runtime
        /// type, and any ISource other than the three listed types throws.
        /// </summary>
        public RootNode(string caption, ISource source)
            : base(caption, NodeType.SharedRoot, null)
        {
            this.source = source;

            if (source is SqlDbSource)
                SourceType = LocationTypeEnum.Server;
            else if (source is WebDavSource)
                SourceType = LocationTypeEnum.WebDAV;
            else if (source is FileSystemSource)
                SourceType = LocationTypeEnum.Disk;
            else
                throw new Exception("RootNode dosn't support source type '" + source.GetType() + "'");


            // This field is set to Server whatever SourceType was detected above.
            sType = LocationTypeEnum.Server;
            identifier = Guid.NewGuid();
        }

        //This is just a virtual root for the file system (local)
        public RootNode(string caption, string path, string settingPath = "")
            : base(caption, NodeType.Root, null)
        {
            // The separator is appended before FileSystemSource is built, so Path and the source
            // share the same form, e.g. C:\Data becomes C:\Data\.
            if(!path.EndsWith("\\")) 
                path += "\\";
            this.Path = path;

            SourceType = LocationTypeEnum.Disk;
            Source = new FileSystemSource(path, settingPath);
            // The directory is created after the source, and an error here propagates.
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
        }
        //This is just a virtual root for the database
        public RootNode(string caption, string connectionString, string userName, string userPassword)
            : base(caption, NodeType.Root, null)
        {
            // Stores the credentials through the properties and passes the connection string to
            // SqlDbSource. WinUsername and WinDomain stay null.
            SourceType = LocationTypeEnum.Server;
            Username = userName;
            Password = userPassword;
            ConnectionString = connectionString;
            Path = @"SQL\";
            Source = new SqlDbSource(userName, userPassword, connectionString);
        }
        /// <summary>
        /// An empty or null username selects the address-only WebDavSource. In that branch
        /// username, password, domain and Path stay unset.
        /// </summary>
        public RootNode(string caption, string address, string username = "", string password = "", string domain = "")
            : base(caption, NodeType.Root, null)
        {
            if (string.IsNullOrEmpty(username))
            {
                Source = new WebDavSource(address);
            }
            else
            {
                this.username = username;
                this.password = password;
                this.domain = domain;
                this.Path = address;
                Source = new WebDavSource(username, password, domain, address);
            }

            SourceType = LocationTypeEnum.WebDAV;

            var directoryWalker = new DirectoryWalker();

            // The existence check runs in both branches and passes the credentials as given, even
            // when they are empty. A missing folder is created through the new source.
            if (!directoryWalker.DoesExist_WebDav(new DocumentLocation
            {
                Location = address,
                Domain = domain,
                User = username,
                Password = password
            }))
            {
                //Directory does not exist, we create it
                ((source as WebDavSource).Resource).CreateFolder(address);
            }
        }

        ///Windows Authentication connection.
        public RootNode(string caption, string connectionString, string windowsUsername, string windowsDomain, bool useless)
            : base(caption, NodeType.Root, null)
        {
            // The flag named useless goes straight to SqlDbSource. The domain comes before the
            // user name in that call, the reverse of this constructor's parameter order.
            SourceType = LocationTypeEnum.Server;
            winUsername = windowsUsername;
            winDomain = windowsDomain;
            this.connectionString = connectionString;
            Path = @"SQL\";
            Source = new SqlDbSource(windowsDomain, windowsUsername, useless, connectionString);
        }
        #endregion

        #region Getters_Setters:

        public LocationTypeEnum SourceType
        {
            get
            {
                return sourceType;
            }
            set
            {
                sourceType = value;
            }
        }

        public string Username
        {
            get
            {
                return username;
            }
            set
            {
                username = value;
            }
        }

        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                password = value;
            }
        }

        public string WinUsername
        {
            get
            {
                return winUsername;
            }
            set
            {
                winUsername = value;
            }
        }

        public string ConnectionString
        {
            get
            {
                return connectionString;
            }
            set
            {
                connectionString = value;
            }
        }

        public string WinDomain
        {
            get
            {
                return winDomain;
            }
            set
            {
                winDomain = value;
            }
        }

        public string Domain
        {
            get
            {
                return domain;
            }
            set
            {
                domain = value;
            }
        }
       #endregion

        /// <summary>
        /// Static and shared by all instances. No constructor in this class assigns it, so it holds
        /// null or whatever other code last stored.
        /// </summary>
        public static RootNode LastCreatedRoot = null;
    }
}
