using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Drawing; //for font and color
using System.Xml;
using System.Xml.Linq;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;

using Independentsoft.Webdav;

using Calrivex.Lib;
using Calrivex.Lib.Layout;

using Calrivex.Lib.Configuration;
using Calrivex.Lib.CP3;

using Calrivex.Lib.Factory;

using Calrivex.Lib.Olap;
using Calrivex.Lib.Olap.MDX.Generator;
using Calrivex.Lib.Olap.Mdx;
using Calrivex.Lib.Olap.Mdx.Parameters;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Structure;

using Calrivex.Lib.Map;

using Calrivex.Lib.Objects;
using Calrivex.Lib.Core;
using Calrivex.Lib.Compatibility;

using Calrivex.Meta.Document;

namespace Calrivex.XmlSerialization
{
    /// <summary>
    /// Serialization and deserialization.
    /// </summary>
    public class Deserializer
    {
        public bool DeserializeOlapTable = false;
        public bool IsForStoreState = false;

        /// <summary>
        /// the reader settings
        /// </summary>
        private System.Xml.XmlReaderSettings readerSettings;
        /// <summary>
        /// the serializer settings
        /// </summary>
        private SerializerSettings serializerSettings;
        /// <summary>
        /// the parser context
        /// </summary>
        private System.Xml.XmlParserContext parserContext;
        
        /// <summary>
        /// the reader stack
        /// </summary>
        private Stack<System.Xml.XmlReader> readerStack;

        /// <summary>
        /// interface for type to name transformation
        /// </summary>
        private ITypeNameConverter converter;

        /// <summary>
        /// the object stream
        /// </summary>
        private Stream stream;

        /// <summary>
        /// the skeleton cache
        /// </summary>
        private Dictionary<KeyValuePair<string, System.Type>, IGeneratorElement> generatorElementsCache
            = new Dictionary<KeyValuePair<string, System.Type>, IGeneratorElement>();
        /// <summary>
        /// the simple types
        /// </summary>
        private List<System.Type> simpleTypes = new List<System.Type>()
        {
            typeof(int),
            typeof(bool),
            typeof(decimal),
            typeof(double),
            typeof(float),
            typeof(long),
            typeof(string)
        };

        public bool IsDashboard = false;
        private bool IsAC = false;
        Calrivex.Lib.CP3.Report r = null;
        private string space = "";

        /// <summary>
        /// Two parameter constructor
        /// </summary>
        /// <param name="readerSettings">the reader settings</param>
        /// <param name="parserContext">the parser context</param>
        public Deserializer(System.Xml.XmlReaderSettings readerSettings, System.Xml.XmlParserContext parserContext)
        {
            this.readerSettings = readerSettings;
            this.parserContext = parserContext;
            serializerSettings = new SerializerSettings();
            converter = serializerSettings.TypeNameConverter;
        }

        /// <summary>
        /// one parameter constructor sets the parserContext to its default value
        /// </summary>
        /// <param name="readerSettings"></param>
        public Deserializer(System.Xml.XmlReaderSettings readerSettings)
            : this(readerSettings, DefaultParserContext)
        {
        }

        /// <summary>
        /// one parameter constructor sets the readerSettings to their default values
        /// </summary>
        /// <param name="parserContext"></param>
        public Deserializer(System.Xml.XmlParserContext parserContext)
            : this(DefaultReaderSettings, parserContext)
        {
        }

        /// <summary>
        /// the zero parameter constructor sets the readerSettings and parserContext to their default values
        /// </summary>
        public Deserializer()
            : this(DefaultReaderSettings, DefaultParserContext)
        {
        }

        ~Deserializer()
        {
            if (stream != null) stream.Close();
        }

        /// <summary>
        /// the default reader settings
        /// </summary>
        public static XmlReaderSettings DefaultReaderSettings
        {
            get
            {
                return new XmlReaderSettings()
                {
                    IgnoreWhitespace = true
                };
            }
        }
        /// <summary>
        /// the default parser context
        /// </summary>
        public static XmlParserContext DefaultParserContext
        {
            get
            {
                return new XmlParserContext(null, null, "", XmlSpace.None, Encoding.Unicode);
            }
        }

        /// <summary>
        /// Deserialize an Analysis from xml
        /// </summary>
        /// <param name="location">location of the object to deserialize</param>
        /// <returns>the restored analysis</returns>
        public AnalysisProject Deserialize(IDocumentInformation location)
        {
            if (readerStack != null)
                if (readerStack.Count > 0)
                    throw new Exception("Reader(s) busy with previous deserialization");

            Resource resource;
            //get a stream to deserialize from
            switch (location.LocationType)
            {
                case LocationTypeEnum.Disk:
                    stream = new FileStream(location.Location, FileMode.Open);
                    break;
                case LocationTypeEnum.WebDAV:
                    resource = DirectoryWalker.WebDavInit(location);
                    stream = resource.GetInputStream();
                    break;
            }
            //get an XML reader
            XmlReader xmlReader = System.Xml.XmlReader.Create(stream, readerSettings, parserContext);
            //create an xml reader stack used to deserialize nodes
            readerStack = new Stack<XmlReader>();
            readerStack.Push(xmlReader);
            return Deserialize();
        }

        /// <summary>
        /// Deserialize Analyses contained in a project from a xml structure
        /// </summary>
        /// <param name="s">the stream to deserialize</param>
        /// <returns>a Project with all the contained saveanalyses objects</returns>
        public AnalysisProject Deserialize(System.IO.Stream s)
        {
            if (readerStack != null)
                if (readerStack.Count > 0)
                    throw new Exception("Reader(s) busy with previous deserialization");

            //get a stream to deserialize from
            stream = s;
            //get an XML reader
            stream.Position = 0;
            XmlReader xmlReader = System.Xml.XmlReader.Create(stream, readerSettings, parserContext);
            //create an xml reader stack used to deserialize nodes
            readerStack = new Stack<XmlReader>();
            readerStack.Push(xmlReader);
            return Deserialize();
        }
        /// <summary>
        /// Deserialize Analyses contained in a project from a xml structure
        /// </summary>
        /// <returns>a Project with all the contained saveanalyses objects</returns>
        private AnalysisProject Deserialize()
        {
            XmlReader reader = readerStack.Peek();
            AnalysisProject result = null;
            if (check() && reader.LocalName == "Analyses")//enclosing element
            {
                //generate the project
                result = new AnalysisProject();
                while (reader.Read())
                {
                    if (reader.Name == "Settings" && check())
                    {
                        readerStack.Push(reader.ReadSubtree());
                        result.Settings = (DocumentSettings)GetPropertyValue(typeof(DocumentSettings));
                        readerStack.Pop().Close();
                    }
                    else if (reader.Name == "Analysis" && check())
                    {
                        do
                        {
                            readerStack.Push(reader.ReadSubtree());
                            result.Add(DeserializeAnalysis());
                            readerStack.Pop().Close();
                        } while (reader.ReadToFollowing("Analysis") && check());//do not read if the reader ends
                    }
                }
                //project now has all the analyses loaded
                //we must now load parameters
                //then link the parameters with the queries that use them
                AnalysisDocumentHelperFunctions.LinkParameters(result);

            }
            stream.Close();
            readerStack.Clear();
            reader.Close();
            return result;
        }
        /// <summary>
        /// Deserialize Omni, That is Analyses contained in a project from a xml structure.
        /// This includes a spreadsheet related to analyses and other building objects for a document which represents 
        /// a report.
        /// </summary>
        /// <returns><see cref="OmniProject"/> as a kind of Project, but with all the contained saveanalyses objects, 
        /// a generated spreadsheet and other building blocks for a HTML document.</returns>
        private OmniProject DeserializeOmniProject()
        {
            XmlReader reader = readerStack.Peek();
            OmniProject result = null;
            if (check() && reader.LocalName == "Analyses")//enclosing element
            {
                //generate the project
                result = new OmniProject();
                while (reader.Read())
                {
                    if (reader.Name == "UserGraphSettings")
                    {
                        result.UserGraphSettings = ((UserGraphSettings[])GetPropertyValue(typeof(UserGraphSettings[]))).ToList();
                    }

                    if (reader.Name == "Settings" && check())
                    {
                        readerStack.Push(reader.ReadSubtree());
                        result.Settings = (DocumentSettings)GetPropertyValue(typeof(DocumentSettings));
                        readerStack.Pop().Close();
                    }
                    if (reader.Name == "LinkedParameters")
                    {
                        result.LinkedParameters = (QueryParameters)GetPropertyValue(typeof(QueryParameters));
                    }
                    else if (reader.Name == "Analysis" && check())
                    {
                        Calrivex.Lib.AnalysisDocument tad;
                        DocumentSettings t;
                        if (IsDashboard)
                        {
                            do
                            {
                                tad = DeserializeAnalysis();
                                t = tad.Settings as DocumentSettings;
                                if (t.SaveKey != null) tad.Key = t.SaveKey;
                                if (t.SaveGroupId != null) tad.Group = t.SaveGroupId;
                                result.Add(tad);
                                readerStack.Pop();
                                readerStack.Push(reader);
                            } while (reader.ReadToFollowing("Analysis"));
                        }
                        else
                        {
                            do
                            {
                                tad = DeserializeAnalysis();
                                t = tad.Settings as DocumentSettings;
                                if (t.SaveKey != null) tad.Key = t.SaveKey;
                                if (t.SaveGroupId != null) tad.Group = t.SaveGroupId;
                                result.Add(tad);
                                if (Calrivex.Lib.RENDARA.Product == Calrivex.Lib.RENDARA.ProductEnum.ADE && !IsDashboard)
                                    readerStack.Pop();
                            } while (reader.ReadToFollowing("Analysis") && (check() || IsDashboard));//do not read if the reader ends
                        }
                    }
                }
                readerStack.Pop().Close();

                //project now has all the analyses loaded
                //we must now link the parameters with the queries that use them
                AnalysisDocumentHelperFunctions.LinkParameters(result);
            }
            return result;
        }

