using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Independentsoft.Webdav;

using Calrivex.Lib;
using Calrivex.Lib.Core;
using Calrivex.Lib.Objects;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Compatibility;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Scheduler;

namespace Calrivex.Merlin
{
    /// <summary>
    /// Stores the repository as collections and resources on a WebDAV server, like
    /// FileSystemSource does on disk: Node.Path is the absolute address of the collection (ending
    /// with '/') or resource a node stands for, and the object kind is the resource's extension.
    /// The settings are the resource Settings.xml under the address the source is made with.
    /// </summary>
    public class WebDavSource : ISource
    {
        #region Constants
        private readonly string user;
        private readonly string password;
        private readonly string domain;
        private readonly string settingPath;
        private readonly Resource resource;
        #endregion

        #region Constructor
        /// <summary>
        /// The current Windows account signs in.
        /// </summary>
        public WebDavSource(string address) : this(string.Empty, string.Empty, string.Empty, address)
        {
        }

        public WebDavSource(string user, string password, string domain, string address)
        {
            this.user = user;
            this.password = password;
            this.domain = domain;
            this.settingPath = (address.EndsWith("/") ? address : address + "/") + "Settings.xml";
            this.resource = DirectoryWalker.WebDavInit(Location(address));
        }
        #endregion

        /// <summary>
        /// The WebDAV resource at the address the source was made with.
        /// </summary>
        public Resource Resource
        {
            get { return resource; }
        }

        #region ISource implementation

        /// <summary>
        /// Null content creates a collection, with "(1)", "(2)"... appended on a name clash;
        /// other content is written as a resource under the parent.
        /// </summary>
        public bool Create(Node parent, Node node, object content)
        {
            string parentPath = parent.Path.EndsWith("/") ? parent.Path : parent.Path + "/";
            if (content == null)
            {
                string address = parentPath + node.Caption;
                for (int sn = 1; resource.Exists(address + "/"); sn++)
                    address = parentPath + node.Caption + "(" + sn + ")";
                node.Path = address + "/";
                resource.CreateFolder(node.Path);
                return true;
            }

            bool rv = false;
            try
            {
                if (content is AnalysisProject || content is IReport || content is List<IAnalysisDocumentAC>)
                    node.Path = parentPath + node.Caption + ".analysis";
                else if (content is IConnectionData)
                    node.Path = parentPath + node.Caption + ".connection";
                else if (IsSettings(content))
                    node.Path = parentPath + node.Caption + GetExtensionForObject(content);
                else
                    node.Path = parentPath + (content is C1ChartConfiguration ? node.Caption : node.Identifier.ToString()) + "." + content.GetType().Name;
                rv = Write(node.Path, content);
            }
            catch (Exception e)
            {
                RENDARA.DispatchException(e, true);
            }
            return rv;
        }

