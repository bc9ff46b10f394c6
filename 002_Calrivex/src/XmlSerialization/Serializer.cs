/*
 * Writes analysis projects, single analysis documents, reports, dashboards and connection data as
 * XML by walking object graphs with reflection. Each public entry point creates an XmlWriter over
 * a file, a memory stream or a caller's stream, writes a root element, and passes values to
 * SerializeObjectValue. That method sorts each value with TypeSorter and hands it to a writer for
 * scalars, enums, colours, fonts, alignments, configurations, collections, dictionaries, tables,
 * arrays, generator elements or whole objects walked property by property. Nearly every element
 * carries a "vt" type name, and scalars also carry a "v" text value. The writer, the writer
 * settings, the AC-mode flag and the generator-element cache live on the instance and outlast a
 * single call. The clone methods round-trip objects through a memory stream and a Deserializer.
 */
using System.Xml;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using Independentsoft.Webdav;
using Calrivex.Lib;
using Calrivex.Lib.Core;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Layout;
using Calrivex.Lib.Objects;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Structure;
using Calrivex.Meta.Document;
using Calrivex.Meta.Presentation;
using System.Linq;

using Calrivex.Lib.Olap.Mdx.Generator;
using Calrivex.Lib.Compatibility;
using System.Globalization;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Olap;
using Calrivex.Lib.Olap.Mdx;

namespace Calrivex.XmlSerialization
{
    /// <summary>
    /// An instance holds one active XmlWriter at a time, and every private helper writes to it.
    /// Because the settings, flags and cache persist between calls, reusing one instance for
    /// unrelated jobs carries their state forward.
    /// </summary>
    public class Serializer
    {
        /// <summary>
        /// When true, each document's OlapTable data is written as StaticData even when the report
        /// type is not Static. See Serialize(AnalysisDocument).
        /// </summary>
        public bool SerializeOlapTable;
        /// <summary>
        /// Has the same effect as SerializeOlapTable on whether OlapTable data is written for each
        /// document.
        /// </summary>
        public bool     IsForStateStore;
        /// <summary>
        /// Holds the memory stream used for a WebDAV upload, CloneDashboard or CloneQueryStructure.
        /// The finalizer closes whichever stream was stored here last.
        /// </summary>
        private Stream stream;
        /// <summary>
        /// Shared by all Serialize* helpers. Each public entry point assigns a new writer here, so
        /// the helpers only work while an entry point has set it up.
        /// </summary>
        private XmlWriter writer;
        /// <summary>
        /// Entry points change Encoding, OmitXmlDeclaration and ConformanceLevel on this object and
        /// do not restore them, so a later call on the same instance inherits those changes.
        /// </summary>
        private XmlWriterSettings writerSettings;
        private SerializerSettings serializerSettings;
        /// <summary>
        /// Maps a runtime Type to the text written in every "vt" attribute. It is taken from
        /// serializerSettings, so both use the same mapping.
        /// </summary>
        private ITypeNameConverter converter;
        /// <summary>
        /// Set only by the WebDAV branch. While it is non-null, the project methods upload the
        /// finished memory stream after closing the writer.
        /// </summary>
        private Independentsoft.Webdav.Resource resource;
        private IDocumentInformation location;
        /// <summary>
        /// Recomputed for every document and read by SerializeGenericConfiguration to decide
        /// whether a Command value is written as CDATA or left out.
        /// </summary>
        bool writeCommand = true;
        /// <summary>
        /// Configuration keys listed here are written as CDATA instead of as a typed Item, but only
        /// when both the key and the exact configuration type match. Only MetaQuery.Command is
        /// listed.
        /// </summary>
        private List<PropertyData> cdataProperties = new List<PropertyData>()
                                                         {new PropertyData(typeof (MetaQuery), "Command")};
        private List<PropertyData> mdxElementPropertiesToIgnore = new List<PropertyData>()
                                                                      {
                                                                          new PropertyData(typeof (MdxDesignElement),
                                                                                           "Parent"),
                                                                          new PropertyData(typeof (MdxDesignElement),
                                                                                           "Name"),
                                                                          new PropertyData(typeof (MdxDesignElement),
                                                                                           "UniqueName"),
                                                                          new PropertyData(typeof (MdxDesignElement),
                                                                                           "Caption")
                                                                      };
        /// <summary>
        /// Keyed by generator element plus its runtime type. The first occurrence is written in
        /// full with an id, and later ones are written with the id only. Entries persist for the
        /// lifetime of the instance, so an element already seen in an earlier call is written as an
        /// id reference.
        /// </summary>
        private Dictionary<KeyValuePair<IGeneratorElement, Type>, IPID> generatorElementsCache = new Dictionary<KeyValuePair<IGeneratorElement, Type>, IPID>();
        /// <summary>
        /// The ignore list becomes part of SerializerSettings, and PropetyNotIgnored consults it
        /// for every property written by SerializeComplex.
        /// </summary>
        public Serializer( XmlWriterSettings writerSettings, PropertiesToIgnore propertiesToIgnore)
        {
            this.writerSettings = writerSettings;
            serializerSettings = new SerializerSettings(propertiesToIgnore);
            converter = serializerSettings.TypeNameConverter;
        }

        /// <summary>
        /// The caller's settings object itself is stored, not copied. The encoding and conformance
        /// changes made by the entry points therefore show up in it.
        /// </summary>
        public Serializer(XmlWriterSettings writerSettings)
        {
            this.writerSettings = writerSettings;
            serializerSettings = new SerializerSettings();
            converter = serializerSettings.TypeNameConverter;
        }
        /// <summary>
        /// Uses a fresh default settings object, so the changes this instance makes to it affect no
        /// other serializer.
        /// </summary>
        public Serializer() : 
            this(DefaultWriterSettings) { }
       
        public Serializer(PropertiesToIgnore propertiesToIgnore) :
            this(DefaultWriterSettings, propertiesToIgnore) { }
        /// <summary>
        /// The finalizer closes whatever stream the instance last held. A stream passed in by a
        /// caller is not held. Any error during close is ignored.
        /// </summary>
        ~Serializer()
        {
           if (stream != null)
              try {
                 stream.Close();
              }catch {}
        }

        public static XmlWriterSettings DefaultWriterSettings
        {
            get
            {
                // Returns a new object on every read. Fragment conformance allows output without a
                // single document root, and the composite methods switch to Document conformance
                // when they need a declaration. With CheckCharacters off, characters outside the
                // XML character range are written without an exception.
                return new XmlWriterSettings
                           {
                               NewLineChars = "\n",
                               Indent = true,
                               OmitXmlDeclaration = true,
                               ConformanceLevel = ConformanceLevel.Fragment,
                               Encoding = Encoding.Unicode,
                               CheckCharacters=false // Zbog desecifiranja ććč...
                           };
            }
        }

        