        /// <summary>
        /// Deserialize an Omni, that is Analyses contained in a project from a xml structure.
        /// This includes a spreadsheet related to analyses and other building objects for a document which represents 
        /// a report from Calrivex.
        /// </summary>
        /// <param name="location">location of the object to deserialize</param>
        /// <returns>an Omni, as a kind of Project, but with all the contained saveanalyses objects and a generated spreadsheet
        /// an other building blocks for a HTML document</returns>
        public OmniProject DesirializeComposite(IDocumentInformation location)
        {
            OmniProject result = new OmniProject();
            stream = new FileStream(location.Location, FileMode.Open);
            stream.Position = 0;
            return DesirializeComposite(stream);
        }
        /// <summary>
        /// Deserialize an OlapTable clone
        /// </summary>
        /// <param name="stream">the stream to deserialize</param>
        /// <returns>the restored OlapTable</returns>
        public OlapTable DeserializeOlapTableClone(System.IO.Stream stream)
        {
            stream.Position = 0;
            parserContext.Encoding = Encoding.GetEncoding("utf-16");
            //get an XML reader
            XmlReader xmlReader = System.Xml.XmlReader.Create(stream, readerSettings, parserContext);
            //create an xml reader stack used to deserialize nodes
            readerStack = new Stack<XmlReader>();
            readerStack.Push(xmlReader);

            XmlReader reader = readerStack.Peek();
            if (!check())
            {
                parserContext.Encoding = Encoding.GetEncoding("utf-8");
                stream.Position = 0;
                //get an XML reader
                xmlReader = System.Xml.XmlReader.Create(stream, readerSettings, parserContext);
                //create an xml reader stack used to deserialize nodes
                readerStack = new Stack<XmlReader>();
                readerStack.Push(xmlReader);
                reader = readerStack.Peek();
                check();
            }
            OlapTable result = null;
            if (reader.Name == "Table")//enclosing element
            {
                if (check())
                {
                    readerStack.Push(reader);
                    result = DeserializeStatic();
                }
stream.Close();
reader.Close();
            }
            return result;
        }

        /// <summary>
        /// Deserialize an Omni, that is Analyses contained in a project from a xml structure.
        /// This includes a spreadsheet related to analyses and other building objects for a document which represents 
        /// a report from Calrivex.
        /// </summary>
        /// <param name="fstream">the stream to deserialize</param>
        /// <returns>an Omni, as a kind of Project, but with all the contained saveanalyses objects and a generated spreadsheet
        /// an other building blocks for a HTML document</returns>
        public OmniProject DesirializeComposite(Stream fstream)
        {
			OmniProject result = new OmniProject();
            
            stream = fstream;
            stream.Position = 0;
            parserContext.Encoding = Encoding.GetEncoding("utf-16");
            stream.Position = 0;
            //get an XML reader
            XmlReader xmlReader = XmlReader.Create(stream, readerSettings, parserContext);
            //create an xml reader stack used to deserialize nodes
            readerStack = new Stack<XmlReader>();
            readerStack.Push(xmlReader);

            XmlReader reader = readerStack.Peek();
            if (!check())
            {
                parserContext.Encoding = Encoding.GetEncoding("utf-8");
                stream.Position = 0;
                //get an XML reader
                xmlReader = System.Xml.XmlReader.Create(stream, readerSettings, parserContext);
                //create an xml reader stack used to deserialize nodes
                readerStack = new Stack<XmlReader>();
                readerStack.Push(xmlReader);
                reader = readerStack.Peek();
                
                check();
            }
            System.IO.MemoryStream spread = new System.IO.MemoryStream();
            XElement element = new XElement("Spread");
            if (reader.LocalName == "OmniProject")//enclosing element
            {
                while (reader.Read())
                {
                    if (reader.Name == "Spread")
                    {
                        
                        element = XNode.ReadFrom(reader) as XElement;
                        element.Save(spread);
                        spread.Position = 0;
                    }
                    if (reader.Name == "Analyses")//enclosing element
                    {
                        readerStack.Push(reader);
                        result = DeserializeOmniProject();
                        result.SpreadDocument = spread;
                        stream.Close();
                        xmlReader.Close();
                        return result;
                    }
                }
            }
            readerStack.Pop();
            //try again with windows CP2 format xml format encoding
            parserContext.Encoding = Encoding.Unicode;
            stream.Position = 0;
            //get an XML reader
            xmlReader = XmlReader.Create(stream, readerSettings, parserContext);
            //create an xml reader stack used to deserialize nodes
            readerStack = new Stack<XmlReader>();
            readerStack.Push(xmlReader);

            reader = readerStack.Peek();
            check();
            spread = new System.IO.MemoryStream();
            if (reader.LocalName == "OmniProject")//enclosing element
            {
                while (reader.Read())
                {
                    if (reader.Name == "Spread")
                    {
                        element = XNode.ReadFrom(reader) as XElement;
                        element.Save(spread);
                        spread.Position = 0;
                    }
                    if (reader.Name == "Analyses")//enclosing element
                    {
                        readerStack.Push(reader);
                        result = DeserializeOmniProject();
                        result.SpreadDocument = spread;
                        stream.Close();
                        xmlReader.Close();

                        AnalysisDocumentHelperFunctions.LinkParameters(result);
                        return result;
                    }
                }
            }

            readerStack.Pop().Close();
            spread.Close();
            stream.Close();
            xmlReader.Close();
            return null;
        }

