// Stand-in for ADOMD.NET: AdomdConnection, an XMLA client over HTTP. Open begins a server session
// (or rejoins the SessionID of the connection string); requests carry it in the SOAP Session header.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;

namespace Microsoft.AnalysisServices.AdomdClient
{
    public class AdomdConnection : IDisposable
    {
        internal const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        internal const string XmlaNs = "urn:schemas-microsoft-com:xml-analysis";

        private string connectionString;
        private Dictionary<string, string> settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private ConnectionState state = ConnectionState.Closed;
        private string serverVersion;
        private readonly Dictionary<string, CubeMetadata> metadata = new Dictionary<string, CubeMetadata>(StringComparer.OrdinalIgnoreCase);

        public AdomdConnection()
        {
        }

        public AdomdConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>A new, closed connection with the same connection string and session.</summary>
        public AdomdConnection(AdomdConnection connection)
        {
            ConnectionString = connection.ConnectionString;
            if (!string.IsNullOrEmpty(connection.SessionID)) settings["SessionID"] = connection.SessionID;
        }

        public string ConnectionString
        {
            get { return connectionString; }
            set
            {
                connectionString = value;
                settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (string part in (value ?? "").Split(';'))
                {
                    int eq = part.IndexOf('=');
                    if (eq > 0) settings[part.Substring(0, eq).Trim()] = part.Substring(eq + 1).Trim();
                }
            }
        }

        private string Setting(params string[] keys)
        {
            string v;
            foreach (string k in keys)
                if (settings.TryGetValue(k, out v) && v != "") return v;
            return null;
        }

        public string Database { get { return Setting("Initial Catalog", "Catalog", "Database"); } }

        public ConnectionState State { get { return state; } }

        public string SessionID { get; private set; }

        public string ServerVersion
        {
            get
            {
                if (state != ConnectionState.Open) throw new InvalidOperationException("The connection is not open.");
                return serverVersion;
            }
        }

        public string ClientVersion
        {
            get { return typeof(AdomdConnection).Assembly.GetName().Version.ToString(); }
        }

        /// <summary>
        /// Opens the connection: begins a session on the server, or checks the one named by
        /// SessionID, and reads the server version (DISCOVER_PROPERTIES DBMSVersion).
        /// </summary>
        public void Open()
        {
            if (state == ConnectionState.Open) throw new InvalidOperationException("The connection is already open.");
            string url = Setting("Data Source", "DataSource");
            if (url == null || !(url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)))
                throw new AdomdConnectionException("A connection cannot be made. The data source '" + url + "' is not an HTTP address of an XMLA server.", null, ConnectionExceptionCause.Unspecified);
            SessionID = Setting("SessionID");
            try
            {
                XmlDocument reply = Send(Discover("DISCOVER_PROPERTIES", "<PropertyName>DBMSVersion</PropertyName>", false), SessionID == null);
                XmlNamespaceManager ns = Namespaces(reply);
                XmlNode session = reply.SelectSingleNode("/s:Envelope/s:Header/x:Session/@SessionId", ns);
                if (session != null) SessionID = session.Value;
                XmlNode version = reply.SelectSingleNode("//r:row[r:PropertyName='DBMSVersion']/r:Value", ns);
                serverVersion = version == null ? "" : version.InnerText;
            }
            catch (WebException e)
            {
                HttpWebResponse r = e.Response as HttpWebResponse;
                bool denied = r != null && (r.StatusCode == HttpStatusCode.Unauthorized || r.StatusCode == HttpStatusCode.Forbidden);
                throw new AdomdConnectionException("A connection cannot be made. Ensure that the server is running.", e, denied ? ConnectionExceptionCause.AuthenticationFailed : ConnectionExceptionCause.Unspecified);
            }
            catch (AdomdErrorResponseException e)
            {
                throw new AdomdConnectionException("A connection cannot be made. The server refused the session.", e, ConnectionExceptionCause.Unspecified);
            }
            state = ConnectionState.Open;
        }

        public void Close()
        {
            Close(true);
        }

        /// <summary>Closes the connection; with endSession the server session ends too.</summary>
        public void Close(bool endSession)
        {
            if (state == ConnectionState.Open && endSession && SessionID != null)
            {
                try { Send(Discover("DISCOVER_PROPERTIES", "<PropertyName>DBMSVersion</PropertyName>", false), false, "<EndSession xmlns=\"" + XmlaNs + "\" SessionId=\"" + SessionID + "\"/>"); }
                catch (Exception) { }
                SessionID = null;
            }
            state = ConnectionState.Closed;
        }

        public void Dispose()
        {
            if (state == ConnectionState.Open) Close(true);
        }

        public AdomdCommand CreateCommand()
        {
            return new AdomdCommand { Connection = this };
        }

        /// <summary>The cubes of the connection's catalog (MDSCHEMA_CUBES).</summary>
        public CubeCollection Cubes
        {
            get
            {
                CubeCollection cubes = new CubeCollection();
                foreach (DataRow r in GetSchemaDataSet(AdomdSchemaGuid.Cubes, new object[] { Database }).Tables[0].Rows)
                    cubes.Add(new CubeDef(this, Convert.ToString(r["CUBE_NAME"]), r.Table.Columns.Contains("CUBE_CAPTION") ? Convert.ToString(r["CUBE_CAPTION"]) : Convert.ToString(r["CUBE_NAME"])));
                return cubes;
            }
        }