        public void Serialize(AnalysisProject analyses, IDocumentInformation location)
        {
            // A writer still open from an earlier call blocks a new run. A null writer or a closed
            // one lets the run proceed.
            if(writer != null)
                if(!(writer.WriteState == WriteState.Closed))
                    throw new Exception("Writer busy with previous serialization");
            // Forces the ".analysis" extension. For example, "C:\out\report.xml" becomes
            // "C:\out\report.analysis", and "report" with no dot becomes "report.analysis". The
            // change is written back into the caller's location object.
            if ( ! location.Location.EndsWith(".analysis") )
            {
                int dot = location.Location.LastIndexOf('.');
                if (dot >= 0)
                    location.Location = location.Location.Substring(0, dot);
                location.Location += ".analysis";
            }
            // UTF-16 is set regardless of the configured encoding, and it stays in writerSettings
            // for later calls.
            writerSettings.Encoding = Encoding.GetEncoding("utf-16");
            switch (location.LocationType)
            {
                case LocationTypeEnum.Disk:
                    writer = XmlWriter.Create(location.Location, writerSettings);
                    break;
                case LocationTypeEnum.WebDAV:
                    // For WebDAV the XML is built in memory. The location is kept so that
                    // Serialize(AnalysisProject) can upload the stream once the writer is closed.
                    resource = DirectoryWalker.WebDavInit(location);            
                    stream = new MemoryStream();
                    this.location = location;
                    writer = XmlWriter.Create(stream, writerSettings);
                    break;
                case LocationTypeEnum.HTTP:
                    // HTTP, Memory and any other location type throw before a new writer is
                    // created.
                    throw new NotImplementedException();
                case LocationTypeEnum.Memory:
                default:
                    throw new NotImplementedException();
            }
            // Serialize(AnalysisProject) writes the whole project, closes the writer and performs
            // any pending upload.
            Serialize(analyses);
        }

        /// <summary>
        /// Merges spreadsheet XML and the analyses into one file under an OmniProject root. Without
        /// a spreadsheet stream, only the analyses are written.
        /// </summary>
        public void SerializeComposit(AnalysisProject ap, Stream ssxml, string path)
        {
            if (ssxml != null)
            {
                // Rewinds the stream first, because it may sit at its end after being written.
                ssxml.Position = 0;
                StreamReader sr = new StreamReader(ssxml);


                // The merged file needs an XML declaration and full document conformance. These
                // settings stay on the instance afterwards.
                writerSettings.OmitXmlDeclaration = false;
                writerSettings.ConformanceLevel = ConformanceLevel.Document;
                string tempstr = sr.ReadToEnd();
                // Splits the spreadsheet text once, at the first '>', into its XML declaration and
                // everything after it.
                string[] t = tempstr.Split(new[] { '>' }, 2);
                // Takes the fourth quote-separated piece of the declaration. For example, <?xml
                // version="1.0" encoding="utf-8"? splits into "<?xml version=", "1.0", "
                // encoding=", "utf-8", "?", which yields "utf-8".
                writerSettings.Encoding = Encoding.GetEncoding(t[0].Split(new[] { '"' })[3]);
                writer = XmlWriter.Create(path, writerSettings);
                writer.WriteStartElement("OmniProject");
                // The rest of the spreadsheet text is copied unescaped and unchecked inside
                // OmniProject, so it must already be well-formed XML.
                writer.WriteRaw(t[1]);
            }
            else
            {
                writerSettings.Encoding = Encoding.GetEncoding("utf-16");
                writer = XmlWriter.Create(path, writerSettings);
                writer.WriteStartElement("OmniProject");
            }

            // Analyses is written after the raw spreadsheet content. Closing the writer inside
            // SerializeWhenHasSpread also ends the open OmniProject element.
            SerializeWhenHasSpread(ap);
        }

        /// <summary>
        /// Does the same work for an OmniProject and reports the outcome instead of throwing. Any
        /// failure returns false and leaves the writer unclosed.
        /// </summary>
        public bool SerializeComposit(OmniProject content, string location)
        {
            bool success = false;
            var ms = content.SpreadDocument;
            writerSettings.OmitXmlDeclaration = false;
            writerSettings.ConformanceLevel = ConformanceLevel.Document;
            try
            {
                if (ms != null && ms.Length != 0)
                {
                    ms.Position = 0;
                    StreamReader sr = new StreamReader(ms);
                    string tempstr = sr.ReadToEnd();
                    var t = tempstr.Split(new[] {'>'}, 2);
                    // A declaration with fewer than four quote-separated pieces throws
                    // IndexOutOfRangeException, and the outer catch turns that into false. Text
                    // that begins with '>' falls back to UTF-16.
                    if (!String.IsNullOrEmpty(t[0]))
                        writerSettings.Encoding = Encoding.GetEncoding(t[0].Split(new[] {'"'})[3]);
                    else
                        writerSettings.Encoding = Encoding.Unicode;
                    writer = XmlWriter.Create(location, writerSettings);
                    writer.WriteStartElement("OmniProject");

                    writer.WriteRaw(t[1]);
                }
                else
                {
                    writerSettings.Encoding = Encoding.Unicode;
                    writer = XmlWriter.Create(location, writerSettings);
                    writer.WriteStartElement("OmniProject");
                }

                SerializeWhenHasSpread(content);
                success = true;
                // The writer is closed only on the success path.
                writer.Close();
            }
            catch { }

            return success;
        }
        /// <summary>
        /// Same as the bool overload, but the output goes to a new memory stream and failures
        /// propagate to the caller.
        /// </summary>
        public MemoryStream SerializeCompositToStream(OmniProject content)
        {
            var m_stream = new MemoryStream();
            bool success = false;
            var ms = content.SpreadDocument;
            writerSettings.OmitXmlDeclaration = false;
            writerSettings.ConformanceLevel = ConformanceLevel.Document;
            try
            {
                if (ms != null && ms.Length != 0)
                {
                    ms.Position = 0;
                    StreamReader sr = new StreamReader(ms);
                    var tempstr = sr.ReadToEnd();
                    var t = tempstr.Split(new[] {'>'}, 2);
                    // Unlike the bool overload, there is no fallback for an empty declaration. A
                    // malformed one throws out of this method.
                    writerSettings.Encoding = Encoding.GetEncoding(t[0].Split(new[] {'"'})[3]);
                    writer = XmlWriter.Create(m_stream, writerSettings);
                    writer.WriteStartElement("OmniProject");
                    writer.WriteRaw(t[1]);
                }
                else
                {
                    writerSettings.Encoding = Encoding.Unicode;
                    writer = XmlWriter.Create(m_stream, writerSettings);
                    writer.WriteStartElement("OmniProject");
                }
                SerializeWhenHasSpread(content);
                success = true;
                writer.Close();
            }
            catch { throw; }
            // Rewound so the caller reads from the start. With the default settings CloseOutput is
            // false, so closing the writer leaves the memory stream open.
            m_stream.Position = 0;
            return m_stream;
        }
        /// <summary>
        /// Writes only the analyses part under OmniProject, with no spreadsheet content, into a
        /// rewound memory stream in UTF-16.
        /// </summary>
        public MemoryStream SerializeCompositToStream(AnalysisProject content)
        {
            var m_stream = new MemoryStream();
            bool success = false;
            try
            {
                writerSettings.Encoding = Encoding.Unicode;
                writer = XmlWriter.Create(m_stream, writerSettings);
                writer.WriteStartElement("OmniProject");


                SerializeWhenHasSpread(content);
                success = true;
                writer.Close();
            }
            catch { throw; }
            m_stream.Position = 0;
            return m_stream;
        }