        /// <summary>
        /// Deserialize a mdx structure used for mdx generation.
        /// </summary>
        /// <param name="stream">the stream to deserialize</param>
        /// <returns>the restored MdxStructure</returns>
        public Calrivex.Lib.Olap.MDX.Generator.MdxStructure DeserializeMdxStructure(System.IO.MemoryStream stream)
        {
            parserContext.Encoding = Encoding.GetEncoding("utf-8");
            stream.Position = 0;
            System.Xml.XmlReader output = XmlReader.Create(stream, readerSettings, parserContext);
            output.ReadStartElement();
            readerStack = new Stack<XmlReader>();
            readerStack.Push(output);

            object result = null;
            result = GetPropertyValue(typeof(MdxStructure));
            return result as MdxStructure;
        }
        /// <summary>
        /// Deserialize an analysis document from xml structure from the document at readPoint
        /// </summary>
        /// <returns></returns>
        private AnalysisDocument oldDeserializeAnalysis()
        {
            XmlReader reader = readerStack.Peek();
            AnalysisDocument result = null;
            return result;
        }
        /// <summary>
        /// Deserialize an analysis document from xml structure from the document at readPoint
        /// </summary>
        /// <returns></returns>
        private AnalysisDocument DeserializeAnalysis()
        {
            XmlReader reader = readerStack.Peek();
            AnalysisDocument result = null;
            if (check() && reader.LocalName == "Analysis")//enclosing element
            {
                result = new AnalysisDocument();
                result.Query = new Query();
                if (reader.ReadToDescendant("MetaDocument") && check())
                {
                    readerStack.Push(reader.ReadSubtree());
                    result.Meta = DeserializeMeta();
                    readerStack.Pop();
                    if (result.Meta.Settings.DocumentQuery != null && result.Meta.Settings.DocumentQuery.Command != null && result.Meta.Settings.DocumentCube != null && RENDARA.Product == RENDARA.ProductEnum.PORTAL)
                    {
                        result.Query = AnalysisDocumentHelperFunctions.MakeQuery(result.Meta.Settings.DocumentQuery, result.Meta.Settings.DocumentCube);

                        reader.Read();
                        reader.Skip();
                        reader.Skip();
                    }
                    else
                    {
                        reader.Read();//move to connection element
                        readerStack.Push(reader.ReadSubtree());//get a reader for connection element subtree
                        if (reader.Name == "Connection")
                        {
                            var conn = DeserializeConnection();//desirialize the connection
                            readerStack.Pop().Close();//close the inner reader
                            readerStack.Push(reader);//reset the reader to query
                            result.Query = AnalysisDocumentHelperFunctions.Query(conn, DeserializeQueryCommand());
                        }
                    }
                    
                    //structure deserialized and transformed into the target
                    if (result.Meta.Settings.ReportType == ReportTypeEnum.Static || IsForStoreState || DeserializeOlapTable)
                    {
                        if (reader.Name == "StaticData")
                        {
                            readerStack.Push(reader.ReadSubtree());

                            if (result.Query.DataSource == null) result.Query.DataSource = new DataTableDataSource();
                            result.Query.DataSource.Data = DeserializeStatic();

                            reader.Read();

                        }
                    }
                    if (reader.Name == "CubesSchema")
                    {
                        readerStack.Push(reader);
                        result.CubeSchema = GetPropertyValue(typeof(DataTable)) as DataTable;
                        reader.Read();
                    }
                    if (reader.Name == "DimensionsSchema")
                    {
                        readerStack.Push(reader);
                        result.DimensionsSchema = GetPropertyValue(typeof(DataTable)) as DataTable;
                        reader.Read();
                    }
                    if (reader.Name == "HierarchiesSchema")
                    {
                        readerStack.Push(reader);
                        result.HierarchiesSchema = GetPropertyValue(typeof(DataTable)) as DataTable;
                        reader.Read();
                    }
                    if (reader.Name == "LevelsSchema")
                    {
                        readerStack.Push(reader);
                        result.LevelsSchema = GetPropertyValue(typeof(DataTable)) as DataTable;
                        reader.Read();
                    }
                    if (reader.Name == "MeasuresSchema")
                    {
                        readerStack.Push(reader);
                        result.MeasuresSchema = GetPropertyValue(typeof(DataTable)) as DataTable;
                        reader.Read();
                    }
                    if (reader.Name == "SetsSchema")
                    {
                        readerStack.Push(reader);
                        result.SetsSchema = GetPropertyValue(typeof(DataTable)) as DataTable;
                        reader.Read();
                    }
                    if (reader.Name == "KpisSchema")
                    {
                        readerStack.Push(reader);
                        result.KPIsSchema = GetPropertyValue(typeof(DataTable)) as DataTable;
                        reader.Read();
                    }
                    if (reader.Name == "GraphSettingsCollection")
                    {
                        readerStack.Push(reader);
                        result.GraphSettingsCollection = ((GraphSettings[])GetPropertyValue(typeof(GraphSettings[]))).ToList();
                        reader.Read();
                    }
                    if (reader.Name == "GeoQuery")
                    {
                        readerStack.Push(reader);
                        result.GeoQuery = GetPropertyValue(typeof(GeoQuery)) as GeoQuery;
                        reader.Read();
                    }
                    if (RENDARA.Product != RENDARA.ProductEnum.ADE) readerStack.Pop();
                }
            }
            if ((result.Settings as DocumentSettings).ReportType == ReportTypeEnum.Static)
            {
                //if static ... the query now has a mdx now mdx command
                result.Query.QueryCommand = new SimpleMdx(result.Query.QueryCommand.Code);
            }
            return result;
        }

        /// <summary>
        /// Deserialize an IConnectionData at readpoint
        /// </summary>
        /// <returns>IConnectionData object</returns>
        private IConnectionData newDesirializeConnection()
        {
            XmlReader reader = readerStack.Peek();
            IConnectionData result = null;
            reader.Read();
            result = (IConnectionData)GetPropertyValue(typeof(IConnectionData));
            if (reader.NodeType == XmlNodeType.EndElement) reader.ReadEndElement();
            return result;
        }

        /// <summary>
        /// Deserialize a query command at readpoint
        /// </summary>
        /// <returns>IMDX object</returns>
        public IMDX DeserializeQueryCommand()
        {
            XmlReader reader = readerStack.Peek();
            object result = null;
            reader.Read();

            if (reader.GetAttribute(0) == "SimpleMdx")
                result = GetPropertyValue(typeof(SimpleMdx));
            else if (reader.GetAttribute(0) == "ParameterizedMdx")
                result = GetPropertyValue(typeof(ParameterizedMdx));
            else result = GetPropertyValue(typeof(GeneratedMdx));

            if (reader.NodeType == XmlNodeType.EndElement) reader.ReadEndElement();
            if (result != null)
                return (IMDX)result;
            return null;
        }

