/*
 * Creates, loads, converts, saves and serializes analysis projects and reports. A disk document is
 * loaded by checking its file suffix, parsing the XML to read the root element name, and then
 * sending it to the composite deserializer, the plain analysis deserializer or the report loader,
 * depending on which root-name list matches. WebDAV documents can only go to the last two of
 * these. Reports and analysis projects are converted in both directions through
 * ReportAnalysisTranslator, so saving or loading a report always passes through its analysis form.
 * ObjectToString picks a serializer by runtime type, and StringToObject reverses the
 * repository-settings and scheduler-task formats. NewAnalysis builds a designer report over an
 * OLAP or SOAP connection and then applies chart and value-format settings taken from the active
 * product's configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

using Calrivex.XmlSerialization;
using Calrivex.Lib.Compatibility;
using System.Xml;
using System.Runtime.Serialization;
using Calrivex.Lib.Core;


using Calrivex.Meta.Document;

using Calrivex.Lib.CP3;
using Calrivex.Lib.Configuration;


using Calrivex.Lib.Objects;
using Calrivex.Merlin;
using Independentsoft.Webdav;
using Calrivex.Lib.Scheduler;

using Calrivex.Lib.Olap;

using i = System.Configuration;

using Calrivex.Lib.Olap.Mdx.Generator;
using Calrivex.Lib.Olap.Mdx;

using Calrivex.Lib.Scenario;

namespace Calrivex.Lib.Factory
{
    /// <summary>
    /// Factory can create Analysis and Scenario project and also load them from the disk or WebDAV server.
    /// </summary>
    public class DocumentFactory
    {
        /// <summary>
        /// Root element names that are treated as reports; documents with these roots go to the
        /// report loader instead of the analysis deserializer.
        /// </summary>
        List<string> REPORT_ROOTS = new List<string>
        {
            "QueryDynamicDocument", "QueryDashBoard", "StaticReport", "QueryDesigner"
        };

        /// <summary>
        /// Root names that mark a plain analysis document, which is sent to
        /// Deserializer.Deserialize on both the disk and the WebDAV path.
        /// </summary>
        List<string> ANALYSIS_ROOTS = new List<string>
        {
            "Analysis", "Analyses"
        };

        /// <summary>
        /// Root name of a composite project. Only the disk path checks it, so a WebDAV document
        /// with this root reaches the "Document root not recognized" exception.
        /// </summary>
        string OMNIPROJECT_ROOT =
             "OmniProject";

        /// <summary>
        /// Suffixes matched with EndsWith against the whole location string, with no leading dot,
        /// so both "report.analysis" and "myanalysis" pass the check.
        /// </summary>
        List<string> SUPPORTED_TYPES = new List<string>
        {
            "dyndoc-cfg", "designer-cfg", "sreport-cfg", "dashboard-cfg", "analysis"
        };

        public DocumentFactory()
        {

        }

        #region  Table
        /// <summary>
        /// Load all analysis projects from documents.
        /// </summary>
        public List<AnalysisProject> Load(List<IDocumentInformation> locations)
        {
            // Each location goes through LoadAnalysis, which returns null after dispatching any
            // failure, so this list can hold null entries; a non-null result that is not an
            // AnalysisProject makes the cast throw InvalidCastException.
            List<AnalysisProject> analytics = new List<AnalysisProject>();

            foreach (IDocumentInformation location in locations)
            {
                analytics.Add((AnalysisProject)LoadAnalysis(location));
            }

            return analytics;
        }

        #endregion

        #region Agnostic

        /// <summary>
        /// Create new Analysis.
        /// </summary>
        /// <param name="name">Name used for Analysis and Caption.</param>
        public AnalysisProject NewAnalysis(string name)
        {
            // The new project is an OmniProject, so ObjectToString sends it through the composite
            // serializer branch, not the plain analysis branch.
            OmniProject a = new OmniProject
            {
                Name = name
                ,Caption = name
            };

            return a;
        }

        public IReport LoadReport(AnalysisProject a)
        {
            // Pure in-memory conversion with no file or network access.
            ReportAnalysisTranslator translator = new ReportAnalysisTranslator();
            IReport r = translator.AnalysisToReport(a);

            return r;
        }

        public IReport LoadReport(IDocumentInformation location)
        {
            // If the load fails, LoadAnalysis has already dispatched the error and returns null,
            // and that null is passed to the translator.
            AnalysisProject a = (AnalysisProject)LoadAnalysis(location);
            ReportAnalysisTranslator translator = new ReportAnalysisTranslator();
            IReport r = translator.AnalysisToReport(a);

            return r;
        }

        public IAnalysisProject LoadAnalysis(Calrivex.Lib.Core.IReport r)
        {
            ReportAnalysisTranslator translator = new ReportAnalysisTranslator();
            // The cast accepts only CP3.Report, so any other IReport implementation throws
            // InvalidCastException here.
            Calrivex.Lib.AnalysisProject a = translator.ReportToAnalysis((Calrivex.Lib.CP3.Report)r);
            return a;
        }

        public IAnalysisProject LoadAnalysis(IDocumentInformation location)
        {
            // Every failure in this method, including an unsupported suffix, an unknown root or an
            // unsupported location type, is caught below, passed to RENDARA.DispatchException and
            // turned into a null return.
            try
            {
                // Example: a location ending in "x.sreport-cfg" passes, while one ending in
                // "x.xml" throws and leads to a null result.
                if (!SUPPORTED_TYPES.Any(t => location.Location.EndsWith(t)))
                    throw new Exception("File type not supported.");
                
    
                switch (location.LocationType)
                {
                    case LocationTypeEnum.Disk:

                        // The file is parsed here only to read its root name. The chosen
                        // deserializer receives the location rather than this document and reads
                        // the source itself.
                        string serial = File.ReadAllText(location.Location);

                        //Find root
                        XmlDocument doc = new XmlDocument();
                        // With no resolver, external DTDs and entities referenced by the file are
                        // not fetched during parsing.
                        doc.XmlResolver = null;
                        doc.LoadXml(serial);

                        IAnalysisProject a = null;
                        // The composite root is tested first. All root comparisons are exact,
                        // case-sensitive string equality, so "analysis" does not match "Analysis".
                        if (OMNIPROJECT_ROOT == doc.DocumentElement.Name)
                        {
                            a = new Deserializer().DesirializeComposite(location);
                        }
                        else if (ANALYSIS_ROOTS.Any(root => root == doc.DocumentElement.Name))
                        {
                            a = new Deserializer().Deserialize(location);
                        }
                        else if (REPORT_ROOTS.Any(root => root == doc.DocumentElement.Name))
                        {
                            a = new Calrivex.Lib.Compatibility.CubePlayer.CubePlayerReportLoader().LoadDocumentFromFile(location.Location);
                        }
                        else
                            throw new Exception("Document root not recognized.");

                        // The location is recorded on the result only when a loader actually
                        // returned an object.
                        if(a != null)
                            a.DocumentConfiguration = location;
                        return a;

                    case LocationTypeEnum.WebDAV:

                        // The WebDAV resource stream is read only to find the root element. The
                        // deserializer or report loader is then given the location, not this
                        // stream.
                        Resource r = DirectoryWalker.WebDavInit(location);
                        System.IO.Stream stream = r.GetInputStream();
                        XmlDocument docx = new XmlDocument();
                        docx.XmlResolver = null;
                        docx.Load(stream);

                        if (ANALYSIS_ROOTS.Any(root => root == docx.DocumentElement.Name))
                            a = new Deserializer().Deserialize(location);
                        else if (REPORT_ROOTS.Any(root => root == docx.DocumentElement.Name))
                            a = new Calrivex.Lib.Compatibility.CubePlayer.CubePlayerReportLoader().LoadDocumentFromWebDav(location);
                        else
                            throw new Exception("Document root not recognized.");

                        stream.Close();

                        if(a != null)
                            a.DocumentConfiguration = location;
                        return a;

                    // HTTP falls through to the default case. The NotImplementedException is
                    // caught below, so the caller gets null.
                    case LocationTypeEnum.HTTP:

                    default:
                        throw new NotImplementedException();

                }
            }
            catch (Exception ex)
            {
                RENDARA.DispatchException(ex, true);
            }
            return null;
        }

        /// <summary>
        /// Convert C# object into XML string.
        /// </summary>
        /// <param name="o">Object to be serialized.</param>
        /// <returns>Serialized string.</returns>
        public string ObjectToString(object o)
        {
            // Results leave this method by one of two routes: some branches set xmlString
            // directly, while others write into memory, which is read after the type dispatch only
            // when xmlString is still empty.
            string xmlString = "";
            Serializer Se = new Serializer();
            Stream memory = new MemoryStream();
            try
            {
                // OmniProject is excluded here even though it is an IAnalysisProject, because it
                // needs the composite serializer in the next branch.
                if (o is Calrivex.Lib.Core.IAnalysisProject && !(o is OmniProject))
                {
                    Se.Serialize((Calrivex.Lib.AnalysisProject)o, memory);
                }

                else if (o is OmniProject)
                {
                    // The composite output is reloaded into an XmlDocument so that its declaration
                    // can be relabelled utf-16, which matches the .NET string that InnerXml
                    // returns.
                    using (MemoryStream m = Se.SerializeCompositToStream(o as OmniProject))
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.Load(m);

                        int i = 1;
                        // Only the first XML declaration found is changed, and the loop then
                        // stops.
                        foreach (object xmlChild in doc.ChildNodes)
                        {
                            if ((xmlChild as XmlNode).NodeType == XmlNodeType.XmlDeclaration)
                            {
                                (xmlChild as XmlDeclaration).Encoding = "utf-16";
                                break;
                            }
                        }
                        // InnerXml of the whole document includes the rewritten declaration.
                        xmlString = doc.InnerXml;
                    }
                }

                else if (o is RepositorySettings)
                {
                    // Use XmlWriter for more controlled
                    XmlWriterSettings xws = new XmlWriterSettings();
                    // A hand-written format. The element names written below must match the names
                    // that StringToObject switches on when it reads the settings back.
                    StringBuilder sb = new StringBuilder();
                    using (XmlWriter xw = XmlWriter.Create(sb, xws))
                    {
                        xw.WriteStartDocument();
                        xw.WriteStartElement("settings");

                        foreach (RootNode root in o as RepositorySettings)
                        {
                            // A single root with an Unknown source type aborts the whole call. The
                            // exception is dispatched below, memory is still empty, and the method
                            // returns an empty string.
                            if (root.SourceType == LocationTypeEnum.Unknown)
                                throw new Exception("DocumentFactory.ObjectToString(): root.SourceType == LocationTypeEnum.Unknown");

                            // Each root becomes one rootNode element with ten child elements, in a
                            // fixed order.
                            xw.WriteStartElement("rootNode");
                            {
                                xw.WriteStartElement("Caption");
                                xw.WriteValue(root.Caption);
                                xw.WriteEndElement();

                                xw.WriteStartElement("Identifier");
                                // The Guid is written as text, and StringToObject reads it back
                                // with Guid.Parse.
                                xw.WriteValue(root.Identifier.ToString());
                                xw.WriteEndElement();

                                xw.WriteStartElement("Username");
                                xw.WriteValue(root.Username);
                                xw.WriteEndElement();

                                xw.WriteStartElement("Password");
                                xw.WriteValue(root.Password);
                                xw.WriteEndElement();

                                xw.WriteStartElement("winUsername");
                                xw.WriteValue(root.WinUsername);
                                xw.WriteEndElement();

                                xw.WriteStartElement("winDomain");
                                xw.WriteValue(root.WinDomain);
                                xw.WriteEndElement();

                                xw.WriteStartElement("Domain");
                                xw.WriteValue(root.Domain);
                                xw.WriteEndElement();

                                xw.WriteStartElement("connectionString");
                                xw.WriteValue(root.ConnectionString);
                                xw.WriteEndElement();

                                xw.WriteStartElement("Path");
                                xw.WriteValue(root.Path);
                                xw.WriteEndElement();

                                xw.WriteStartElement("sType");
                                // The enum name is written as text. GetSourceType maps only
                                // "Server", "Disk" and "WebDAV" back to enum values.
                                xw.WriteValue(root.SourceType.ToString());
                                xw.WriteEndElement();
                            }
                            xw.WriteEndElement();
                        }

                        xw.WriteEndElement();
                        xw.WriteEndDocument();
                    }
                    xmlString = sb.ToString();
                }
                else if (o is Calrivex.Lib.Core.IReport)
                {
                    ReportAnalysisTranslator translator = new ReportAnalysisTranslator();
                    // The report is converted and then serialized into memory. If the conversion
                    // yields null, memory stays empty and the result is an empty string.
                    AnalysisProject a = translator.ReportToAnalysis(o as IReport);
                    if (a != null)
                    {
                        Se.Serialize(a, memory);
                    }
                }

                else if (o is IConnectionData)
                {
                    // Credentials are included in the connection output only because this flag is
                    // set before the serializer call.
                    Se.SerializeCredentials = true;
                    xmlString = Se.SerializeConnection(o);
                }

                else if (o is SchedulerTask)
                {
                    // Each scheduler and settings type is serialized with an XmlSerializer built
                    // for the runtime type. Writing to a StringWriter gives a declaration that
                    // says utf-16.
                    XmlSerializer ser = new XmlSerializer(o.GetType());
                    using (StringWriter writer = new StringWriter())
                    {
                        ser.Serialize(writer, o as SchedulerTask);
                        xmlString = writer.ToString();
                    }
                }

                else if (o is SchedulerSettings)
                {
                    XmlSerializer ser = new XmlSerializer(o.GetType());
                    using (StringWriter writer = new StringWriter())
                    {
                        ser.Serialize(writer, o as SchedulerSettings);
                        xmlString = writer.ToString();
                    }
                }

                else if (o is ACSettings)
                {
                    XmlSerializer ser = new XmlSerializer(o.GetType());
                    using (StringWriter writer = new StringWriter())
                    {
                        ser.Serialize(writer, o as ACSettings);
                        xmlString = writer.ToString();
                    }
                }

                else if (o is ADESettings)
                {
                    XmlSerializer ser = new XmlSerializer(o.GetType());
                    using (StringWriter writer = new StringWriter())
                    {
                        ser.Serialize(writer, o as ADESettings);
                        xmlString = writer.ToString();
                    }
                }

                else if (o is MDXDesignerSettings)
                {
                    XmlSerializer ser = new XmlSerializer(o.GetType());
                    using (StringWriter writer = new StringWriter())
                    {
                        ser.Serialize(writer, o as MDXDesignerSettings);
                        xmlString = writer.ToString();
                    }
                }
                else
                {
                    // Fallback for any other type: the serializer writes to a file in the temp
                    // folder, and the text is read back and the file deleted.
                    string tmpFilename = Path.GetTempPath() + "tmp.file";
                    Se.Serialize(o, tmpFilename);
                    xmlString = File.ReadAllText(tmpFilename);
                    File.Delete(tmpFilename);
                }
            }
            catch (Exception e)
            {
                RENDARA.DispatchException(e, true);
            }

            // The memory stream is rewound first, because the serializer calls leave its position
            // at the end of what they wrote.
            memory.Position = 0;
            StreamReader reader = new StreamReader(memory);
            try
            {
                // Memory is read only if no branch produced a string. For example, an
                // AnalysisProject branch leaves xmlString as "", so the text comes from memory.
                if(string.IsNullOrEmpty(xmlString))
                    xmlString = reader.ReadToEnd();
            }
            catch (Exception e)
            {
                RENDARA.DispatchException(e, true);
            }
            finally
            {
                reader.Close();
            }

            return xmlString;
        }

        internal object StringToObject(string serializedObject, ObjectType type, ISource source)
        {
            // Only RepoSettings and Task are handled; any other ObjectType throws
            // NotImplementedException.
            switch (type)
            {
                case ObjectType.RepoSettings:
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.LoadXml(serializedObject);

                    RepositorySettings rs = new RepositorySettings(source);

                    // The document's children are the declaration and the settings element. The
                    // declaration has no children, so only the children of the settings element
                    // are read, and each of them is treated as a root node whatever its element
                    // name is.
                    foreach (XmlNode child in doc.ChildNodes)
                    {
                        foreach (XmlNode root in child.ChildNodes)
                        {
                            // Values default to empty strings, Guid.Empty and Unknown, so a
                            // missing element simply leaves its default in place.
                            string caption = "", username = "", password = "", domain = "", path = "", winUsername = "", winDomain = "",
                                connectionString = "";
                            Guid id = Guid.Empty;
                            LocationTypeEnum lt = LocationTypeEnum.Unknown;

                            foreach (XmlNode prop in root.ChildNodes)
                            { 
                                switch (prop.Name)
                                {
                                    case "Caption":
                                        caption = prop.InnerText;
                                        break;

                                    case "Identifier":
                                        // A malformed Guid throws FormatException. This happens
                                        // outside the try below, so the exception goes straight to
                                        // the caller.
                                        id = Guid.Parse(prop.InnerText);
                                        break;

                                    case "Username":
                                        username = prop.InnerText;
                                        break;

                                    case "Password":
                                        password = prop.InnerText;
                                        break;

                                    case "Domain":
                                        domain = prop.InnerText;
                                        break;

                                    case "Path":
                                        path = prop.InnerText;
                                        break;

                                    case "sType":
                                        // An unrecognized type name becomes Unknown after
                                        // GetSourceType has dispatched an error.
                                        lt = GetSourceType(prop.InnerText);
                                        break;

                                    case "winUsername":
                                        winUsername = prop.InnerText;
                                        break;

                                    case "winDomain":
                                        winDomain = prop.InnerText;
                                        break;

                                    case "connectionString":
                                        connectionString = prop.InnerText;
                                        break;
                                }
                            }

                            RootNode root_node = null;
                           
                            // Inconsistence between Server and File/WebDAV types capability.
                            // Workaround for inconsistence.
                            try
                            {
                                // Server roots: if username, password, winUsername and winDomain
                                // are all empty, the constructor with the true flag is used. If a
                                // username is present, the username and password constructor is
                                // used. Any other mix, such as only winUsername set, throws.
                                if (lt == LocationTypeEnum.Server)
                                {
                                    if (string.IsNullOrEmpty(username) && string.IsNullOrEmpty(password) && string.IsNullOrEmpty(winUsername) && string.IsNullOrEmpty(winDomain))
                                    {
                                        root_node = new RootNode(caption, connectionString, winUsername, winDomain, true);
                                    }
                                    else if (!string.IsNullOrEmpty(username))
                                    {
                                        root_node = new RootNode(caption, connectionString, username, password);
                                    }
                                    else
                                    {
                                        throw new NotImplementedException("DocumentFactory.StringToObject - RootNode for LocationTypeEnum.Server - case else");
                                    }
                                }
                                else
                                {
                                    // Every other source type, including Unknown, uses the
                                    // path-based constructor and keeps the parsed identifier.
                                    root_node = new RootNode(caption, username, password, domain, path, lt, id);
                                }

                                rs.Add(root_node);
                            }
                            catch (Exception ex)
                            {
                                // err_xx524 - Connection string does not contain an Initial Catalog parameter specifying the Analysis Services database name.
                                if(ex.Message != "err_xx524")
                                    throw ex;
                            }
                            
                        }
                    }

                    return rs;
                case ObjectType.Task:
                    // Reverses the XmlSerializer output that ObjectToString produces for a
                    // SchedulerTask.
                    XmlSerializer ser = new XmlSerializer(typeof(SchedulerTask));
                    StringReader reader = new StringReader(serializedObject);
                    return (SchedulerTask)ser.Deserialize(reader);

                default:
                    throw new NotImplementedException();
            }
        }

        private LocationTypeEnum GetSourceType(string source)
        {
            // Names are matched exactly and are case-sensitive. For example, "disk" dispatches an
            // error and returns Unknown.
            switch (source)
            {
                case "Server":
                    return LocationTypeEnum.Server;
                case "Disk":
                    return LocationTypeEnum.Disk;
                case "WebDAV":
                    return LocationTypeEnum.WebDAV;
            }
            RENDARA.DispatchException(new Exception("DocumentFactory.GetSourceType('" + source + "'): source type is not supported."), true);
            return LocationTypeEnum.Unknown;
        }


        public void Save(IReport r, IDocumentInformation dl)
        {
            ReportAnalysisTranslator translator = new ReportAnalysisTranslator();
            // A report is saved by translating it to its analysis form and reusing the project
            // overload.
            Save(translator.ReportToAnalysis(r), dl);
        }


        public void Save(IAnalysisProject a, IDocumentInformation dl)
        {
            Serializer Se = new Serializer();
            try
            {
                // The cast requires an AnalysisProject. Any failure is dispatched rather than
                // thrown, so the caller cannot tell whether the save succeeded.
                Se.Serialize((AnalysisProject)a, dl);
            }
            catch (Exception es)
            {
                RENDARA.DispatchException(es, true);
            }
        }

        public IAnalysis LoadFromRepository(string id)
        {

            // Returns null for any id.
            return null;
        }

        public IAnalysis LoadFromRepository(Calrivex.Merlin.Node node)
        {

            return null;
        }

        public IAnalysis LoadFromFile(string fileName)
        {

            // The suffix check is case-insensitive through ToLower, so "A.CPX" is also rejected.
            // Every other file is read as raw bytes for binary deserialization.
            if (fileName.ToLower().EndsWith(".cpx"))
            {
                throw new NotImplementedException("CPX format is not implemented.");
            }

            IAnalysis report = Deserialize(File.ReadAllBytes(fileName));

            return report;
        }

        public IAnalysis LoadFromFile(IDocumentInformation location)
        {

            IAnalysis a = null;
            try
            {
                // This NotImplementedException is caught below and wrapped like every other
                // failure.
                if (location.Location.ToLower().EndsWith(".cpx"))
                    throw new NotImplementedException("CPX format is not implemented.");

                string serial = File.ReadAllText(location.Location);

                // The XML is parsed only so that malformed content fails early with the wrapped
                // error. DeserializeReport then reads from the location itself.
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(serial);

                a = new Deserializer().DeserializeReport(location);
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception, and the message names the
                // failing location.
                throw new Exception(string.Format("Load from '{0}' has failed.", location.Location), ex);
            }

            // A null result is also treated as a failure, so this method never returns null.
            if (a == null)
                throw new Exception(string.Format("Load from '{0}' has failed.", location.Location));

            return a;
        }

        public IAnalysis Deserialize(byte[] data)
        {

            IFormatter bf = new BinaryFormatter();
            // The binder controls which types the formatter resolves while it reads the data. The
            // final cast throws if the object is not an IAnalysis.
            bf.Binder = new DocumentDeserializationBinder();

            IAnalysis analysis = (IAnalysis)Poly.DeserializeObject(bf, data);

            return analysis;

        }
        #endregion

        public IAnalysis NewAnalysis(IConnectionData cd)
        {
            // Example: a caption of "Sales" gives "Sales analysis", and a null or empty caption
            // gives "New analysis".
            string name = string.IsNullOrEmpty(cd.Caption) ? "New" : cd.Caption;
            return NewAnalysis(name + " analysis", cd);
        }

        public IAnalysis NewAnalysis(string analysisName, IConnectionData cd, string queryString = null)
        {
            // Only OLAP and SOAP connection data produce an analysis. SQL Server data throws
            // NotImplementedException.
            IAnalysis analysis = null;

            if (cd is OlapConnectionData)
            {
                OlapConnectionData ocd = (OlapConnectionData)cd;
                OlapConnection oc = new OlapConnection(ocd);
                // The connection caption is used as both the caption and the key.
                oc.Caption = oc.Key = cd.Caption;
                ADOMDDataProvider adomd = new ADOMDDataProvider(oc);
                IMDX mdx;
                // A supplied query string is used as it is. Without one, a generated query is
                // built with the cube in its FROM clause.
                if (!string.IsNullOrEmpty(queryString))
                {
                    mdx = new SimpleMdx(queryString);
                }
                else
                {
                    GeneratedMdx mdx2 = new GeneratedMdx();
                    if (string.IsNullOrEmpty(mdx2.Code))
                    {
                        // The cube name is wrapped in brackets. For example, a cube of Sales
                        // becomes "[Sales]", with "Sales" as the caption. Both branches of this
                        // check add the same element.
                        mdx2.Structure.From.Add(new MdxDesignElement(MdxDesignElementTypeEnum.Custom, "[" + ocd.Cube + "]", ocd.Cube));

                        string code = mdx2.Code;

                        mdx = mdx2;
                    }
                    else
                    {
                        // NewReport should always use GeneratedMDX algorithm. 
                        mdx2.Structure.From.Add(new MdxDesignElement(MdxDesignElementTypeEnum.Custom, "[" + ocd.Cube + "]", ocd.Cube));
                        mdx = mdx2;
                    }
                }

                Query q = new Query(mdx, adomd);

                analysis = new Calrivex.Lib.CP3.Report(q) { ReportType = ReportTypeEnum.Designer };
            }

            else if (cd is SoapConnectionData)
            {
                SoapConnectionData scd = cd as SoapConnectionData;
                SoapConnection sc = new SoapConnection(scd);
                sc.Caption = sc.Key = cd.Caption;
                XmlaDataProvider xmla = new XmlaDataProvider(sc);
                Query q;
                if (!string.IsNullOrEmpty(queryString))
                {
                    SimpleMdx _mdx = new SimpleMdx(queryString);

                    q = new Query(_mdx, xmla);
                }
                else
                    q = new Query(
                        new GeneratedMdx
                        {
                            Structure =
                            {
                                From =
                                {
                                    new MdxDesignElement(MdxDesignElementTypeEnum.Custom, "[" + scd.Cube + "]", scd.Cube)
                                }
                            }
                        }
                        , xmla);

                analysis = new Calrivex.Lib.CP3.Report(q) { ReportType = ReportTypeEnum.Designer };

                // SOAP reports read their value format from MDXDesignerSettings: 0 is server, 1
                // client_short, 2 client_short_decimal and 3 client. Any other value leaves the
                // format unset here. The product-based block further down can then overwrite this
                // value.
                MDXDesignerSettings ms = RENDARA.Instance.ActiveConfiguration.AppSettings as MDXDesignerSettings;
                if (ms != null)
                {
                    if (ms.Formatting == 0)
                    {
                        analysis.Settings.SetValue("table.values.format", "server");
                    }
                    else if (ms.Formatting == 1)
                    {
                        analysis.Settings.SetValue("table.values.format", "client_short");
                    }
                    else if (ms.Formatting == 2)
                    {
                        analysis.Settings.SetValue("table.values.format", "client_short_decimal");
                    }
                    else if (ms.Formatting == 3)
                    {
                        analysis.Settings.SetValue("table.values.format", "client");
                    }
                }
                else
                    analysis.Settings.SetValue("table.values.format", "server");
            }
            else if (cd is MicrosoftSqlConnectionData)
            {
                throw new NotImplementedException();
            }

            analysis.Name = analysis.Caption = analysisName;

            if (analysis != null)
            {
                // Turns on the viewer editor and design permissions for the new analysis.
                ISettingsProvider sp = analysis;
                sp.Settings["viewer.editor.visible"] = true;
                sp.Settings["design.editor.allow"] = true;
                sp.Settings["design.elements.allow"] = true;
            }

            // Chart settings are applied only to CP3 reports, and only when the product is AC or
            // SSMS.
            Calrivex.Lib.CP3.Report r = analysis as Calrivex.Lib.CP3.Report;
            if (r != null)
            {
                string schema_name = null;
                ColorSchemaManager mgr = new ColorSchemaManager();
               
                switch (RENDARA.Product)
                {
                    case RENDARA.ProductEnum.AC:

                        ACSettings ac_settings = RENDARA.Instance.ActiveConfiguration.AppSettings as ACSettings;
                        // The chart style, color schema, conversion and merge setting are all
                        // applied between BeginInit and EndInit.
                        r.BeginInit();

                        schema_name = ac_settings.ChartColors;

                        // A missing chart style is replaced with the default resource name, and
                        // that name is stored back into the shared settings object.
                        if(ac_settings.ChartStyle == null)
                            ac_settings.ChartStyle = "Calrivex.Lib.Resources.Styles.cubeplayer.xml";

                        r.GraphSettings = GraphSettings.LoadFromAssembly(ac_settings.ChartStyle);
                        if (schema_name != null)
                            r.GraphSettings.SchemaName = schema_name;
                        r.GraphSettings.ColorSchema = mgr.GetSchema(schema_name);
                        
                        // Conversion runs after the style and color schema are set. The schema
                        // name and schema are cleared afterwards.
                        CP2FormatLoader.Convert_ChartSettings(r);
                        

                        r.GraphSettings.SchemaName = null;
                        r.GraphSettings.ColorSchema = null;
                        var gs = r.GraphSettings;
                        // Assigning the same instance again passes it through the GraphSettings
                        // setter once the schema fields have been cleared.
                        r.GraphSettings = gs;

                        // MergeCells true gives "auto", and false gives "none".
                        r.Settings["table.merge"] = ac_settings.MergeCells ? "auto" : "none";

                        r.EndInit();
                        break;

                    case RENDARA.ProductEnum.SSMS:

                        // Same steps as the AC case, except that the values come from
                        // MDXDesignerSettings.
                        MDXDesignerSettings ms = RENDARA.Instance.ActiveConfiguration.AppSettings as MDXDesignerSettings;

                        r.BeginInit();

                        schema_name = ms.ChartColors;

                        if (ms.ChartStyle == null)
                            ms.ChartStyle = "Calrivex.Lib.Resources.Styles.cubeplayer.xml";

                        r.GraphSettings = GraphSettings.LoadFromAssembly(ms.ChartStyle);
                        if (schema_name != null)
                            r.GraphSettings.SchemaName = schema_name;
                        r.GraphSettings.ColorSchema = mgr.GetSchema(schema_name);

                        CP2FormatLoader.Convert_ChartSettings(r);


                        r.GraphSettings.SchemaName = null;
                        r.GraphSettings.ColorSchema = null;
                        gs = r.GraphSettings;
                        r.GraphSettings = gs;

                        r.Settings["table.merge"] = ms.MergeCells ? "auto" : "none";

                        r.EndInit();
                        break;
                }

            }

            // Runs for both connection types and overrides any earlier format. AC, VS and ADE map
            // 0 to client, 1 to client_short, 2 to client_short_decimal and 3 to server. Any other
            // product gets server. A configuration read error also falls back to server.
            try
            {
                if (RENDARA.Product == RENDARA.ProductEnum.AC)
                {
                    ACSettings ac_settings = RENDARA.Instance.ActiveConfiguration.AppSettings as ACSettings;

                    if (ac_settings.Formatting == 0)
                    {
                        analysis.Settings.SetValue("table.values.format", "client");
                    }
                    else if (ac_settings.Formatting == 1)
                    {
                        analysis.Settings.SetValue("table.values.format", "client_short");
                    }
                    else if (ac_settings.Formatting == 2)
                    {
                        analysis.Settings.SetValue("table.values.format", "client_short_decimal");
                    }
                    else if (ac_settings.Formatting == 3)
                    {
                        analysis.Settings.SetValue("table.values.format", "server");
                    }
                }
                else if (RENDARA.Product == RENDARA.ProductEnum.VS)
                {
                    MDXDesignerSettings ms = RENDARA.Instance.ActiveConfiguration.AppSettings as MDXDesignerSettings;

                    if (ms.Formatting == 0)
                    {
                        analysis.Settings.SetValue("table.values.format", "client");
                    }
                    else if (ms.Formatting == 1)
                    {
                        analysis.Settings.SetValue("table.values.format", "client_short");
                    }
                    else if (ms.Formatting == 2)
                    {
                        analysis.Settings.SetValue("table.values.format", "client_short_decimal");
                    }
                    else if (ms.Formatting == 3)
                    {
                        analysis.Settings.SetValue("table.values.format", "server");
                    }
                }
                else if (RENDARA.Product == RENDARA.ProductEnum.ADE)
                {
                    ADESettings ade_settings = RENDARA.Instance.ActiveConfiguration.AppSettings as ADESettings;

                    if (ade_settings.Formatting == 0)
                    {
                        analysis.Settings.SetValue("table.values.format", "client");
                    }
                    else if (ade_settings.Formatting == 1)
                    {
                        analysis.Settings.SetValue("table.values.format", "client_short");
                    }
                    else if (ade_settings.Formatting == 2)
                    {
                        analysis.Settings.SetValue("table.values.format", "client_short_decimal");
                    }
                    else if (ade_settings.Formatting == 3)
                    {
                        analysis.Settings.SetValue("table.values.format", "server");
                    }
                }
                else
                    analysis.Settings.SetValue("table.values.format", "server");
            }
            catch (i.ConfigurationErrorsException)
            {
                analysis.Settings.SetValue("table.values.format", "server");
            }

            return analysis;
        }

        public ScenarioProject NewScenario(string analysisName, OlapConnectionData cd)
        {
            // The nested initializer sets ConnectionData on the Olap object that already exists
            // inside Configuration; it does not create new Configuration or Olap objects.
            return new ScenarioProject(analysisName)
            {
                Configuration = {Olap = {ConnectionData = cd}}
            };
        }

        /// <param name="cloneTable">If true clone entire report, otherwise just structure.</param>
        public static IAnalysis CloneReport(IAnalysis original, bool cloneTable = false)
        {
            // A Report is cloned by translating it to an analysis, cloning its first document
            // (with table data only when cloneTable is true), wrapping the clone in a new project
            // and translating back. A DashBoard is cloned directly by the serializer. Any other
            // type returns null.
            if (original is Report)
            {
                ReportAnalysisTranslator translator = new ReportAnalysisTranslator();
                var a = translator.ReportToAnalysis(original as IReport);

                Serializer serializer = new Serializer();
                serializer.SerializeOlapTable = cloneTable;
                // a[0] is the first document of the translated project, cast to AnalysisDocument.
                AnalysisDocument clone_doc =
                    serializer.CloneDocument(a[0] as AnalysisDocument, cloneTable);

                AnalysisProject project = new AnalysisProject { clone_doc };


                Report r = translator.AnalysisToReport(project) as Report;
                // Data is copied onto the rebuilt report only when the cloned query has a data
                // source that holds data.
                if (clone_doc.Query.DataSource != null && clone_doc.Query.DataSource.Data != null)
                    r.Data = clone_doc.Query.DataSource.Data;
                

                return r;
            }

            else if (original is DashBoard)
            {
                ReportAnalysisTranslator translator = new ReportAnalysisTranslator();
                var a = translator.ReportToAnalysis(original as IReport);

                Serializer serializer = new Serializer();

                // The dashboard is cloned straight from the original object.
                return serializer.CloneDashboard(original as DashBoard);
            }


            return null;
        }
    }
}