        public void Serialize(AnalysisProject analyses, Stream s)
        {
            if (writer != null)
                if (!(writer.WriteState == WriteState.Closed))
                    throw new Exception("Writer busy with previous serialization");
            // The caller's stream is written to directly and is not held in the field that the
            // finalizer closes. Ownership of the stream stays with the caller.
            writerSettings.Encoding = Encoding.Unicode;
            writer = XmlWriter.Create(s, writerSettings);
            Serialize(analyses);
        }

        /// <summary>
        /// Writes OmniProject, then Analyses, then Settings, optional LinkedParameters and one
        /// Analysis element per document, and finally closes the writer.
        /// </summary>
        private void Serialize(AnalysisProject analyses)
        {
            writer.WriteStartElement("OmniProject");
            writer.WriteStartElement("Analyses");
            SerializeObjectValue(analyses.Settings, "Settings");


            // LinkedParameters is written only when present and non-empty. Otherwise no element
            // appears for it.
            if (analyses.LinkedParameters != null && analyses.LinkedParameters.Count > 0)
                SerializeObjectValue(analyses.LinkedParameters, "LinkedParameters");

            foreach (AnalysisDocument analysis in analyses)
                Serialize(analysis);
            writer.WriteEndElement();
            writer.WriteEndElement();
            // Close ends both open elements and flushes, which must happen before the upload so
            // that the memory stream holds the complete XML.
            writer.Close();
            if (resource != null)
            {
                // Rewinds before uploading. Clearing resource afterwards stops a later disk or
                // stream run on this instance from uploading again.
                stream.Position = 0;
                resource.Upload(location.Location, stream);
                resource = null;
            }
        }


        /// <summary>
        /// Clones a dashboard by translating it to an analysis project, serializing that to memory,
        /// deserializing it in dashboard mode and translating it back.
        /// </summary>
        public DashBoard CloneDashboard(DashBoard dashboard)
        {
            ReportAnalysisTranslator translator = new ReportAnalysisTranslator();
            // Clears the Parent of the dashboard's own LinkedParameters before translation, so the
            // input dashboard is modified.
            if (dashboard.LinkedParameters != null)
                dashboard.LinkedParameters.Parent = null;
            var ap = translator.ReportToAnalysis(dashboard);
                // Replaces the instance's settings, ignore list and converter with defaults. Any
                // custom configuration given to the constructor is lost from here on.
                writerSettings = DefaultWriterSettings;
                serializerSettings = new SerializerSettings();
                converter = serializerSettings.TypeNameConverter;
                stream = new MemoryStream();
                writer = XmlWriter.Create(stream, writerSettings);
                Serialize(ap);
            
                Deserializer deserializer = new Deserializer();
                deserializer.IsDashboard = true;
                stream.Position = 0;
                // The stream is rewound above, and the deserialized list is turned back into a
                // report by the same translator.
                IReport report = translator.AnalysisToReport(deserializer.DesirializeComposite(stream));
            
            // Returns null when the translated report is not a DashBoard.
            DashBoard db = report as DashBoard;
            return db;
        }
        /// <summary>
        /// Expects OmniProject to be open already. It writes Analyses with Settings,
        /// UserGraphSettings and each document, then closes the writer, which also ends
        /// OmniProject.
        /// </summary>
        private void SerializeWhenHasSpread(AnalysisProject analyses)
        {
            writer.WriteStartElement("Analyses");
            SerializeObjectValue(analyses.Settings, "Settings");
            SerializeObjectValue(analyses.UserGraphSettings.ToArray(), "UserGraphSettings");
            foreach (AnalysisDocument analysis in analyses)
            {
                // Copies each document's Key and Group into its meta settings before writing, so
                // they are saved inside MetaDocument. The documents passed in are modified.
                analysis.Meta.Settings.SaveKey = analysis.Key;
                analysis.Meta.Settings.SaveGroupId = analysis.Group;
                Serialize(analysis);
            }
            writer.WriteEndElement();
            writer.Close();
            if (resource != null)
            {
                stream.Position = 0;
                resource.Upload(location.Location, stream);
            }
        }

        private void oldSerialize(AnalysisDocument analysis)
        {
                if (analysis.Meta.Settings.ReportType == ReportTypeEnum.Designer)
                    writeCommand = false;
                writer.WriteStartElement("Analysis");
                SerializeMeta(analysis.Meta);
                if (analysis.Meta.Settings.ReportType == ReportTypeEnum.Static)
                {
                    SerializeStructure(analysis.Query.MDX);

                    SerializeComplex(analysis.Query.Connection.ConnectionData, true, "Connection");

                    if (analysis.Query.DataSource != null)
                        SerializeStatic((OlapTable) analysis.Query.DataSource.Data);
                }
                if (analysis.Meta.Settings.ReportType == ReportTypeEnum.Designer)
                    if (analysis.Query.QueryCommand is GeneratedMdx)
                    {
                        SerializeStructure(analysis.Query.MDX);
                        SerializeStructure(analysis.Query.Connection.ConnectionData);
                    }


                writer.WriteEndElement();
        }

        /// <summary>
        /// Alternativni način cloniranja, kroz serializaciju i deserializaciju u/iz memory-tok (mezurij)
        /// </summary>
        /// <param name="ad">Original za clonu</param>
        /// <param name="cloneTable">Indikator kopeiranja podataka unutar strukture ili dispozicija sa smanjivanjem memorijski resursa (istom strukturom, bez podataka)</param>
        /// <returns>Cloniran primjerak dokumenta</returns>
        public AnalysisDocument CloneDocument(AnalysisDocument ad, bool cloneTable = false)
        {
            // Wraps the single document in a new project so that it can go through the composite
            // stream path.
            var project = new OmniProject();
            project.Add(ad);
            MemoryStream stream = SerializeCompositToStream(project);
            stream.Position = 0;
            // cloneTable tells the deserializer whether to rebuild OlapTable data. The data is
            // present in the stream only when the report is Static or one of the table flags is
            // set.
            Deserializer deserializer = new Deserializer() { DeserializeOlapTable = cloneTable };
            IList aps = deserializer.DesirializeComposite(stream);
            // Returns null when the first deserialized item is not an AnalysisDocument.
            return aps[0] as AnalysisDocument;
        }