        /// <summary>
        /// Deserialize a CP3 Report
        /// </summary>
        /// <param name="location">location of the document to deserialize</param>
        /// <returns>the restored report</returns>
        public Report DeserializeReport(IDocumentInformation location)
        {
            if (readerStack != null)
                if (readerStack.Count > 0)
                    throw new Exception("Reader(s) busy with previous deserialization");
            Independentsoft.Webdav.Resource resource;
            //get a stream to deserialize from
            switch (location.LocationType)
            {
                case LocationTypeEnum.Disk:
                    stream = new FileStream(location.Location, FileMode.Open);
                    break;
                case LocationTypeEnum.WebDAV:
                    resource = DirectoryWalker.WebDavInit(location);
                    stream = resource.GetInputStream();
                    break;
            }
            //get an XML reader
            XmlReader xmlReader = System.Xml.XmlReader.Create(stream, readerSettings, parserContext);
            //create an xml reader stack used to deserialize nodes
            readerStack = new Stack<XmlReader>();
            readerStack.Push(xmlReader);

            Report report = DeserializeReport();
            stream.Close();
            return report;
        }
        /// <summary>
        /// Deserialize a CP3 Report from the readpoint pointing to the parent enclosing element of the report serialization
        /// </summary>
        /// <returns>the restored report</returns>
        private Report DeserializeReport()
        {
            IsAC = true;
            XmlReader reader = readerStack.Peek();
            bool hasReport = false;
            
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "ACDesigner")
            {
                r = new Report();
                {
                    while (reader.Read())
                    {
                        if (reader.Name == "Report" && check())//enclosed cp3 report element
                        {
                            readerStack.Push(reader.ReadSubtree());
                            r = (Report)GetPropertyValue(typeof(Report));
                            readerStack.Pop().Close();
                        }
                        else if (reader.Name == "Connection")
                        {
                            if (check())
                            {//enclosed backwards compatible connection
                             //construct a new report based on this backwards compatible connection
                                readerStack.Push(reader.ReadSubtree());//get a reader for connection
                                var f = new DocumentFactory();
                                var rep = f.NewAnalysis(r.Name, DesirializeConnection_AC(), null);
                                readerStack.Pop().Close();//close the connection reader

                                var r2 = (Report)rep;
                                r2.GraphSettings = this.r.GraphSettings;
                                r2.GraphMeasures = this.r.GraphMeasures;
                                r2.TableSettings = this.r.TableSettings;
                                r = r2;
                            }
                        }
                    }
                    readerStack.Pop().Close();
                }
            }
            //now transform the settings
            if (r != null)
            {
                CP2FormatLoader.ConvertSettings(r);

                //create the queries batch
                var queryfactory = new QueryStructureFactory();

                if (r.Connection.ConnectionData is OlapConnection) (r.Connection.ConnectionData as OlapConnection).SessionID = null;

                //return the report
                return r;
            }
            return null;
        }

        /// <summary>
        /// Deserialize/transform a backwards copmatible OlapConnection
        /// </summary>
        /// <returns>OlapConnection object</returns>
        private IConnectionData DesirializeConnection_AC()
        {
            XmlReader reader = readerStack.Peek();
            object result = null;
            result = GetPropertyValue(typeof(OlapConnectionData));
            if (reader.NodeType == XmlNodeType.EndElement) reader.ReadEndElement();
            return (IConnectionData)result;
        }


        public Type TypeFromExtension(string extension)
        {
            switch (extension.ToLower())
            {
                case ".gridtemplate":
                    return typeof(Calrivex.Meta.Presentation.Grid.GridTemplate);
                case ".olapconnectiondata":
                    return typeof(OlapConnectionData);
                case ".soapconnectiondata":
                    return typeof(SoapConnectionData);
                case ".microsoftsqlconnectiondata":
                    return typeof(MicrosoftSqlConnectionData);
                case ".repositorylink":
                    return typeof(Merlin.RepositoryLink);
                case ".cp":
                    return typeof(ControlPanel);
                //settings
                case ".bipusersettings":
                    return typeof(BipUserSettings);
                case ".c1chartconfiguration":
                    return typeof(C1ChartConfiguration);
                default:
                    if (String.IsNullOrEmpty(extension)) return null;
                    return Type.GetType(extension.Substring(1), true);
            }
        }

        public object Deserialize(string path)
        {
            var fi = new FileInfo(path);
            string extension = fi.Extension;
            Type t = TypeFromExtension(extension);
            if (t == null)
                return null;
            parserContext.Encoding = Encoding.UTF8;
            object result = null;
            try
            {
                stream = new FileStream(path, FileMode.Open, FileAccess.Read);
                stream.Position = 0;
                //get an XML reader
                XmlReader xmlReader = System.Xml.XmlReader.Create(stream, readerSettings, parserContext);
                //create an xml reader stack used to deserialize nodes
                readerStack = new Stack<XmlReader>();
                readerStack.Push(xmlReader);
                XmlReader reader = readerStack.Peek();
                reader.Read();
                result = GetPropertyValue(t);
                if (reader.NodeType == XmlNodeType.EndElement) reader.ReadEndElement();
                reader.Close();
                stream.Close();
                return result;
            }
            catch (Exception)
            {
                parserContext.Encoding = Encoding.Unicode;
                stream = new FileStream(path, FileMode.Open, FileAccess.Read);
                stream.Position = 0;
                //get an XML reader
                XmlReader xmlReader = System.Xml.XmlReader.Create(stream, readerSettings, parserContext);
                //create an xml reader stack used to deserialize nodes
                readerStack = new Stack<XmlReader>();
                readerStack.Push(xmlReader);
                XmlReader reader = readerStack.Peek();
                reader.Read();
                result = GetPropertyValue(t);
                if (reader.NodeType == XmlNodeType.EndElement) reader.ReadEndElement();
                reader.Close();
                stream.Close();
                return result;
            }
        }

        public object DeserializeAny(System.IO.Stream stream, Type t)
        {
            object result = null;
            try
            {
                parserContext.Encoding = Encoding.UTF8;
                stream.Position = 0;
                //get an XML reader
                XmlReader xmlReader = System.Xml.XmlReader.Create(stream, readerSettings, parserContext);
                //create an xml reader stack used to deserialize nodes
                readerStack = new Stack<XmlReader>();
                readerStack.Push(xmlReader);
                XmlReader reader = readerStack.Peek();
                reader.Read();
                result = GetPropertyValue(t);
                if (reader.NodeType == XmlNodeType.EndElement) reader.ReadEndElement();
                reader.Close();
                stream.Close();
                return result;
            }
            catch (Exception)
            {
                parserContext.Encoding = Encoding.Unicode;
                stream.Position = 0;
                //get an XML reader
                XmlReader xmlReader = System.Xml.XmlReader.Create(stream, readerSettings, parserContext);
                //create an xml reader stack used to deserialize nodes
                readerStack = new Stack<XmlReader>();
                readerStack.Push(xmlReader);
                XmlReader reader = readerStack.Peek();
                reader.Read();
                result = GetPropertyValue(t);
                if (reader.NodeType == XmlNodeType.EndElement) reader.ReadEndElement();
                reader.Close();
                stream.Close();
                return result;
            }
        }

        public object DeserializeAny(string content, Type t)
        {
            System.IO.Stream stream = GenerateStreamFromString(content);
            stream.Position = 0;
            object result=null;
            try
            {
                parserContext.Encoding = Encoding.UTF8;
                stream.Position = 0;
                //get an XML reader
                XmlReader xmlReader = System.Xml.XmlReader.Create(stream, readerSettings, parserContext);
                //create an xml reader stack used to deserialize nodes
                readerStack = new Stack<XmlReader>();
                readerStack.Push(xmlReader);
                XmlReader reader = readerStack.Peek();
                reader.Read();
                result = GetPropertyValue(t);
                if (reader.NodeType == XmlNodeType.EndElement) reader.ReadEndElement();
                reader.Close();
                stream.Close();
                return result;
            }
            catch (Exception)
            {
                parserContext.Encoding = Encoding.Unicode;
                stream.Position = 0;
                //get an XML reader
                XmlReader xmlReader = System.Xml.XmlReader.Create(stream, readerSettings, parserContext);
                //create an xml reader stack used to deserialize nodes
                readerStack = new Stack<XmlReader>();
                readerStack.Push(xmlReader);
                XmlReader reader = readerStack.Peek();
                reader.Read();
                result = GetPropertyValue(t);
                if (reader.NodeType == XmlNodeType.EndElement) reader.ReadEndElement();
                reader.Close();
                stream.Close();
                return result;
            }
        }

