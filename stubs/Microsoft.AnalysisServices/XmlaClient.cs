// Stand-in for AMO (Microsoft.AnalysisServices): the XMLA transport of Server, SOAP over HTTP to the
// "Data Source=http://host:port/..." of the connection string.
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace Microsoft.AnalysisServices.Xmla
{
    public class XmlaClient
    {
        private const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string XmlaNs = "urn:schemas-microsoft-com:xml-analysis";
        private string url;

        public void Connect(string connectionString)
        {
            foreach (string part in (connectionString ?? "").Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0 && string.Equals(part.Substring(0, eq).Trim(), "Data Source", StringComparison.OrdinalIgnoreCase))
                    url = part.Substring(eq + 1).Trim();
            }
            if (url == null || !url.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                throw new ConnectionException("A connection cannot be made: the data source is not an HTTP address of an XMLA server.");
        }

        /// <summary>A schema rowset (Discover) as a table, read with its inline schema.</summary>
        public DataTable Discover(string requestType, string restrictions)
        {
            XmlNode root = Send(string.Format("<Discover xmlns=\"{0}\"><RequestType>{1}</RequestType><Restrictions><RestrictionList>{2}</RestrictionList></Restrictions><Properties><PropertyList><Format>Tabular</Format></PropertyList></Properties></Discover>", XmlaNs, requestType, restrictions));
            DataSet ds = new DataSet();
            ds.ReadXml(new StringReader(root.OuterXml));
            return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
        }

        /// <summary>Sends an XMLA command (Alter, Process) in an Execute request.</summary>
        public void Execute(string command)
        {
            Send(string.Format("<Execute xmlns=\"{0}\"><Command>{1}</Command><Properties/></Execute>", XmlaNs, command));
        }

        private XmlNode Send(string body)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "text/xml";
            byte[] bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SoapNs + "\"><soap:Body>" + body + "</soap:Body></soap:Envelope>");
            XmlDocument reply = new XmlDocument();
            try
            {
                using (Stream s = request.GetRequestStream()) s.Write(bytes, 0, bytes.Length);
                using (WebResponse response = request.GetResponse())
                using (Stream s = response.GetResponseStream())
                    reply.Load(s);
            }
            catch (WebException e)
            {
                throw new ConnectionException("A connection cannot be made to " + url + ": " + e.Message);
            }
            XmlNamespaceManager ns = new XmlNamespaceManager(reply.NameTable);
            ns.AddNamespace("s", SoapNs);
            XmlNode fault = reply.SelectSingleNode("/s:Envelope/s:Body/s:Fault/faultstring", ns);
            if (fault != null) throw new OperationException(fault.InnerText);
            return reply.SelectSingleNode("/s:Envelope/s:Body/*/*/*", ns);
        }
    }
}