        /// <summary>
        /// Wraps the structure's QueryStructure element in an MDX root inside a memory stream and
        /// reads it back. UTF-8 stays in writerSettings afterwards.
        /// </summary>
        public Calrivex.Lib.Olap.MDX.Generator.MdxStructure CloneMdxStructure(Calrivex.Lib.Olap.MDX.Generator.MdxStructure original)
        {
            MemoryStream memory=new MemoryStream();
            writerSettings.Encoding = Encoding.UTF8;
            writer = XmlWriter.Create(memory, writerSettings);
            writer.WriteStartElement("MDX");
            SerializeStructure(original);
            writer.WriteEndElement();
            writer.Close();
            return new Deserializer().DeserializeMdxStructure(memory);
        }
        private void Serialize(AnalysisDocument analysis)
        {
            // The writeCommand flag is set for each document, so only Designer documents omit the
            // query Command text.
            writeCommand = analysis.Meta.Settings.ReportType != ReportTypeEnum.Designer;
            // Writes, in order, the meta document, the connection, the MDX structure, optional
            // static data, the graph settings and GeoQuery.
            writer.WriteStartElement("Analysis");
            SerializeMeta(analysis.Meta);

            // A document without a connection gets no Connection element.
            if (analysis.Query.Connection != null)
                SerializeComplex(analysis.Query.Connection.ConnectionData, true, "Connection");
            
            SerializeStructure(analysis.Query.MDX);

            // Static data is written for Static reports, or when IsForStateStore or
            // SerializeOlapTable is set. The cast throws InvalidCastException if the data source
            // holds something other than an OlapTable.
            if (analysis.Meta.Settings.ReportType == ReportTypeEnum.Static ||
                IsForStateStore || SerializeOlapTable)
                if (analysis.Query.DataSource
                    != null && analysis.Query.DataSource.Data
                    != null)
                     SerializeStatic((OlapTable) analysis.Query.DataSource.Data);

            // The graph settings are written as an array. A null GeoQuery produces no element.
            SerializeObjectValue(analysis.GraphSettingsCollection.ToArray(), "GraphSettingsCollection");
            SerializeObjectValue(analysis.GeoQuery, "GeoQuery");
            writer.WriteEndElement();

        }


        public void Serialize(Report r, string fn)
        {
            // Once IsAC is set, every call to SerializeObjectValue on this instance forwards to
            // SerializeObjectValue_AC, including in later calls.
            IsAC = true;
            writer = XmlWriter.Create(fn, writerSettings);
            writer.WriteStartElement("ACDesigner");
            // Both CP2FormatLoader steps run on the report before it is written and change the
            // report passed in.
            CP2FormatLoader.ExtractQueryExceptions(r);
            CP2FormatLoader.ConvertSettings(r);
            SerializeReport(r);
            writer.WriteEndElement();
            writer.Close();
            try
            {
                // Any error while closing the held stream is ignored, including the case where no
                // stream is held.
                stream.Close();
            }
            catch { }
        }

        private void SerializeReport(Report r)
        {
            // Calls the AC writer directly, because SerializeObjectValue drops any value that is a
            // Report.
            SerializeObjectValue_AC(r, "Report");
        }

        /// <summary>
        /// Writes a Dashboard root around a Dashboard element. Because IsAC is set, the value goes
        /// through the AC path.
        /// </summary>
        internal void Serialize(DashBoard db, string fn)
        {
            IsAC = true;
            writer = XmlWriter.Create(fn, writerSettings);
            writer.WriteStartElement("Dashboard");
            SerializeObjectValue(db, "Dashboard");
            
            writer.WriteEndElement();
            writer.Close();
        }
        private void SerializeMeta(DocumentBase meta)
        {
            SerializeObjectValue(meta, "MetaDocument");
        }

        private void SerializeStatic(OlapTable data)
        {
            SerializeObjectValue(data, "StaticData");
        }

        /// <summary>
        /// Without a name, the element is called QueryStructure.
        /// </summary>
        private void SerializeStructure(object structure, string name=null)
        {
            if(name !=null)
            SerializeObjectValue(structure, name);
            else 
            SerializeObjectValue(structure, "QueryStructure");
        }


        private string space="";
        /// <summary>
        /// In AC mode, the first GeneratedMdx value named QueryCommand sets this flag. It then
        /// stays true for the instance.
        /// </summary>
        private bool querySet = false;
        private bool connectionSet = false;
        bool isProvider = false;

        /// <summary>
        /// The tests run in a fixed order and the first match wins, so a value that would satisfy
        /// several tests uses the earliest writer.
        /// </summary>
        private void SerializeObjectValue(object o, string name)
        {
            bool ne = true;
            if (ne)
            {
                // Square brackets and spaces become underscores so the name is a valid element
                // name. For example, "Sales [Q1]" becomes "Sales__Q1_".
                if (name.Contains("["))
                    name = name.Replace('[', '_').Replace(']', '_').Replace(' ', '_');
            }
            // CultureInfo and Report values are dropped without writing any element, even in AC
            // mode.
            if (o is CultureInfo) return;
            if (o is Report) return;
            if(IsAC)
            {
                SerializeObjectValue_AC(o,name);
                return;
            }

            // A null value writes nothing at all, so the property is simply absent from the
            // output.
            if (o == null) return;

            if (TypeSorter.IsSimple(o))
                SerializeSimple(o, name);
            else if (TypeSorter.IsEnum(o))
                SerializeEnum(o as Enum, name);
            else if (TypeSorter.IsColor(o))
                SerializeColor(o as SimpleColor, name);
            else if (TypeSorter.IsSystemColor(o))
                SerializeSystemColor((Color) o, name);
            else if (TypeSorter.IsFont(o))
                SerializeFont(o as SimpleFont, name);
            else if (TypeSorter.IsAlignment(o))
                SerializeAlignment(o as ContentAlignmentEx, name);
            else if (TypeSorter.IsGenericConfiguration(o))
                SerializeGenericConfiguration(o as GenericConfiguration, name);
            else if (TypeSorter.IsCollection(o))
                SerializeCollection(o, name);
            else if (TypeSorter.IsDictionary(o))
                SerializeDictionary(o, name);
            else if (TypeSorter.IsDataTable(o))
                SerializeDataTable(o as DataTable, name);
            else if (TypeSorter.IsArray(o))
                SerializeArray(o as Array, name);
            else if (TypeSorter.IsGeneratorElement(o))
                SerializeGeneratorElement((IGeneratorElement) o, name);
            else if (TypeSorter.IsComplex(o))
                SerializeComplex(o, true, name);
        }