        /// <summary>
        /// Generate a stream positioned at its start from a string
        /// </summary>
        /// <param name="s">the string content</param>
        /// <returns>the stream</returns>
        public Stream GenerateStreamFromString(string s)
        {
            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream);
            writer.Write(s);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// Deserialize a connection from a xml structure
        /// </summary>
        /// <param name="path">location of the object to deserialize</param>
        /// <returns>the restored IConnectionData</returns>
        public IConnectionData DeserializeConnection(string path)
        {
            stream = new FileStream(path, FileMode.Open);
            stream.Position = 0;
            //get an XML reader
            XmlReader xmlReader = System.Xml.XmlReader.Create(stream, readerSettings, parserContext);
            //create an xml reader stack used to deserialize nodes
            readerStack = new Stack<XmlReader>();
            readerStack.Push(xmlReader);
            IConnectionData con = DeserializeConnection();
            stream.Close();
            return con;
        }

        /// <summary>
        /// Deserialize a connection from a xml structure
        /// </summary>
        /// <param name="s">locationof the object to deserialize</param>
        /// <returns>the restored IConnectionData</returns>
        public IConnectionData DeserializeConnection(System.IO.Stream s)
        {
            stream = s;
            stream.Position = 0;
            //get an XML reader
            XmlReader xmlReader = System.Xml.XmlReader.Create(stream, readerSettings, parserContext);
            //create an xml reader stack used to deserialize nodes
            readerStack = new Stack<XmlReader>();
            readerStack.Push(xmlReader);
            IConnectionData con = DeserializeConnection();
            stream.Close();
            return con;
        }

        /// <summary>
        /// Deserialize a connection at reader stack peek position
        /// </summary>
        /// <returns>the restored IConnectionData</returns>
        public IConnectionData DeserializeConnection()
        {
            XmlReader reader = readerStack.Peek();
            object result = null;
            reader.Read();
            var vt = reader.GetAttribute("vt");
            if (vt == "OlapConnectionData")
                result = GetPropertyValue(typeof(OlapConnectionData));
            else if (vt == "SoapConnectionData")
                result = GetPropertyValue(typeof(SoapConnectionData));
            else if (vt == "MicrosoftSqlConnectionData")
                result = GetPropertyValue(typeof(MicrosoftSqlConnectionData));
            else result = GetPropertyValue(typeof(Particle));
            if (reader.NodeType == XmlNodeType.EndElement) reader.ReadEndElement();
            return (IConnectionData)result;
        }

        /// <summary>
        /// Deserialize a meta document at reader stack peek position
        /// </summary>
        /// <returns>the restored DocumentBase</returns>
        private DocumentBase DeserializeMeta()
        {
            XmlReader reader = readerStack.Peek();
            object result = null;
            reader.Read();
            result = GetPropertyValue(typeof(DocumentBase));
            if (reader.NodeType == XmlNodeType.EndElement) reader.ReadEndElement();
            return (DocumentBase)result;
        }
        /// <summary>
        /// Deserialize a table model at reeader stack peek position
        /// </summary>
        /// <returns>the restored OlapTable</returns>
        private OlapTable DeserializeStatic()
        {
            XmlReader reader = readerStack.Peek();
            object result = null;
            reader.Read();
            result = GetPropertyValue(GetType(reader));
            if (reader.NodeType == XmlNodeType.EndElement) reader.ReadEndElement();
            return (OlapTable)result;
        }

        /// <summary>
        /// Deserialize a mdx structure at reeader stack peek position
        /// </summary>
        /// <returns>the restored MdxStructure</returns>
        private MdxStructure DeserializeStructure()
        {
            XmlReader reader = readerStack.Peek();
            object result = null;
            reader.Read();
            result = GetPropertyValue(GetType(reader));
            if (reader.NodeType == XmlNodeType.EndElement) reader.ReadEndElement();
            if (result is Query)
                return (((result as Query).QueryCommand as BaseMDX)).Structure;
            return (MdxStructure)result;
        }

        /// <summary>
        /// Deserialize a query structure
        /// </summary>
        /// <param name="s">the stream to deserialize</param>
        /// <returns>the restored QueryStructure</returns>
        public QueryStructure DeserializeQueryStructure(System.IO.Stream s)
        {
            stream = s;
            XmlReader xmlReader = System.Xml.XmlReader.Create(stream, readerSettings, parserContext);
            stream.Position = 0;
            return DeserializeAny(stream, typeof(QueryStructure)) as QueryStructure;
        }
        private object GetPropertyValue(Type type)
        {
            bool enable = false;
            if (enable)
            {
                space = space + ">>";
                Console.WriteLine(space + readerStack.Peek().Name+"\n"+type.Name);
            }
            object result = null;
            if (check())
                if (TypeSorter.IsSimple(type))
                    result = ReadSimple(type);
                else if (TypeSorter.IsLayoutElementOrientationEnum(type))
                    result = ReadOrientationEnum(type);
                else if (TypeSorter.IsAlignment(type))
                    result = ReadAlignment(type);
                else if (TypeSorter.IsEnum(type))
                    result = ReadEnum(type);
                else if (TypeSorter.IsColor(type))
                    result = ReadColor(type);
                else if (TypeSorter.IsSystemColor(type))
                    result = ReadSystemColor(type);
                else if (TypeSorter.IsFont(type))
                    result = ReadFont(type);
                else if (TypeSorter.IsSystemFont(type))
                    result = ReadSystemFont(type);
                else if (TypeSorter.IsLayoutElement(type))
                    result = ReadLayoutElement(type);
                else if (TypeSorter.IsSimpleLayout(type))
                    result = ReadSimpleLayout(type);
                else if (TypeSorter.IsGenericConfiguration(type))
                    result = ReadGenericConfiguration(type);
                else if (TypeSorter.IsCollection(type))
                    result = ReadCollection(type);
                else if (TypeSorter.IsDictionary(type))
                    result = ReadDictionary(type);
                else if (TypeSorter.IsOlapTable(type))
                    result = ReadOlapTable(type);
                else if (TypeSorter.IsDataTable(type))
                    result = ReadDataTable(type);
                else if (TypeSorter.IsArray(type))
                    result = ReadArray(type);
                else if (TypeSorter.IsGeneratorElement(type))
                    result = ReadGeneratorElement(type);
                else if (TypeSorter.IsQueryException(type))
                    result = ReadQueryException(type);
                else if (TypeSorter.IsComplex(type))
                    result = ReadComplex(type);
            if (enable)
            {
                Console.WriteLine(space + readerStack.Peek().Name + " " + type.ToString());
                space = space.Substring(0, space.Length - 2);
            }
            return result;
        }
        #region Readers

