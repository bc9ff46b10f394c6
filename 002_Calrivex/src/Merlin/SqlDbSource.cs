/*
 * Implements ISource over a SQL repository database. Each constructor opens a Database on the
 * given connection string and then logs in in one of three ways: by checking the stored password
 * hash, by finding the repository account linked to a Windows domain and user, or by checking the
 * hash and then linking the Windows account. A successful login sets IsAuthenticated. Most
 * operations begin with CheckCredentials, so after a failed login they throw; the settings calls
 * and HasChildren do not check. Folder-level rows go through RepositoryAuditStore and stored
 * content through RepositoryAuditStoreDocuments, with an audit flag choosing the operation, and
 * stored strings are turned back into objects by node type.
 */
using System;
using System.Data;
using System.Xml;
using System.Linq;
using System.Text;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Configuration;
using Calrivex.XmlSerialization;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Collections.Generic;


namespace Calrivex.Merlin
{ 
    /// <summary>
    /// Main class and implementation of the ISource interface for the SQL source
    /// </summary>
    public class SqlDbSource : ISource
    {
		#region instance members
        /// <summary>
        /// Repository account name. It comes from the constructor argument or, after a Windows
        /// login, is replaced by the account found for that Windows user. It is passed as the owner
        /// to the audit-store calls.
        /// </summary>
        string username;
        /// <summary>
        /// Plain password, used by IsUserValid for the hash check and written into matching
        /// rootNode entries by GetSettings; it stays null after a Windows-only login.
        /// </summary>
        string password;
        /// <summary>
        /// Set by LoginUser, by LoginWinUser or through the public setter. CheckCredentials throws
        /// while it is false.
        /// </summary>
        bool _isAuthenticated = false;
        Database _repositoryDatabase = null;
        /// <summary>
        /// Default constructor if the user exists in the database tables
        /// </summary>
        /// <param name="username">username</param>
        /// <param name="password">password</param>
        /// <param name="connectionString">connectionstring to the repository that the user is having an account with</param>
		public SqlDbSource(string username, string password, string winDomain, string winUsername, string connectionString)
        {
			this.username = username;
			this.password = password;
            // Order matters here. The database must be assigned before LoginUser reads the hash,
            // and linking runs only after the password check succeeds, so a wrong password never
            // reaches LinkAccounts.
            try
            {
                RepositoryDatabase = new Database(connectionString);
                if (!LoginUser())
                    throw new Exception("err_xx524");
                // Asks the user store, with the LinkAccounts flag, to associate the Windows domain
                // and user with this username. A false result aborts construction even though the
                // login itself succeeded.
                if (!LinkAccounts(winDomain, winUsername))
                    throw new Exception("err_xx530");
            }
            catch (NullReferenceException)
            {
                // Any NullReferenceException above surfaces as err_xx525. This includes unboxing a
                // null store result in LinkAccounts. Other exceptions, such as err_xx524 and
                // err_xx530, pass through unchanged.
                throw new Exception("err_xx525");
            }
        }

