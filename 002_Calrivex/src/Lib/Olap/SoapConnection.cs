/*
 * Sends MDX statements and XMLA Discover requests to an OLAP server as SOAP envelopes over HTTP
 * POST, and turns the replies into XmlaDataSource objects, DataTables and a schema DataSet. Every
 * request path builds an envelope string and parses it into an XmlDocument. It writes that
 * document to a fresh HttpWebRequest from CreateWebRequest, then reads the whole reply into
 * another XmlDocument. The server type stored in the connection settings picks the node path used
 * to cut the payload out of the reply. The settings are read at call time, so they must be filled
 * in before any request. GetDataSource and the lazily cached Schema share one lock.
 */
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.Olap
{
    /// <summary>
    /// Represents a connection to an Analysis Services database using the XML for Analysis (XMLA) specification 
    /// and the SOAP protocol over HTTP. 
    /// </summary>
    [Serializable()]
    public class SoapConnection : Particle, ISerializable, IConnection                                                              
    {
        #region Fields

        /// <summary>
        /// Holds the URI, proxy, credentials, catalog, cube, data source info and server type that
        /// every request reads. It is the only state GetObjectData writes.
        /// </summary>
        private SoapConnectionData connectionData;
        /// <summary>
        /// Schema fills this cache on first read. GetDataSource and Dispose clear it, so the next
        /// Schema read downloads it again. It is not serialized, so a deserialized instance always
        /// starts without it.
        /// </summary>
        [NonSerialized()]
        private DataSet schema;

        /// <summary>
        /// Dispose returns at once while this is true.
        /// </summary>
        [NonSerialized()]
        private bool disposed = false;

        /// <summary>
        /// GetDataSource and the Schema getter lock on this object, so clearing the cache and
        /// rebuilding it cannot interleave between threads.
        /// </summary>
        private Object locker = new Object();

        /// <summary>
        /// Defaults to SOAP. It lives on the instance rather than in connectionData, so
        /// GetObjectData does not write it.
        /// </summary>
        Calrivex.Meta.Document.ConnectionTypeEnum connectionType = Meta.Document.ConnectionTypeEnum.SOAP;
        #endregion

        #region Constructors

        /// <summary>
        /// Starts with empty settings. Callers fill them through ConnectionData or ServerType
        /// before any request is sent.
        /// </summary>
        public SoapConnection()
        {
            // The settings object is created here so that the property setters on this instance
            // never meet a null connectionData.
            this.connectionData = new SoapConnectionData();
        }
        /// <summary>
        /// The "as" cast keeps only a SoapConnectionData. Any other IConnectionData, or null,
        /// leaves connectionData null.
        /// </summary>
        public SoapConnection(IConnectionData data)
        {
            this.connectionData = data as SoapConnectionData;
        }
        /// <summary>
        /// Each argument is copied into a new settings object as given, with no checks. The uri is
        /// used only when CreateWebRequest runs.
        /// </summary>
        public SoapConnection(Calrivex.Meta.Document.ServerTypeEnum serverType, string serverName, string uri, string proxy, string catalog, string cube, string username, string password, string dataSourceInfo)
        {
            this.connectionData = new SoapConnectionData();
            this.connectionData.ServerName = serverName;
            this.connectionData.Uri = uri;
            this.connectionData.Proxy = proxy;
            this.connectionData.Catalog = catalog;
            this.connectionData.Cube = cube;
            this.connectionData.Username = username;
            this.connectionData.Password = password;
            this.connectionData.DataSourceInfo = dataSourceInfo;
            this.connectionData.ServerType = serverType;
        }

        // ISerializable 
        public SoapConnection(SerializationInfo info, StreamingContext ctxt)
        {
            // Reads the entry that GetObjectData stores under the same key, so the two names must
            // match. Field initializers still run here, so connectionType is SOAP again and the
            // schema cache is empty.
            this.connectionData = (SoapConnectionData)info.GetValue("ConnectionData", typeof(IConnectionData));
        }
        /// <summary>
        /// Only the connection settings are written. The cached schema and connectionType are not
        /// carried through serialization.
        /// </summary>
        [System.Security.SecurityCritical]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ConnectionData", this.ConnectionData);
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Releases only the cached schema DataSet. The connection settings stay, and a later
        /// Schema read rebuilds the cache with new requests.
        /// </summary>
        public void Dispose()
        {
            if (this.disposed) return;

            if (schema != null)
                schema.Dispose();

            schema = null;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The IConnectionData object that defines up the the dom connection settings of the
        /// SoapConnection object instance.
        /// </summary>
        public IConnectionData ConnectionData
        {
            // Returns the same settings object that every request reads, so changes made through
            // it affect the next request.
            get { return this.connectionData; }
            // Same rule as the constructor: a value of any other IConnectionData type sets the
            // settings to null.
            set { this.connectionData = value as SoapConnectionData; }
        }

        /// <summary>
        /// Gets the SOAP connection string.
        /// </summary>
        public string ConnectionString
        {
            // There is no separate connection string. The result is the URI alone, as
            // BuildConnectionString shows.
            get
            {
                return BuildConnectionString();
            }
        }

        #endregion

        #region IConnection

        /// <summary>
        /// Delegates to GetDataSource, so it takes that method's lock, its empty-command rule and
        /// its exceptions.
        /// </summary>
        public IDataSource Execute(IQueryCommand q)
        {
            XmlaDataSource ds = GetDataSource(q);
            return ds;
        }

        #endregion

        #region Private 

        /// <summary>
        /// A new HttpWebRequest is built for every request, so no connection state is kept between
        /// calls.
        /// </summary>
        private HttpWebRequest CreateWebRequest()
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(this.connectionData.Uri);
            // The timeout is int.MaxValue milliseconds, about 24.8 days, which in practice means a
            // long query is never cut off by the client.
            request.Timeout = int.MaxValue;

            // The second WebProxy argument is bypassOnLocal, so requests to local addresses skip
            // the proxy.
            if (!string.IsNullOrEmpty(connectionData.Proxy)) 
            request.Proxy = new WebProxy(connectionData.Proxy, true);

            request.UserAgent = "Calrivex Business Intelligence Framework (www.bi-framework.example)";
            // An empty SOAPAction header is sent with every call. The XMLA method is chosen only
            // by the Execute or Discover element in the body.
            request.Headers.Add("SOAPAction", "");
            request.ContentType = "text/xml";
            request.Accept = "text/xml";
            request.Method = "POST";              
                      
            // Basic authentication is set when either value is non-empty. For example, username
            // "u" with an empty password encodes "u:".
            if (!string.IsNullOrEmpty(this.connectionData.Username)
                 || !string.IsNullOrEmpty(this.connectionData.Password))
            {            
                string auth = this.connectionData.Username + ":" + this.connectionData.Password;			
                // Encoding.Default is the system's default code page, so characters outside it may
                // not reach the server unchanged.
                auth = Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(auth));			
                // Writing the header directly sends the credentials with the first request,
                // without waiting for a 401 challenge.
                request.Headers["Authorization"] = "Basic " + auth;
                // Turning off default credentials stops the current Windows identity from being
                // sent in place of the Basic header.
                request.UseDefaultCredentials = false;
            }
            return request;
        }

        /// <summary>
        /// The whole call runs under locker. A null command, or one with empty Code, is logged and
        /// returns an empty XmlaDataSource without any network call.
        /// </summary>
        public XmlaDataSource GetDataSource(IQueryCommand mdx)
        {            
            lock (locker)
            {
                if (mdx == null || string.IsNullOrEmpty(mdx.Code))
                {
                    Utility.Log("{0}#{1}: IQueryCommand.Code is null or empty. Nothing to execute. Empty XmlaDataSource will be returned.", this.GetType().Name, this.GetHashCode());
                    return new XmlaDataSource(); // Empty resultset
                }

                // Any execution clears the cached schema, so the next Schema read fetches it again
                // from the server.
                schema = null;

                // Send http request
                XmlDocument xmla = new XmlDocument();
                // Assigning InnerXml parses the envelope. If the encoded MDX still breaks the XML,
                // this throws before anything is sent.
                xmla.InnerXml = this.Mdx2Xmla2Soap(mdx.Code);
                HttpWebRequest request = this.CreateWebRequest();
                // The request stream must be closed before GetResponse is called, because closing
                // it completes the POST body.
                Stream stream = request.GetRequestStream();
                xmla.Save(stream);
                stream.Close();

                // Read response
                XmlDocument xd = new XmlDocument();

                // The reply is read as one string and parsed in full, so a large cellset is held
                // in memory twice while it loads.
                try
                {
                    WebResponse response = request.GetResponse();
                    stream = response.GetResponseStream();
                    StreamReader rdr = new StreamReader(stream);
                    xd.LoadXml(rdr.ReadToEnd());
                    rdr.Close();
                }
                catch (Exception ex)
                {
                    // An HTTP error status still carries a reply body. Only for ProtocolError is
                    // that body read into xd before the exception is logged and rethrown; other
                    // failures, such as a refused connection, skip the read.
                    if (ex is WebException && (ex as WebException).Status == WebExceptionStatus.ProtocolError)
                    {
                        WebResponse excResponse = (ex as WebException).Response;
                        Stream excStream = excResponse.GetResponseStream();
                        try
                        {
                            StreamReader excRdr = new StreamReader(excStream);
                            xd.LoadXml(excRdr.ReadToEnd());
                            excRdr.Close();
                        }
                        finally
                        {
                            if (excStream != null)
                                excStream.Dispose();
                        }
                    }

                    // Logging happens for every failure before the rethrow, so the caller still
                    // receives the exception.
                    Utility.Log("SoapConnection#{0}: WebResponse exception (remote server returned error or connection failed); {1}", this.GetHashCode(), ex.Message);
                    throw ex;
                }

                // A SOAP Fault sent with a success status becomes an exception here, before the
                // positional path below is walked.
                SoapConnection.CheckSoapFault(xd);

                // The payload is taken by node position. ChildNodes[1] assumes exactly one node,
                // such as an XML declaration, comes before the envelope element. Mondrian3 replies
                // are read one child further along at the second level than the others.
                switch (connectionData.ServerType)
                {
                    case Calrivex.Meta.Document.ServerTypeEnum.Mondrian3:                        
                        // A reply with one node more or fewer at any level picks a different node
                        // or throws ArgumentOutOfRangeException or NullReferenceException.
                        return new XmlaDataSource(xd.ChildNodes[1].ChildNodes[1].ChildNodes[0].ChildNodes[0].InnerXml);
                    default: // MSOLAP                        
                        return new XmlaDataSource(xd.ChildNodes[1].ChildNodes[0].ChildNodes[0].ChildNodes[0].InnerXml);                   
                }
            }
        }

        /// <summary>
        /// Finds Fault elements in the SOAP 1.1 envelope namespace anywhere in the reply. It
        /// gathers every fault into one message and throws a plain Exception; a reply with no Fault
        /// returns normally.
        /// </summary>
        private static void CheckSoapFault(XmlDocument xd)
        {
            XmlNamespaceManager xnm = new XmlNamespaceManager(xd.NameTable);
            xnm.AddNamespace("SOAP-ENV", "http://schemas.xmlsoap.org/soap/envelope/");

            XmlNodeList nodes = xd.SelectNodes("//SOAP-ENV:Fault", xnm);
            if (nodes.Count > 0)
            {
                string msg = "Server response contains error:\r\n";

                foreach (XmlNode node in nodes)
                {
                    string faultcode = String.Empty;
                    string faultstring = String.Empty;
                    string faultactor = String.Empty;
                    string detail = String.Empty;

                    // These child lookups use unprefixed XPath, so they match only faultcode,
                    // faultstring, faultactor and detail elements with no namespace. A missing
                    // child leaves its field empty.
                    if (node.SelectSingleNode("faultcode") != null) faultcode = node.SelectSingleNode("faultcode").InnerText;
                    if (node.SelectSingleNode("faultstring") != null) faultstring = node.SelectSingleNode("faultstring").InnerText;
                    if (node.SelectSingleNode("faultactor") != null) faultactor = node.SelectSingleNode("faultactor").InnerText;
                    if (node.SelectSingleNode("detail") != null) detail = node.SelectSingleNode("detail").InnerText;

                    // For example, faultstring "Bad" with no actor, code "X" and no detail adds
                    // "Bad\r\nActor: \r\nCode: X\r\nDetail: \r\n\r\n".
                    msg += string.Format("{0}\r\nActor: {1}\r\nCode: {2}\r\nDetail: {3}\r\n\r\n", faultstring, faultactor, faultcode, detail);
                }

                throw new Exception(msg);
            }
        }

        /// <summary>
        /// Builds a complete SOAP document around an XMLA Execute that asks for a Multidimensional
        /// result with TupleFormat axes. GetDataSource parses the result before sending it.
        /// </summary>
        private string Mdx2Xmla2Soap(string mdx)
        {
            // Placeholder {1} is DataSourceInfo and {2} is Catalog, in the reverse order of the
            // tags. Each value is HTML-encoded so that MDX such as a<b is sent as a&lt;b and the
            // envelope still parses.
            string xmla = string.Format(@"<Execute xmlns=""urn:schemas-microsoft-com:xml-analysis"">
                <Command><Statement>{0}</Statement></Command><Properties><PropertyList>
                <Catalog>{2}</Catalog><DataSourceInfo>{1}</DataSourceInfo><Format>Multidimensional</Format>
                <AxisFormat>TupleFormat</AxisFormat></PropertyList></Properties></Execute>",
                System.Web.HttpUtility.HtmlEncode(mdx),
                System.Web.HttpUtility.HtmlEncode(this.connectionData.DataSourceInfo),
                System.Web.HttpUtility.HtmlEncode(this.connectionData.Catalog));

            // This envelope text is repeated in GetResponseRows_Internal, GetSchemaCommand and
            // GetSchemaTable. A change to the namespaces here should be made in all four.
            string soap = string.Format(@"<?xml version=""1.0"" encoding=""UTF-8""?><soapenv:Envelope xmlns:soapenv=""http://schemas.xmlsoap.org/soap/envelope/"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance""><soapenv:Body>{0}</soapenv:Body></soapenv:Envelope>",
                xmla);

            return soap;
        }

        /// <summary>
        /// The first read runs GetSchemaDataSet, which can send up to seven Discover requests while
        /// holding the lock that GetDataSource also needs.
        /// </summary>
        public DataSet Schema
        {
            get
            {
                lock (locker)
                {
                    // A null cache, from first use, a GetDataSource call or Dispose, triggers a
                    // full rebuild.
                    if (schema == null) schema = this.GetSchemaDataSet();
                    return schema;
                }
            }
        }
        #endregion

        #region Dataretrieval
        /// <summary>
        /// Wraps a Discover body in the SOAP envelope, sends it and returns the rowset row
        /// elements. Unlike GetDataSource, it does not call CheckSoapFault.
        /// </summary>
        private XmlNodeList GetResponseRows_Internal(string rq)
        {
            string soap = string.Format(@"<?xml version=""1.0"" encoding=""UTF-8""?><soapenv:Envelope xmlns:soapenv=""http://schemas.xmlsoap.org/soap/envelope/"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance""><soapenv:Body>{0}</soapenv:Body></soapenv:Envelope>", rq);

            XmlDocument xmla = new XmlDocument();
            // Parsing here makes malformed request XML throw before the HTTP request is created.
            xmla.InnerXml = soap;

            HttpWebRequest request = this.CreateWebRequest();
            Stream stream = request.GetRequestStream();
            xmla.Save(stream);
            stream.Close();

            WebResponse response = request.GetResponse();
            stream = response.GetResponseStream();
            StreamReader rdr = new StreamReader(stream);

            XmlDocument xd = new XmlDocument();
            string content = rdr.ReadToEnd();
            xd.LoadXml(content);
            rdr.Close();

            // The reply is reparsed from the rowset root so that the "/rs:root/rs:row" XPath below
            // can be absolute. The Body is found by name, with or without a SOAP Header before it.
            xd.LoadXml(xd.DocumentElement["Body", "http://schemas.xmlsoap.org/soap/envelope/"].ChildNodes[0].ChildNodes[0].ChildNodes[0].OuterXml);

            // Row elements must be in the XMLA rowset namespace. Rows in any other namespace give
            // an empty list rather than an error.
            XmlNamespaceManager xnm = new XmlNamespaceManager(xd.NameTable);

            xnm.AddNamespace("an", "urn:schemas-microsoft-com:xml-analysis");
            xnm.AddNamespace("rs", "urn:schemas-microsoft-com:xml-analysis:rowset");

            XmlNodeList xnl = xd.SelectNodes("/rs:root/rs:row", xnm);

            return xnl;
        }
        #endregion
        #region New version with transactions
        /// <summary>
        /// DISCOVER_DATASOURCES is sent with no DataSourceInfo or Catalog, so this works before
        /// those settings are known. The columns are strings. A row element that is missing leaves
        /// DBNull, and values are taken as InnerText without the HtmlDecode used by GetCubes.
        /// </summary>
        public DataTable GetDataSourceInfos(string tableName)
        {
            XmlNodeList xnl = this.GetResponseRows_Internal(@"<Discover xmlns=""urn:schemas-microsoft-com:xml-analysis"">
                  <RequestType>DISCOVER_DATASOURCES</RequestType>
                  <Restrictions>
                    <RestrictionList/>
                  </Restrictions>
                  <Properties>
                    <PropertyList>
                      <Format>Tabular</Format>
                    </PropertyList>
                  </Properties>
                </Discover>");


            // The table is named by the caller. Only the seven listed elements are copied, and any
            // other element in a row is dropped.
            DataTable responseDataTable = new DataTable(tableName);
            responseDataTable.Columns.Add("DataSourceName");
            responseDataTable.Columns.Add("DataSourceDescription");
            responseDataTable.Columns.Add("URL");
            responseDataTable.Columns.Add("DataSourceInfo");
            responseDataTable.Columns.Add("ProviderName");
            responseDataTable.Columns.Add("ProviderType");
            responseDataTable.Columns.Add("AuthenticationMode");

            DataRow drXml;
            foreach (XmlNode xnode in xnl)
            {
                drXml = responseDataTable.NewRow();

                if (xnode["DataSourceName"] != null) drXml["DataSourceName"] = xnode["DataSourceName"].InnerText;
                if (xnode["DataSourceDescription"] != null) drXml["DataSourceDescription"] = xnode["DataSourceDescription"].InnerText;
                if (xnode["URL"] != null) drXml["URL"] = xnode["URL"].InnerText;
                if (xnode["DataSourceInfo"] != null) drXml["DataSourceInfo"] = xnode["DataSourceInfo"].InnerText;
                if (xnode["ProviderName"] != null) drXml["ProviderName"] = xnode["ProviderName"].InnerText;
                if (xnode["ProviderType"] != null) drXml["ProviderType"] = xnode["ProviderType"].InnerText;
                if (xnode["AuthenticationMode"] != null) drXml["AuthenticationMode"] = xnode["AuthenticationMode"].InnerText;

                responseDataTable.Rows.Add(drXml);
            }
            return responseDataTable;
        }   
     
        /// <summary>
        /// Asks for MDSCHEMA_CUBES restricted to the configured catalog, which is sent both as a
        /// restriction and as the Catalog property. Both values are HTML-encoded so they cannot
        /// break the request XML.
        /// </summary>
        public DataTable GetCubes(string tableName)
        {
            XmlNodeList xnl = this.GetResponseRows_Internal(string.Format(@"<Discover xmlns=""urn:schemas-microsoft-com:xml-analysis"">
                      <RequestType>MDSCHEMA_CUBES</RequestType>
                      <Restrictions>
                        <RestrictionList>
                          <CATALOG_NAME>{1}</CATALOG_NAME>
                        </RestrictionList>
                      </Restrictions>
                      <Properties>
                        <PropertyList>
                          <DataSourceInfo>{0}</DataSourceInfo>
                          <Catalog>{1}</Catalog>
                          <Format>Tabular</Format>
                        </PropertyList>
                      </Properties>
                    </Discover>",
               System.Web.HttpUtility.HtmlEncode(connectionData.DataSourceInfo),
               System.Web.HttpUtility.HtmlEncode(connectionData.Catalog)));

            // All fifteen columns are strings, and element names in a row must match them exactly,
            // case included, to be copied.
            DataTable responseDataTable = new DataTable(tableName);
            responseDataTable.Columns.Add("CATALOG_NAME");
            responseDataTable.Columns.Add("SCHEMA_NAME");
            responseDataTable.Columns.Add("CUBE_NAME");
            responseDataTable.Columns.Add("CUBE_TYPE");
            responseDataTable.Columns.Add("CUBE_GUID");
            responseDataTable.Columns.Add("CREATED_ON");
            responseDataTable.Columns.Add("LAST_SCHEMA_UPDATE");
            responseDataTable.Columns.Add("SCHEMA_UPDATED_BY");
            responseDataTable.Columns.Add("LAST_DATA_UPDATE");
            responseDataTable.Columns.Add("DATA_UPDATED_BY");
            responseDataTable.Columns.Add("IS_DRILLTHROUGH_ENABLED");
            responseDataTable.Columns.Add("IS_WRITE_ENABLED");
            responseDataTable.Columns.Add("IS_LINKABLE");
            responseDataTable.Columns.Add("IS_SQL_ENABLED");
            responseDataTable.Columns.Add("DESCRIPTION");

            DataRow drXml;
            foreach (XmlNode xnode in xnl)
            {
                drXml = responseDataTable.NewRow();

                // InnerText removes one level of XML escaping and HtmlDecode removes a second, so
                // "A &amp;amp; B" on the wire becomes "A & B".
                if (xnode["CATALOG_NAME"] != null) drXml["CATALOG_NAME"] = System.Web.HttpUtility.HtmlDecode(xnode["CATALOG_NAME"].InnerText);
                if (xnode["SCHEMA_NAME"] != null) drXml["SCHEMA_NAME"] = System.Web.HttpUtility.HtmlDecode(xnode["SCHEMA_NAME"].InnerText);
                if (xnode["CUBE_NAME"] != null) drXml["CUBE_NAME"] = System.Web.HttpUtility.HtmlDecode(xnode["CUBE_NAME"].InnerText);
                if (xnode["CUBE_TYPE"] != null) drXml["CUBE_TYPE"] = System.Web.HttpUtility.HtmlDecode(xnode["CUBE_TYPE"].InnerText);
                if (xnode["CUBE_GUID"] != null) drXml["CUBE_GUID"] = System.Web.HttpUtility.HtmlDecode(xnode["CUBE_GUID"].InnerText);
                if (xnode["CREATED_ON"] != null) drXml["CREATED_ON"] = System.Web.HttpUtility.HtmlDecode(xnode["CREATED_ON"].InnerText);
                if (xnode["LAST_SCHEMA_UPDATE"] != null) drXml["LAST_SCHEMA_UPDATE"] = System.Web.HttpUtility.HtmlDecode(xnode["LAST_SCHEMA_UPDATE"].InnerText);
                if (xnode["SCHEMA_UPDATED_BY"] != null) drXml["SCHEMA_UPDATED_BY"] = System.Web.HttpUtility.HtmlDecode(xnode["SCHEMA_UPDATED_BY"].InnerText);
                if (xnode["LAST_DATA_UPDATE"] != null) drXml["LAST_DATA_UPDATE"] = System.Web.HttpUtility.HtmlDecode(xnode["LAST_DATA_UPDATE"].InnerText);
                if (xnode["DATA_UPDATED_BY"] != null) drXml["DATA_UPDATED_BY"] = System.Web.HttpUtility.HtmlDecode(xnode["DATA_UPDATED_BY"].InnerText);
                if (xnode["IS_DRILLTHROUGH_ENABLED"] != null) drXml["IS_DRILLTHROUGH_ENABLED"] = System.Web.HttpUtility.HtmlDecode(xnode["IS_DRILLTHROUGH_ENABLED"].InnerText);
                if (xnode["IS_WRITE_ENABLED"] != null) drXml["IS_WRITE_ENABLED"] = System.Web.HttpUtility.HtmlDecode(xnode["IS_WRITE_ENABLED"].InnerText);
                if (xnode["IS_LINKABLE"] != null) drXml["IS_LINKABLE"] = System.Web.HttpUtility.HtmlDecode(xnode["IS_LINKABLE"].InnerText);
                if (xnode["IS_SQL_ENABLED"] != null) drXml["IS_SQL_ENABLED"] = System.Web.HttpUtility.HtmlDecode(xnode["IS_SQL_ENABLED"].InnerText);
                if (xnode["DESCRIPTION"] != null) drXml["DESCRIPTION"] = System.Web.HttpUtility.HtmlDecode(xnode["DESCRIPTION"].InnerText);

                responseDataTable.Rows.Add(drXml);
            }
            return responseDataTable;
        }

        /// <summary>
        /// DBSCHEMA_CATALOGS needs only DataSourceInfo and has no restrictions, so it lists every
        /// catalog that the data source exposes.
        /// </summary>
        public DataTable GetCatalogs(string tableName)
        {
            XmlNodeList xnl = this.GetResponseRows_Internal(string.Format(@"<Discover xmlns=""urn:schemas-microsoft-com:xml-analysis"">
                      <RequestType>DBSCHEMA_CATALOGS</RequestType>
                      <Restrictions>
                        <RestrictionList/>
                      </Restrictions>
                      <Properties>
                        <PropertyList>
                        <DataSourceInfo>{0}</DataSourceInfo>
                        <Format>Tabular</Format>
                        </PropertyList>
                      </Properties>
                    </Discover>",
                System.Web.HttpUtility.HtmlEncode(connectionData.DataSourceInfo)));

            // Rows lacking DESCRIPTION or ROLES keep DBNull in that column, not an empty string.
            DataTable responseDataTable = new DataTable(tableName);
            responseDataTable.Columns.Add("CATALOG_NAME");
            responseDataTable.Columns.Add("DESCRIPTION");
            responseDataTable.Columns.Add("ROLES");

            DataRow drXml;
            foreach (XmlNode xnode in xnl)
            {
                drXml = responseDataTable.NewRow();

                if (xnode["CATALOG_NAME"] != null) drXml["CATALOG_NAME"] = System.Web.HttpUtility.HtmlDecode(xnode["CATALOG_NAME"].InnerText);
                if (xnode["DESCRIPTION"] != null) drXml["DESCRIPTION"] = System.Web.HttpUtility.HtmlDecode(xnode["DESCRIPTION"].InnerText);
                if (xnode["ROLES"] != null) drXml["ROLES"] = System.Web.HttpUtility.HtmlDecode(xnode["ROLES"].InnerText);

                responseDataTable.Rows.Add(drXml);
            }
            return responseDataTable;
        }

        /// <summary>
        /// Returns a full SOAP document for one schema rowset, restricted to the configured catalog
        /// and cube. requestType is inserted without encoding, so it must be a plain rowset name
        /// such as the constants in GetSchemaDataSet.
        /// </summary>
        private string GetSchemaCommand(string requestType)
        {
            string body = string.Format(@"<Discover xmlns=""urn:schemas-microsoft-com:xml-analysis"">
                    <RequestType>{0}</RequestType>
                    <Restrictions>
                      <RestrictionList>
                        <CATALOG_NAME>{1}</CATALOG_NAME>
                        <CUBE_NAME>{2}</CUBE_NAME>
                      </RestrictionList>
                    </Restrictions>
                    <Properties>
                      <PropertyList>
                        <DataSourceInfo>{3}</DataSourceInfo>
                        <Catalog>{4}</Catalog>
                        <Format>Tabular</Format>
                      </PropertyList>
                    </Properties>
                  </Discover>
                ", requestType,
               System.Web.HttpUtility.HtmlEncode(connectionData.Catalog),
               System.Web.HttpUtility.HtmlEncode(connectionData.Cube),
               System.Web.HttpUtility.HtmlEncode(connectionData.DataSourceInfo),
               System.Web.HttpUtility.HtmlEncode(connectionData.Catalog));

            string soap = string.Format(@"<?xml version=""1.0"" encoding=""UTF-8""?><soapenv:Envelope xmlns:soapenv=""http://schemas.xmlsoap.org/soap/envelope/"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance""><soapenv:Body>{0}</soapenv:Body></soapenv:Envelope>", body);

            return soap;
        }

        /// <summary>
        /// Cubes are fetched first. When no cube row comes back, the set holds only the Cubes
        /// table, so callers must check that a table exists before using it. Otherwise each of the
        /// six other tables costs one request.
        /// </summary>
        public DataSet GetSchemaDataSet()
        {
            DataSet ds = new DataSet();

            ds.Tables.Add(GetSchemaTable_Internal("MDSCHEMA_CUBES", "Cubes"));
            // An empty Cubes table is also what GetSchemaTable_Internal returns on failure, so a
            // failed cube request also stops the remaining six requests.
            if (ds.Tables["Cubes"].Rows.Count < 1)
            {
                return ds;
            } 

            ds.Tables.Add(GetSchemaTable_Internal("MDSCHEMA_DIMENSIONS", "Dimensions"));
            ds.Tables.Add(GetSchemaTable_Internal("MDSCHEMA_HIERARCHIES", "Hierarchies"));
            ds.Tables.Add(GetSchemaTable_Internal("MDSCHEMA_LEVELS", "Levels"));
            ds.Tables.Add(GetSchemaTable_Internal("MDSCHEMA_MEASURES", "Measures"));
            ds.Tables.Add(GetSchemaTable_Internal("MDSCHEMA_KPIS", "KPIs"));
            ds.Tables.Add(GetSchemaTable_Internal("MDSCHEMA_SETS", "Sets"));

            return ds;
        }

        /// <summary>
        /// Lists the members of one level in the configured catalog and cube. It goes through
        /// GetSchemaTable(string, string), so faults and network errors reach the caller as
        /// exceptions.
        /// </summary>
        public DataTable GetSchemaMembers(string levelUniqueName, string tableName)
        {
            string body = string.Format(@"<Discover xmlns=""urn:schemas-microsoft-com:xml-analysis"">
                    <RequestType>MDSCHEMA_MEMBERS</RequestType>
                    <Restrictions>
                      <RestrictionList>
                        <CATALOG_NAME>{0}</CATALOG_NAME>
                        <CUBE_NAME>{1}</CUBE_NAME>
                        <LEVEL_UNIQUE_NAME>{2}</LEVEL_UNIQUE_NAME>
                      </RestrictionList>
                    </Restrictions>
                    <Properties>
                      <PropertyList>
                        <DataSourceInfo>{3}</DataSourceInfo>
                        <Catalog>{4}</Catalog>
                        <Format>Tabular</Format>
                      </PropertyList>
                    </Properties>
                  </Discover>
                ",
           System.Web.HttpUtility.HtmlEncode(connectionData.Catalog),
           System.Web.HttpUtility.HtmlEncode(connectionData.Cube),
           System.Web.HttpUtility.HtmlEncode(levelUniqueName),
           System.Web.HttpUtility.HtmlEncode(connectionData.DataSourceInfo),
           System.Web.HttpUtility.HtmlEncode(connectionData.Catalog));

            return this.GetSchemaTable(body, tableName);
        }

        /// <summary>
        /// args[0] is a Guid or a string. Known schema GUIDs map to rowset names, and any other
        /// text is used as the request type itself. Optional args[1] is an object[] of restriction
        /// values by position. Failures are dispatched and an empty table is returned.
        /// </summary>
        public DataTable GetSchemaTable(object[] args)
        {
            DataTable result = new DataTable();

            string requestType = string.Empty;
            // A value that is neither a Guid nor a string throws InvalidCastException here. That
            // happens before the try block, so it reaches the caller.
            string uuid = args[0] is Guid ? ((Guid)args[0]).ToString() : (string)args[0];
            try
            {
                // Lowercasing lets an upper-case GUID string match, and a Guid's ToString is
                // already lower-case.
                switch (uuid.ToLower())
                {
                    case @"c8b52211-5cf3-11ce-ade5-00aa0044773d": requestType = "DBSCHEMA_CATALOGS"; break;
                    case @"c8b522d8-5cf3-11ce-ade5-00aa0044773d": requestType = "MDSCHEMA_CUBES"; break;
                    case @"a07ccd0b-8148-11d0-87bb-00c04fc33942": requestType = "MDSCHEMA_SETS"; break;
                    case @"2ae44109-ed3d-4842-b16f-b694d1cb0e3f": requestType = "MDSCHEMA_KPIS"; break;
                    case @"c8b522de-5cf3-11ce-ade5-00aa0044773d": requestType = "MDSCHEMA_MEMBERS"; break;
                    case @"c8b522dd-5cf3-11ce-ade5-00aa0044773d": requestType = "MDSCHEMA_PROPERTIES"; break;                   
                    // An unlisted value passes through unchanged. For example,
                    // "MDSCHEMA_DIMENSIONS" is sent as the request type.
                    default: requestType = uuid; break;
                }

                // KPIs are not requested from Mondrian3 or Hyperion, and properties are not
                // requested from Hyperion. These cases return an unnamed empty table without
                // sending a request.
                if ((requestType == "MDSCHEMA_KPIS" && (ServerType == Calrivex.Meta.Document.ServerTypeEnum.Mondrian3 || ServerType == Calrivex.Meta.Document.ServerTypeEnum.Hyperion))
                 || (requestType == "MDSCHEMA_PROPERTIES" && ServerType == Calrivex.Meta.Document.ServerTypeEnum.Hyperion))
                    return result;

                // The RestrictionList element is left open so that restrictions can be appended
                // before the closing text is added below.
                string rq = string.Format(@"<Discover xmlns=""urn:schemas-microsoft-com:xml-analysis"">
                        <RequestType>{0}</RequestType>
                        <Restrictions>
                          <RestrictionList>", requestType);

                // Restrictions 
                if (args.Length > 1)
                {
                    // Position i pairs with names[i]. For example, {"Sales", null, "Cube1"} sends
                    // CATALOG_NAME Sales and CUBE_NAME Cube1, and the null entry is skipped.
                    object[] parms = (object[])args[1];
                    int len = parms.Length;
                    string[] names = {
                                   "CATALOG_NAME",
                                   "SCHEMA_NAME", 
                                   "CUBE_NAME",
                                   "DIMENSION_UNIQUE_NAME",
                                   "HIERARCHY_UNIQUE_NAME",
                                   "LEVEL_UNIQUE_NAME",
                                   "LEVEL_NUMBER",
                                   "MEMBER_NAME",
                                   "MEMBER_UNIQUE_NAME",
                                   "MEMBER_CAPTION",
                                   "MEMBER_TYPE",
                                   "TREE_OP",
                                   "CUBE_SOURCE" };                   

                    for (int i = 0; i < parms.Length; i++)
                    {
                        if (parms[i] != null) rq += @"<" + names[i] + ">" + System.Web.HttpUtility.HtmlEncode(parms[i].ToString()) + @"</" + names[i] + ">" + "\r\n";
                    }
                }

                // The Catalog property is added only when a catalog is configured, so discovery
                // can run across catalogs when it is empty.
                rq += string.Format(@"</RestrictionList>
                        </Restrictions>
                        <Properties>
                          <PropertyList>
                            <DataSourceInfo>{0}</DataSourceInfo>
                            {1}
                            <Format>Tabular</Format>
                          </PropertyList>
                        </Properties>
                      </Discover>", System.Web.HttpUtility.HtmlEncode(connectionData.DataSourceInfo), !string.IsNullOrEmpty(connectionData.Catalog) ? string.Format(@"<Catalog>{0}</Catalog>", System.Web.HttpUtility.HtmlEncode(connectionData.Catalog)) : string.Empty);

                // The returned table is named after the request type, such as "MDSCHEMA_CUBES".
                result = GetSchemaTable(rq, requestType);
            }
            catch (Exception ex)
            {
                // The wrapped exception names args[0] as passed, either the GUID or the string,
                // and keeps the original as the inner exception.
                RENDARA.DispatchException(new Exception("Failed to retrive schema '" + args[0].ToString() + "'.\r\nExamine inner exception for more information.", ex), true);                
            }
            return result;

        }

        /// <summary>
        /// Sends a caller-built Discover body and reads the rowset into a DataTable named
        /// tableName. SOAP faults, HTTP errors and parse errors are thrown to the caller rather
        /// than caught.
        /// </summary>
        public DataTable GetSchemaTable(string xmlaDiscover, string tableName)
        {
            DataTable ds = new DataTable(tableName);

            // Compose http request
            string soap = string.Format(@"<?xml version=""1.0"" encoding=""UTF-8""?><soapenv:Envelope xmlns:soapenv=""http://schemas.xmlsoap.org/soap/envelope/"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance""><soapenv:Body>{0}</soapenv:Body></soapenv:Envelope>", xmlaDiscover);


            XmlDocument xmla = new XmlDocument();
            xmla.InnerXml = soap;

            HttpWebRequest request = this.CreateWebRequest();
            Stream stream = request.GetRequestStream();
            xmla.Save(stream);
            stream.Close();

            // Read response
            WebResponse response = request.GetResponse();
            stream = response.GetResponseStream();
            StreamReader rdr = new StreamReader(stream);

            XmlDocument xd = new XmlDocument();
            xd.LoadXml(rdr.ReadToEnd());
            rdr.Close();

            // Faults are checked before the positional paths below, so a fault reply gives its
            // message instead of an index error.
            CheckSoapFault(xd);

            StringReader sr;

            switch (connectionData.ServerType)
            {
                // For Mondrian3, the node at that depth is checked for the name "root", ignoring
                // case. If it matches, its OuterXml is used so that ReadXml sees the root element.
                // Otherwise the parent's InnerXml is used.
                case Calrivex.Meta.Document.ServerTypeEnum.Mondrian3:
                    {
                        if (xd.ChildNodes[1].ChildNodes[1].ChildNodes[0].ChildNodes[0].ChildNodes[0].Name.ToLower() == "root")
                        {
                            sr = new StringReader(xd.ChildNodes[1].ChildNodes[1].ChildNodes[0].ChildNodes[0].ChildNodes[0].OuterXml);
                        }
                        else
                        {
                            sr = new StringReader(xd.ChildNodes[1].ChildNodes[1].ChildNodes[0].ChildNodes[0].InnerXml);
                        }
                        break;
                    }                                                                      
                    
                case Calrivex.Meta.Document.ServerTypeEnum.Hyperion:                    
                    // Hyperion uses a fixed positional path that, like GetDataSource, assumes one
                    // node before the envelope.
                    sr = new StringReader(xd.ChildNodes[1].ChildNodes[0].ChildNodes[0].ChildNodes[0].InnerXml);
                    break;
                default: // MSOLAP
                    // The Body is found by name, with or without a SOAP Header before it.
                    sr = new StringReader(xd.DocumentElement["Body", "http://schemas.xmlsoap.org/soap/envelope/"].ChildNodes[0].ChildNodes[0].InnerXml);
                    break;
            }

            DataSet rs = new DataSet();
            // ReadXml infers the tables from the XML, so the column names and order follow
            // whatever elements the server sends.
            rs.ReadXml(sr);

            // The first inferred table is taken as the row table.
            ds = rs.Tables[0];
            // The inferred name comes from the XML element name, so it is replaced with the name
            // the caller asked for.
            ds.TableName = tableName;
            // A DataTable can belong to only one DataSet. Removing it here lets callers such as
            // GetSchemaDataSet add it to their own set.
            rs.Tables.RemoveAt(0);

            return ds;

        }

        /// <summary>
        /// Any failure is passed to RENDARA.DispatchException and an empty table named tableName is
        /// returned, so GetSchemaDataSet still builds a DataSet with one table per request type.
        /// </summary>
        private DataTable GetSchemaTable_Internal(string cmd, string tableName)
        {
            // This named empty table is returned when the request is skipped or fails.
            DataTable ds = new DataTable(tableName);

            // KPIs are skipped for Mondrian3 and Hyperion, in the same way as in
            // GetSchemaTable(object[]).
            if (cmd == "MDSCHEMA_KPIS" && (ServerType == Calrivex.Meta.Document.ServerTypeEnum.Mondrian3 
                                        || ServerType == Calrivex.Meta.Document.ServerTypeEnum.Hyperion)) return ds;           

            try
            {
                // Compose http request
                XmlDocument xmla = new XmlDocument();
                // GetSchemaCommand already includes the envelope, so the text is parsed as it is.
                xmla.InnerXml = this.GetSchemaCommand(cmd);

                HttpWebRequest request = this.CreateWebRequest();
                Stream stream = request.GetRequestStream();
                xmla.Save(stream);
                stream.Close();

                // Read response
                WebResponse response = request.GetResponse();
                stream = response.GetResponseStream();
                StreamReader rdr = new StreamReader(stream);

                XmlDocument xd = new XmlDocument();
                // CheckSoapFault is not called in this method. A fault reply goes straight to the
                // path walk below, and any error there is caught and dispatched.
                xd.LoadXml(rdr.ReadToEnd());
                rdr.Close();

                StringReader sr;

                // Only Mondrian3 has its own path. Hyperion and every other type use the fixed
                // positional path on the default branch.
                switch (connectionData.ServerType)
                {
                    case Calrivex.Meta.Document.ServerTypeEnum.Mondrian3:
                        {
                            if (xd.ChildNodes[1].ChildNodes[1].ChildNodes[0].ChildNodes[0].ChildNodes[0].Name.ToLower() == "root")
                            {
                                sr = new StringReader(xd.ChildNodes[1].ChildNodes[1].ChildNodes[0].ChildNodes[0].ChildNodes[0].OuterXml);
                            }
                            else
                            {
                                sr = new StringReader(xd.ChildNodes[1].ChildNodes[1].ChildNodes[0].ChildNodes[0].InnerXml);
                            }
                            break;
                        }

                    default: // MSOLAP
                        // This path counts positions from the document root, unlike the name
                        // lookup of Body that GetSchemaTable uses for the default case.
                        sr = new StringReader(xd.ChildNodes[1].ChildNodes[0].ChildNodes[0].ChildNodes[0].InnerXml);
                        break;
                }                

                DataSet rs = new DataSet();
                rs.ReadXml(sr);

                // The table is renamed and removed from rs for the same reasons as in
                // GetSchemaTable, so GetSchemaDataSet can add it to its own set.
                ds = rs.Tables[0];
                ds.TableName = tableName;
                rs.Tables.RemoveAt(0);

            }
            catch (Exception ex)
            {
                // The failure is reported with the request type, and the empty table created above
                // is still returned.
                RENDARA.DispatchException(new Exception("Failed to retrive schema '" + cmd + "'.\r\nExamine inner exception for more information.", ex), true);
            }
            return ds;
        }
        #endregion

        #region Session/Connection

        /// <summary>
        /// Returns the URI alone. Credentials, catalog and proxy are not part of it.
        /// </summary>
        private string BuildConnectionString()
        {
            return this.connectionData.Uri;
        }

        /// <summary>
        /// Always returns true without any network traffic, because each request opens its own HTTP
        /// connection.
        /// </summary>
        private bool OpenConnection()
        {
            return true;
        }

        /// <summary>
        /// Nothing is held open between requests, so there is nothing to close whatever the value
        /// of closeSession.
        /// </summary>
        public void Close(bool closeSession)
        {
            // NOP
        }

        #endregion

        #region IConnection methods and properties
        /// <summary>
        /// For ADOMD connection, connection's state could be managed.
        /// For Soap connections, this isn'd supported.
        /// </summary>
        public System.Data.ConnectionState State
        {
            // Reading State always throws NotImplementedException, so code that treats connections
            // generally must not read it for this class.
            get
            {
                throw new NotImplementedException("ConnectionState for SoapConnection isn't available");
            }
        }

        /// <summary>
        /// Stored in the settings object, so it is serialized with them. It chooses the reply paths
        /// in GetDataSource and the schema readers, and which schema requests are skipped.
        /// </summary>
        public Calrivex.Meta.Document.ServerTypeEnum ServerType
        {
            get { return connectionData.ServerType; }
            set { connectionData.ServerType = value; }
        }

        /// <summary>
        /// Kept in this instance's own field, not in connectionData, so it is not written by
        /// GetObjectData.
        /// </summary>
        public Calrivex.Meta.Document.ConnectionTypeEnum ConnectionType
        {
            get {return connectionType;}
            set {connectionType=value;}
        }
        #endregion
    }
}