        /// <summary>
        /// AC-mode dispatcher. It skips more kinds of value than SerializeObjectValue, omits
        /// zero-valued numbers, and walks complex objects through SerializeComplex_AC.
        /// </summary>
        private void SerializeObjectValue_AC(object o, string name)
        {
            x++;
            if (o == null) return;
            // When the name arrives through SerializeObjectValue, its brackets have already been
            // replaced, so this replacement only affects names passed in directly.
            if (name.Contains("["))
                name = "XXX";
            // Properties named Exception are left out of AC output.
            if (name == "Exception") return;
            if (name == "BackColor1")
                Console.WriteLine();
            // Layout and culture objects produce no element in AC mode.
            if (o is SimpleLayout || o is CultureInfo)
                return;
            {
                // A GeneratedMdx named QueryCommand produces no element in either branch. The
                // first occurrence only sets querySet.
                if (o.GetType() == typeof (GeneratedMdx) && name == "QueryCommand")
                {
                    if (querySet)
                        return;
                    querySet = true;
                }
                else if (TypeSorter.IsSimple(o) && !IsDefault(o))
                    SerializeSimple(o, name);
                else
                {
                        // Non-simple values reach this point, and so do simple values equal to
                        // their zero. Data sources, QueryStructure and OlapTable are left out of
                        // AC output.
                        if (TypeSorter.IsDataSource(o) 
                            || o.GetType() == typeof(QueryStructure)
                            || o.GetType() == typeof(OlapTable))
                            return;
                        // Uses the same order as SerializeObjectValue, except that complex objects
                        // go to SerializeComplex_AC.
                        if (TypeSorter.IsEnum(o))
                            SerializeEnum(o as Enum, name);
                        else if (TypeSorter.IsColor(o))
                            SerializeColor(o as SimpleColor, name);
                        else if (TypeSorter.IsSystemColor(o))
                            SerializeSystemColor((Color) o, name);
                        else if (TypeSorter.IsFont(o))
                            SerializeFont(o as SimpleFont, name);
                        else if (TypeSorter.IsAlignment(o))
                            SerializeAlignment(o as ContentAlignmentEx, name);
                        else if (TypeSorter.IsGenericConfiguration(o))
                            SerializeGenericConfiguration(o as GenericConfiguration, name);
                        else if (TypeSorter.IsCollection(o))
                            SerializeCollection(o, name);
                        else if (TypeSorter.IsDictionary(o))
                            SerializeDictionary(o, name);
                        else if (TypeSorter.IsDataTable(o))
                            SerializeDataTable(o as DataTable, name);
                        else if (TypeSorter.IsArray(o))
                            SerializeArray(o as Array, name);
                        else if (TypeSorter.IsGeneratorElement(o))
                            SerializeGeneratorElement((IGeneratorElement) o, name);
                        else if (TypeSorter.IsComplex(o))
                            SerializeComplex_AC(o, true, name);
                }
            }
        }