        /// <summary>
        /// Fill in a custom username and password parameters in a fixed position to allow Windows login
        /// Login process is inside the simple string constructor
        /// </summary>
        /// <param name="winDomain">Active Directory domain</param>
        /// <param name="winUsername">Windows username</param>
        /// <param name="checkLink">Not used - some logic from when used by repo</param>
        /// <param name="connectionString">Destination repository db. Must be the repository that is linked with the user inside Calrivex.Base.User</param>
        public SqlDbSource(string winDomain, string winUsername, bool checkLink, string connectionString)
        {
            // checkLink is never read, and only the Windows lookup decides success. On success
            // username becomes the linked repository account and password stays null.
            try
            {
                RepositoryDatabase = new Database(connectionString);
                if (!LoginWinUser(winDomain, winUsername))
                    throw new Exception("err_xx529");
            }
            catch (NullReferenceException)
            {
                // Maps a null reference during the lookup to err_xx525, as the first constructor
                // does; err_xx529 passes through unchanged.
                throw new Exception("err_xx525");
            }
        }
        /// <summary>
        /// Default constructor if the user exists in the database tables.
        /// Windows authentication is done separately, provide user credentials here
        /// </summary>
        /// <param name="username">username</param>
        /// <param name="password">password</param>
        /// <param name="connectionString">connectionstring to the repository that the user is having an account with</param>
        public SqlDbSource(string username, string password, string connectionString)
        {
			this.username = username;
			this.password = password;

            // Only the password check runs here and no Windows account is linked. The catch
            // rethrows every exception, so err_xx524 reaches the caller as thrown.
            try
            {
                string givenString = connectionString;
                RepositoryDatabase = new Database(givenString);

                if (!LoginUser())
                    throw new Exception("err_xx524");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// After a Windows login this returns the repository account found for that Windows user,
        /// not a value the caller passed.
        /// </summary>
        public string Username
        {
            get{ return username; }
            set{ username = value; }
        }

        /// <summary>
        /// Shared by every operation. The constructors assign it before any login query runs.
        /// </summary>
        public Database RepositoryDatabase
        {
            get { return this._repositoryDatabase; }
            set { this._repositoryDatabase = value; }
        }

		/// <summary>
		/// The public setter changes the flag directly, and CheckCredentials consults nothing else.
		/// </summary>
		public bool IsAuthenticated
		{
			get { return _isAuthenticated;}
            set { this._isAuthenticated = value; }
		}
		#endregion

        #region ISource
        /// <summary>
        /// Stores the new node in the repository tables and inserts its content buffer, if specified
        /// </summary>
        /// <param name="parent">The parent of the new node</param>
        /// <param name="node">The node to be stored</param>
        /// <param name="content">Content buffer - null, if no content inserted</param>
        /// <returns>True/false if operation done</returns>
        public bool Create(Node parent, Node node, object content)
        {
            this.CheckCredentials();
            DocumentFactory DocumentFactory = new DocumentFactory();
            // DocumentFactory serializes the content to a string. Null content gives an empty
            // string, which selects the folder-level insert below instead of the document insert.
            string deprecatedContent = (content == null) ? "" : DocumentFactory.ObjectToString(content);

			object retVal = null;
            Guid identifier = node.Identifier;
            // A RootNode parent is stored as a null parent identifier. Any other parent
            // contributes its Identifier, and GetChildrenOf and HasChildren query top-level nodes
            // the same way.
            Guid? nullableParent = ((parent is RootNode) ? null : ((Guid?)parent.Identifier));
            if (string.IsNullOrEmpty(deprecatedContent))
                retVal = RepositoryDatabase.RepositoryAuditStore(FolderAuditFlag.Insert, identifier, node.Caption, nullableParent, username, node.Type);
            else
                retVal = RepositoryDatabase.RepositoryAuditStoreDocuments(DocumentAuditFlag.InsertWithContent, identifier, node.Caption, nullableParent, username, deprecatedContent, node.Type);
            
            // A null store result becomes err_xx526. Any other result is unboxed as bool, so a
            // result of another type throws InvalidCastException.
            if (retVal == null)
                throw new Exception("err_xx526");
            else
                return (bool)retVal;
        }

        /// <summary>
        /// Alter node and/or its content
        /// </summary>
        /// <param name="node">The node to be altered</param>
        /// <param name="content">The new content</param>
        /// <returns>True/false if operation done</returns>
        public bool Alter(Node node, object content)
        {
            this.CheckCredentials();
            DocumentFactory DocumentFactory = new DocumentFactory();
            string deprecatedContent = (content == null) ? "" : DocumentFactory.ObjectToString(content);

            object retVal = null;
            // Guid.Empty is sent as the parent, so an update never takes a parent from the node.
            // Empty content sends only the caption and type through FolderAuditFlag.Update;
            // otherwise the content is written through DocumentAuditFlag.Update.
            if (string.IsNullOrEmpty(deprecatedContent))
                retVal = RepositoryDatabase.RepositoryAuditStore(FolderAuditFlag.Update, node.Identifier, node.Caption, Guid.Empty, username, node.Type);
            else
                retVal = RepositoryDatabase.RepositoryAuditStoreDocuments(DocumentAuditFlag.Update, node.Identifier, node.Caption, Guid.Empty, username, deprecatedContent, node.Type);
            
            if (retVal == null)
                throw new Exception("err_xx526");
            else
                return (bool)retVal;
            
        }

        /// <summary>
        /// Get the content of the node specified
        /// </summary>
        /// <param name="node">The node whose content we wish to retrieve</param>
        /// <returns>The deserialized content</returns>
        public object GetContentOf(Node node)
        {
            this.CheckCredentials();
            
            // Reads the stored content string by node identity with the GetNodeContent flag;
            // username and content are passed as empty strings here.
            object retVal = RepositoryDatabase.RepositoryAuditStoreDocuments(DocumentAuditFlag.GetNodeContent, node.Identifier, node.Caption, Guid.Empty, "", "", node.Type);

            // The node type picks how the stored string becomes an object. Every branch treats
            // retVal as the text returned by the store.
            if (node.Type == NodeType.DynamicDocument)
            {
                Calrivex.Lib.CP3.CP2FormatLoader convertor = new Calrivex.Lib.CP3.CP2FormatLoader();
                System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
                Calrivex.Lib.CP3.DocumentConfiguration documentConfiguration = new Calrivex.Lib.CP3.DocumentConfiguration();
                
                // The string is encoded as UTF-16 bytes so that XmlDocument.Load can read it from
                // a stream. The document is then converted with a configuration whose Location is
                // fixed to .dyndoc-cfg.
                byte[] myByteArray = System.Text.Encoding.Unicode.GetBytes((string)retVal);
                System.IO.MemoryStream stream = new System.IO.MemoryStream(myByteArray);
                xmlDocument.Load(stream);

                documentConfiguration.Location = ".dyndoc-cfg";

                retVal = convertor.Convert(xmlDocument, documentConfiguration);
            }
            else if (node.Type == NodeType.Analysis)
            {
                Deserializer deserializer = new Deserializer();
                //want to transform this retVal from string to MemoryStream...
                System.IO.MemoryStream stream = new System.IO.MemoryStream();
                // This StreamWriter uses its default UTF-8 encoding. Flush pushes the text into
                // the stream, and Position is reset to 0 so the deserializer reads from the start.
                System.IO.StreamWriter sw = new System.IO.StreamWriter(stream);
                sw.Write(retVal);
                sw.Flush();
                stream.Position = 0;

                retVal = deserializer.DesirializeComposite(stream);
            }
            else if (node.Type == NodeType.Connection)
            {
                string filePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\temp.connection";

                System.IO.MemoryStream stream = new System.IO.MemoryStream();
                // Unlike the Analysis branch, this writer encodes as UTF-16, so
                // DeserializeConnection receives Unicode bytes.
                System.IO.StreamWriter sw = new System.IO.StreamWriter(stream, Encoding.Unicode);
                sw.Write(retVal);
                sw.Flush();
                stream.Position = 0;

                retVal = new Deserializer().DeserializeConnection(stream);
            }
            else if (node.Type == NodeType.SchedulerSettings || node.Type == NodeType.ACSettings
                || node.Type == NodeType.ADESettings || node.Type == NodeType.MDXDesignerSettings || node.Type == NodeType.Task)
            {
                string s = retVal as string;
                // The XmlSerializer is built for the CLR type that GetTypeFromNodeType maps from
                // the node type. That method covers every type tested in this condition, so the
                // NotImplementedException there is not reached from here.
                System.Xml.Serialization.XmlSerializer deserializer = new System.Xml.Serialization.XmlSerializer(this.GetTypeFromNodeType(node.Type));
                System.IO.StringReader reader = new System.IO.StringReader(s);
                retVal = deserializer.Deserialize(reader);
            }
            else if (node.Type == NodeType.ControlPanel)
            {
                string s = retVal as string;
                // ControlPanel content is passed to DeserializeAny as a string, with the target
                // type given explicitly.
                retVal = new Deserializer().DeserializeAny(s, typeof(Calrivex.Lib.CP3.ControlPanel));
            }
            else
            {
                String content = retVal as String;
                // Remaining types go through a temporary file whose name ends in the node type,
                // for example tmo.Dashboard in the temp folder. Deserialize reads from a path, and
                // the file is deleted after it returns.
                String path = System.IO.Path.GetTempPath() + @"tmo." + node.Type;
                System.IO.File.WriteAllText(path, content);
                retVal = new Deserializer().Deserialize(path);
                System.IO.File.Delete(path);
            }

            return retVal;
        }
        /// <summary>
        /// Load the direct children of the node specified
        /// Not used by client side
        /// </summary>
        /// <param name="node">The parent we need to fill in with children</param>
        public Node GetChildrenOf(Node node)
        {
            
            this.CheckCredentials();
            
            // A RootNode queries with a null parent identifier, which matches how Create stores
            // top-level nodes.
            Guid? parent = (!(node is RootNode)) ? ((Guid?)node.Identifier) : null;
            // The result is cast straight to DataTable. Children are requested with an empty
            // caption and NodeType.Folder, whatever the parent's own type.
            DataTable retVal = (DataTable)RepositoryDatabase.RepositoryAuditStore(FolderAuditFlag.GetChildren, parent, "", null, username, NodeType.Folder);
            // Existing children are cleared first, so repeated calls replace the list instead of
            // appending duplicates.
            if (node.Count != 0)
                node.Clear();
            // Columns are read by position: 0 identifier, 1 caption, 6 type name, 7 description, 8
            // keywords, 9 grouping. A change in the result's column order would misread them.
            foreach (DataRow row in retVal.Rows)
            {
                // GetNodeType throws err_xx519 for a name it does not list, and for null. That
                // stops the loop with the node already cleared and only the earlier rows added.
                NodeType type = GetNodeType(row.ItemArray[6] as string);
                string caption = row.ItemArray[1] as string;
                Guid identifier = (Guid)row.ItemArray[0];
                
                Node child = new Node(caption, type, node, identifier);

                string description = (row.ItemArray[7] is DBNull) ? "" : row.ItemArray[7] as string;
                // Keywords are stored as one semicolon-separated string, so "sales;monthly" gives
                // two entries. A DB null gives a null array here, whereas SqlRepositorySeeker uses
                // an empty array.
                string[] keywords = (row.ItemArray[8] is DBNull) ? null : (row.ItemArray[8] as string).Split(new char[] { ';' });
                string groupby = (row.ItemArray[9] is DBNull) ? "" : row.ItemArray[9] as string;
                child.Description = description;
                child.KeyWords = keywords;
                child.GroupingBy = groupby;
                // SubType is not read from the row and is always set to an empty string.
                child.SubType = "";
                node.Add(child);
            }
            return node;
        }
        /// <summary>
        /// Deletes the specified node and all its children if any
        /// Also cleans up privilages given to the node via group and user settings
        /// </summary>
        /// <param name="node">Node to delete</param>
        public bool Delete(Node node)
        {
            this.CheckCredentials();
            // Children are deleted first, recursively, so each descendant's privileges and row are
            // removed before its parent's. Their return values are not checked.
            if (node.HasChildren)
            {
                node.FillChildren(false);
                foreach (Node child in node)
                    Delete(child);
            }

            // A new SqlRepositoryAdmin is built from this database's connection string for each
            // node deleted. Every privilege whose node identifier matches is removed through it.
            SqlRepositoryAdmin admin = new SqlRepositoryAdmin(this.RepositoryDatabase.ConnectionString);
            if (admin.PrivilegesInRepository.Any(p => p.Node.Identifier == node.Identifier))
            {
                List<Privileges> privilages = admin.PrivilegesInRepository.FindAll(p => p.Node.Identifier == node.Identifier);
                foreach (Privileges privilage in privilages)
                {
                    admin.RemovePrivilage(privilage.Identifier);
                }

            }
            
            // A Root node is never sent to the store's Delete. Once its children and privileges
            // are handled, the method returns true.
            if (node.Type == NodeType.Root)
                return true;
            object retVal = RepositoryDatabase.RepositoryAuditStore(FolderAuditFlag.Delete, node.Identifier, node.Caption, Guid.Empty, username, node.Type);
            // The store result is unboxed directly, so a null result throws NullReferenceException
            // rather than err_xx526.
            return (bool)retVal;
            
        }

        public RepositorySettings GetSettings()
        {
            // Makes no credential check. The result is handled either as a bool or as an XML
            // string.
            object retVal = RepositoryDatabase.SettingsAuditStore(SettingsAuditFlag.GetSettings, username, "");
            XmlDocument document = null;
            
            if (retVal is string)
            {
                document = new XmlDocument();
                document.LoadXml(retVal as string);
            }
            // A false result, or a document whose first child's first child is a Licence element,
            // yields a default RepositorySettings built from this source.
            if (retVal is bool && !(bool)retVal)
            {
                return new RepositorySettings(this);
            }
            else if (document != null && document.FirstChild.FirstChild != null && document.FirstChild.FirstChild.Name == "Licence") // backward compatability
            {
                return new RepositorySettings(this);
            }
            else
            {
                // For every rootNode whose Username matches this source's user, the Password
                // element is overwritten with the current password before the XML is converted to
                // RepositorySettings.
                foreach (XmlNode node in document.GetElementsByTagName("rootNode"))
                {
                    if (node["Username"].InnerText == this.Username)
                    {
                        if (node["Password"].InnerText != this.password)
                        {
                            node["Password"].InnerText = this.password;
                        }
                    }
                }
                DocumentFactory DocumentFactory = new DocumentFactory();


                // The source is passed to StringToObject along with the XML. The as cast yields
                // null if the result is of another type.
                return DocumentFactory.StringToObject(document.OuterXml, ObjectType.RepoSettings, this) as RepositorySettings;
            }
        }
        public void SaveSettings(RepositorySettings settings)
        {
            string setString = "";
            DocumentFactory DocumentFactory = new DocumentFactory();
            setString =  DocumentFactory.ObjectToString(settings);
            
            // Stores the serialized settings under the current username. The store's result is not
            // examined and no credential check is made.
            object retVal = RepositoryDatabase.SettingsAuditStore(SettingsAuditFlag.SaveSettings, username, setString);
            
        }
        /// <summary>
        /// Checks wherther the specified node has any children
        /// </summary>
        /// <param name="node">The node whose subtree we wish to check</param>
        /// <returns>True/false if node has children</returns>
        public bool HasChildren(Node node)
        {
            // A RootNode typed SharedRoot reports children without querying the store.
            if (node != null && node is RootNode && (node as RootNode).Type == NodeType.SharedRoot)
            {
                return true;
            }
            else
            {
                // For a Root node id stays null, so the query asks about top-level nodes. The
                // identifier goes in the parent position, matching how Create stores parents.
                object id = null;
                if (node.Type != NodeType.Root)
                    id = node.Identifier;
                return (bool)RepositoryDatabase.RepositoryAuditStore(FolderAuditFlag.HasChildren, null, "", id as Guid?, username, NodeType.Folder);
            }
        }
        /// <summary>
        /// Stores the new node in the repository tables and  allows the content to be passed in a proper serializable format
        /// </summary>
        /// <param name="parent">The parent of the new node</param>
        /// <param name="node">The node to be stored</param>
        /// <param name="content">Content buffer - null, if no content inserted</param>
        /// <param name="type">Node type</param>
        /// <returns>True/false if operation done</returns>
        public bool CreateWithString(Node node, Node parent, string content, NodeType type)
        {
            // Follows the same flow as Create, but the content arrives already serialized and the
            // stored type comes from the type argument rather than node.Type. The node comes first
            // and the parent second.
            this.CheckCredentials();
            



            string deprecatedContent = content;
            object retVal = null;
            Guid identifier = node.Identifier;
            Guid? nullableParent = ((parent is RootNode) ? null : ((Guid?)parent.Identifier));
            
            if (string.IsNullOrEmpty(deprecatedContent))
                retVal = RepositoryDatabase.RepositoryAuditStore(FolderAuditFlag.Insert, identifier, node.Caption, nullableParent, username, type);
            else
                retVal = RepositoryDatabase.RepositoryAuditStoreDocuments(DocumentAuditFlag.InsertWithContent, identifier, node.Caption, nullableParent, username, deprecatedContent, type);
            
            if (retVal == null)
                throw new Exception("err_xx526");
            else
                return (bool)retVal;
        }

        /// <summary>
        /// Gets the specified node's content buffer already serialized for a standard in/out method.
        /// String usage
        /// </summary>
        /// <param name="node">The node whose content we wish to retrieve</param>
        /// <returns>The serialized content buffer</returns>
        public StringedContent GetAsString(Node node)
        {
            this.CheckCredentials();

            // Returns the raw stored string with the node type, without the per-type conversion
            // GetContentOf performs. A non-string result becomes null content.
            object retVal = RepositoryDatabase.RepositoryAuditStoreDocuments(DocumentAuditFlag.GetNodeContent, node.Identifier, node.Caption, Guid.Empty, "", "", node.Type);
            
            return new StringedContent(retVal as string, node.Type);
        }
        #endregion

        #region private methods
        /// <summary>
        /// Validates the user against the database data
        /// </summary>
        /// <returns>True on successful login</returns>
        private bool LoginUser()
        {
            // The result overwrites IsAuthenticated, so a failed check also clears an earlier
            // success.
            IsAuthenticated = IsUserValid();
            return IsAuthenticated;
        }
        private bool IsUserValid()
        {
            // Fetches the stored hash for username with the GetHash flag. A null or empty hash
            // returns false without calling ValidatePassword.
            string storedHash = (string)RepositoryDatabase.UserAuditStore(UserAuditFlag.GetHash, username, "", "", "", "", "");
            
            if (string.IsNullOrEmpty(storedHash))
                return false;
            else
                return PasswordHash.ValidatePassword(password, storedHash);
        }
        private void CheckCredentials()
        {
            if (!IsAuthenticated)
                throw new Exception("err_xx527");//access denied, pristup odbijen
        }
        private NodeType GetNodeType(string type)
        {
            // Maps the type name stored in the repository to NodeType; for example, the stored
            // name SchedulerTask gives NodeType.Task. Any other name, and null, reaches default
            // and throws err_xx519.
            switch (type)
            {
                case "Folder":
                    return NodeType.Folder;
                case "DynamicDocument":
                    return NodeType.DynamicDocument;
                case "StaticDocument":
                    return NodeType.StaticDocument;
                case "Dashboard":
                    return NodeType.Dashboard;
                case "Designer":
                    return NodeType.Designer;
                case "ControlPanel":
                    return NodeType.ControlPanel;
                case "ABCAnalysis":
                    return NodeType.ABCAnalysis;
                case "Analysis":
                    return NodeType.Analysis;
                case "Connection":
                    return NodeType.Connection;
                case "SchedulerTask":
                    return NodeType.Task;
                case "SchedulerSettings":
                    return NodeType.SchedulerSettings;
                case "ACSettings":
                    return NodeType.ACSettings;
                case "ADESettings":
                    return NodeType.ADESettings;
                case "MDXDesignerSettings":
                    return NodeType.MDXDesignerSettings;
                case "BipUserSettings":
                    return NodeType.BipUserSettings;
                case "GridTemplate":
                    return NodeType.GridTemplate;
                case "C1ChartConfiguration":
                    return NodeType.C1ChartConfiguration;
                default:
                    throw new Exception("err_xx519");//unknown inserted type
            }
        }
        private bool LoginWinUser(string winDomain, string winUsername)
        {
            // Looks up an account by Windows domain and user with the CheckWinCred flag. Only the
            // first row's first column is read, so when several rows match, the first one returned
            // is used.
            DataTable retVal = (DataTable)RepositoryDatabase.UserAuditStore(UserAuditFlag.CheckWinCred, "", "", "", winDomain, winUsername, "");
            string foundRepoUser = string.Empty;
            if (retVal != null && retVal.Rows != null && retVal.Rows.Count != 0)
                foundRepoUser = retVal.Rows[0].ItemArray[0].ToString();
            else
                return false;
            // An empty account name counts as failure. On success username is replaced and
            // IsAuthenticated is set without any password check.
            if (string.IsNullOrEmpty(foundRepoUser))
                return false;
            else
            {
                this.username = foundRepoUser;
                IsAuthenticated = true;
                return true;
            }
        }
        private bool LinkAccounts(string winDomain, string winUsername)
        {
            object retVal = RepositoryDatabase.UserAuditStore(UserAuditFlag.LinkAccounts, username, "", "", winDomain, winUsername, "");
            // Unboxes the store result. A null result throws NullReferenceException, which the
            // first constructor turns into err_xx525.
            return (bool)retVal;
        }
        /// <summary>
        /// Gets a Type that is used in serialization from the node type
        /// </summary>
        /// <param name="nodeType">Specified node type</param>
        /// <returns>Serialization type</returns>
        private Type GetTypeFromNodeType(NodeType nodeType)
        {
            // Gives the XmlSerializer target type for settings and task nodes. Any other NodeType
            // throws NotImplementedException.
            switch (nodeType)
            {
                case NodeType.Task:
                    return typeof(Calrivex.Lib.Scheduler.SchedulerTask);
                case NodeType.SchedulerSettings:
                    return typeof(Calrivex.Lib.Configuration.SchedulerSettings);
                case NodeType.ACSettings:
                    return typeof(Calrivex.Lib.Configuration.ACSettings);
                case NodeType.ADESettings:
                    return typeof(Calrivex.Lib.Configuration.ADESettings);
                case NodeType.MDXDesignerSettings:
                    return typeof(MDXDesignerSettings);
                case NodeType.C1ChartConfiguration:
                    return typeof(C1ChartConfiguration);
                default:
                    {//default behaviour - map internal nodeType to a certain Serializeable type...
                        throw new NotImplementedException("Unsupported node type.");
                    }
            }
        }
        #endregion

        #region Node Meta

        /// <summary>
        /// Updates the description, keywords and grouping by in database
        /// </summary>
        /// <param name="node">Node to update</param>
        /// <returns>True if no error</returns>
        public bool UpdateMetaData(Node node)
        {
            this.CheckCredentials();
    

            // Writes the description, keywords, subtype and grouping for the node's identifier,
            // sending SubType as it is held on the node. A null result becomes err_xx526.
            object retVal = RepositoryDatabase.RepositoryAuditStoreMeta(MetaAuditFlag.Update,
                node.Identifier, node.Description, node.KeyWords, node.SubType, node.GroupingBy);

            if (retVal == null)
                throw new Exception("err_xx526");
            else
                return (bool)retVal;
        }

        #endregion
	}
}
