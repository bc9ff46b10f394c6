/*
 * Models one item of a repository tree: a Node is a list of its child Nodes and hands loading,
 * reading, creating, altering and deleting to the ISource it holds, which a child copies from its
 * parent. The parent-based constructors build a child's path from the parent's path, the source's
 * separator and an extension chosen by node type. They then take the identifier from the shared
 * NeoRepo.IdLink table keyed by that path, so nodes built for the same path usually share one id.
 * Create and CreateWithString build the child and let the source store it. Only when the source
 * reports success do they add the child to this list and record it in the static LastCreated.
 */
#region

using Calrivex.Lib.Configuration;
using Calrivex.Lib.Core;
using Calrivex.Lib.Scheduler;
using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace Calrivex.Merlin
{
    /// <summary>
    /// The children are the list's own items, so Count, Clear, Add and foreach act on the child set
    /// directly.
    /// </summary>
    public class Node : List<Node>
    {
        /// <summary>
        /// Static, so one value is shared by every Node; it is written only after a source reports
        /// a successful Create or CreateWithString.
        /// </summary>
        private static Node lastCreated;

        protected Guid identifier;
        private NodeType type;

        protected ISource source;

        public Node(string cap, NodeType typ, Node parent)
            : this(cap, typ, parent, Guid.NewGuid())
        {
        }

        /// <summary>
        /// A listed item: its id is the one NeoRepo.IdLink holds for the listed path, so a type
        /// whose computed path is empty still keeps one id of its own across listings.
        /// </summary>
        public Node(string cap, NodeType typ, Node parent, string pth)
            : this(cap, typ, parent, IdOf(pth),pth)
        {
        }

        /// <summary>
        /// Looks up or registers a Guid for the path in NeoRepo.IdLink: the first call for a path
        /// stores a fresh id, and every later call with that path returns the same id.
        /// </summary>
        private static Guid IdOf(string pth)
        {
            if (!NeoRepo.IdLink.ContainsKey(pth))
                NeoRepo.IdLink.Add(pth, Guid.NewGuid());
            return NeoRepo.IdLink[pth];
        }

        #region New Properties

        private string caption = "";
        private string path = "";
        /// <summary>
        /// Each node starts with its own NodeAccess, built from a fresh Guid and three true flags,
        /// until Permissions is assigned.
        /// </summary>
        private NodeAccess permissions = new NodeAccess(Guid.NewGuid(),true,true,true);

        private bool isVirtualFolder = false;
        private bool hasVirtualChildren = false;

        private string description = "";
        /// <summary>
        /// Unlike the string fields, which start empty, KeyWords starts null, so readers have to
        /// handle null.
        /// </summary>
        private string[] keyWords = null;
        private string subType = "";
        private string groupingBy = "";
        #endregion

        /// <summary>
        /// The caption is checked before anything is assigned, and the path is computed before the
        /// identifier because the IdLink lookup below is keyed by that path.
        /// </summary>
        public Node(string cap, NodeType typ, Node parent, Guid id)
        {
            CheckCaption(cap);
            Caption = cap;
            Type = typ;
            if (parent != null)
            {
                source = parent.source;
                // GetSeparator throws NotImplementedException when the parent's source is null or
                // of an unlisted type, and GetExtension throws for NodeType.Undefined, so such a
                // child cannot be constructed.
                var separator = GetSeparator(parent.source);
                var extension = GetExtension(typ);
                // Example on a file-system source with parent Path C:\Repo and caption Sales: type
                // Analysis gives C:\Repo\Sales.analysis, and type Folder gives C:\Repo\Sales\ with
                // a trailing separator.
                Path = System.IO.Path.Combine(parent.Path, cap + (string.IsNullOrEmpty(extension) ? separator : extension));
                // Types without an extension, other than folder-like ones, end with the separator
                // and get an empty path. They keep the given id, and the five-argument constructor
                // then substitutes its own path.
                if (Path.EndsWith(separator) && typ != NodeType.SharedRoot && typ != NodeType.Folder && typ != NodeType.Root)
                    Path = string.Empty;
            }
            // Root nodes, nodes without a parent or a path and nodes under an SQL source keep the
            // given id. Other nodes take their id from NeoRepo.IdLink keyed by path, so the first
            // id registered for a path wins and later ids are ignored.
            if (typ == NodeType.Root || parent == null || Path.Length == 0 || parent.Source!=null && parent.Source is SqlDbSource)
            {
                identifier = id;
            }
            else
            {
                if (!NeoRepo.IdLink.ContainsKey(Path))
                    NeoRepo.IdLink.Add(Path, id);
                Guid g;
                NeoRepo.IdLink.TryGetValue(Path, out g);
                identifier = g;
            }
        }

        public Node(string cap, NodeType typ, Node parent, Guid id, string pth)
            : this(cap, typ, parent, id)
        {
            // Path is replaced by pth in three cases: the computed Path is empty, the parent is
            // the SharedRoot captioned "Local shared folders", or the type is Undefined, File or
            // ControlPanel. Otherwise the computed path stays and pth is ignored. The identifier,
            // already fixed using the computed path, is not looked up again.
            if (!(!(String.IsNullOrEmpty(Path)) && !((parent.Type == NodeType.SharedRoot) && (parent.Caption == "Local shared folders")) && ((typ != NodeType.Undefined) && (typ != NodeType.File) && (typ != NodeType.ControlPanel))))
            {
                Path = pth;
            }
        }

        /// <summary>
        /// Builds a node without a parent: no path is computed, so Path stays empty, IdLink is
        /// neither read nor written, and the given identifier and source are used as they are; only
        /// the caption check applies.
        /// </summary>
        public Node(string caption, NodeType type, Guid identifier, ISource source)
        {
            CheckCaption(caption);
            this.caption = caption;
            this.type = type;
            this.source = source;
            this.identifier = identifier;
        }

        /// <summary>
        /// Throws an Exception with code err_xx539 when the caption holds any character the
        /// platform forbids in file names, such as '/'; a null caption also throws.
        /// </summary>
        private void CheckCaption(string cap)
        {
            char[] charArray = System.IO.Path.GetInvalidFileNameChars();
            foreach (char item in charArray)
            {
                if (cap.Contains(item))
                    throw new Exception("err_xx539");
            }
        }

        /// <summary>
        /// SQL and file-system sources use a backslash and WebDAV uses a forward slash; a null or
        /// other source throws.
        /// </summary>
        private string GetSeparator(ISource source)
        {
            if (source is SqlDbSource)
                return "\\";
            if (source is WebDavSource)
                return "/";
            if (source is FileSystemSource)
                return "\\";
            throw new NotImplementedException("source is of unknown type!");
        }

        public static Node LastCreated
        {
            get { return lastCreated; }
            set { lastCreated = value; }
        }

        #region New Properties
        public bool IsVirtualFolder
        {
            get { return isVirtualFolder; }
            set { isVirtualFolder = value; }
        }

        #endregion

        public string Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        public Guid Identifier
        {
            get { return identifier; }
        }

        public NodeType Type
        {
            get { return type; }
            set { type = value; }
        }

        public string Path
        {
            get { return path; }
            set { path = value; }
        }

        /// <summary>
        /// Only Folder, Root and SharedRoot can have children. A virtual folder answers from its
        /// HasVirtualChildren flag without asking the source; any other folder-like node asks its
        /// source and throws err_xx533 when none is set.
        /// </summary>
        public bool HasChildren
        {
            get 
            {
                if (this.Type != NodeType.Folder &&
                    this.Type != NodeType.Root &&
                    this.Type != NodeType.SharedRoot)
                {
                    return false;
                }
                else if (this.IsVirtualFolder)
                {
                    return this.HasVirtualChildren;
                }
                else
                {
                    if (this.Source != null)
                    {
                        Boolean child = this.Source.HasChildren(this);
                        return child;
                    }
                    else
                    {
                        throw new Exception("err_xx533");
                    }
                }
            }
            }

        public NodeAccess Permissions
        {
            get { return permissions; }
            set { permissions = value; }
        }
        public ISource Source
        {
            get { return source; }
            set { source = value; }
        }

        public bool HasVirtualChildren
        {
            get { return hasVirtualChildren; }
            set { hasVirtualChildren = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public string[] KeyWords
        {
            get { return keyWords; }
            set { keyWords = value; }
        }

        public string SubType
        {
            get { return subType; }
            set { subType = value; }
        }

        public string GroupingBy
        {
            get { return groupingBy; }
            set { groupingBy = value; }
        }

        /// <summary>
        /// Only Folder and Root nodes load children; every other type, SharedRoot included, returns
        /// at once and leaves the list untouched.
        /// </summary>
        public void FillChildren(bool recursive = false)
        {
            if ((type != NodeType.Folder) && (type != NodeType.Root)) return;
            // The existing children are cleared before the source is asked again, so repeated
            // calls do not leave earlier entries behind.
            if (Count != 0) Clear();
            if (Source != null)
                source.GetChildrenOf(this);
            else
                throw new Exception("err_xx533");
            // With recursive set, each loaded child repeats the call. Children that are not Folder
            // or Root stop immediately, so the walk follows only folder branches.
            if (!recursive) return;
            foreach (Node n in this)
                n.FillChildren(true);
        }

        /// <summary>
        /// Casts whatever the source returns: a mismatched type throws InvalidCastException, and a
        /// null result throws when T is a value type.
        /// </summary>
        public T GetContent<T>()
        {
            return (T)GetContent();
        }

        public object GetContent()
        {
            if (Source != null)
            {
                return source.GetContentOf(this);
            }
            else
            {
                throw new Exception("err_xx533");
            }
        }

        public Boolean Create(string caption, object content)
        {
            return Create(caption, content, Guid.NewGuid());
        }

        /// <summary>
        /// Builds the storage address for a child from this node's path, the source's separator and
        /// the extension for the type derived from the content. Example on WebDAV with Path
        /// repo/reports, caption Q1 and IConnectionData content: the address is
        /// repo/reports/Q1.connection. With null content the type is Folder, so the address ends in
        /// a slash instead.
        /// </summary>
        public Boolean Create(string caption, object content, Guid identifier)
        {
            string addr = "";
            // Each branch first appends the source's separator to this node's own Path if it is
            // missing, and that change remains after the call.
            if (Source is SqlDbSource)
            {
                if (!Path.EndsWith(@"\"))
                    Path += @"\";
                var extension = GetExtension(GetNodeType(content));
                addr = String.Format(@"{0}{1}{2}", Path, caption, extension == "" ? @"\" : extension);
            }
            else if (Source is WebDavSource)
            {
                if (!Path.EndsWith(@"/"))
                    Path += "/";
                var extension = GetExtension(GetNodeType(content));
                addr = Path + caption + (extension == "" ? "/" : extension);
            }
            else if (Source is FileSystemSource)
            {
                if (!Path.EndsWith(@"\"))
                    Path += @"\";
                var extension = GetExtension(GetNodeType(content));
                addr = Path + caption + (extension == "" ? @"\" : extension);
            }
            // For a source of none of the three types, addr stays empty and is passed on as it is.
            return Create(caption, content, identifier, addr);
        }

        public Boolean Create(string caption, object content, Guid identifier, string address)
        {
            // The address only becomes the child's Path under the conditions checked in the
            // five-argument constructor; otherwise the path computed from this node is kept.
            var newNode = new Node(caption, GetNodeType(content), this, identifier, address);
            if (Source != null)
            {
                // The child is added to this list and recorded in LastCreated only when the source
                // returns true; on false, nothing here changes and the built node is dropped.
                var ret = source.Create(this, newNode, content);
                if (ret)
                {
                    LastCreated = newNode;
                    Add(newNode);
                }
                return ret;
            }
            else
            {
                throw new Exception("err_xx533");
            }
        }

        /// <summary>
        /// Returns whatever the source reports for storing the new content of this node, or throws
        /// err_xx533 without a source.
        /// </summary>
        public Boolean Update(object content)
        {
            if (Source != null)
                return source.Alter(this, content);
            else
                throw new Exception("err_xx533");
        }

        /// <summary>
        /// Returns the source's result for removing this node, or throws err_xx533 without a
        /// source.
        /// </summary>
        public Boolean Delete()
        {
            if (Source != null)
                return source.Delete(this);
            else
                throw new Exception("err_xx533");
        }

        /// <summary>
        /// The new node's identifier is already settled by the constructor, so replacing Path below
        /// does not change it.
        /// </summary>
        public Boolean CreateWithString(string caption, string content, NodeType type)
        {
            var newNode = new Node(caption, type, this, Guid.NewGuid());
            if (Source is SqlDbSource)
            {
                // Children under an SQL source get an empty path.
                newNode.Path = "";
            }
            else if (Source is WebDavSource)
            {
                var extension = GetExtension(type);
                // Built from the parent's path field with a literal separator, without
                // Path.Combine and without altering the parent's Path as Create does. Example:
                // path D:\Repo, caption Notes and type Dashboard on a file-system source give
                // D:\Repo\Notes.dashboard-cfg.
                newNode.Path = path + "/" + caption + extension;
            }
            else if (Source is FileSystemSource)
            {
                var extension = GetExtension(type);
                newNode.Path = path + "\\" + caption + extension;
            }
            if (Source != null)
            {
                // Unlike source.Create, this call takes the new node first and the parent second.
                var ret = source.CreateWithString(newNode, this, content, type);
                if (ret)
                {
                    LastCreated = newNode;
                    Add(newNode);
                }
                return ret;
            }
            else
            {
                throw new Exception("err_xx533");
            }
        }

        /// <summary>
        /// These strings become part of stored paths and therefore of IdLink keys, so changing one
        /// changes the paths of existing items of that type. An empty result means no extension;
        /// the caller then ends the name with the source's separator.
        /// </summary>
        private string GetExtension(NodeType type)
        {
            switch (type)
            {
                case NodeType.DynamicDocument:
                    return ".dyndoc-cfg";
                case NodeType.Analysis:
                    return ".analysis";
                case NodeType.Connection:
                    return ".connection";
                case NodeType.StaticDocument:
                    return ".sreport-cfg";
                case NodeType.Task:
                    return ".scheduler-task";
                case NodeType.CubePlayerAnalysis:
                    return ".cpa";
                case NodeType.Dashboard:
                    return ".dashboard-cfg";
                case NodeType.SchedulerSettings:
                    return ".scheduler-settings";
                case NodeType.Folder:
                case NodeType.Designer:
                case NodeType.ControlPanel:
                case NodeType.ABCAnalysis:
                case NodeType.Root:
                case NodeType.File:
                case NodeType.GraphSetting:
                case NodeType.TableStyle:
                case NodeType.GraphStyle:
                case NodeType.SharedRoot:
                    return "";
                case NodeType.ACSettings:
                    return ".ac-settings";
                case NodeType.ADESettings:
                    return ".ade-settings";
                case NodeType.MDXDesignerSettings:
                    return ".MdxDesginer-settings";
                case NodeType.Undefined:
                    {
                        throw new NotImplementedException("node type unknown!");
                    }
                default:
                    // Any type not listed gets a dot followed by its enum name; for example,
                    // BipUserSettings gives .BipUserSettings.
                    return String.Format(".{0}", type.ToString());
            }
        }

        public StringedContent GetContentAsString()
        {
            if (Source != null)
            {
                return Source.GetAsString(this);
            }
            else
            {
                throw new Exception("err_xx533");
            }
        }

        /// <summary>
        /// Checks run in order and the first match wins. Null content counts as a folder, both
        /// IAnalysisProject and IReport map to Analysis, and content matching no check, such as a
        /// plain string, becomes File.
        /// </summary>
        private NodeType GetNodeType(object content)
        {
            if (content == null)
                return NodeType.Folder;
            if (content is IAnalysisProject)
                return NodeType.Analysis;
            if (content is IReport)
                return NodeType.Analysis;
            if (content is IConnectionData)
                return NodeType.Connection;
            if (content is SchedulerTask)
                return NodeType.Task;
            if (content is ACSettings)
                return NodeType.ACSettings;
            if (content is ADESettings)
                return NodeType.ADESettings;

            if (content is MDXDesignerSettings)
                return NodeType.MDXDesignerSettings;

            if (content is List<IAnalysisDocumentAC>)
                return NodeType.Analysis;

            if (content is Lib.CP3.ControlPanel)
                return NodeType.ControlPanel;
            if (content is BipUserSettings)
                return NodeType.BipUserSettings;
            if (content is C1ChartConfiguration)
                return NodeType.C1ChartConfiguration;
            return NodeType.File;
        }

        /// <summary>
        /// Only SQL sources support metadata updates; any other source, or none, throws an
        /// Exception with an empty message.
        /// </summary>
        public Boolean UpdateMetaData()
        {
            if (source is SqlDbSource)
            {
                return (source as SqlDbSource).UpdateMetaData(this);
            }
            else
                throw new Exception("");
        }

        /// <summary>
        /// Shows the caption and the number of loaded children, for example "Reports (3)".
        /// </summary>
        public override string ToString()
        {
            return String.Format("{0} ({1})", caption, Count);
        }
    }
}