        /// <summary>
        /// Writes an empty element with "vt" and "v". Numeric types use the invariant culture, so a
        /// double 1234.5 is written as "1234.5" even under a culture that uses a decimal comma.
        /// </summary>
        private void SerializeSimple(object o, string name)
        {
            counterX++;
            if(counterX == 10000)
            {
                counterX = 0;
            }
            writer.WriteStartElement(name);
            writer.WriteAttributeString("vt", converter.ConvertToTypeName(o.GetType()));
            // Switches on the short type name. Any type not listed falls to its own ToString,
            // which follows the current culture where it applies.
            var str = o.GetType().Name;
            switch (str)
            {
                case "Double":   writer.WriteAttributeString("v", ((double)o).ToString(CultureInfo.InvariantCulture)); break;   
                case "Int16":    writer.WriteAttributeString("v", ((short)o).ToString(CultureInfo.InvariantCulture)); break;  
                case "Decimal":  writer.WriteAttributeString("v", ((decimal)o).ToString(CultureInfo.InvariantCulture)); break;  
                case "Int64":    writer.WriteAttributeString("v", ((long)o).ToString(CultureInfo.InvariantCulture)); break; 
                case "Int32":    writer.WriteAttributeString("v", ((int)o).ToString(CultureInfo.InvariantCulture)); break;  
                case "UInt16":   writer.WriteAttributeString("v", ((ushort)o).ToString(CultureInfo.InvariantCulture)); break;  
                case "UInt32":   writer.WriteAttributeString("v", ((uint)o).ToString(CultureInfo.InvariantCulture)); break;  
                case "UInt64":   writer.WriteAttributeString("v", ((ulong)o).ToString(CultureInfo.InvariantCulture)); break;  
                case "uint":     writer.WriteAttributeString("v", ((uint)o).ToString(CultureInfo.InvariantCulture)); break;  
                case "ushort":   writer.WriteAttributeString("v", ((ushort)o).ToString(CultureInfo.InvariantCulture)); break;  
                case "Single":   writer.WriteAttributeString("v", ((float)o).ToString(CultureInfo.InvariantCulture)); break;
                case "DBNull":   writer.WriteAttributeString("v", ((DBNull)o).ToString(CultureInfo.InvariantCulture)); break;

                default: writer.WriteAttributeString("v", o.ToString()); break;
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the enum's ToString text. A flags value combines names as "A, B", and a value
        /// with no defined name is written as its number.
        /// </summary>
        private void SerializeEnum(Enum o, string name)
        {
            writer.WriteStartElement(name);
            writer.WriteAttributeString("vt", converter.ConvertToTypeName(o.GetType()));
            writer.WriteAttributeString("v", o.ToString());
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes ARGB as eight hex digits. For example, A=255, R=16, G=32, B=0 gives "FF102000".
        /// </summary>
        private void SerializeColor(SimpleColor o, string name)
        {
            writer.WriteStartElement(name);
            writer.WriteAttributeString("vt", converter.ConvertToTypeName(o.GetType()));
            writer.WriteAttributeString("v", string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", o.A ,o.R ,o.G, o.B));
            writer.WriteEndElement();
        }

        /// <summary>
        /// A System.Drawing.Color is stored only as ARGB hex in the same format, so a named colour
        /// keeps its value but not its name. For example, Color.Red gives "FFFF0000".
        /// </summary>
        private void SerializeSystemColor(Color o, string name)
        {
            writer.WriteStartElement(name);
            writer.WriteAttributeString("vt", converter.ConvertToTypeName(o.GetType()));
            writer.WriteAttributeString("v", string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", o.A, o.R, o.G, o.B));
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes six fields separated by " | ". Only the size is forced to the invariant culture,
        /// so 10.5 is written as "10.5". The other fields use their default text.
        /// </summary>
        private void SerializeFont(SimpleFont o, string name)
        {
            var size = o.FontSize.ToString(CultureInfo.InvariantCulture);
            writer.WriteStartElement(name);
            writer.WriteAttributeString("vt", converter.ConvertToTypeName(o.GetType()));
            writer.WriteAttributeString("v", string.Format("{0} | {1} | {2} | {3} | {4} | {5}",
                                                           o.FontFamily,
                                                           size,
                                                           o.FontStretch,
                                                           o.FontWeight,
                                                           o.FontStyle,
                                                           o.FontSizeInPixels));
            writer.WriteEndElement();
        }

        /// <summary>
        /// Converts to System.Drawing ContentAlignment and records that type in "vt", so a reader
        /// sees ContentAlignment rather than ContentAlignmentEx.
        /// </summary>
        private void SerializeAlignment(ContentAlignmentEx o, string name)
        {
            ContentAlignment ca = o.ToContentAlignment();
            writer.WriteStartElement(name);
            writer.WriteAttributeString("vt", converter.ConvertToTypeName(typeof(ContentAlignment)));
            writer.WriteAttributeString("v", ca.ToString());
            writer.WriteEndElement();
        }



        private void SerializeArray(Array o, string name)
        {
            // Only one-dimensional arrays are accepted. Any other rank throws before any element
            // is written.
            if (o.Rank != 1)
                throw new Exception("Serializer: can only serialize arrays of rank 1.");
            writer.WriteStartElement(name);
            writer.WriteAttributeString("vt", converter.ConvertToTypeName(o.GetType()));
            // "c" records the full length, but null elements write nothing. For example, an array
            // of three with one null gives c="3" and two Item children.
            writer.WriteAttributeString("c", o.GetLength(0).ToString(CultureInfo.InvariantCulture));
            foreach (object element in o)
                SerializeObjectValue(element, "Item");
            writer.WriteEndElement();
        }

        private void SerializeGenericConfiguration(GenericConfiguration cfg, string name)
        {
            int nonCData = 0;
            // A configuration with no values writes nothing, not even an empty element.
            if (cfg.Values.Count < 1)
                return;
            writer.WriteStartElement(name);
            writer.WriteAttributeString("vt", converter.ConvertToTypeName(cfg.GetType()));
            // Presentation styles also carry their identification key in an "id" attribute.
            if(cfg is IPresentationStyle)
                writer.WriteAttributeString("id",cfg.Identification.Key);
            var olist = new List<CalrivexKVP>();
            foreach (var kvp in cfg.Values)
            {
                // The type test uses exact equality, so only a MetaQuery itself, and not a
                // subclass, has its Command written as CDATA.
                if(cdataProperties.Any(p=> p.PropertyName ==kvp.Key && cfg.GetType()==p.PropertyClass))
                {
                    // Command is omitted when writeCommand is false, which is the case for
                    // Designer documents.
                    if (kvp.Key != "Command" || writeCommand)
                        SerializeCData(kvp.Value, kvp.Key);
                }
                else
                {
                    olist.Add(new CalrivexKVP(kvp.Key, kvp.Value));
                    nonCData++;
                }
            }
            // The remaining pairs are collected into a list and written as Items through the
            // collection path.
            SerializeObjectValue(olist, "Items");
            writer.WriteEndElement();
        }

        private void SerializeKeyValuePairs(object o, string key)
        {
            
        }

        private void SerializeCollection(object o, string name)
        {
            // The element is written in both branches. The type is always recorded, and any public
            // properties are written before the items. Empty or non-enumerable collections produce an
            // element with no Item children.
            var enuma = o is IEnumerable ? ((IEnumerable)o).Cast<object>() : null;
            // Count() enumerates the sequence once before the foreach enumerates it again, so the
            // collection must yield the same items both times.
            if (enuma!=null && enuma.Count()>0)
            {
                writer.WriteStartElement(name);
                writer.WriteAttributeString("vt", converter.ConvertToTypeName(o.GetType()));
                // Public properties are written into the same element without a wrapper.
                // PropetyNotIgnored excludes Capacity for collections.
                if (TypeSorter.IsComplex(o))
                    SerializeComplex(o, false, name);
                foreach (object item in enuma)
                    SerializeObjectValue(item, "Item");
                writer.WriteEndElement();
            }
            else
            {
                writer.WriteStartElement(name);
                writer.WriteAttributeString("vt", converter.ConvertToTypeName(o.GetType()));
                if (TypeSorter.IsComplex(o))
                    SerializeComplex(o, false, name);
                writer.WriteEndElement();
            }
        }

        private void SerializeDictionary(object o, string name)
        {
            writer.WriteStartElement(name);
            writer.WriteAttributeString("vt", converter.ConvertToTypeName(o.GetType()));
            // Uses reflection to find a parameterless GetEnumerator, MoveNext and Current, so it
            // works on any type that exposes them.
            MethodInfo getEnumMethod = o.GetType().GetMethod("GetEnumerator", new Type[0]);
            object enumerator = getEnumMethod.Invoke(o, new Type[0]);
            MethodInfo enumMoveNextMethod = enumerator.GetType().GetMethod("MoveNext", new Type[0]);
            PropertyInfo enumCurrentProperty = enumerator.GetType().GetProperty("Current");
            // A MoveNext result that is not a bool ends the loop, the same as false.
            while (enumMoveNextMethod.Invoke(enumerator, new Type[0]) as bool? ?? false)
            {
                writer.WriteStartElement("Item");
                // Each entry must expose Key and Value properties, as KeyValuePair and
                // DictionaryEntry do. Each is written under its own element name inside Item.
                object kvp = enumCurrentProperty.GetValue(enumerator, null);
                PropertyInfo key = kvp.GetType().GetProperty("Key");
                PropertyInfo value = kvp.GetType().GetProperty("Value");
                SerializeObjectValue(key.GetValue(kvp, null), "Key");
                SerializeObjectValue(value.GetValue(kvp, null), "Value");
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// The root element takes the runtime type's short name. For example, an OlapConnectionData
        /// is written as an OlapConnectionData element.
        /// </summary>
        public void Serialize(Object o, string path)
        {
            writer = XmlWriter.Create(path, writerSettings);
            SerializeComplex(o, true, o.GetType().Name);
            writer.Close();
        }

        public void SerializeConnection(object o, string path)
        {
            var cd = o as IConnectionData;
            // Unless SerializeCredentials is set, the three known connection types are copied with
            // Username and Password set to null, so the caller's object keeps its credentials.
            // Other IConnectionData types are written unchanged.
            if (!SerializeCredentials)
            {

                if (o is OlapConnectionData)
                {
                    var oco = o as OlapConnectionData;
                    cd = new OlapConnectionData
                             {
                                 Caption = oco.Caption,
                                 ConnectionName = oco.ConnectionName,
                                 ConnectionType = oco.ConnectionType,
                                 Cube = oco.Cube,
                                 Database = oco.Database,
                                 DataSourceInfo = oco.DataSourceInfo,
                                 Description = oco.Description,
                                 ExecutionType = oco.ExecutionType,
                                 ExplicitConnectionString = oco.ExplicitConnectionString,
                                 Identification = oco.Identification,
                                 Key = oco.Key,
                                 Location = oco.Location,
                                 LocationType = oco.LocationType,
                                 Password = null,
                                 Server = oco.Server,
                                 ServerType = oco.ServerType,
                                 Uri = oco.Uri,
                                 UseExplicitConnectionString = oco.UseExplicitConnectionString,
                                 UseIntegratedSecurity = oco.UseIntegratedSecurity,
                                 Username = null
                             };
                }
                else if (o is SoapConnectionData)
                {
                    var soap = o as SoapConnectionData;
                    cd = new SoapConnectionData
                             {
                                 AnalysisName = soap.AnalysisName,
                                 Caption = soap.Caption,
                                 Catalog = soap.Catalog,
                                 ConnectionName = soap.ConnectionName,
                                 ConnectionString = soap.ConnectionString,
                                 Cube = soap.Cube,
                                 Database = soap.Database,
                                 DataSourceInfo = soap.DataSourceInfo,
                                 Description = soap.Description,
                                 ExecutionType = soap.ExecutionType,
                                 Identification = soap.Identification,
                                 Key = soap.Key,
                                 Location = soap.Location,
                                 LocationType = soap.LocationType,
                                 Password = null,
                                 Proxy = soap.Proxy,
                                 ServerName = soap.ServerName,
                                 ServerType = soap.ServerType,
                                 Uri = soap.Uri,
                                 UseExplicitConnectionString = soap.UseExplicitConnectionString,
                                 Username = null
                             };
                }
                else if (o is MicrosoftSqlConnectionData)
                {
                    var sql = o as MicrosoftSqlConnectionData;
                    cd = new MicrosoftSqlConnectionData
                             {
                                 Caption = sql.Caption,
                                 Database = sql.Database,
                                 Description = sql.Description,
                                 ExecutionType = sql.ExecutionType,
                                 ExplicitConnectionString = sql.ExplicitConnectionString,
                                 Identification = sql.Identification,
                                 Key = sql.Key,
                                 Location = sql.Location,
                                 LocationType = sql.LocationType,
                                 Password = null,
                                 Server = sql.Server,
                                 ServerType = sql.ServerType,
                                 UseExplicitConnectionString = sql.UseExplicitConnectionString,
                                 UseIntegratedSecurity = sql.UseIntegratedSecurity,
                                 Username = null
                             };
                }
            }
            // The possibly stripped copy is written to the file under a Connection root.
            writer = XmlWriter.Create(path, writerSettings);
            SerializeComplex(cd, true, "Connection");
            writer.Close();
        }

        /// <summary>
        /// Works like the file overload, but returns the XML text instead of writing a file.
        /// </summary>
        public string SerializeConnection(object o)
        {
            var cd = o as IConnectionData;
            if (!SerializeCredentials)
            {

                if (o is OlapConnectionData)
                {
                    var oco = o as OlapConnectionData;
                    cd = new OlapConnectionData
                    {
                        Caption = oco.Caption,
                        ConnectionName = oco.ConnectionName,
                        ConnectionType = oco.ConnectionType,
                        Cube = oco.Cube,
                        Database = oco.Database,
                        DataSourceInfo = oco.DataSourceInfo,
                        Description = oco.Description,
                        ExecutionType = oco.ExecutionType,
                        ExplicitConnectionString = oco.ExplicitConnectionString,
                        Identification = oco.Identification,
                        Key = oco.Key,
                        Location = oco.Location,
                        LocationType = oco.LocationType,
                        Password = null,
                        Server = oco.Server,
                        ServerType = oco.ServerType,
                        Uri = oco.Uri,
                        UseExplicitConnectionString = oco.UseExplicitConnectionString,
                        UseIntegratedSecurity = oco.UseIntegratedSecurity,
                        Username = null
                    };
                }
                else if (o is SoapConnectionData)
                {
                    var soap = o as SoapConnectionData;
                    cd = new SoapConnectionData
                    {
                        AnalysisName = soap.AnalysisName,
                        Caption = soap.Caption,
                        Catalog = soap.Catalog,
                        ConnectionName = soap.ConnectionName,
                        ConnectionString = soap.ConnectionString,
                        Cube = soap.Cube,
                        Database = soap.Database,
                        DataSourceInfo = soap.DataSourceInfo,
                        Description = soap.Description,
                        ExecutionType = soap.ExecutionType,
                        Identification = soap.Identification,
                        Key = soap.Key,
                        Location = soap.Location,
                        LocationType = soap.LocationType,
                        Password = null,
                        Proxy = soap.Proxy,
                        ServerName = soap.ServerName,
                        ServerType = soap.ServerType,
                        Uri = soap.Uri,
                        UseExplicitConnectionString = soap.UseExplicitConnectionString,
                        Username = null
                    };
                }
                else if (o is MicrosoftSqlConnectionData)
                {
                    var sql = o as MicrosoftSqlConnectionData;
                    cd = new MicrosoftSqlConnectionData
                    {
                        Caption = sql.Caption,
                        Database = sql.Database,
                        Description = sql.Description,
                        ExecutionType = sql.ExecutionType,
                        ExplicitConnectionString = sql.ExplicitConnectionString,
                        Identification = sql.Identification,
                        Key = sql.Key,
                        Location = sql.Location,
                        LocationType = sql.LocationType,
                        Password = null,
                        Server = sql.Server,
                        ServerType = sql.ServerType,
                        UseExplicitConnectionString = sql.UseExplicitConnectionString,
                        UseIntegratedSecurity = sql.UseIntegratedSecurity,
                        Username = null
                    };
                }
            }
            MemoryStream memory = new MemoryStream();
            writer = XmlWriter.Create(memory, writerSettings);
            SerializeComplex(cd, true, "Connection");
            writer.Close();
            memory.Position = 0;
            // The writer is closed and the stream rewound, so the whole document is read back as a
            // string.
            return new StreamReader(memory).ReadToEnd();
        }

        /// <summary>
        /// Writes an object as its readable, writable, non-ignored public instance properties. With
        /// writeCapsule false, the properties go into an element the caller has already opened.
        /// </summary>
        private void SerializeComplex(object o, bool writeCapsule, string name)
        {


            var type = o.GetType();

            var properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
            if (writeCapsule)
            {
                writer.WriteStartElement(name);
                
                writer.WriteAttributeString("vt", converter.ConvertToTypeName(type));
                // A DateTime has no writable property, so its value is written in "v" as
                // round-trip text.
                if (type == typeof (DateTime))
                    writer.WriteAttributeString("v", ((DateTime)o).ToString("o", CultureInfo.InvariantCulture));
            }


            // The val field of an OlapValue is written as Value before the properties.
            if (type == typeof (OlapValue))
            {
                    SerializeObjectValue(((OlapValue)o).val, "Value");
            }



            // Properties are written in reflection order. Each value goes back through the
            // dispatcher, so nested objects recurse.
            foreach (var property in properties)
            {
                if (PropetyNotIgnored(o, property))
                    SerializeObjectValue(property.GetValue(o, null), property.Name);
            }
            if (writeCapsule)
                writer.WriteEndElement();
        }

        /// <summary>
        /// AC counterpart of SerializeComplex. The only differences are that it reads the OlapValue
        /// field through reflection and does not write the DateTime value.
        /// </summary>
        private void SerializeComplex_AC(object o, bool writeCapsule, string name)
        {
            var type = o.GetType();

            var properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public);

            int lnth = properties.Length;
            if (writeCapsule)
            {
                writer.WriteStartElement(name);

                writer.WriteAttributeString("vt", converter.ConvertToTypeName(type));
            }

            if (type == typeof (OlapValue))
            {
                // Reads the non-public instance field val by reflection.
                var fa =
                    type.GetField("val",BindingFlags.NonPublic | BindingFlags.Instance);
                SerializeObjectValue(fa.GetValue(o), "Value");
            }

            for (int i = lnth, j = 0; j < i; j++)
            {
                if (properties[j] == null)
                {    
                    break;
                }
                PropertyInfo property = properties[j];
                if(j == 39)
                    property = properties[j];
                if (PropetyNotIgnored(o, property))
                    SerializeObjectValue(property.GetValue(o, null), property.Name);
            }

            if (writeCapsule)
                writer.WriteEndElement();
        }

        private void SerializeDataTable(DataTable dt, string name)
        {
            writer.WriteStartElement(name);
            writer.WriteAttributeString("vt", converter.ConvertToTypeName(dt.GetType()));
            // The table's own public properties are written before its columns and rows.
            if (TypeSorter.IsComplex(dt))
                SerializeComplex(dt, false, name);

            foreach (DataColumn dc in dt.Columns)
            {
                // Each column is wrapped in a ColumnSubstitute and written under the name
                // StaticDataColum.
                var columnData = new ColumnSubstitute();
                columnData.DataColumn = dc;
                SerializeObjectValue(columnData, "StaticDataColum");
            }
            foreach (DataRow dr in dt.Rows)
            {
                // Each row is written as its ItemArray, which gives an array element with a count
                // and one Item per cell. A DBNull cell is an object, not null, so it is dispatched
                // like any other value.
                SerializeObjectValue(dr.ItemArray, "StaticDataRow");
            }


            writer.WriteEndElement(); // </DataTable>
        }

        private void SerializeCData(object o, string name)
        {
            writer.WriteStartElement(name);
            writer.WriteAttributeString("vt", converter.ConvertToTypeName(o.GetType()));
            // CDATA keeps the text unescaped, so query text with angle brackets stays as written.
            writer.WriteCData(o.ToString());
            writer.WriteEndElement();
        }

        private void SerializeGeneratorElement(IGeneratorElement ge, string name)
        {
            writer.WriteStartElement(name);
            writer.WriteAttributeString("vt", converter.ConvertToTypeName(ge.GetType()));

            IPID value;
            // When the cache already holds this element, only "vt" and "id" are written, with no
            // content.
            if (MyTryGetValue(generatorElementsCache, ge, out value))
            {
                 writer.WriteAttributeString("id", value.Key);
            }
            else
            {
                // The id comes from the element's own identification when it has one. Otherwise a
                // new PID supplies it.
                if (ge is IOID)
                    value = (ge as IOID).Identification;
                else
                    value = new PID();
                writer.WriteAttributeString("id", value.Key);
                // The element is cached before its properties are written, so a reference back to
                // it from inside its own properties writes only the id and the recursion ends.
                MyAdd(generatorElementsCache, ge, value);
                SerializeComplex(ge, false, name);
            }
            writer.WriteEndElement();
        }


       
        /// <summary>
        /// A property is written only if it lacks the ignore attribute, is readable and writable,
        /// and no ignore entry matches its declaring class or a base class. Two more exclusions
        /// follow.
        /// </summary>
        private bool PropetyNotIgnored(object o, PropertyInfo property)
        {


            foreach (var attrib in property.CustomAttributes)
                if(attrib.AttributeType==typeof(Calrivex.Meta.CalrivexIgnorePropertyAttribute))
                    return false;


            // Two more exclusions apply. Capacity is skipped on collections. On an OlapTable,
            // every property whose name also exists on DataTable is skipped, so only the table's
            // additional properties are written.
            var propertiesToIgnore = serializerSettings.PropertiesToIgnore;
            return 
                property.CanRead &&
                property.CanWrite && 
                ! propertiesToIgnore.Any( p => p.PropertyClass.IsAssignableFrom(o.GetType()) && p.PropertyName == property.Name) &&
                (
                !TypeSorter.IsCollection(o) || !(property.Name == "Capacity")) &&
                                             (!(o.GetType() == typeof (OlapTable)) ||
                                              !typeof(DataTable).GetProperties(BindingFlags.Public|BindingFlags.Instance).Any(p=>p.Name == property.Name)); ;
        }

        /// <summary>
        /// Used by AC mode to omit zero-valued numbers. For example, a double 0.0 returns true and
        /// 0.5 returns false.
        /// </summary>
        private bool IsDefault(object o)
        {
            var type = o.GetType();
            if (type == typeof(Int32) && (Int32)o == default(Int32))
                return true;
            if (type == typeof(decimal) && (decimal)o == default(decimal))
                return true;
            if (type == typeof(double) && (double)o == default(double))
                return true;
            if (type == typeof(float) && (float)o == default(float))
                return true;
            if (type == typeof(Int64) && (Int64)o == default (Int64))
                return true;
            if (type == typeof(string) && (string)o == default(string))
                return true;
            if (type == typeof(Int16) && (Int16)o == default(Int16))
                return true;
            if (type == typeof(DBNull) && (DBNull)o == default(DBNull))
                return true;
            return false;
        }

        #region Pomoćne met

        // Substitucija za metodu dictionary.TryGetValue(IGE,IType,IPID)
        private bool MyTryGetValue(Dictionary<KeyValuePair<IGeneratorElement, Type>, IPID> dictionary, IGeneratorElement key, out IPID value)
        {
            // Scans every entry, matching on the same runtime type and the element's own Equals.
            // Each lookup is linear in the cache size and walks the entries twice on a hit.
            if (dictionary.Any(kvp => key.GetType() == kvp.Key.Value && key.Equals(kvp.Key.Key)))
            {
                value = dictionary.First(kvp => key.GetType() == kvp.Key.Value && key.Equals(kvp.Key.Key)).Value;
                return true;
            }
            value = null;
            return false;
        }

        // Substitucija za metodu dictionary.Add(IGE,IType,IPID)
        private void MyAdd(Dictionary<KeyValuePair<IGeneratorElement, Type>, IPID> dictionary, IGeneratorElement key, IPID value)
        {
            // Dictionary.Add throws on a duplicate key. The only caller adds after MyTryGetValue
            // has missed.
            dictionary.Add(new KeyValuePair<IGeneratorElement, Type>(key, key.GetType()), value);
        }
        #endregion


        public OlapTable CloneOlapTable(OlapTable table)
        {
            OlapTable t = new OlapTable();
            // DataTable.Copy copies the structure and the rows. HeaderRowCount is then set from
            // the source table.
            t = (OlapTable)table.Copy();
            t.HeaderRowCount = table.HeaderRowCount;
            return t;
        }




        internal QueryStructure CloneQueryStructure(QueryStructure queryStructure)
        {
            // The stream is stored in the field the finalizer closes.
            stream = new MemoryStream();
            writer = XmlWriter.Create(stream, writerSettings);
            SerializeComplex(queryStructure, true, "QS");
            // Flush, rather than Close, leaves the writer open. A later Serialize(AnalysisProject,
            // ...) on this instance therefore stops at its busy check.
            writer.Flush();
            stream.Position = 0;
            Deserializer deserializer = new Deserializer();

            return deserializer.DeserializeQueryStructure(stream);
        }

        /// <summary>
        /// Once true, it stays true for the instance and routes all dispatching through the AC
        /// writers.
        /// </summary>
        bool IsAC = false;
        int x = 0;
    bool makni = false; //samo debug
        int counterX = 0;
        /// <summary>
        /// When false, which is the default, SerializeConnection writes copies with the user name
        /// and password set to null.
        /// </summary>
        public bool SerializeCredentials=false;
    }
}
