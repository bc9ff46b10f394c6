/*
 * Manages repository roots held in RepositorySettings and the node trees under them, on disk, on a
 * SQL-backed server or over WebDAV. Lookups by type, id, path or search text walk the trees lazily
 * through Open and AllDescendants, which fill children from their source on demand. Every change
 * to the root list is followed by SortSettings and Settings.Save, and rebuilt child lists are
 * re-sorted folders-first. On server settings a virtual "Shared" root is built from the user's
 * privileges, and Open then uses those privileges to widen child permissions. Cut and copy fill
 * one of two clipboard nodes chosen by IsDragDrop and set IsCut, which Paste reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Calrivex.Lib;
using Calrivex.Lib.Objects;
using System.Windows.Forms;
using System.Windows;


namespace Calrivex.Merlin
{
    /// <summary>
    /// Instance state holds the loaded settings, the virtual shared tree with the privileges it was
    /// built from, and the two clipboards used by cut, copy and paste.
    /// </summary>
    public class NeoRepo
    {
        public static System.Guid LocalSharedFolderId = new System.Guid("24d03f5f-53b4-4fc7-b763-6e136a82bbe3");
        public static Dictionary<string, System.Guid> IdLink = new Dictionary<string, System.Guid>();
        private RepositorySettings settings;
        private string lastMachineName;
        private bool isDragDrop = false;
        /// <summary>
        /// Virtual root rebuilt by FillSharedNodes from the current user's privileges; it stays
        /// null unless the settings are of server type.
        /// </summary>
        private RootNode sharedNodes = null;
        private RootNode localSharedFolders = null;
        /// <summary>
        /// Privileges fetched in FillSharedNodes. Open uses them to widen child permissions, and
        /// CheckRelationship uses them to spot nested shares. They stay null for non-server
        /// settings, which turns off that permission step in Open.
        /// </summary>
        private List<Privileges> privilegis = null;

        public RepositorySettings Settings
        {
            get { return settings; }
            set { settings = value; }
        }

        public RootNode SharedNodes { 
            get { return sharedNodes; } 
            set { sharedNodes = value; } 
        }

        /// <summary>
        /// Set by Cut and cleared by Copy and by a completed cut Paste; when true, Paste deletes
        /// the sources after copying them.
        /// </summary>
        private bool isCut = false;
        public bool IsCut { 
            get { return isCut; }
            set { isCut = value; }
        }
        /// <summary>
        /// Used here only as a list of the nodes picked by an ordinary cut or copy; its empty
        /// caption and null source are never opened.
        /// </summary>
        private Node clipboard = new Node("", NodeType.Folder, null);
        public Node Clipboard
        {
            get { return clipboard; }
            set { clipboard = value; }
        }
        /// <summary>
        /// Chooses which clipboard Copy fills and Paste reads: Clipboard_dnd when true, Clipboard
        /// when false.
        /// </summary>
        public bool IsDragDrop { 
            get { return isDragDrop; }
            set { isDragDrop = value; }
        }
        /// <summary>
        /// Separate holding list for drag-and-drop, so a drag does not overwrite what an ordinary
        /// copy placed in Clipboard.
        /// </summary>
        private Node clipboard_dnd = new Node("", NodeType.Folder, null);
        public Node Clipboard_dnd { 
            get { return clipboard_dnd; }
            set { clipboard_dnd = value; }
        }


        

        private bool ForTesting = true;
        /// <summary>
        /// Loads the stored settings through the passed object, re-sorts the roots by caption and
        /// saves them straight back, so the stored order matches caption order. The shared tree is
        /// built only when the passed settings are of server type, because FillSharedNodes casts
        /// the source to SqlDbSource.
        /// </summary>
        public NeoRepo(RepositorySettings settings)
        {

            this.settings = settings.Load();
            SortSettings();
            Settings.Save();

            if (settings.sType == LocationTypeEnum.Server)
            {
                FillSharedNodes();
            }
        }

        /// <summary>
        /// Message codes thrown by repository operations. IsRepositoryException matches an
        /// exception's message against this list exactly, so a code used with throw is recognised
        /// only if it appears here. The codes thrown in this class, such as err_xx521, err_xx528,
        /// err_xx531 and err_xx532, all fall within it.
        /// </summary>
        private static List<string> RepoErrorMessages = new List<string>
        {
            "err_xx515", "err_xx516", "err_xx517", "err_xx518", "err_xx519", "err_xx520", "err_xx521",
            "err_xx522", "err_xx523", "err_xx524", "err_xx525", "err_xx526", "err_xx527", "err_xx528",
            "err_xx529", "err_xx530", "err_xx531", "err_xx532", "err_xx533", "err_xx534", "err_xx535",
            "err_xx536", "err_xx537", "err_xx538", "err_xx539", "err_xx540"
        };

        /// <summary>
        /// Resolves a well-known node by type. GetGuid gives its fixed id, GetNode finds it with
        /// its whole subtree filled, and Open returns the loaded node. Types other than
        /// GridTemplate throw ArgumentOutOfRangeException from GetGuid. A missing node gives null,
        /// and so does a node for which Open returns content rather than a Node.
        /// </summary>
        public Node this[NodeType n]{
            get { 
                Guid uid = GetGuid(n);

                Node found = GetNode(uid, int.MaxValue);
                if (found == null)
                    return null;
                return Open(found) as Node;
            }
        }

        /// <summary>
        /// Looks a node up by id, optionally only under target, fills its whole subtree and returns
        /// what Open gives: the node itself for folders and roots, its content otherwise, or null
        /// when no node has that id.
        /// </summary>
        public object this[Guid id, Node target=null]
        {
            get
            {
                Node f = GetNode(id,int.MaxValue, target);
                if (f == null)
                {
                    return null;
                }
                return Open(f);
            }
        }

        /// <summary>
        /// Finds a node by its full path, compared case-insensitively, and returns Open's result
        /// for it, which is null when nothing matches.
        /// </summary>
        public object this[string path, Node target = null]
        {
            get {

                IEnumerable<object> rootCollection = null;
                // Without a target, the path prefix picks which kind of root to search, tested in
                // this order: "sql" means server, "http" (which also covers "https") means WebDAV,
                // and any backslash means disk. For example "\\host\share\a.txt" is tried against
                // disk roots only; a path matching none of these throws.
                if (target == null)
                {
                    LocationTypeEnum type;
                    if (path.ToLower().StartsWith("sql"))
                        type = LocationTypeEnum.Server;
                    else if (path.ToLower().StartsWith("http"))
                        type = LocationTypeEnum.WebDAV;
                    else if (path.ToLower().Contains("\\"))
                        type = LocationTypeEnum.Disk;
                    else
                        throw new Exception("unknown path format");

                    rootCollection = Settings.Where(r => r.SourceType == type).ToList();
                } else
                {
                    rootCollection = new List<Node> { target };
                }
                Node found = null;
                // Roots are tried in settings order, which is caption order, and the first root
                // holding a match wins.
                foreach (var root in rootCollection)
                {
                    found = GetRequestedNode(root as Node, path);
                    if (found != null)
                    {
                        break;
                    }
                }

                return Open(found);

            }
        }

        /// <summary>
        /// Returns candidate when its own path matches; otherwise it returns the first descendant
        /// whose path matches, comparing both in lower case. AllDescendants fills children as it
        /// goes, so a miss loads the whole tree under candidate.
        /// </summary>
        private Node GetRequestedNode(Node candidate, string path)
        {
            Node found = null;
            if (candidate.Path.ToLower() == path.ToLower())
                return candidate;
            else
            {
                List<Node> d = AllDescendants(candidate as Node).ToList();
                found = d.Find(n => n.Path.ToLower() == path.ToLower());
                return found;
            }
            
        }

        /// <summary>
        /// Maps a node type to the fixed id its node is stored under; only GridTemplate has one
        /// here.
        /// </summary>
        public Guid GetGuid(NodeType t)
        {
            switch(t)
            {
                case NodeType.GridTemplate:
                    return new Guid("AC000000-1100-0000-0000-000000000020");
                default:
                    throw new ArgumentOutOfRangeException("t");
            }
        }

        /// <summary>
        /// Reads the machine name recorded for username from the server's audit store. Non-server
        /// settings give an empty string, and a stored value that is not a string gives null.
        /// </summary>
        public string GetMachineNameForUser(string username)
        {
            string machineName = "";

            if (Settings.sType != LocationTypeEnum.Server)
                return machineName;

            object strObj = (Settings.Source as SqlDbSource).RepositoryDatabase.UserAuditStore(UserAuditFlag.GetMachine,
                                                                                        username);

            machineName = strObj as string;

            return machineName;
        }

        /// <summary>
        /// Records machineName for username in the server's audit store and returns the store's
        /// result cast to bool. Non-server settings return false without storing anything.
        /// </summary>
        public bool SetMachineNameForUser(string machineName, string username)
        {
            bool success = false;

            if (Settings.sType != LocationTypeEnum.Server)
                return success;

            object boolObj = (Settings.Source as SqlDbSource).RepositoryDatabase.UserAuditStore(UserAuditFlag.SetMachine,
                                                                                        username, machineName: machineName);

            success = (bool)boolObj;

            return success;
        }

        /// <summary>
        /// Searches every node under each root, or only under target, roots included, for query in
        /// the chosen field using Contains, StartsWith or EndsWith. Matching is case-sensitive, so
        /// "Report" does not match "report". Results from all roots are appended in walk order. Any
        /// exception is passed to RENDARA.DispatchException, and the nodes found so far are still
        /// returned.
        /// </summary>
        public List<Node> Find(string query, Node target = null, NodeFields field = NodeFields.All, SearchModifier modifier = SearchModifier.Contains)
        {
            List<Node> found = new List<Node>();
            IEnumerable<object> rootCollection = null;
            if (target == null)
                rootCollection = Settings;
            else
                rootCollection = new List<Node> { target };

            try
            {
                foreach (var r in rootCollection)
                {

                    // AllDescendants is lazy and fills children as it walks, so the search itself
                    // loads each tree from its source.
                    IEnumerable<Node> descendants = AllDescendants(r as Node);

                    switch (field)
                    {
                        // All tests every text field plus the identifier and type names, and for
                        // keywords any single keyword, with a null keyword list counting as no
                        // match. Because the fields are joined with or inside one Where, a node is
                        // added once per root even when several fields match.
                        case NodeFields.All:
                            switch (modifier)
                            {
                                case SearchModifier.Contains:
                                    found.AddRange(
                                        descendants.Where(
                                               n => n.Caption.Contains(query) ||
                                                    n.Identifier.ToString().Contains(query) ||
                                                    n.Type.ToString().Contains(query) ||
                                                    n.Path.Contains(query) ||
                                                    n.Description.Contains(query) ||
                                                    (n.KeyWords != null && n.KeyWords.Any(kw => kw.Contains(query))) ||
                                                    n.SubType.Contains(query) ||
                                                    n.GroupingBy.Contains(query)
                                        ).ToList());
                                    break;
                                case SearchModifier.StartsWith:
                                    found.AddRange(
                                        descendants.Where(
                                               n => n.Caption.StartsWith(query) ||
                                                    n.Identifier.ToString().StartsWith(query) ||
                                                    n.Type.ToString().StartsWith(query) ||
                                                    n.Path.StartsWith(query) ||
                                                    n.Description.StartsWith(query) ||
                                                    (n.KeyWords != null && n.KeyWords.Any(kw => kw.StartsWith(query))) ||
                                                    n.SubType.StartsWith(query) ||
                                                    n.GroupingBy.StartsWith(query)
                                        ).ToList());
                                    break;
                                case SearchModifier.EndsWith:
                                    found.AddRange(
                                        descendants.Where(
                                               n => n.Caption.EndsWith(query) ||
                                                    n.Identifier.ToString().EndsWith(query) ||
                                                    n.Type.ToString().EndsWith(query) ||
                                                    n.Path.EndsWith(query) ||
                                                    n.Description.EndsWith(query) ||
                                                    (n.KeyWords != null && n.KeyWords.Any(kw => kw.EndsWith(query))) ||
                                                    n.SubType.EndsWith(query) ||
                                                    n.GroupingBy.EndsWith(query)
                                        ).ToList());
                                    break;
                            }
                            break;
                        case NodeFields.Caption:
                            switch (modifier)
                            {
                                case SearchModifier.Contains:
                                    found.AddRange(
                                        descendants.Where(
                                               n => n.Caption.Contains(query)
                                        ).ToList());
                                    break;
                                case SearchModifier.StartsWith:
                                    found.AddRange(
                                        descendants.Where(
                                               n => n.Caption.StartsWith(query)
                                        ).ToList());
                                    break;
                                case SearchModifier.EndsWith:
                                    found.AddRange(
                                        descendants.Where(
                                               n => n.Caption.EndsWith(query)
                                        ).ToList());
                                    break;
                            }
                            break;
                        case NodeFields.Identifier:
                            switch (modifier)
                            {
                                case SearchModifier.Contains:
                                    found.AddRange(
                                        descendants.Where(
                                               n => n.Identifier.ToString().Contains(query)
                                        ).ToList());
                                    break;
                                case SearchModifier.StartsWith:
                                    found.AddRange(
                                        descendants.Where(
                                               n => n.Identifier.ToString().StartsWith(query)
                                        ).ToList());
                                    break;
                                case SearchModifier.EndsWith:
                                    found.AddRange(
                                        descendants.Where(
                                               n => n.Identifier.ToString().EndsWith(query)
                                        ).ToList());
                                    break;
                            }
                            break;
                        case NodeFields.Type:
                            switch (modifier)
                            {
                                case SearchModifier.Contains:
                                    found.AddRange(
                                        descendants.Where(
                                               n => n.Type.ToString().Contains(query)
                                        ).ToList());
                                    break;
                                case SearchModifier.StartsWith:
                                    found.AddRange(
                                        descendants.Where(
                                               n => n.Type.ToString().StartsWith(query)
                                        ).ToList());
                                    break;
                                case SearchModifier.EndsWith:
                                    found.AddRange(
                                        descendants.Where(
                                               n => n.Type.ToString().EndsWith(query)
                                        ).ToList());
                                    break;
                            }
                            break;
                        case NodeFields.Path:
                            switch (modifier)
                            {
                                case SearchModifier.Contains:
                                    found.AddRange(
                                        descendants.Where(
                                               n => n.Path.Contains(query)
                                        ).ToList());
                                    break;
                                case SearchModifier.StartsWith:
                                    found.AddRange(
                                        descendants.Where(
                                               n => n.Path.StartsWith(query)
                                        ).ToList());
                                    break;
                                case SearchModifier.EndsWith:
                                    found.AddRange(
                                        descendants.Where(
                                               n => n.Path.EndsWith(query)
                                        ).ToList());
                                    break;
                            }
                            break;
                        case NodeFields.Description:
                            switch (modifier)
                            {
                                case SearchModifier.Contains:
                                    found.AddRange(
                                        descendants.Where(
                                               n => n.Description.Contains(query)
                                        ).ToList());
                                    break;
                                case SearchModifier.StartsWith:
                                    found.AddRange(
                                        descendants.Where(
                                               n => n.Description.StartsWith(query)
                                        ).ToList());
                                    break;
                                case SearchModifier.EndsWith:
                                    found.AddRange(
                                        descendants.Where(
                                               n => n.Description.EndsWith(query)
                                        ).ToList());
                                    break;
                            }
                            break;
                        case NodeFields.KeyWords:
                            switch (modifier)
                            {
                                case SearchModifier.Contains:
                                    found.AddRange(
                                        descendants.Where(
                                               n => n.KeyWords != null && n.KeyWords.Any(kw => kw.Contains(query))
                                        ).ToList());
                                    break;
                                case SearchModifier.StartsWith:
                                    found.AddRange(
                                        descendants.Where(
                                               n => n.KeyWords != null && n.KeyWords.Any(kw => kw.StartsWith(query))
                                        ).ToList());
                                    break;
                                case SearchModifier.EndsWith:
                                    found.AddRange(
                                        descendants.Where(
                                               n => n.KeyWords != null && n.KeyWords.Any(kw => kw.EndsWith(query))
                                        ).ToList());
                                    break;
                            }
                            break;
                        case NodeFields.SubType:
                            switch (modifier)
                            {
                                case SearchModifier.Contains:
                                    found.AddRange(
                                        descendants.Where(
                                               n => n.SubType.Contains(query)
                                        ).ToList());
                                    break;
                                case SearchModifier.StartsWith:
                                    found.AddRange(
                                        descendants.Where(
                                               n => n.SubType.StartsWith(query)
                                        ).ToList());
                                    break;
                                case SearchModifier.EndsWith:
                                    found.AddRange(
                                        descendants.Where(
                                               n => n.SubType.EndsWith(query)
                                        ).ToList());
                                    break;
                            }
                            break;
                        case NodeFields.GroupingBy:
                            switch (modifier)
                            {
                                case SearchModifier.Contains:
                                    found.AddRange(
                                        descendants.Where(
                                               n => n.GroupingBy.Contains(query)
                                        ).ToList());
                                    break;
                                case SearchModifier.StartsWith:
                                    found.AddRange(
                                        descendants.Where(
                                               n => n.GroupingBy.StartsWith(query)
                                        ).ToList());
                                    break;
                                case SearchModifier.EndsWith:
                                    found.AddRange(
                                        descendants.Where(
                                               n => n.GroupingBy.EndsWith(query)
                                        ).ToList());
                                    break;
                            }
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                RENDARA.DispatchException(e, true);
            }
            return found;
        }

        /// <summary>
        /// Adds a root of the given type after clearing the fields that type does not use: disk
        /// roots drop username, password and domain, and server roots drop path and domain. If a
        /// root with the same type and the same four values is already present, err_xx521 is thrown
        /// before the try, so that error reaches the caller. Later failures are dispatched and give
        /// false.
        /// </summary>
        public bool AddRoot(LocationTypeEnum type, string caption, string username, string password, string domain, string path)
        {
            
            // Clearing first means the duplicate check compares the same normalised values that
            // will be stored.
            switch (type)
            {
                case LocationTypeEnum.Disk:
                    username = password = domain = String.Empty;
                    break;
                case LocationTypeEnum.Server:
                    path = domain = String.Empty;
                    break;
            }

            foreach (RootNode node in Settings)
            {   
                if(node.SourceType == type)
                {
                    if (node.Username == username &&
                     node.Password == password &&
                     node.Domain == domain &&
                     node.Path == path)
                     {
                        throw new Exception("err_xx521");
                     }
                }              
            }

            bool status = false;
            try
            {
                RootNode n;
                switch(type)
                {
                    case LocationTypeEnum.Server:
                        // Server roots take their connection string from the current settings
                        // source, which must be a SqlDbSource, rather than from the arguments.
                        n = new RootNode(caption, settings.Source)
                        {
                            ConnectionString = ((SqlDbSource)settings.Source).RepositoryDatabase.ConnectionString,
                            Username = username,
                            Password = password,
                            Domain = domain,
                            Path = path,
                            Caption = caption,
                            SourceType = type
                        };
                        break;
                    default:
                        n = new RootNode(caption, username, password, domain, path, type);
                        break;
                }
                
                // The root is marked as the last created root before it is added, so it stays
                // marked even if adding or saving then fails.
                RootNode.LastCreatedRoot = n;

                settings.Add(n);
                SortSettings();
                Settings.Save();

                // Reached only when add, sort and save all succeed; it flips status from false to
                // true.
                status = !status;
            }
            catch (Exception e)
            {
                RENDARA.DispatchException(e, true);
            }
            return status;

        }

        /// <summary>
        /// Same normalisation and duplicate check as the other AddRoot, but it builds the root with
        /// the given identification and returns it. Failures are rethrown to the caller instead of
        /// being dispatched, and LastCreatedRoot is set only after a successful save.
        /// </summary>
        public RootNode AddRoot(LocationTypeEnum type, string caption, string username, string password, string domain, string path, Guid identification)
        {
            switch (type)
            {
                case LocationTypeEnum.Disk:
                    username = password = domain = String.Empty;
                    break;
                case LocationTypeEnum.Server:
                    path = domain = String.Empty;
                    break;
            }

            foreach (RootNode node in Settings)
            {
                if (node.SourceType == type)
                {
                    if (node.Username == username &&
                     node.Password == password &&
                     node.Domain == domain &&
                     node.Path == path)
                    {
                        throw new Exception("err_xx521");
                    }
                }
            }

            try
            {
                RootNode rn = new RootNode(caption, username, password, domain, path, type, identification);

                settings.Add(rn);
                SortSettings();
                Settings.Save();

                RootNode.LastCreatedRoot = rn;

                return rn;
            }
            catch (Exception e)
            {
                throw e;
            }
            
        }

        /// <summary>
        /// Adds an already-built root as given, with no normalisation or duplicate check; failures
        /// are dispatched rather than thrown.
        /// </summary>
        public void AddRoot(RootNode rnode)
        {
            try
            {

                settings.Add(rnode);
                SortSettings();
                Settings.Save();

                RootNode.LastCreatedRoot = rnode;
            }
            catch (Exception e)
            {
                RENDARA.DispatchException(e, true);
            }

        }

        /// <summary>
        /// Removes rn from the settings, first by reference and then by matching identifier, and
        /// saves. With deleteContent the root's content is also deleted through Delete, which needs
        /// delete permission. Returns true only when every step succeeds; any exception, including
        /// err_xx528 for an unknown root, is swallowed and gives false.
        /// </summary>
        public bool RemoveRoot(RootNode rn, bool deleteContent = false)
        {
            bool status = false;
            try
            {
                if (settings.Contains(rn))
                    settings.Remove(rn);
                else
                {
                    RootNode rnToremove = settings.Find(r => r.Identifier == rn.Identifier);
                    if (rnToremove != null)
                        settings.Remove(rnToremove);
                    else
                        throw new Exception("err_xx528"); //RootNode could not be found!
                }

                Settings.Save();

                // The content is deleted after the settings are saved, so a failed delete still
                // leaves the root removed from the stored settings.
                if(deleteContent)
                    Delete(rn);

                status = !status;

            }catch(Exception){
            }

            return status;
        }

        /// <summary>
        /// Each typed add builds a root from its constructor, inserts it, re-sorts, saves and marks
        /// it as LastCreatedRoot. None of these typed adds checks for duplicates or catches errors.
        /// </summary>
        public RootNode AddFileSystemRoot(string caption, string path, string settingPath = "")
        {
            RootNode rn = new RootNode(caption, path, settingPath);

            settings.Add(rn);
            SortSettings();
            Settings.Save();

            RootNode.LastCreatedRoot = rn;

            return rn;
        }

        /// <summary>
        /// Server root from a connection string with a username and password pair.
        /// </summary>
        public RootNode AddSqlDbRoot(string caption, string username, string password, string connectionString)
        {
            RootNode rn = new RootNode(caption, connectionString, username, password);

            settings.Add(rn);
            SortSettings();
            Settings.Save();

            RootNode.LastCreatedRoot = rn;

            return rn;
        }

        /// <summary>
        /// The overload is chosen by its extra bool, which is passed unchanged to the RootNode
        /// constructor along with a Windows username and domain in place of a password.
        /// </summary>
        public RootNode AddSqlDbRoot(string caption, string windowsUsername, string windowsDomain, string connectionString, bool useless)
        {
            RootNode rn = new RootNode(caption, connectionString, windowsUsername, windowsDomain, useless);

            settings.Add(rn);
            SortSettings();
            Settings.Save();

            RootNode.LastCreatedRoot = rn;

            return rn;
        }

        public RootNode AddWebDavRoot(string caption, string address, string domain = "", string username = "", string password = "")
        {
            address = address.EndsWith("/") ? address : String.Format("{0}/", address);

            RootNode rn = new RootNode(caption, address, username, password, domain);

            settings.Add(rn);
            SortSettings();
            Settings.Save();

            RootNode.LastCreatedRoot = rn;

            return rn;
        }

        /// <summary>
        /// Replaces oldNode by removing it without deleting content and adding a new root from the
        /// new values. The old root is removed before the new one is added; if the add throws,
        /// false is returned with the old root already gone. For an unchanged type the typed add is
        /// used, with newPath as the connection string for server roots, and HTTP and other types
        /// add nothing. A change of type goes through AddRoot, which normalises the fields.
        /// </summary>
        public bool EditRoot(RootNode oldNode, LocationTypeEnum newType, string newCaption, string newUsername, string newPassword, string newDomain, string newPath)
        {
            bool success = false;

            RemoveRoot(oldNode);

            try
            {
                if (oldNode.SourceType == newType)
                {
                    switch (newType)
                    {
                        case LocationTypeEnum.Disk:
                            AddFileSystemRoot(newCaption, newPath);
                            break;
                        case LocationTypeEnum.Server:
                            AddSqlDbRoot(newCaption, newUsername, newPassword, newPath);
                            break;
                        case LocationTypeEnum.WebDAV:
                            AddWebDavRoot(newCaption, newPath, newDomain, newUsername, newPassword);
                            break;
                        case LocationTypeEnum.HTTP:
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    AddRoot(newType, newCaption, newUsername, newPassword, newDomain, newPath);
                }

                success = !success;
            }catch(Exception){}

            return success;
        }

        /// <summary>
        /// The root argument is not read. Edits already made to a root object held in the settings
        /// are persisted by re-sorting all roots and saving. Returns false if sorting or saving
        /// throws.
        /// </summary>
        public bool EditRoot(RootNode root)
        {
            try
            {
                SortSettings();
                Settings.Save();
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Creates a child of parent with a new identity, except that a caption written as a Guid
        /// becomes the node's id. Any other caption gets a fresh Guid.NewGuid().
        /// </summary>
        public bool Create(string caption, object content, Node parent)
        {
            /* Normal user saving */
            Guid gid = Guid.NewGuid();
            
            // TryParse sets gid to Guid.Empty when it fails, so a fresh id is drawn again here.
            if (!Guid.TryParse(caption, out gid))
            {
                gid = Guid.NewGuid();
            }
            
            return Create(gid, caption, content, parent);
        }

        /// <summary>
        /// Creates through the parent only if the parent grants write permission, otherwise throws
        /// err_xx531. The parent's children are re-sorted afterwards, so the new child lands in
        /// folder-first caption order.
        /// </summary>
        public bool Create(System.Guid gid, string caption, object content, Node parent)
        {
            if (parent.Permissions.Write)
            {
                bool status = parent.Create(caption, content, gid);
                SortChildren(parent);

                return status;
            }else
                throw new Exception("err_xx531");
        }

        /// <summary>
        /// Writes new content when the node grants write permission, otherwise throws err_xx531.
        /// The parent is found by scanning loaded trees and re-sorted if found; a node whose parent
        /// is not loaded is updated without a re-sort.
        /// </summary>
        public bool Update(Node node, object content)
        {
            if (node.Permissions.Write){
                bool status = node.Update(content);

                Node parent = GetParentOf(node);
                if (parent != null)
                    SortChildren(parent);

                return status;
            
            }else
                throw new Exception("err_xx531");
        }

        /// <summary>
        /// Saves only the node's metadata, under the same write check. The parent is not re-sorted
        /// here, so a changed caption keeps its old place until Open sorts the parent again.
        /// </summary>
        public bool Update(Node node)
        {
            if (node.Permissions.Write)
            {
                bool status = node.UpdateMetaData();

                return status;
            }
            else
                throw new Exception("err_xx531");
        }

        /// <summary>
        /// Another name for Update(node).
        /// </summary>
        public bool UpdateMeta(Node node)
        {
            return Update(node);
        }

        /// <summary>
        /// Deletes through the node when it grants delete permission, otherwise throws err_xx532.
        /// The node is then dropped from its loaded parent whatever the delete returned, so the
        /// in-memory tree loses it even when the backend reports false.
        /// </summary>
        public bool Delete(Node node)
        {
            if (node.Permissions.Delete)
            {
                bool status = node.Delete();

                Node parent = GetParentOf(node);
                if (parent != null)
                    parent.Remove(node);

                return status;

            }
            else
                throw new Exception("err_xx532");
        }

        /// <summary>
        /// Returns null for null, a freshly rebuilt shared tree for the shared root, the local
        /// shared root unchanged, a filled and sorted node for folders and roots, and the node's
        /// content for anything else. The shared root is rebuilt on every open, so privileges
        /// granted since the last call appear.
        /// </summary>
        public object Open(Node node)
        {
            if (node == null)
                return null;
            else if (node != null && node == sharedNodes)
            {
                FillSharedNodes();
                return SharedNodes;
            }
            else if (node != null && node == localSharedFolders)
            {
                return node;
            }
            else if (node.Type == NodeType.Folder || node.Type == NodeType.Root)
            {
                node.FillChildren();
                SortChildren(node);

                // This step runs only when privileges have been loaded. A child that is itself
                // shared gets each right granted by either its own privilege or the parent, so a
                // read-only folder holding a shared writable child yields a writable child. Every
                // other child receives the parent's permissions object itself.
                if (privilegis != null && privilegis.Count > 0)
                {
                    foreach (var child in node)
                    {
                        if (privilegis.Find(p => p.Node.Identifier == child.Identifier) != null)
                        {
                            Privileges thisP = privilegis.Find(p => p.Node.Identifier == child.Identifier);
                            NodeAccess np = new NodeAccess(Guid.NewGuid(), thisP.Node.Permissions.Read || node.Permissions.Read, 
                                                            thisP.Node.Permissions.Write || node.Permissions.Write, 
                                                            thisP.Node.Permissions.Delete || node.Permissions.Delete);
                            child.Permissions = np;
                        }
                        else
                        {
                            child.Permissions = node.Permissions;
                        }

                    }
                }
                return node;
            }
            else
                return node.GetContent();
        }

        /// <summary>
        /// Returns content as a StringedContent, read by the node itself with no permission check.
        /// </summary>
        public StringedContent OpenAsString(Node node)
        {
            return node.GetContentAsString();
        }

        /// <summary>
        /// Creates a node from string content through parent, with no permission check and no
        /// re-sort.
        /// </summary>
        public bool SaveAsString(string caption, string content, NodeType type, Node parent)
        {
            return parent.CreateWithString(caption, content, type);
        }

        /// <summary>
        /// Walks only children already in memory, since Descendants never fills nodes, so unloaded
        /// nodes are not found; GetNode uses it as its first pass.
        /// </summary>
        [Obsolete("DO NOT USE - will search for node only in loaded nodes")]
        private Node GetNodeByGuid(Guid identifier)
        {
            Node found = null;

            foreach (RootNode rootNode in Settings)
            {
                IEnumerable<Node> d = Descendants(rootNode);
                bool foundIt = false;
                foreach (Node node in d)
                {
                    if(node.Identifier==identifier)
                    {
                        found = node;
                        // foundIt becomes true here, which also breaks the outer loop over roots.
                        foundIt = !foundIt;
                        break;
                    }
                }
                if (foundIt)
                    break;
            }

            return found;
        }

        /// <summary>
        /// Places one node in the clipboard chosen by IsDragDrop, replacing what it held, and marks
        /// the operation as a copy. IsDragDrop is read as it stands, not set here.
        /// </summary>
        public void Copy(Node copy)
        {
            IsCut = false;
            if (!IsDragDrop)
            {
                Clipboard.Clear();
                Clipboard.Add(copy);
            }
            else
            {
                Clipboard_dnd.Clear();
                Clipboard_dnd.Add(copy);
            }

        }

        /// <summary>
        /// List form of Copy; it replaces the chosen clipboard's contents with the nodes in order.
        /// </summary>
        public void Copy(List<Node> copy)
        {
            Node candidate;
            IsCut = false;

            if (!IsDragDrop)
            {
                Clipboard.Clear();
                foreach (var item in copy)
                {
                    candidate = item as Node;
                    Clipboard.Add(candidate);
                }
            }
            else
            {
                Clipboard_dnd.Clear();
                foreach (var item in copy)
                {
                    candidate = item as Node;
                    Clipboard_dnd.Add(candidate);
                }
            }

        }

        /// <summary>
        /// IsDragDrop is set first so Copy fills the matching clipboard, and IsCut is set after
        /// Copy because Copy clears it.
        /// </summary>
        public void Cut(Node copy, bool isDragDrop = false)
        {
            IsDragDrop = isDragDrop;
            Copy(copy);
            IsCut = true;
        }

        /// <summary>
        /// List form, with the same order of steps as the single-node Cut.
        /// </summary>
        public void Cut(List<Node> copy, bool isDragDrop = false)
        {
            IsDragDrop = isDragDrop;
            Copy(copy);
            IsCut = true;
        }

        /// <summary>
        /// Copies every node in the active clipboard into target and, for a cut with no copy
        /// errors, deletes the sources. Returns the result of the last copy or delete. It returns
        /// false at once when the clipboard is empty or when a node-level copy or delete returns
        /// false.
        /// </summary>
        public bool Paste(Node target)
        {
            bool success = false;

            Node clip = IsDragDrop ? Clipboard_dnd : Clipboard;

            if (clip.Count == 0)
                return success;

            bool exceptions = false;

            foreach (var item in clip)
            {
                Node copy = item as Node;
                // File-to-file pastes between disk locations bypass the repository and copy the
                // file on disk under a free name. Folders, and any pair involving another kind of
                // source, go through the recursive Copy.
                if (target.Source is FileSystemSource && copy.Source is FileSystemSource && copy.Type != NodeType.Folder)
                {
                    string uniquePath = Path.Combine(target.Path, Path.GetFileName(copy.Path));
                    // Free-name search: if "report.txt" already exists in target, "report_0.txt"
                    // is tried, then "report_1.txt", and so on until File.Exists is false.
                    int i = 0;
                    while (File.Exists(uniquePath))
                    {
                        uniquePath = Path.Combine(target.Path, Path.GetFileNameWithoutExtension(copy.Path)+ "_" + i.ToString() + Path.GetExtension(copy.Path));
                        i++;
                    }
                    try
                    {
                        File.Copy(copy.Path, uniquePath);
                        success = true;
                    }
                    catch (Exception e)
                    {
                        RENDARA.DispatchException(e, true);
                        // A failed item is dispatched and the rest are still tried; the flag then
                        // stops the deletion of cut sources, so no source is removed after a
                        // failed copy.
                        exceptions = true;
                    }
                }
                else
                {
                    try
                    {
                        success = Copy(copy, target);
                        if (!success)
                            return success;
                    }
                    catch (Exception e)
                    {
                        RENDARA.DispatchException(e, true);
                        exceptions = true;
                    }
                }
            }

            // Sources are deleted only after all copies finished without error. Delete throws
            // err_xx532 for a source without delete permission, and that exception is not caught
            // here.
            if (IsCut && !exceptions)
            {
                foreach (var item in clip)
                {
                    var copy = item as Node;
                    success = Delete(copy);

                    if (!success)
                        return success;
                }

                // The cut flag is cleared and the clipboard used is emptied.
                IsCut = false;

                // The clipboard is emptied only after a cut; after a plain copy it is kept, so the
                // same nodes can be pasted again.
                clip.Clear();
            }
            // IsDragDrop goes back to false, so the next Copy fills the ordinary clipboard.
            IsDragDrop = false;

            return success;
        }

        /// <summary>
        /// Finds a node by id in three passes: nodes already loaded, then each root (or only
        /// target) opened and walked with children loaded, then the shared tree. With
        /// maxChildrenDepth above zero, the found node's subtree is filled that many levels deep;
        /// the default int.MinValue fills nothing extra. Returns null if no pass finds it.
        /// </summary>
        public Node GetNode(Guid guid, int maxChildrenDepth = int.MinValue, Node target=null)
        {

            Node found = GetNodeByGuid(guid);

            if (found==null){
                
                IEnumerable<object> rootCollection = null;
                if (target == null){
                    rootCollection = Settings;
                }else{
                    rootCollection = new List<Node>{target};
                }
                foreach (var root in rootCollection)
                {
                    // Opening the root first loads its children and applies shared privileges
                    // before the walk.
                    Open(root as Node);
                    IEnumerable<Node> d = AllDescendants(root as Node);
                    if(d.ToList().Find(n=>n.Identifier==guid)!=null){
                        found = d.ToList().Find(n=>n.Identifier==guid);
                        break;
                    }
                }
            }

            // The shared tree is searched last; the walk fills its shared nodes from their source
            // but leaves the virtual root's own child list as built.
            if (found == null && SharedNodes!=null)
            {
                IEnumerable<Node> d = AllDescendants(SharedNodes);
                if (d.ToList().Find(n => n.Identifier == guid) != null)
                {
                    found = d.ToList().Find(n => n.Identifier == guid);
                }
            }

            if (found == null)
            {
                return null;
            }
            else
            {
                if (maxChildrenDepth > 0)
                {
                    FillChildrenToDepth(found, maxChildrenDepth);
                }
                return found;
            }
        }

        /// <summary>
        /// Depth-first pre-order walk over children already in memory; nothing is loaded. Children
        /// are pushed in list order, so they are visited last-to-first: for a root with children A
        /// and B the order is root, B and its subtree, then A and its subtree.
        /// </summary>
        public static IEnumerable<Node> Descendants(Node root)
        {
            Stack<Node> stack = new Stack<Node>(new[] { root });
            while (stack.Any())
            {
                Node next = stack.Pop();
                yield return next;
                foreach (var child in next)
                    stack.Push(child);
            }
        }

        /// <summary>
        /// Same walk as Descendants, but each node reporting HasChildren is filled from its source
        /// before its children are pushed, except virtual folders, which keep the children they
        /// were given. Because the walk is lazy, loading happens only as far as the caller
        /// enumerates.
        /// </summary>
        public static IEnumerable<Node> AllDescendants(Node root)
        {

            Stack<Node> stack = new Stack<Node>(new[] { root });
            while (stack.Any())
            {
                Node next = stack.Pop();
                yield return next;
                if (next.HasChildren)
                {
                    if (!next.IsVirtualFolder) next.FillChildren();
                    foreach (var child in next)
                        stack.Push(child);
                }
            }
        }

        /// <summary>
        /// Fills node and its descendants down to remainingDepth levels: with 2, node's children
        /// are loaded and then each child's children, and the recursion stops when the depth
        /// reaches 0.
        /// </summary>
        private void FillChildrenToDepth(Node node, int remainingDepth)
        {
            if (remainingDepth < 1)
                return;
            
            if (node.HasChildren)
            {
                node.FillChildren();
            }

            foreach (Node child in node)
            {
                FillChildrenToDepth(child, remainingDepth - 1);
            }

        }

        /// <summary>
        /// Copies copy into target and returns true. A folder becomes a new folder under a free
        /// caption with every child copied into it recursively; any other node is created with its
        /// opened content. Permission and error exceptions from Create propagate to Paste.
        /// </summary>
        private bool Copy(Node copy, Node target)
        {
            bool success = false;
            
            if (target.Type == NodeType.Folder && target.Type == NodeType.Root)
                throw new Exception("err_xx522");

            if (copy.Type == NodeType.Folder)
            {
                string caption = copy.Caption;
                int i = 0;
                bool exists = true;

                // because of the way we open nodes (having to open the parent node to find
                // a specific member, the existance of said member may not be registered - if
                // the node isn't opened);
                Open(target);

                // Free caption for folders: if "Docs" exists, the next try is "Docs_0"; after that
                // the text from the last underscore on is replaced to give "Docs_1", "Docs_2" and
                // so on. Only captions are compared, whatever the node type.
                if (target.Count > 0)
                {
                    do
                    {
                        if (target.Any(n => n.Caption == caption)){
                            if (i == 0)
                                caption = String.Concat(caption, "_", i);
                            else
                            {
                                caption = caption.Substring(0, caption.LastIndexOf('_'));
                                caption = String.Concat(caption, "_", i);
                            }
                                
                            i++;
                        }
                        else
                            exists = !exists;
                    }while (exists);
                }
                
                Create(caption, null, target);

                // The folder just created is reached through Node.LastCreated and becomes the
                // parent for the copied children.
                Node newParent = Node.LastCreated;

                Open(copy);
                foreach (Node child in copy)
                    Copy(child, newParent);

                // Target is reopened so its child list is refilled and sorted with the new folder
                // in place.
                Open(target);

                success = !success;
            }
            else
            {
                object cp = Open(copy);
                // A node whose Open result is null counts as copied, and nothing is created.
                if (cp == null)
                    return true;

                string addin = "";
                int i = 0;
                // Free caption for other nodes compares caption and type: if a same-type "a"
                // exists, "a_0" is tried, then "a_1". A folder named "a" does not force a rename
                // of a file "a".
                while (target.Any(child => child.Caption == copy.Caption + addin && child.Type == copy.Type))
                {
                    addin = "_" + i;
                    i++;
                }
                Create(copy.Caption + addin, cp, target);

                Open(target);
                success = !success;
            }

            return success;
        }

        /// <summary>
        /// Returns the loaded node whose child list contains node, checking each root, then every
        /// loaded node below the roots, then the shared tree and the local shared root. Only
        /// children already in memory are searched, so null can also mean the parent is not loaded.
        /// </summary>
        private Node GetParentOf(Node node)
        {
            Node uid;
            foreach (var item in Settings)
            {
                if (item.Contains(node))
                    return item;

                IEnumerable<Node> d = Descendants(item);
                foreach (var n in d)
                {
                    uid = n as Node;
                    if (uid.Contains(node))
                        return uid;
                }
            }
            if (sharedNodes != null)
            {
                foreach (var item in SharedNodes)
                {
                    if (item.Contains(node))
                        return item;

                    IEnumerable<Node> d = Descendants(item);
                    foreach (var n in d)
                    {
                        uid = n as Node;
                        if (uid.Contains(node))
                            return uid;
                    }
                }
            }
            if (localSharedFolders != null && localSharedFolders.Contains(node))
                return localSharedFolders; 

            return null;
        }

        /// <summary>
        /// Rebuilds the child list as folders sorted by caption followed by all other nodes sorted
        /// by caption. For example b.txt, Zeta, a.txt, Alpha, with Zeta and Alpha as folders,
        /// becomes Alpha, Zeta, a.txt, b.txt.
        /// </summary>
        private void SortChildren(Node node)
        {
            
            List<Node> folder = (node).FindAll(n => n.Type == NodeType.Folder).OrderBy(n=>n.Caption).ToList();
            List<Node> other = (node).FindAll(n => n.Type != NodeType.Folder).OrderBy(n => n.Caption).ToList();
            
            (node).Clear();
            (node).AddRange(folder);
            (node).AddRange(other);
        }

        /// <summary>
        /// Reorders the roots by caption in place; callers save afterwards so the stored order
        /// matches.
        /// </summary>
        private void SortSettings()
        {
            List<RootNode> roots = settings.OrderBy(s => s.Caption).ToList();
            settings.Clear();
            settings.AddRange(roots);

        }

        /// <summary>
        /// Rebuilds the virtual "Shared" root from every privilege the current server user holds,
        /// and keeps those privileges for Open. A shared node whose ancestor is also shared is left
        /// out, so only the topmost shared node of each branch is listed.
        /// </summary>
        private void FillSharedNodes()
        {
            SharedNodes = new RootNode("Shared", Settings.Source);
            SharedNodes.IsVirtualFolder = true;

            Database db = ((SqlDbSource)settings.Source).RepositoryDatabase;
            List<Privileges> nodePs = db.GetAllPrivilegesForUser((Settings.Source as SqlDbSource).Username);
            privilegis = nodePs;
            // The flag is true whenever privileges exist, even if every one of them is later
            // skipped as nested.
            SharedNodes.HasVirtualChildren = nodePs.Count > 0;

            foreach (var item in nodePs)
            {
                Node nodeToAdd = item.Node;

                bool skip = CheckRelationship(nodeToAdd);

                if (!skip)
                {
                    // Added nodes are given the current settings source, so later operations on
                    // them use that source.
                    nodeToAdd.Source = Settings.Source;
                    SharedNodes.Add(nodeToAdd);
                }
            }

        }

        /// <summary>
        /// Returns true when some other privilege covers an ancestor of nodeToAdd, walking parent
        /// ids through the database until no parent is returned. For example, with shared A and its
        /// shared child B, B is skipped because the walk from B reaches A, while the walk from A
        /// finds no other share and A is kept.
        /// </summary>
        private bool CheckRelationship(Node nodeToAdd)
        {
            Guid id = nodeToAdd.Identifier;
            Database db = ((SqlDbSource)settings.Source).RepositoryDatabase;

            // The node's own privilege is left out, because the walk starts with the node's own id
            // and would otherwise match itself.
            List<Privileges> filteredPrivilegis = privilegis.Where(p => p.Node.Identifier != id).ToList();
            while(id != Guid.Empty)
            {
                if(filteredPrivilegis.Find(p => p.Node.Identifier == id) != null)
                {
                    return true;
                }

                object parentIDObj = db.RepositoryAuditStore(FolderAuditFlag.GetParentId, id);
                // A DBNull or null parent id turns into Guid.Empty, which ends the walk.
                id = (parentIDObj is DBNull || parentIDObj == null) ? Guid.Empty : (Guid)parentIDObj;
            }

            return false;
        }



        /// <summary>
        /// Recognises errors raised with these codes by exact message match against
        /// RepoErrorMessages. Other exceptions, including ones whose message merely contains a
        /// code, give false.
        /// </summary>
        public static bool IsRepositoryException(Exception ex)
        {
            return IsRepositoryException(ex.Message);
        }

        public static bool IsRepositoryException(string exceptionMessage)
        {
            if (RepoErrorMessages.Contains(exceptionMessage))
                return true;

            return false;
        }
    }
}