        private object ReadQueryException(Type type)
        {
            XmlReader reader = readerStack.Peek().ReadSubtree();
            readerStack.Push(reader);
            check();
            object result = new QueryException();
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    reader.ReadEndElement();
                }
                else
                {
                    Type t2 = GetType(reader);
                    string name2 = reader.Name;
                    SetPropertyValue(result, t2, name2);
                }
            }

            readerStack.Pop().Close();

            return result;
        }


        /// <summary>
        /// Read a layout element orientation
        /// </summary>
        /// <param name="type">the type that is deserialized</param>
        /// <returns>the restored enum of the expected type</returns>
        private object ReadOrientationEnum(Type type)
        {
            XmlReader reader = readerStack.Peek();
            string action = reader.GetAttribute("v");
            return Enum.Parse(type, action);
        }
        private object ReadSimpleLayout(Type type)
        {
            XmlReader reader = readerStack.Peek().ReadSubtree();
            readerStack.Push(reader);
            check();
            object result = new SimpleLayout();
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    reader.ReadEndElement();
                }
                else
                {

                    Type t2 = GetType(reader);
                    string name2 = reader.Name;
                    SetPropertyValue(result, t2, name2);
                }
            }

            readerStack.Pop().Close();

            return result;
        }
        /// <summary>
        /// Read a layout element
        /// </summary>
        /// <param name="type">the type that is deserialized</param>
        /// <returns>the restored LayoutElement</returns>
        private object ReadLayoutElement(Type type)
        {
            XmlReader reader = readerStack.Peek().ReadSubtree();
            readerStack.Push(reader);
            check();
            object result = new LayoutElement("", 1);
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    reader.ReadEndElement();
                }
                else
                {

                    Type t2 = GetType(reader);
                    string name2 = reader.Name;
                    SetPropertyValue(result, t2, name2);
                }
            }

            readerStack.Pop().Close();

            return result;
        }
        /// <summary>
        /// Read a complex object
        /// </summary>
        /// <param name="type">the type that is deserialized</param>
        /// <returns>the restored object</returns>
        private object ReadComplex(Type type)
        {
            XmlReader reader = readerStack.Peek().ReadSubtree();
            readerStack.Push(reader);
            check();

            object result;

            if (type.FullName == "System.Globalization.CultureInfo")
                result = new System.Globalization.CultureInfo(1);
            else if (type.FullName == "System.DateTime") { result = reader.GetAttribute("v") == null ? new System.DateTime() : System.DateTime.Parse(reader.GetAttribute("v"), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.RoundtripKind); readerStack.Pop(); return result; }
            else
            result = type.GetConstructor(new Type[] { }).Invoke(new object[] { });
                
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    reader.ReadEndElement();
                }
                else
                {
                    Type t2 = GetType(reader);
                    string name2 = reader.Name;
                    SetPropertyValue(result, t2, name2);
                }
            }

            readerStack.Pop().Close();

            return result;
        }
        /// <summary>
        /// Read an array
        /// </summary>
        /// <param name="type">the type that is deserialized</param>
        /// <returns>the restored Array</returns>
        private object ReadArray(Type type)
        {
            XmlReader reader = readerStack.Peek().ReadSubtree();
            readerStack.Push(reader);
            check();
            string typeString = reader.GetAttribute("c");
            int count = int.Parse(reader.GetAttribute("c"), System.Globalization.CultureInfo.InvariantCulture);
            System.Array result = System.Array.CreateInstance(type.GetElementType(), count);
            int i = 0;
            reader.ReadToDescendant("Item");
            if (check())
                if (count != 0)
                    do
                    {
                        if (check())
                        {
                            isHacked = true;
                            object o = GetPropertyValue(GetType(reader));
                            if (o is ValueItem)
                            {
                                result.SetValue(new ValueItem((o as ValueItem).OlapValue), i);
                            }
                            else
                            result.SetValue(o, i);
                            i++;
                        }
                        reader.ReadToNextSibling("Item");
                    } while (!reader.EOF);
            readerStack.Pop().Close();
            return result;
        }
        /// <summary>
        /// Read a data table
        /// </summary>
        /// <param name="type">the type that is deserialized</param>
        /// <returns>the restored DataTable</returns>
        private object ReadDataTable(Type type)
        {
            XmlReader reader = readerStack.Peek().ReadSubtree();
            readerStack.Push(reader);
            check();
            DataTable result;
            if (type != typeof(OlapTable))
                result = new DataTable();
            else
                result = new OlapTable();
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    reader.ReadEndElement();
                }
                else if (reader.Name == "StaticDataColum")
                {
                    ColumnSubstitute s = new ColumnSubstitute();
                    s = (ColumnSubstitute)GetPropertyValue(GetType(reader));
                    result.Columns.Add(s.DataColumn);
                }
                else if (reader.Name == "StaticDataRow")
                    result.LoadDataRow((object[])GetPropertyValue(typeof(object[])), true);
                else
                    SetPropertyValue(result, GetType(reader), reader.Name);
            }

            readerStack.Pop().Close();
            if (result is OlapTable)
                return (OlapTable)result;
            return result;
        }

        /// <summary>
        /// Read an olap table
        /// </summary>
        /// <param name="type">the type that is deserialized</param>
        /// <returns>the restored OlapTable</returns>
        private object ReadOlapTable(Type type)
        {
            XmlReader reader = readerStack.Peek().ReadSubtree();
            readerStack.Push(reader);
            check();
            OlapTable result = new OlapTable();
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    reader.ReadEndElement();
                }
                else if (reader.Name == "StaticDataColum")
                {
                    ColumnSubstitute s = new ColumnSubstitute();
                    s = (ColumnSubstitute)GetPropertyValue(GetType(reader));
                    s.DataColumn.DataType = typeof(DataItem);
                    result.Columns.Add(s.DataColumn);
                }
                else if (reader.Name == "StaticDataRow")
                    result.LoadDataRow((object[])(DataItem[])GetPropertyValue(typeof(DataItem[])), true);
                else
                    SetPropertyValue(result, GetType(reader), reader.Name);
            }

            readerStack.Pop().Close();
            return result;
        }
        /// <summary>
        /// Read a map
        /// </summary>
        /// <param name="type">the type that is deserialized</param>
        /// <returns>the restored Map</returns>
        private object ReadDictionary(Type type)
        {
            XmlReader reader = readerStack.Peek().ReadSubtree();
            readerStack.Push(reader);
            check();

            Type[] arguments;
            if (type.GetGenericArguments().Count() > 0)
                arguments = type.GetGenericArguments();
            else if (type.BaseType != null)
                arguments = type.BaseType.GetGenericArguments();
            else return null;

            if (arguments.Count() != 2)
                return null;

            object result = type.GetConstructor(new Type[] { }).Invoke(new object[] { });
            MethodInfo addMethodInfo = type.GetMethod("Add", arguments);
            Type kvpType = typeof(KeyValuePair<,>).MakeGenericType(arguments);
            if (addMethodInfo == null)
                return null;

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    reader.ReadEndElement();
                }
                else if (reader.Name == "Item")
                {
                    XmlReader r2 = reader.ReadSubtree();
                    readerStack.Push(r2);

                    object key = null;
                    object val = null;
                    try
                    {
                        ConstructorInfo info = arguments[0].GetConstructor(new Type[] { });
                        if (info != null) key = info.Invoke(new object[] { });
                        info = arguments[1].GetConstructor(new Type[] { });
                        if (info != null) val = info.Invoke(new object[] { });
                    }
                    catch { }

                    while (r2.Read())
                    {
                        if (r2.NodeType == XmlNodeType.EndElement)
                        {
                            r2.ReadEndElement();
                        }
                        else if (r2.Name == "Key")
                        {
                            if (GetType(r2) == arguments[0])
                                key = GetPropertyValue(arguments[0]);
                        }
                        else if (r2.Name == "Value")
                        {
                            val = GetPropertyValue(GetType(reader));
                        }
                    }
                    addMethodInfo.Invoke(result, new object[] { key, val });
                    readerStack.Pop().Close();
                }
            }

            readerStack.Pop().Close();
            return result;
        }



        //below are the define readers for simple or primitive data types

        /// <summary>
        /// Read a color
        /// </summary>
        /// <param name="type">the type that is deserialized</param>
        /// <returns>the restored Color</returns>
        private object ReadColor(Type type)
        {
            XmlReader reader = readerStack.Peek();
            string action = reader.GetAttribute("v") as string;
            uint val = UInt32.Parse(action, System.Globalization.NumberStyles.HexNumber);
            uint[] rgba = new uint[4];
            for (int i = 0; i < 4; i++)
            {
                rgba[i] = val % 256;
                val /= 256;
            }
            if (val != 0) return null;
            Calrivex.Meta.Presentation.SimpleColor c = new Calrivex.Meta.Presentation.SimpleColor()
            {
                A = (int)rgba[3],
                R = (int)rgba[2],
                G = (int)rgba[1],
                B = (int)rgba[0]
            };
            return c;
        }

        /// <summary>
        /// Read a color
        /// </summary>
        /// <param name="type">the type that is deserialized</param>
        /// <returns>the restored Color</returns>
        private object ReadSystemColor(Type type)
        {
            XmlReader reader = readerStack.Peek();
            string action = reader.GetAttribute("v") as string;
            uint val = UInt32.Parse(action, System.Globalization.NumberStyles.HexNumber);
            uint[] rgba = new uint[4];
            for (int i = 0; i < 4; i++)
            {
                rgba[i] = val % 256;
                val /= 256;
            }
            if (val != 0) return null;
            Calrivex.Meta.Presentation.SimpleColor c = new Calrivex.Meta.Presentation.SimpleColor()
            {
                A = (int)rgba[3],
                R = (int)rgba[2],
                G = (int)rgba[1],
                B = (int)rgba[0]
            };
            return c.ToDrawingColor();
        }
        /// <summary>
        /// Read a font
        /// </summary>
        /// <param name="type">the type that is deserialized</param>
        /// <returns>the restored Font</returns>
        private object ReadFont(Type type)
        {
            XmlReader reader = readerStack.Peek();
            string action = reader.GetAttribute("v") as string;
            string[] param = action.Split('|');
            Calrivex.Meta.Presentation.SimpleFont result = null;
            if (param.Count() == 5)
            {
                result = new Calrivex.Meta.Presentation.SimpleFont();
                result.FontFamily = param[0].Trim();
                result.FontSize = double.Parse(param[1].Trim(), System.Globalization.CultureInfo.InvariantCulture);
                result.FontStretch = param[2].Trim();
                result.FontWeight = param[3].Trim();
                result.FontStyle = param[4].Trim();
            }
            else if (param.Count() == 6)
            {
                result = new Calrivex.Meta.Presentation.SimpleFont();
                result.FontFamily = param[0].Trim();
                result.FontSize = double.Parse(param[1].Trim(), System.Globalization.CultureInfo.InvariantCulture);
                result.FontStretch = param[2].Trim();
                result.FontWeight = param[3].Trim();
                result.FontStyle = param[4].Trim();
                result.FontSizeInPixels = double.Parse(param[5].Trim(), System.Globalization.CultureInfo.InvariantCulture);
            }
            return result;
        }
        /// <summary>
        /// Read a font
        /// </summary>
        /// <param name="type">the type that is deserialized</param>
        /// <returns>the restored Font</returns>
        private object ReadSystemFont(Type type)
        {
            XmlReader reader = readerStack.Peek();
            string action = reader.GetAttribute("v") as string;
            if (action != null)
            {
                string[] param = action.Split('|');
                Font result = null;
                if (param.Count() == 5)
                {
                    result = new Font(param[0].Trim(), float.Parse(param[1].Trim(), System.Globalization.CultureInfo.InvariantCulture));
                }
                if (result != null) return result;
            }
            return new Font("Arial", 8.5f);
        }
        /// <summary>
        /// Read an alignment
        /// </summary>
        /// <param name="type">the type that is deserialized</param>
        /// <returns>the restored enum of the expected type</returns>
        private object ReadAlignment(Type type)
        {
            XmlReader reader = readerStack.Peek();
            System.Drawing.ContentAlignment action = (System.Drawing.ContentAlignment)Enum.Parse(typeof(System.Drawing.ContentAlignment), reader.GetAttribute("v"));
            if (IsAC)
                return action;
            else
                return action.ToContentAlignmentEx();
        }
        /// <summary>
        /// Read a simple value type
        /// </summary>
        /// <param name="type">the type that is deserialized</param>
        /// <returns>the restored value type</returns>
        private object ReadSimple(Type type)
        {
            XmlReader reader = readerStack.Peek();
            string action = reader.GetAttribute("v") as string;
            if (type == typeof(UInt16))
                return UInt16.Parse(action, System.Globalization.CultureInfo.InvariantCulture);
            if (type == typeof(UInt32))
                return UInt32.Parse(action, System.Globalization.CultureInfo.InvariantCulture);
            if (type == typeof(UInt64))
                return UInt64.Parse(action, System.Globalization.CultureInfo.InvariantCulture);
            if (type == typeof(Int32))
                return Int32.Parse(action, System.Globalization.CultureInfo.InvariantCulture);
            if (type == typeof(string))
                return action;
            if (type == typeof(bool))
                return bool.Parse(action);
            if (type == typeof(decimal))
                return decimal.Parse(action, System.Globalization.CultureInfo.InvariantCulture);
            if (type == typeof(double))
                return double.Parse(action, System.Globalization.CultureInfo.InvariantCulture);
            if (type == typeof(float))
                return float.Parse(action, System.Globalization.CultureInfo.InvariantCulture);
            if (type == typeof(Int64))
                return Int64.Parse(action, System.Globalization.CultureInfo.InvariantCulture);
            if (type == typeof(Int16))
                return Int16.Parse(action, System.Globalization.CultureInfo.InvariantCulture);
            if (type == typeof(UInt32))
                return UInt32.Parse(action, System.Globalization.CultureInfo.InvariantCulture);
            if (type == typeof(UInt16))
                return UInt16.Parse(action, System.Globalization.CultureInfo.InvariantCulture);
            return null;
        }
        /// <summary>
        /// Read an enum
        /// </summary>
        /// <param name="type">the type that is deserialized</param>
        /// <returns>the restored enum of the expected type</returns>
        private object ReadEnum(Type type)
        {
            XmlReader reader = readerStack.Peek();
            string action = reader.GetAttribute("v");
            return Enum.Parse(type, action);
        }


        /// <summary>
        /// Read a generic configuration at reader stack peek
        /// </summary>
        /// <param name="type">the type that is deserialized</param>
        /// <returns>the restored GenericConfiguration</returns>
        private object ReadGenericConfiguration(Type type)
        {
            XmlReader reader = readerStack.Peek().ReadSubtree();
            readerStack.Push(reader);
            check();
            IGenericConfiguration result = (IGenericConfiguration)type.GetConstructor(new Type[] { }).Invoke(new object[] { });
            Calrivex.Lib.Core.PID pid = null;
            if (typeof(Calrivex.Meta.Presentation.IPresentationStyle).IsAssignableFrom(type))
            {
                pid = new Calrivex.Lib.Core.PID(reader.GetAttribute("id"));
                result.Identification = pid;
            }
            if (result != null)
            {
                while (reader.Read())
                {
                    if (reader.Name == "Items")
                    {
                        var list = GetPropertyValue(typeof(List<CalrivexKVP>)) as List<CalrivexKVP>;
                        result = type.GetConstructor(new Type[] { }).Invoke(new object[] { }) as GenericConfiguration;
                        if (pid != null) result.Identification = pid;
                        foreach (var i in list)
                        {
                            if (i == null) { }
                            else (result as GenericConfiguration).SetValue(i.Key, i.Value);
                        }
                        if (reader.NodeType == XmlNodeType.EndElement) reader.ReadEndElement();
                        readerStack.Pop().Close();
                        return result;
                    }
                    if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        reader.ReadEndElement();
                    }
                    else
                    {

                        if (reader.Name == "Command")
                        {//old>new change
                            result.SetValue(reader.Name, reader.ReadElementContentAsString());
                        }

                        Type t = GetType(reader);
                        object o = GetPropertyValue(t);

                        if (o != null)
                        {
                            if (reader.Name == "Values")
                                result.Values = (ConfigurationValues)o;
                            else
                                if (reader.Name == "GridTemplate")
                                    Calrivex.Lib.Poly.SetPropertyValue(result, reader.Name, o, null);
                                else
                                    if (reader.Name == "Identification")
                                    {
                                        try { result.Identification = (Calrivex.Lib.Core.PID)o; } catch { }
                                    }
                                    else
                                        result.SetValue(reader.Name, o);
                        }
                        else
                        {
                            object s = GetPropertyValue(GetType(reader));
                            if (s != null)
                                result.SetValue(reader.Name, s);
                        }
                    }
                }
            }

            readerStack.Pop().Close();

            return result;
        }
        /// <summary>
        /// Read a collection at reader stack peek
        /// </summary>
        /// <param name="type">the type that is deserialized</param>
        /// <returns>the restored Collection</returns>
        private object ReadCollection(Type type)
        {
            XmlReader reader = readerStack.Peek().ReadSubtree();
            readerStack.Push(reader);
            check();

            Type[] arguments;
            if (type.GetGenericArguments().Count() > 0)
                arguments = type.GetGenericArguments();
            else if (type.BaseType != null)
                arguments = type.BaseType.GetGenericArguments();
            else
                arguments = new Type[0];

            object result = type.GetConstructor(new Type[] { }).Invoke(new object[] { });
            MethodInfo addMethodInfo = type.GetMethod("Add", arguments);
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    reader.ReadEndElement();
                }
                else if (reader.Name == "Item")
                {
                    if (check())
                    {
                        addMethodInfo.Invoke(result, new object[] { GetPropertyValue(GetType(reader)) });
                    }
                }
                else
                    SetPropertyValue(result, GetType(reader), reader.Name);
            }

            readerStack.Pop().Close();
            return result;
        }
        /// <summary>
        /// Read a generator element
        /// </summary>
        /// <param name="type">the type that is deserialized</param>
        /// <returns>the restored IGeneratorElement</returns>
        private object ReadGeneratorElement(Type type)
        {
            XmlReader reader = readerStack.Peek();
            check();
            string id = reader.GetAttribute("id");
            IPID pid = new PID(id);
            IGeneratorElement result;
            if (!MyTryGetValue(generatorElementsCache, id, type, out result))
            {
                result = (IGeneratorElement)ReadComplex(type);
                
                if (typeof(IOID).IsAssignableFrom(type))
                    ((IOID)result).Identification = pid;
                MyAdd(generatorElementsCache, id, type, result);
            }
            return result;
        }

        #endregion
        /// <summary>
        /// check whether the reader at the top of the stack is positioned on an element
        /// </summary>
        /// <returns></returns>
        private bool check()
        {
            bool b = false;
            try
            {
                XmlReader r = readerStack.Peek();
                b = r.MoveToContent() == XmlNodeType.Element;
            }
            catch (Exception)
            {
            }
            return b;
        }


        /// <summary>
        /// Get a datatype from xml string
        /// </summary>
        /// <param name="reader">the stream to get the type from</param>
        /// <returns>a type</returns>
        private Type GetType(XmlReader reader)
        {
            string s = reader.GetAttribute("vt");
            return converter.ConvertToType(s);
        }

        /// <summary>
        /// Set a property on an object
        /// </summary>
        /// <param name="o">the container object</param>
        /// <param name="propertyType">the type of the property to set</param>
        /// <param name="propertyName">the name of the property to set</param>
        private void SetPropertyValue(object o, Type propertyType, string propertyName)
        {
            try
            {
                PropertyInfo pi = FindProperty(propertyName, o.GetType());
                if (isHacked && propertyName == "Value" && pi == null)
                {
                    pi = FindProperty("val", o.GetType());
                    isHacked = false;
                }
                if (pi != null)
                {
                    if (propertyName == "Code" && o.GetType().ToString() == "Calrivex.Lib.Olap.Mdx.Generator.MdxDesignCollection")
                    {
                        //not restored
                    }
                    else if (propertyName == "Settings1" && o.GetType().ToString() == "Calrivex.Lib.Olap.Mdx.SimpleMdx")
                    {
                        //not restored
                    }
                    else
                        pi.SetValue(o, GetPropertyValue(propertyType), null);
                }
            }
            catch (Exception e)
            {
                RENDARA.DispatchException(e, true);
            }
        }


        /// <summary>
        /// Find a property by its name in a container class
        /// </summary>
        /// <param name="propertyName">the name</param>
        /// <param name="objectType">the type of the object</param>
        /// <returns>the property represented by the name</returns>
        private PropertyInfo FindProperty(string propertyName, Type objectType)
        {
            PropertyInfo result = null;
            if (!String.IsNullOrEmpty(propertyName) && objectType != null)
            {
                List<PropertyInfo> candidates = objectType.GetProperties().ToList();
                foreach (PropertyInfo i in candidates)
                {
                    if (i == null) continue;
                    if (i.Name == propertyName)
                    {
                        result = i;
                        break;
                    }
                }
            }
            return result;
        }



        private static int x = 0;
        private bool isHacked = false;

        //Generator elements cache block
        #region genelem cache
        /// <summary>
        /// try retrieving a GenElem - Cache probe
        /// </summary>
        /// <param name="dictionary">the Genelem cache</param>
        /// <param name="id">the id of the gen elem</param>
        /// <param name="type">the type of the gen elem</param>
        /// <param name="value">the gen elem to retrieve</param>
        /// <returns></returns>
        private bool MyTryGetValue(Dictionary<KeyValuePair<string, System.Type>, IGeneratorElement> dictionary, string id, System.Type type, out IGeneratorElement value)
        {
            if (dictionary.Any(element => element.Key.Key == id && element.Key.Value == type))
            {
                value = dictionary.First(element => element.Key.Key == id && element.Key.Value == type).Value;
                return true;
            }
            else
            {
                value = null;
                return false;
            }
        }
        /// <summary>
        /// Add a gen elem to the gen elem cache
        /// </summary>
        /// <param name="dictionary">the Genelem cache</param>
        /// <param name="id">the id of the gen elem</param>
        /// <param name="type">the type of the gen elem</param>
        /// <param name="value">the gen elem to add</param>
        private void MyAdd(Dictionary<KeyValuePair<string, System.Type>, IGeneratorElement> dictionary, string id, System.Type type, IGeneratorElement value)
        {
            dictionary.Add(new KeyValuePair<string, Type>(id, type), value);
        }

        #endregion


        internal object Deserialize(Calrivex.Merlin.Node node)
        {
            switch (node.Type)
            {
                case Calrivex.Merlin.NodeType.ABCAnalysis:
                    throw new NotSupportedException();
                case Calrivex.Merlin.NodeType.ControlPanel:
                    throw new NotSupportedException();
                case Calrivex.Merlin.NodeType.CubePlayerAnalysis:
                    throw new NotSupportedException();
                case Calrivex.Merlin.NodeType.Dashboard:
                    throw new NotSupportedException();
                case Calrivex.Merlin.NodeType.Designer:
                    throw new NotSupportedException();
                case Calrivex.Merlin.NodeType.Analysis:
                    DocumentLocation loc1 = new DocumentLocation();
                    loc1.Location = node.Path;
                    var result1 = DesirializeComposite(loc1);
                    return result1;
                case Calrivex.Merlin.NodeType.DynamicDocument:
                    DocumentLocation loc2 = new DocumentLocation();
                    loc2.Location = node.Path;
                    var result = Deserialize(loc2);
                    return result;
                case Calrivex.Merlin.NodeType.File:
                    throw new NotSupportedException();
                case Calrivex.Merlin.NodeType.Folder:
                    throw new NotSupportedException();
                case Calrivex.Merlin.NodeType.GraphSetting:
                    throw new NotSupportedException();
                case Calrivex.Merlin.NodeType.GraphStyle:
                    throw new NotSupportedException();
                case Calrivex.Merlin.NodeType.Root:
                    throw new NotSupportedException();
                case Calrivex.Merlin.NodeType.StaticDocument:
                    throw new NotSupportedException();
                case Calrivex.Merlin.NodeType.TableStyle:
                    throw new NotSupportedException();
                default:
                    throw new NotSupportedException();
            }
        }
        private static int debug = 0;

    }
}
