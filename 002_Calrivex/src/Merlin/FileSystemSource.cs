/*
 * Maps a tree of Node objects onto folders and files on local disk, and keeps the repository
 * settings in an XML file. Create and Alter pick a serializer by the runtime type of the content.
 * They write it under a path built from the parent's path, the node's caption and an extension.
 * GetChildrenOf reads a folder back into child nodes, inferring each node type from the extension,
 * and GetContentOf picks a deserializer by that same extension. The settings path is fixed in the
 * constructor and used by GetSettings and SaveSettings, while Node.Path is the state the other
 * methods share: Create and Alter set it, and the read and delete methods rely on it.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Collections.Generic;

using Calrivex.Lib;
using Calrivex.Lib.Core;
using Calrivex.Lib.Objects;
using Calrivex.Lib.Olap;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Compatibility;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Scheduler;

namespace Calrivex.Merlin 
{
    /// <summary>
    /// Holds only the settings file path and the Location string; every node operation takes its
    /// path from the nodes passed in, so one instance can serve any folder tree.
    /// </summary>
    public class FileSystemSource : ISource {
        #region Constants
        /// <summary>
        /// Default Value for the path field.
        /// </summary>
        string settingPath = string.Empty;
        /// <summary>
        /// Backing field of Location; stays empty unless the three-argument constructor or a caller
        /// sets it.
        /// </summary>
        string path = string.Empty;
        /// <summary>
        /// Readonly string for the default settingfile name and path.
        /// </summary>
        readonly string defaultSettingPath = Calrivex.Lib.RENDARA.FileSystemSettingsFolder + "\\Settings.xml";

        #endregion

        #region Constructor
        /// <summary>
        /// If the constructor's called without a settings path, the default settings file is used.
        /// </summary>
        public FileSystemSource() 
        {
            this.settingPath = this.defaultSettingPath;
        }
        /// <summary>
        /// Regular constructor taking a valid path pointing to a directory or a settings file.
        /// </summary>
        /// <param name="settingPath">A valid path.</param>
        public FileSystemSource(string settingPath)
        {
            // A null or empty argument falls back to the default settings file, the same as the
            // parameterless constructor.
            if (string.IsNullOrEmpty(settingPath)) {
                this.settingPath = this.defaultSettingPath;
            } else {
                
                //Check if the given path is a directory or file. If file, check if it is a settings file.
                
                try {
                    // GetAttributes tells an existing folder from an existing file; for a missing
                    // file it throws FileNotFoundException, handled below, while any other
                    // exception leaves the constructor.
                    FileAttributes fsi_attribute = File.GetAttributes(settingPath);
                    // A folder gets the file name appended, with or without a trailing backslash,
                    // so both C:\Repo and C:\Repo\ become C:\Repo\Settings.xml; an existing file
                    // is accepted only if its path ends with \Settings.xml, compared
                    // case-sensitively.
                    if ((fsi_attribute & FileAttributes.Directory) == FileAttributes.Directory)
                        settingPath += (settingPath.EndsWith("\\")) ?
                            "Settings.xml" :
                            "\\Settings.xml";
                    else
                        if (!settingPath.EndsWith("\\Settings.xml"))
                            throw new Exception("Cannot create settings file in supplied location!");
                }
                catch (FileNotFoundException) 
                    {
                        // A path that does not exist yet is accepted under the same name rule,
                        // since the file is only written later by SaveSettings.
                        if (!settingPath.EndsWith("\\Settings.xml"))
                            throw new Exception("Cannot create settings file in supplied location!");
                    }
                // The resolved path is read again by GetSettings and SaveSettings on every call.
                this.settingPath = settingPath;
            }
        }
        /// <summary>
        /// Regular constructor taking a file system path and a filename. The root of the resulting node tree will start at the supplied path.
        /// </summary>
        /// <param name="path">A folder to start the view from.</param>
        /// <param name="settingPath">The settings file name,</param>
        public FileSystemSource(string path, string settingPath)
            : this(settingPath)
        {
            // The chained constructor runs first, so an invalid settings path throws before
            // Location is set.
            this.Location = path;
        }
        #endregion

        #region ISource implementation

        #region Properties

        public string Location
        {
            get { return this.path; }
            set { this.path = value; }
        }

        #endregion

        #region Operations

        /// <summary>
        /// Creates a file or a directory.
        /// </summary>
        /// <param name="node">The node for the object being created.</param>
        /// <param name="content">The content of the object to create. If the content parameter is null, a directory will be created. Otherwise a file and the path to the location the file was created at will be assigned to the supplied node.</param>
        /// <returns>True if file or directory was created. False otherwise.</returns>
        public bool Create(Node parent ,Node node, object content)
        {
            // rv starts false and each successful branch flips it once with rv = !rv, so it ends
            // true only when a write finished.
            bool rv = false;

            // Null content means a folder, whose path is parent.Path, a backslash and the caption.
            if (content == null)
            {
                try
                {
                    string srcPath = parent.Path + "\\" + node.Caption;

                    // A name clash is resolved by numbering against the original path kept in qd:
                    // if Reports exists, Reports(1) is tried, then Reports(2), never
                    // Reports(1)(2); only folders are checked for the clash.
                    if (Directory.Exists(srcPath))
                    {
                        int sn = 1;
                        string qd = srcPath;

                        while (Directory.Exists(srcPath))
                        {
                            srcPath = qd + "(" + sn + ")";
                            sn++;
                        }
                    }
                    // node.Path is set before the folder is created, so if CreateDirectory throws,
                    // the node already carries the new path.
                    node.Path = srcPath;

                    Directory.CreateDirectory(srcPath);

                    rv = !rv;
                }
                catch (Exception e)
                {
                    // Folder errors leave the method as exceptions, unlike the file branch, which
                    // reports them and returns false.
                    throw e;
                }                
            } 
            else 
            {
                try {
                    
                    // File is AnalysisProject
                    if (content is AnalysisProject && !(content is OmniProject))
                    {
                        // The condition above keeps OmniProject instances out of this branch so
                        // they reach SerializeComposit in the next one; both write a .analysis
                        // file.
                        Calrivex.XmlSerialization.Serializer serializer = new Calrivex.XmlSerialization.Serializer();

                        DocumentLocation tempLoc = new DocumentLocation();
                        // The path is stored on the node, so node.Path names the saved file for the
                        // log line. The same holds for the OmniProject and report branches.
                        node.Path = parent.Path + "\\" + node.Caption + ".analysis";
                        tempLoc.Location = node.Path;

                        serializer.Serialize(content as AnalysisProject, tempLoc);
                        rv = !rv;

                    }
                    // File is OmniProject
                    else if (content is OmniProject)
                    {

                        Calrivex.XmlSerialization.Serializer serializer = new Calrivex.XmlSerialization.Serializer();

                        node.Path = parent.Path + "\\" + node.Caption + ".analysis";
                        string tempLoc = node.Path;

                        serializer.SerializeComposit(content as OmniProject, tempLoc);
                        rv = !rv;
                    }
                    // File is Report
                    else if (content is IReport)
                    {
                        // A report is converted to an AnalysisProject and saved as .analysis, so
                        // reading it back goes through the .analysis case of GetContentOf.
                        ReportAnalysisTranslator translator = new ReportAnalysisTranslator();
                        AnalysisProject analysis = translator.ReportToAnalysis(content as IReport);

                        Calrivex.XmlSerialization.Serializer serializer = new Calrivex.XmlSerialization.Serializer();

                        DocumentLocation tempLoc = new DocumentLocation();
                        node.Path = parent.Path + "\\" + node.Caption + ".analysis";
                        tempLoc.Location = node.Path;

                        serializer.Serialize(analysis,tempLoc);
                        rv = !rv;
                    }
                    // File is IConnectionData
                    else if (content is IConnectionData)
                    {
                        // A fresh serializer per call keeps the SerializeCredentials setting from
                        // carrying over to other saves.
                        Calrivex.XmlSerialization.Serializer serializer = new Calrivex.XmlSerialization.Serializer();
                        serializer.SerializeCredentials = true;

                        // Path.Combine adds the separator only when parent.Path lacks one, while
                        // the other branches always insert a backslash.
                        node.Path = System.IO.Path.Combine(parent.Path, node.Caption + ".connection");

                        serializer.SerializeConnection(content, node.Path);
                        rv = !rv;
                    }
				// CControl Panel scheduler data
					else if (content is SchedulerTask 
		           		  || content is SchedulerSettings 
			          	  || content is ACSettings 
			               || content is ADESettings 
				          || content is MDXDesignerSettings)
					{
					    // Scheduler and settings objects are written as text from
					    // DocumentFactory.ObjectToString, with the extension from
					    // GetExtensionForObject, e.g. a SchedulerTask captioned Nightly becomes
					    // Nightly.scheduler-task.
					    DocumentFactory factory = new DocumentFactory();
						string xmlString = content == null ? "" : factory.ObjectToString(content);
						
						node.Path = parent.Path + "\\" + node.Caption + GetExtensionForObject(content);
					    // Encoding.Unicode writes UTF-16 with a byte order mark, which
					    // File.ReadAllText in GetContentOf detects when the file is read back.
					    File.WriteAllText(node.Path, xmlString, System.Text.Encoding.Unicode);
					    rv = !rv;
					}		

                    //Other specilized classes
                    else if (content is List<IAnalysisDocumentAC> )
                    {
                        // Only a non-empty list whose first item is a Report is saved, and only
                        // that first item; any other list leaves rv false, so the log says FAILED.
                        List<IAnalysisDocumentAC> docs = (List<IAnalysisDocumentAC>)content;
                        if (docs.Count > 0) {
                            if (docs[0] is Report) {
                                
                                IAnalysisDocumentAC doc = docs[0];

                                Report rpt = (Report)doc;

                                ReportAnalysisTranslator translator = new ReportAnalysisTranslator();
                                AnalysisProject analysis = translator.ReportToAnalysis(rpt);

                                Calrivex.XmlSerialization.Serializer serializer = new Calrivex.XmlSerialization.Serializer();

                                DocumentLocation tempLoc = new DocumentLocation();
                                // The target is the report's own configured location, not a path
                                // under parent, and node.Path is left unchanged, so the log line
                                // shows the node's previous path.
                                tempLoc.Location = rpt.DocumentConfiguration.Location;

                                serializer.Serialize(analysis, tempLoc);
                                rv = !rv;

                            }
                        }
                    }
                    // File is ControlPanel or other custom made classes.
                    else 
                    {
                        Calrivex.XmlSerialization.Serializer serializer = new Calrivex.XmlSerialization.Serializer();

                        // C1ChartConfiguration files are named by caption and everything else by
                        // node.Identifier, with the runtime type name as extension, e.g. a
                        // C1ChartConfiguration captioned Sales becomes Sales.C1ChartConfiguration,
                        // which GetChildrenOf maps back by its lower-cased extension.
                        string file_extended_name = content is C1ChartConfiguration ? (node.Caption) : (node.Identifier.ToString());
                        node.Path = parent.Path + "\\" + file_extended_name + "." + content.GetType().Name;

                        serializer.Serialize(content, node.Path);
                        rv = !rv;
                    }
				} catch (Exception e) {
					// Errors from any file branch go to RENDARA.DispatchException instead of being
					// thrown; rv stays false, so the log below records FAILED and the method
					// returns false.
					RENDARA.DispatchException(e, true);
				}
                // Only saves with non-null content are logged; folder creation is not.
                Calrivex.Lib.Utility.Log("NEO_FS: Saved '{0}' {1}.",
                    node == null ? "node is null" : node.Path,
                    rv ? "completed" : "FAILED");
            }
            return rv;
        }
        /// <summary>
        /// Renames a directory or rewrites a file with the supplied content.
        /// </summary>
        /// <param name="node">The node referenced by the file or directory.</param>
        /// <returns>True if the directory was renamed or the file was written. False otherwise.</returns>
        public bool Alter(Node node, object content)
        {
            // rv follows the same flip-once pattern as in Create.
            bool rv = false;

            if (content == null)
            {
                try
                {
                    // Trailing backslashes are removed first so LastIndexOf finds the parent
                    // separator, e.g. C:\Repo\Old\ with caption New gives C:\Repo\New.
                    node.Path = node.Path.TrimEnd(new char[] {'\\'});
                    string newType = node.Path.Substring(0, node.Path.LastIndexOf('\\')) + '\\' + node.Caption;

                    // string.Compare is case-sensitive, so a caption that only changes letter case
                    // still leads to a move; when nothing differs, no move happens but rv still
                    // ends true.
                    if (string.Compare(newType, node.Path) != 0)
                    {
                        // Renaming onto an existing file or folder throws instead of merging, and
                        // the catch below rethrows it to the caller.
                        if (File.Exists(newType) || Directory.Exists(newType))
                        {
                            throw new Exception("err_xx538");
                        }

                        Directory.Move(node.Path, newType);
                        // After a move the path gets its trailing backslash back; when no move
                        // happened, node.Path keeps the trimmed form.
                        node.Path = newType + "\\";
                    }
                    rv = !rv;   
                }
                catch (Exception e)
                {
                    throw e;
                }                
            } 
            else 
            {

                try
                {                   
                    // The new name keeps the folder and extension and takes the caption, e.g.
                    // C:\Repo\a.analysis with caption b gives C:\Repo\b.analysis.
                    string newType = Path.GetDirectoryName(node.Path) +
                                     '\\' +
                                     node.Caption + 
                                     Path.GetExtension(node.Path);

                    // The old file is deleted only after the new one has been written, so a
                    // failed serialization leaves the content on disk.
                    string oldPath = node.Path;
                    // node.Path is switched to the new name before writing, so after a failed
                    // write it names the new path while the old file is still on disk.
                    if (string.Compare(newType, node.Path) != 0)
                    {
                        node.Path = newType;                       
                    }   

                    Calrivex.XmlSerialization.Serializer serializer = new Calrivex.XmlSerialization.Serializer();
                    DocumentLocation tempLoc = new DocumentLocation();
                    // One serializer and DocumentLocation are shared by the branches below, which
                    // choose by content type as Create does but add no extension, since the old
                    // one is kept.
                    tempLoc.Location = node.Path;

                    if (content is AnalysisProject && !(content is OmniProject))
                    {
                        tempLoc.Location = node.Path;
                        serializer.Serialize(content as AnalysisProject, tempLoc);
                        rv = !rv;

                    } 
                    else if (content is OmniProject)
                    {
                        string tempLoc2 = node.Path;
                        serializer.SerializeComposit(content as OmniProject, tempLoc2);
                        rv = !rv;
                    }
                    else if (content is IReport)
                    {
                        ReportAnalysisTranslator translator = new ReportAnalysisTranslator();
                        AnalysisProject analysis = translator.ReportToAnalysis(content as IReport);

                        tempLoc.Location = node.Path;
                        serializer.Serialize(analysis, tempLoc);
                        rv = !rv;
                    }
                    else if (content is IConnectionData)
                    {
                        // SerializeCredentials is set as in Create, so a rewritten connection file
                        // is written the same way as a new one.
                        serializer.SerializeCredentials = true;
                        serializer.SerializeConnection(content, node.Path);
                        rv = !rv;
                    }
				// CControl Panel scheduler data
	                else if (content is SchedulerTask 
		               || content is SchedulerSettings 
			           || content is ACSettings 
			           || content is ADESettings 
				       || content is MDXDesignerSettings) 
		            {
					    DocumentFactory factory = new DocumentFactory();
						string xmlString = content == null ? "" : factory.ObjectToString(content);
						File.WriteAllText(node.Path, xmlString, System.Text.Encoding.Unicode);
					    rv = !rv;
					}		
                    else
                    {
                        // Any other type goes through the generic serializer, as in the fallback
                        // branch of Create.
                        serializer.Serialize(content, node.Path);
                        rv = true;
                    }
                    // Full paths are compared ignoring case, so a rename that only changes letter
                    // case does not delete the file just written.
                    if (rv && string.Compare(Path.GetFullPath(oldPath), Path.GetFullPath(node.Path), StringComparison.OrdinalIgnoreCase) != 0)
                        File.Delete(oldPath);
                }
                catch (Exception e)
                {
                }
            }

            // Every exception in the file branch is swallowed, so the result is whatever rv held:
            // false if the write failed, true if only deleting the old file failed.
            return rv;
        }
        /// <summary>
        /// Returns the content assigned to a node.
        /// </summary>
        /// <param name="node">The node for the object.</param>
        /// <returns>The requested object.</returns>
        public Object GetContentOf(Node node)
        {
            string xmlString = "";
            System.Xml.Serialization.XmlSerializer ser = null;
            System.IO.StringReader reader = null;

            // Path.GetExtension returns an empty string for a path without an extension, which
            // falls to the default case.
            string extension = Path.GetExtension(node.Path);
            
            DocumentConfiguration docConf = new DocumentConfiguration();
            object rv = null;

            // The extension is lower-cased before matching, so .ANALYSIS and .analysis load the
            // same way; nothing is caught here, so loader errors reach the caller.
            switch (extension.ToLower())
            {
                case ".analysis":
                    Calrivex.XmlSerialization.Deserializer deserializer = new Calrivex.XmlSerialization.Deserializer();

                    DocumentLocation loc = new DocumentLocation();
                    loc.LocationType = LocationTypeEnum.Disk;
                    loc.Location = node.Path;

                    // This casts to OmniProject, so a non-composite result makes the foreach
                    // throw. The FileStream is closed once the document has been read.
                    using (FileStream fs = new FileStream(loc.Location, FileMode.Open))
                    {
                        rv = deserializer.DesirializeComposite(fs);
                    }

                    foreach (AnalysisDocument item in (rv as OmniProject))
                    {
                        // Each document gets fresh position settings and a new MetaCube whose
                        // ServerName comes from the connection data: Server for OLAP, ServerName
                        // for SOAP, empty for other types, while a Microsoft SQL connection throws
                        // NotImplementedException.
                        item.Position = new Calrivex.Meta.Document.PositionSettings();

                        string txtToLoadMetaData = string.Empty;
                        if (item.Query.Connection.ConnectionData is OlapConnectionData)
                            txtToLoadMetaData = ((OlapConnectionData)item.Query.Connection.ConnectionData).Server;
                        else if (item.Query.Connection.ConnectionData is SoapConnectionData)
                            txtToLoadMetaData = ((SoapConnectionData)item.Query.Connection.ConnectionData).ServerName;
                        else if (item.Query.Connection.ConnectionData is MicrosoftSqlConnectionData) {
                            throw new NotImplementedException();
                        }
                        item.Meta.Settings.DocumentCube = new Calrivex.Meta.Document.MetaCube() {
                            ServerName = txtToLoadMetaData
                        };
                        
                    }
                    break;
                case ".dyndoc-cfg":
                case ".designer-cfg":
                case ".editor-cfg":
                case ".sreport-cfg":
                case ".dashboard-cfg":
                case ".staticreport-cfg":
                case ".abcanalysis-cfg":
                case ".controlpanel-cfg":
                case ".bbk":
                    Calrivex.Lib.CP3.CP2FormatLoader c2f = new CP2FormatLoader();
                    System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();

                    string path = node.Path;
                    xmldoc.Load(path);

                    // The loader gets a DocumentConfiguration for a disk file with automatic
                    // authentication under the current Windows user and domain.
                    docConf.Location = path;
                    docConf.AuthenticationType = AuthenticationTypeEnum.Automatic;
                    docConf.Domain = System.Environment.UserDomainName;
                    docConf.LocationType = LocationTypeEnum.Disk;
                    docConf.User = System.Environment.UserName;


                    rv = c2f.Convert(xmldoc, docConf);
                    // A list from the converter is unwrapped when it holds exactly one document;
                    // an empty list throws the same exception as a list of two or more, and
                    // non-list results are returned as they are.
                    if (rv is List<IAnalysisDocumentAC>) {
                        if ((rv as List<IAnalysisDocumentAC>).Count == 1) {
                            rv = (rv as List<IAnalysisDocumentAC>)[0];
                        } else {
                            throw new Exception("List contains more then 1 document!");
                        }
                    }
                    break;
                case ".connection":
                    Calrivex.XmlSerialization.Deserializer serializer = new Calrivex.XmlSerialization.Deserializer();
                    // Connection files written by Create and Alter are read back here.
                    rv = serializer.DeserializeConnection(node.Path);

                    break;
				// CControl Panel scheduler data
                case ".scheduler-task":
                case ".scheduler-settings":
                case ".ac-settings":
                case ".ade-settings":
                case ".mdxdesginer-settings":
                    // These five extensions are the lower-cased forms of those from
                    // GetExtensionForObject; GetTypeFromExtension picks the XmlSerializer target
                    // type, so this case never reaches its NotImplementedException.
                    xmlString = File.ReadAllText(node.Path);
                    ser = new System.Xml.Serialization.XmlSerializer(GetTypeFromExtension(extension));
                    reader = new StringReader(xmlString);
                    rv = ser.Deserialize(reader);
                    break;
                default:
                    // Anything else, including files from Create's fallback branch named by type
                    // such as .C1ChartConfiguration, goes through the generic Deserializer.
                    Calrivex.XmlSerialization.Deserializer desr = new Calrivex.XmlSerialization.Deserializer();
                    rv = desr.Deserialize(node.Path);
                    break;
            }

            return rv;
        }
        /// <summary>
        /// Fills a node with child nodes for its directories and files.
        /// </summary>
        /// <param name="node">The node for a managed source.</param>
        /// <returns>The node for the object and all related child nodes.</returns>
        public Node GetChildrenOf(Node node)
        {

            // Existing children are cleared first, so repeated calls rebuild the list instead of
            // adding duplicates.
            if (node.Count != 0)
                node.Clear();

            string[] dirs = null;
            string[] files = null;

            try {
                dirs = Directory.GetDirectories(node.Path);
            } catch (Exception e1) {
                // If the folder cannot be listed, for example because it is missing, is a file or
                // is not accessible, the node is returned with no children.
                return node;
            }

            // Folders are added before files and keep their full name as caption; any entry whose
            // node cannot be built is skipped silently.
            foreach (string s in dirs)
            {
                try
                {
                    string fullPath = s;
                    string caption = Path.GetFileName(s);

                    Node newNode = new Node(caption, NodeType.Folder, node, fullPath);
                    node.Add(newNode);
                }
                catch
                {
                }
            }

            try {
                files = Directory.GetFiles(node.Path);
            } catch (Exception e2) {
                // A failure listing files returns the node with only its folders added.
                return node;
            }

            foreach (string f in files)
            {
                try
                {
                    string fullPath = f;
                    // Files drop the extension from the caption, matching Create, which appends
                    // the extension to the caption, so Sales.analysis shows as Sales.
                    string caption = Path.GetFileNameWithoutExtension(f);

                    NodeType type = NodeType.Undefined;
                    string ext = Path.GetExtension(f);
                    if (ext.Length > 1) {
                        NodeType t = NodeType.Undefined;
                        // The extension without its dot is first tried as a NodeType name,
                        // ignoring case, e.g. .analysis parses to Analysis; names with a hyphen
                        // such as .dyndoc-cfg can never parse and fall to the switch.
                        if (Enum.TryParse<NodeType>(ext.Substring(1), true, out t))
                            type = t;
                    }

                    // The switch maps the remaining known extensions, and any extension it does
                    // not list becomes NodeType.File; both .mdxdesginer-settings and .cfg map to
                    // MDXDesignerSettings.
                    if (type == NodeType.Undefined) {
                        switch (ext.ToLower()) {
                            case ".controlpanel-cfg":
                                type = NodeType.ControlPanel;
                                break;
                            case ".tablestyle-cfg":
                                type = NodeType.TableStyle;
                                break;
                            case ".graphstyle-cfg":
                                type = NodeType.GraphStyle;
                                break;
                            case ".graphsetting-cfg":
                                type = NodeType.GraphSetting;
                                break;
                            case ".dyndoc-cfg":
                                type = NodeType.DynamicDocument;
                                break;
                            case ".analysis":
                                type = NodeType.Analysis;
                                break;
                            case ".connection":
                                type = NodeType.Connection;
                                break;
                            case ".sreport-cfg":
                                type = NodeType.StaticDocument;
                                break;
                            case ".designer-cfg":
                                type = NodeType.Designer;
                                break;
                            case ".dashboard-cfg":
                                type = NodeType.Dashboard;
                                break;
			                case ".scheduler-task":
                                type = NodeType.Task;
                                break;
                            case ".scheduler-settings":
                                type = NodeType.SchedulerSettings;
                                break;
			                case ".ac-settings":
                                type = NodeType.ACSettings;
                                break;
			                case ".ade-settings":
                                type = NodeType.ADESettings;
                                break;
                            case ".mdxdesginer-settings":
                                type = NodeType.MDXDesignerSettings;
                                break;
                            case ".cfg":
                                type = NodeType.MDXDesignerSettings;
                                break;
                            case ".c1chartconfiguration":
                                type = NodeType.C1ChartConfiguration;
                                break;
                            default:
                                type = NodeType.File;
                                break;
                        }
                    }
                    Node newNode = new Node(caption, type, node, fullPath);
                    node.Add(newNode);
                }
                catch (Exception e)
                {
                    
                }
            }

            return node;
        }
        /// <summary>
        /// Removes a directory or a file from a file system.
        /// </summary>
        /// <param name="node">The node for the object.</param>
        /// <returns>True if file or directory was deleted. False otherwise.</returns>
        public bool Delete(Node node)
        {
            bool rv = false;

            // Folder and Root nodes are deleted recursively with all their contents; every other
            // type is treated as a single file.
            if (node.Type == NodeType.Folder || node.Type == NodeType.Root)
            {
                try {
                    Directory.Delete(node.Path, true);
                    rv = !rv;
                } catch (Exception e) {
                }
            }
            else
            {
                try
                {
                    // File.Delete does not throw for a file that does not exist, so a missing file
                    // still returns true; other failures are caught and return false.
                    File.Delete(node.Path);
                    rv = !rv;
                } catch (Exception e) {
                }
            }

            return rv;
        }
        /// <summary>
        /// Reads the settings information of the repository.
        /// </summary>
        /// <returns>A <see cref="RepositorySettings"/> object.</returns>
        public RepositorySettings GetSettings() 
        {

            // A missing or unreadable settings file yields an empty RepositorySettings bound to
            // this source instead of an error.
            if (File.Exists(settingPath))
            {
                try
                {
                    DocumentFactory df = new DocumentFactory();
                    System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
                    xml.Load(settingPath);

                    // This source is passed to the factory with the XML; a null result from the as
                    // cast fails in Any and lands in the catch, which returns empty settings.
                    RepositorySettings rs = df.StringToObject(xml.OuterXml, ObjectType.RepoSettings, this) as RepositorySettings;
                    
                    // Disk entries whose folder no longer exists are dropped from the returned
                    // object only; the file keeps them until SaveSettings writes it again.
                    if (rs.Any(r => r.SourceType == LocationTypeEnum.Disk && !Directory.Exists(r.Path)))
                    {
                        rs.RemoveAll(r => r.SourceType == LocationTypeEnum.Disk && !Directory.Exists(r.Path));
                    }
                    

                    return rs;
                }
                catch
                {
                    return new RepositorySettings
                        (this);
                }
            }
            else
            {
                return new RepositorySettings
                    (this);
            }
        }
        /// <summary>
        /// Saves the settings of the repository.
        /// </summary>
        /// <param name="settings"></param>
        public void SaveSettings(RepositorySettings settings)
        {
            DocumentFactory df = new DocumentFactory();

            string resultstring = "";

            // The settings become a string, LoadXml parses it and throws on malformed output, and
            // Save overwrites the settings file; nothing is caught, and XmlDocument.Save does not
            // create a missing folder.
            resultstring = df.ObjectToString(settings);

            System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
            xml.LoadXml(resultstring);

            xml.Save(this.settingPath);

        }

        #endregion

        public bool HasChildren(Node node)
        {
            // A path that is not an existing folder, including a file path, has no children.
            DirectoryInfo dInfo = new DirectoryInfo(node.Path);
            if (!dInfo.Exists) return false;
            else
            {
                try
                {
                    DirectoryInfo[] subDirectories = dInfo.GetDirectories();
                    FileInfo[] subFiles = dInfo.GetFiles();

                    // True as soon as the folder holds any subfolder or file, whatever its
                    // extension.
                    return !(subDirectories.Length + subFiles.Length == 0);
                }
                catch(UnauthorizedAccessException uae)
                {
                    // Only an access error is mapped to false; other exceptions propagate to the
                    // caller.
                    return false;
                }
            }
        }

        public bool CreateWithString(Node node, Node parent, string content, NodeType type)
        {
            try
            {                
                // The text goes to node.Path exactly as given, so the caller must set that path
                // beforehand; an existing file is overwritten in UTF-16, as in Create's scheduler
                // branch, and errors are rethrown.
                File.WriteAllText(node.Path, content, System.Text.Encoding.Unicode);
				return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public StringedContent GetAsString(Node node)
        {
            // ReadAllText detects the UTF-16 byte order mark written by CreateWithString, and the
            // node's type is returned along with the text.
            return new StringedContent(File.ReadAllText(node.Path), node.Type);
        }
		
        #endregion


        /// <summary>
        /// Maps the five scheduler and settings extensions to their types, ignoring case;
        /// GetContentOf calls it only for those five, and any other extension throws
        /// NotImplementedException.
        /// </summary>
        Type GetTypeFromExtension(string ext) {
		    switch (ext.ToLower()) {
				case ".scheduler-task":
					return typeof(SchedulerTask);
				case ".scheduler-settings":
					return typeof(SchedulerSettings);
				case ".ac-settings":
					return typeof(ACSettings);
				case ".ade-settings":
					return typeof(ADESettings);
                case ".mdxdesginer-settings":
                    return typeof(MDXDesignerSettings);
				default:
					throw new NotImplementedException("Unknown extension.");
			}
		}
				
				
        /// <summary>
        /// Counterpart of GetTypeFromExtension, used by Create: the MDXDesignerSettings extension
        /// is mixed-case here, but GetContentOf and GetChildrenOf lower-case extensions before
        /// matching, so it still loads as .mdxdesginer-settings; any other type throws
        /// NotImplementedException, which Create's five-type branch never reaches.
        /// </summary>
        string GetExtensionForObject(object content){
				if (content is SchedulerTask) 
					return ".scheduler-task";
		   	else if (content is SchedulerSettings) 
		   			return ".scheduler-settings";
		   	else if (content is ACSettings) 
		   			return ".ac-settings";
		   	else if (content is ADESettings) 
		   			return ".ade-settings";
		   	else if (content is MDXDesignerSettings) 
		   			return ".MdxDesginer-settings";
		   	else 
				 	throw new NotImplementedException("Unknown object type, cannot generate extension.");
		}
		
    }
}