        /// <summary>
        /// A schema rowset as a DataSet of one table, read with the rowset's inline schema; the
        /// restrictions are positional in the rowset's restriction order, null ones left out.
        /// </summary>
        public DataSet GetSchemaDataSet(Guid schema, object[] restrictions)
        {
            CheckOpen();
            string[] rowset;
            if (!AdomdSchemaGuid.Rowsets.TryGetValue(schema, out rowset))
                throw new ArgumentException("The schema rowset " + schema + " is not supported.", "schema");
            StringBuilder list = new StringBuilder();
            for (int i = 0; restrictions != null && i < restrictions.Length; i++)
            {
                if (restrictions[i] == null) continue;
                if (i + 1 >= rowset.Length) throw new ArgumentException("Too many restrictions for " + rowset[0] + ".", "restrictions");
                list.AppendFormat("<{0}>{1}</{0}>", rowset[i + 1], Escape(Convert.ToString(restrictions[i], System.Globalization.CultureInfo.InvariantCulture)));
            }
            XmlDocument reply = Send(Discover(rowset[0], list.ToString(), true), false);
            XmlNode root = reply.SelectSingleNode("/s:Envelope/s:Body/x:DiscoverResponse/x:return/*", Namespaces(reply));
            DataSet ds = new DataSet();
            ds.ReadXml(new StringReader(root.OuterXml));
            if (ds.Tables.Count == 0) ds.Tables.Add(new DataTable());
            ds.Tables[0].TableName = rowset[0];
            return ds;
        }

        internal void CheckOpen()
        {
            if (state != ConnectionState.Open) throw new InvalidOperationException("The connection is not open.");
        }

        internal CubeMetadata Metadata(string cube)
        {
            CubeMetadata m;
            lock (metadata)
            {
                if (!metadata.TryGetValue(cube, out m)) metadata[cube] = m = new CubeMetadata(this, cube);
            }
            return m;
        }

        private string Discover(string requestType, string restrictions, bool withCatalog)
        {
            return string.Format("<Discover xmlns=\"{0}\"><RequestType>{1}</RequestType><Restrictions><RestrictionList>{2}</RestrictionList></Restrictions><Properties><PropertyList>{3}<Format>Tabular</Format></PropertyList></Properties></Discover>",
                XmlaNs, requestType, restrictions, withCatalog && Database != null ? "<Catalog>" + Escape(Database) + "</Catalog>" : "");
        }

        internal XmlDocument Execute(string statement)
        {
            CheckOpen();
            return Send(string.Format("<Execute xmlns=\"{0}\"><Command><Statement>{1}</Statement></Command><Properties><PropertyList>{2}<Format>Multidimensional</Format><AxisFormat>TupleFormat</AxisFormat><Content>SchemaData</Content></PropertyList></Properties></Execute>",
                XmlaNs, Escape(statement), Database != null ? "<Catalog>" + Escape(Database) + "</Catalog>" : ""), false);
        }

        internal static string Escape(string s)
        {
            return System.Security.SecurityElement.Escape(s);
        }

        internal static XmlNamespaceManager Namespaces(XmlDocument doc)
        {
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("s", SoapNs);
            ns.AddNamespace("x", XmlaNs);
            ns.AddNamespace("r", "urn:schemas-microsoft-com:xml-analysis:rowset");
            ns.AddNamespace("md", "urn:schemas-microsoft-com:xml-analysis:mddataset");
            ns.AddNamespace("xe", "urn:schemas-microsoft-com:xml-analysis:exception");
            return ns;
        }

        /// <summary>
        /// Posts one SOAP request and returns the reply; a SOAP Fault or an XMLA exception in the
        /// reply throws AdomdErrorResponseException with the server's message.
        /// </summary>
        private XmlDocument Send(string body, bool beginSession, string header = null)
        {
            if (header == null)
                header = beginSession ? "<BeginSession xmlns=\"" + XmlaNs + "\"/>"
                    : SessionID != null ? "<Session xmlns=\"" + XmlaNs + "\" SessionId=\"" + Escape(SessionID) + "\"/>" : "";
            string soap = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SoapNs + "\"><soap:Header>" + header + "</soap:Header><soap:Body>" + body + "</soap:Body></soap:Envelope>";
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Setting("Data Source", "DataSource"));
            request.Method = "POST";
            request.ContentType = "text/xml";
            request.Headers.Add("SOAPAction", "\"urn:schemas-microsoft-com:xml-analysis:" + (body.StartsWith("<Execute") ? "Execute" : "Discover") + "\"");
            string user = Setting("User ID", "UID"), password = Setting("Password", "PWD");
            if (user != null || password != null)
                request.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
            byte[] bytes = Encoding.UTF8.GetBytes(soap);
            using (Stream s = request.GetRequestStream()) s.Write(bytes, 0, bytes.Length);
            XmlDocument reply = new XmlDocument();
            using (WebResponse response = request.GetResponse())
            using (Stream s = response.GetResponseStream())
                reply.Load(s);
            XmlNamespaceManager ns = Namespaces(reply);
            XmlNode fault = reply.SelectSingleNode("/s:Envelope/s:Body/s:Fault", ns);
            if (fault != null)
            {
                XmlNode text = fault.SelectSingleNode("faultstring");
                throw new AdomdErrorResponseException(text != null ? text.InnerText : fault.InnerText);
            }
            XmlNodeList errors = reply.SelectNodes("//xe:Messages/xe:Error", ns);
            if (errors.Count > 0)
                throw new AdomdErrorResponseException(string.Join("\r\n", errors.Cast<XmlElement>().Select(e => e.GetAttribute("Description"))));
            return reply;
        }
    }
}