        /// <summary>
        /// Null content renames the collection to the node's caption (err_xx538 when the name is
        /// taken); other content replaces the resource, renamed to the caption.
        /// </summary>
        public bool Alter(Node node, object content)
        {
            string path = node.Path.TrimEnd('/');
            string parentPath = path.Substring(0, path.LastIndexOf('/') + 1);
            if (content == null)
            {
                string newPath = parentPath + node.Caption + "/";
                if (newPath != path + "/")
                {
                    if (resource.Exists(newPath))
                        throw new Exception("err_xx538");
                    resource.Move(path + "/", newPath);
                    node.Path = newPath;
                }
                return true;
            }

            try
            {
                string newPath = parentPath + node.Caption + Path.GetExtension(path);
                resource.Delete(node.Path);
                node.Path = newPath;
                return Write(node.Path, content);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public object GetContentOf(Node node)
        {
            string extension = Path.GetExtension(node.Path).ToLower();
            switch (extension)
            {
                case ".analysis":
                    return new Calrivex.XmlSerialization.Deserializer().DesirializeComposite(Read(node.Path));
                case ".dyndoc-cfg":
                case ".designer-cfg":
                case ".editor-cfg":
                case ".sreport-cfg":
                case ".dashboard-cfg":
                case ".staticreport-cfg":
                case ".abcanalysis-cfg":
                case ".controlpanel-cfg":
                case ".bbk":
                    System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
                    xmldoc.Load(Read(node.Path));
                    DocumentConfiguration docConf = new DocumentConfiguration();
                    docConf.Location = node.Path;
                    docConf.LocationType = LocationTypeEnum.WebDAV;
                    docConf.User = user;
                    docConf.Password = password;
                    docConf.Domain = domain;
                    object rv = new CP2FormatLoader().Convert(xmldoc, docConf);
                    if (rv is List<IAnalysisDocumentAC>)
                    {
                        if ((rv as List<IAnalysisDocumentAC>).Count != 1)
                            throw new Exception("List contains more then 1 document!");
                        rv = (rv as List<IAnalysisDocumentAC>)[0];
                    }
                    return rv;
                case ".connection":
                    return new Calrivex.XmlSerialization.Deserializer().DeserializeConnection(Read(node.Path));
                case ".scheduler-task":
                case ".scheduler-settings":
                case ".ac-settings":
                case ".ade-settings":
                case ".mdxdesginer-settings":
                    System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(GetTypeFromExtension(extension));
                    return ser.Deserialize(new StreamReader(Read(node.Path)));
                default:
                    // The deserializer picks the type from the file extension, so the resource is
                    // read through a temporary file of the same name.
                    string temp = Path.Combine(Path.GetTempPath(), Path.GetFileName(node.Path));
                    using (FileStream file = File.Create(temp))
                        Read(node.Path).CopyTo(file);
                    object result = new Calrivex.XmlSerialization.Deserializer().Deserialize(temp);
                    File.Delete(temp);
                    return result;
            }
        }

        /// <summary>
        /// Fills the node with one child per member of its collection: collections become folders,
        /// other resources take their type from the extension.
        /// </summary>
        public Node GetChildrenOf(Node node)
        {
            if (node.Count != 0)
                node.Clear();

            ResourceInfo[] members;
            try
            {
                members = Members(node.Path);
            }
            catch (Exception)
            {
                return node;
            }

            foreach (ResourceInfo member in members)
            {
                string name = member.Properties[DavProperty.DisplayName].Value;
                if (member.Properties[DavProperty.IsFolder].Value == "t")
                    node.Add(new Node(name, NodeType.Folder, node, member.Address));
                else
                    node.Add(new Node(Path.GetFileNameWithoutExtension(name), GetTypeFromName(name), node, member.Address));
            }
            return node;
        }

        public bool Delete(Node node)
        {
            try
            {
                resource.Delete(node.Path);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public RepositorySettings GetSettings()
        {
            try
            {
                if (resource.Exists(settingPath))
                {
                    System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
                    xml.Load(Read(settingPath));
                    return new DocumentFactory().StringToObject(xml.OuterXml, ObjectType.RepoSettings, this) as RepositorySettings;
                }
            }
            catch
            {
            }
            return new RepositorySettings(this);
        }

        public void SaveSettings(RepositorySettings settings)
        {
            System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
            xml.LoadXml(new DocumentFactory().ObjectToString(settings));
            MemoryStream stream = new MemoryStream();
            xml.Save(stream);
            stream.Position = 0;
            resource.Upload(settingPath, stream);
        }

        public bool HasChildren(Node node)
        {
            try
            {
                return Members(node.Path).Length > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool CreateWithString(Node node, Node parent, string content, NodeType type)
        {
            Upload(node.Path, content);
            return true;
        }

        public StringedContent GetAsString(Node node)
        {
            return new StringedContent(new StreamReader(Read(node.Path)).ReadToEnd(), node.Type);
        }

        #endregion

        private DocumentLocation Location(string address)
        {
            return new DocumentLocation(address, LocationTypeEnum.WebDAV) { User = user, Password = password, Domain = domain };
        }

        private Stream Read(string address)
        {
            return DirectoryWalker.WebDavInit(Location(address)).GetInputStream();
        }

        /// <summary>
        /// The members of a collection, without the collection itself.
        /// </summary>
        private ResourceInfo[] Members(string address)
        {
            return resource.List(address, new PropertyName[] { DavProperty.DisplayName, DavProperty.IsFolder })
                .Where(r => r.Address.TrimEnd('/') != address.TrimEnd('/')).ToArray();
        }

        private void Upload(string address, string content)
        {
            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream, Encoding.Unicode);
            writer.Write(content);
            writer.Flush();
            stream.Position = 0;
            resource.Upload(address, stream);
        }

        /// <summary>
        /// Writes the content in the format FileSystemSource writes it to disk.
        /// </summary>
        private bool Write(string address, object content)
        {
            Calrivex.XmlSerialization.Serializer serializer = new Calrivex.XmlSerialization.Serializer();
            List<IAnalysisDocumentAC> docs = content as List<IAnalysisDocumentAC>;
            if (docs != null)
            {
                if (docs.Count == 0 || !(docs[0] is Report))
                    return false;
                content = docs[0];
            }
            if (content is IReport)
                content = new ReportAnalysisTranslator().ReportToAnalysis(content as IReport);

            if (content is OmniProject)
                resource.Upload(address, serializer.SerializeCompositToStream(content as OmniProject));
            else if (content is AnalysisProject)
                serializer.Serialize(content as AnalysisProject, Location(address));
            else if (content is IConnectionData)
            {
                serializer.SerializeCredentials = true;
                Upload(address, serializer.SerializeConnection(content));
            }
            else if (IsSettings(content))
                Upload(address, new DocumentFactory().ObjectToString(content));
            else
            {
                string temp = Path.GetTempFileName();
                serializer.Serialize(content, temp);
                using (FileStream file = File.OpenRead(temp))
                    resource.Upload(address, file);
                File.Delete(temp);
            }
            return true;
        }

        private static bool IsSettings(object content)
        {
            return content is SchedulerTask || content is SchedulerSettings || content is ACSettings
                || content is ADESettings || content is MDXDesignerSettings;
        }

        /// <summary>
        /// Same mapping as FileSystemSource uses for file extensions.
        /// </summary>
        private static NodeType GetTypeFromName(string name)
        {
            string ext = Path.GetExtension(name);
            NodeType type;
            if (ext.Length > 1 && Enum.TryParse<NodeType>(ext.Substring(1), true, out type) && type != NodeType.Undefined)
                return type;
            switch (ext.ToLower())
            {
                case ".controlpanel-cfg": return NodeType.ControlPanel;
                case ".tablestyle-cfg": return NodeType.TableStyle;
                case ".graphstyle-cfg": return NodeType.GraphStyle;
                case ".graphsetting-cfg": return NodeType.GraphSetting;
                case ".dyndoc-cfg": return NodeType.DynamicDocument;
                case ".analysis": return NodeType.Analysis;
                case ".connection": return NodeType.Connection;
                case ".sreport-cfg": return NodeType.StaticDocument;
                case ".designer-cfg": return NodeType.Designer;
                case ".dashboard-cfg": return NodeType.Dashboard;
                case ".scheduler-task": return NodeType.Task;
                case ".scheduler-settings": return NodeType.SchedulerSettings;
                case ".ac-settings": return NodeType.ACSettings;
                case ".ade-settings": return NodeType.ADESettings;
                case ".mdxdesginer-settings":
                case ".cfg": return NodeType.MDXDesignerSettings;
                case ".c1chartconfiguration": return NodeType.C1ChartConfiguration;
                default: return NodeType.File;
            }
        }

        private static Type GetTypeFromExtension(string ext)
        {
            switch (ext)
            {
                case ".scheduler-task": return typeof(SchedulerTask);
                case ".scheduler-settings": return typeof(SchedulerSettings);
                case ".ac-settings": return typeof(ACSettings);
                case ".ade-settings": return typeof(ADESettings);
                case ".mdxdesginer-settings": return typeof(MDXDesignerSettings);
                default: throw new NotImplementedException("Unknown extension.");
            }
        }

        private static string GetExtensionForObject(object content)
        {
            if (content is SchedulerTask) return ".scheduler-task";
            if (content is SchedulerSettings) return ".scheduler-settings";
            if (content is ACSettings) return ".ac-settings";
            if (content is ADESettings) return ".ade-settings";
            return ".MdxDesginer-settings";
        }
    }
}
