// Stand-in for Microsoft SQL Server Analysis Services: answers XMLA Discover and Execute requests
// (SOAP 1.1 over HTTP, text/xml) on 127.0.0.1 for the sample cube, with sessions (BeginSession,
// Session, EndSession headers) and every error as a SOAP Fault.
//   mono OlapServer.exe PORT [CUBE_FILE]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace OlapServer
{
    public static class Program
    {
        public const string ServerVersion = "10.50.1600.1";
        private const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string XmlaNs = "urn:schemas-microsoft-com:xml-analysis";

        private static Cube cube;
        private static readonly HashSet<string> sessions = new HashSet<string>();

        public static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: OlapServer.exe PORT [CUBE_FILE]");
                return 2;
            }
            string file = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleCube.xml");
            cube = Cube.Load(file);

            HttpListener listener = new HttpListener();
            string prefix = string.Format("http://127.0.0.1:{0}/", port);
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("OLAP stand-in: catalog {0}, cube {1}, XMLA at {2}xmla", cube.Catalog, cube.Name, prefix);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private static void Answer(HttpListenerContext context)
        {
            byte[] body;
            try
            {
                body = Handle(context.Request);
            }
            catch (Exception e)
            {
                body = Fault(e is MdxException ? "XMLAnalysisError.0xc10a0004" : "XMLAnalysisError.0xc10e0002", e.Message);
            }
            try
            {
                context.Response.StatusCode = 200;
                context.Response.ContentType = "text/xml";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.OutputStream.Close();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("OLAP stand-in: " + e.Message);
            }
        }

        private static byte[] Handle(HttpListenerRequest request)
        {
            if (request.HttpMethod != "POST")
                throw new Exception("The XML for Analysis request must be sent by HTTP POST.");
            XmlDocument doc = new XmlDocument();
            using (StreamReader r = new StreamReader(request.InputStream, Encoding.UTF8))
                doc.LoadXml(r.ReadToEnd());
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("s", SoapNs);
            ns.AddNamespace("x", XmlaNs);
            XmlElement command = (XmlElement)doc.SelectSingleNode("/s:Envelope/s:Body/*", ns);
            if (command == null)
                throw new Exception("The SOAP envelope has no Body.");

            // Sessions: BeginSession opens one, Session names an open one, EndSession closes it.
            string sessionId = null;
            XmlElement header = (XmlElement)doc.SelectSingleNode("/s:Envelope/s:Header", ns);
            if (header != null)
            {
                XmlElement session = (XmlElement)header.SelectSingleNode("x:Session|x:EndSession", ns);
                if (session != null)
                {
                    sessionId = session.GetAttribute("SessionId");
                    lock (sessions)
                    {
                        if (!sessions.Contains(sessionId))
                            throw new Exception(string.Format("The session, with the ID of '{0}', does not exist or has already been closed.", sessionId));
                        if (session.LocalName == "EndSession") sessions.Remove(sessionId);
                    }
                }
                else if (header.SelectSingleNode("x:BeginSession", ns) != null)
                {
                    sessionId = Guid.NewGuid().ToString().ToUpperInvariant();
                    lock (sessions) sessions.Add(sessionId);
                }
            }

            Dictionary<string, string> properties = Children(command.SelectSingleNode("x:Properties/x:PropertyList", ns));
            string catalog;
            if (properties.TryGetValue("Catalog", out catalog) && catalog != "" && !string.Equals(catalog, cube.Catalog, StringComparison.OrdinalIgnoreCase))
                throw new Exception(string.Format("Either the user does not have permission to access the '{0}' database, or the database does not exist.", catalog));

            MemoryStream ms = new MemoryStream();
            using (XmlWriter w = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                w.WriteStartDocument();
                w.WriteStartElement("soap", "Envelope", SoapNs);
                if (sessionId != null && command.OwnerDocument.SelectSingleNode("//x:EndSession", ns) == null)
                {
                    w.WriteStartElement("soap", "Header", SoapNs);
                    w.WriteStartElement("Session", XmlaNs);
                    w.WriteAttributeString("SessionId", sessionId);
                    w.WriteEndElement();
                    w.WriteEndElement();
                }
                w.WriteStartElement("soap", "Body", SoapNs);
                if (command.LocalName == "Discover" && command.NamespaceURI == XmlaNs)
                {
                    XmlNode rt = command.SelectSingleNode("x:RequestType", ns);
                    string requestType = rt == null ? "" : rt.InnerText.Trim();
                    if (!Rowsets.IsKnown(requestType))
                        throw new Exception(string.Format("The '{0}' request type was not recognized by the server.", requestType));
                    Dictionary<string, string> restrictions = Children(command.SelectSingleNode("x:Restrictions/x:RestrictionList", ns));
                    w.WriteStartElement("DiscoverResponse", XmlaNs);
                    w.WriteStartElement("return", XmlaNs);
                    Rowsets.Write(w, cube, requestType, restrictions, request.Url.ToString());
                }
                else if (command.LocalName == "Execute" && command.NamespaceURI == XmlaNs)
                {
                    XmlNode other = command.SelectSingleNode("x:Command/*[local-name() != 'Statement']", ns);
                    if (other != null)
                        throw new Exception(string.Format("The '{0}' command is not supported by the OLAP stand-in; it answers MDX statements only.", other.LocalName));
                    XmlNode st = command.SelectSingleNode("x:Command/x:Statement", ns);
                    string statement = st == null ? "" : st.InnerText;
                    w.WriteStartElement("ExecuteResponse", XmlaNs);
                    w.WriteStartElement("return", XmlaNs);
                    if (statement.Trim() == "")
                    {
                        w.WriteStartElement("root", "urn:schemas-microsoft-com:xml-analysis:empty");
                        w.WriteEndElement();
                    }
                    else
                    {
                        MdxParser parser = new MdxParser(statement);
                        new Engine(cube, parser).Execute(parser.ParseStatement(), w);
                    }
                }
                else
                    throw new Exception(string.Format("The '{0}' XML for Analysis method is not supported.", command.LocalName));
                w.WriteEndDocument();
            }
            return ms.ToArray();
        }

        private static Dictionary<string, string> Children(XmlNode parent)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            if (parent != null)
                foreach (XmlNode n in parent.ChildNodes)
                    if (n is XmlElement) d[n.LocalName] = n.InnerText.Trim();
            return d;
        }

        private static byte[] Fault(string code, string message)
        {
            MemoryStream ms = new MemoryStream();
            using (XmlWriter w = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                w.WriteStartDocument();
                w.WriteStartElement("soap", "Envelope", SoapNs);
                w.WriteStartElement("soap", "Body", SoapNs);
                w.WriteStartElement("soap", "Fault", SoapNs);
                w.WriteElementString("faultcode", code);
                w.WriteElementString("faultstring", message);
                w.WriteStartElement("detail");
                w.WriteStartElement("Error", XmlaNs);
                w.WriteAttributeString("ErrorCode", code == "XMLAnalysisError.0xc10a0004" ? "3238658052" : "3238920194");
                w.WriteAttributeString("Description", message);
                w.WriteAttributeString("Source", "Microsoft SQL Server Analysis Services");
                w.WriteAttributeString("HelpFile", "");
                w.WriteEndDocument();
            }
            return ms.ToArray();
        }
    }
}
