/*
 * Builds a connection-data object from an XML connection node. It reads the connection, server,
 * database, cube and data-source-info values by XPath and parses the connection type and server
 * type into enums, falling back to defaults. ADOMD connections produce an OlapConnectionData,
 * unless the server name carries an ORACLE:, ESSBASE: or MONDRIAN: prefix, which either rewrites
 * that object or replaces it with a SoapConnectionData. SOAP connections take their URI, proxy and
 * credentials from child elements. The result is stored in the connectionData field and returned.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Serialization;
using Calrivex.Meta.Document;
using Calrivex.Lib.Olap;

namespace Calrivex.Lib.CP3
{
    public class ConnectionDataLoader
    {
        //Loadded Connection Data
        Core.IConnectionData connectionData;

        /// <summary>
        /// ConnectionDataLoader
        /// </summary>
        public ConnectionDataLoader()
        {
        }

        /// <summary>
        /// Seeds the field, so Load returns this object when the connection type matches neither
        /// the ADOMD nor the SOAP case.
        /// </summary>
        public ConnectionDataLoader(Core.IConnectionData connectionData)
        {
            this.connectionData = connectionData;
        }

        public Core.IConnectionData Load(XmlNode node)
        {
            #region read-in xml
            // The paths are relative to node, so node must be the element that directly holds the
            // Connection, Server, Database, Cube and datasourceinfo children.
            string connstrName = Compatibility.CompatibilityHelper.StringFromNode(node, "Connection/@name");
            string connstrType = Compatibility.CompatibilityHelper.StringFromNode(node, "Connection/@type");
            string connstrServerType = Compatibility.CompatibilityHelper.StringFromNode(node, "Connection/ServerType/text()");

            string servername = Compatibility.CompatibilityHelper.StringFromNode(node, "Server/@name");
            string databasename = Compatibility.CompatibilityHelper.StringFromNode(node, "Database/@name");
            string cubename = Compatibility.CompatibilityHelper.StringFromNode(node, "Cube/@name");
            string datasourceinfo = Compatibility.CompatibilityHelper.StringFromNode(node, "datasourceinfo/@name");

            // These defaults apply when the text is empty or fails to parse: a missing type means
            // ADOMD and a missing server type means autodetect.
            ConnectionTypeEnum contype = ConnectionTypeEnum.ADOMD;
            ServerTypeEnum sertype = ServerTypeEnum.MicrosoftAnalysisServicesAutodetect;
            if (!string.IsNullOrEmpty(connstrType))
            {
                try
                {
                    // Enum.Parse here is case-sensitive and also accepts numeric text. On failure
                    // the exception is swallowed, the text is logged and the default stays.
                    contype = (ConnectionTypeEnum)Enum.Parse(typeof(ConnectionTypeEnum), connstrType);
                }
                catch
                {
                    Utility.Log("ConnectionDataLoader: can't convert text '" + connstrType + "' into ConnectionTypeEnum.");
                }
            }

            if (!string.IsNullOrEmpty(connstrServerType))
            {
                try
                {
                    sertype = (ServerTypeEnum)Enum.Parse(typeof(ServerTypeEnum), connstrServerType);
                }
                catch
                {
                    Utility.Log("ConnectionDataLoader: can't convert text '" + connstrServerType + "' into ServerTypeEnum.");
                }
            }
            #endregion

            switch (contype)
            {
                case ConnectionTypeEnum.ADOMD:
                    {
                        // The OLAP object is built first from the plain values. The prefix checks
                        // below either adjust it (Oracle) or replace it with a SOAP object
                        // (Essbase, Mondrian).
                        this.connectionData = new Olap.OlapConnectionData();
                        OlapConnectionData conn = (OlapConnectionData)this.connectionData;
                        conn.Server = servername;
                        conn.Database = databasename;
                        conn.Cube = cubename;
                        conn.ServerType = sertype;

                        string conDef = servername;
                        // This prefix test ignores case, while the Essbase and Mondrian tests
                        // below compare case-sensitively.
                        if (servername.ToUpper().StartsWith("ORACLE:"))
                        {
                            // Removes the prefix so Server holds the rest, e.g. "ORACLE:Data
                            // Source=db1" becomes "Data Source=db1", which also begins the
                            // explicit connection string.
                            conDef = conDef.Replace("ORACLE:", "");
                            conn.Server = conDef;
                            conn.ServerType = ServerTypeEnum.UseConnectionString;

                            // Only the database names OLAPTRAIN and FAA, in any case, get an
                            // explicit connection string with a fixed user ID and password. Any
                            // other name leaves ExplicitConnectionString unset even though
                            // ServerType is already UseConnectionString.
                            switch (conn.Database.ToUpper())
                            {
                                case "OLAPTRAIN":
                                    // For server "ORACLE:Data Source=db1" and database "olaptrain"
                                    // this gives "Data Source=db1;Initial catalog=olaptrain;User
                                    // ID=olaptrain" followed by the password part.
                                    conn.ExplicitConnectionString =
                                            conDef
                                            + ";Initial catalog=" + conn.Database
                                            + ";User ID=olaptrain"
                                            + ";PWD=PASSWORD_PLACEHOLDER";
                                    break;
                                case "FAA":
                                    conn.ExplicitConnectionString =
                                            conDef
                                            + ";Initial catalog=" + conn.Database
                                            + ";User ID=FAA"
                                            + ";PWD=PASSWORD_PLACEHOLDER";
                                    break;
                            }
                        }
                        else if (servername.StartsWith("ESSBASE:"))
                        {
                            conDef = servername.Substring("ESSBASE:".Length, servername.Length - "ESSBASE:".Length);

                            // Replaces the OLAP object built above, so the Server, Database and
                            // Cube values set on it are not returned.
                            this.connectionData = new SoapConnectionData();
                            SoapConnectionData soapConn = (SoapConnectionData)this.connectionData;

                            soapConn.ServerName = conDef;
                            soapConn.Catalog = databasename;
                            soapConn.Cube = cubename;

                            string uri = "";
                            // Splits on semicolons and takes the value from the first segment that
                            // starts with DATA SOURCE, ignoring case. Splitting that segment on
                            // '=' must give exactly two parts, otherwise uri stays empty.
                            string[] conDefs = conDef.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            foreach (string s in conDefs)
                            {
                                if (s.ToUpper().StartsWith("DATA SOURCE"))
                                {
                                    string[] kv = s.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                    if (kv.Length == 2) uri = kv[1];
                                    break;
                                }
                            }
                            // The URI keeps its scheme; the ServerName derived below drops it.
                            soapConn.Uri = uri;
                            soapConn.Username = "admin";
                            soapConn.Password = "PASSWORD_PLACEHOLDER";

                            string server = "";
                            string[] defs1 = conDef.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            foreach (string def in defs1)
                            {
                                if (def.ToUpper().StartsWith("DATA SOURCE"))//Data source = http://localhost/olap5ahp
                                {
                                    string[] Items = def.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                    if (Items.Length == 2)
                                    {
                                        server = Items[1];
                                        if (server.ToUpper().StartsWith("HTTP://"))
                                        {
                                            server = server.Substring("HTTP://".Length, server.Length - "HTTP://".Length);
                                        }
                                        else if (server.ToUpper().StartsWith("HTTPS://"))
                                        {
                                            server = server.Substring("HTTPS://".Length, server.Length - "HTTPS://".Length);
                                        }
                                    }
                                    break;
                                }
                            }

                            // This value comes from the datasourceinfo/@name attribute, whereas
                            // the SOAP branch reads a Connection/DataSourceInfo element.
                            soapConn.DataSourceInfo = datasourceinfo;
                            soapConn.ServerName = server;
                            soapConn.ServerType = ServerTypeEnum.Hyperion;
                        }
                        else if (servername.StartsWith("MONDRIAN:"))
                        {
                            // Mondrian follows the Essbase steps for URI extraction. It differs in
                            // three ways: it keeps the whole text after the prefix as ServerName,
                            // it uses empty credentials, and it sets Mondrian3.
                            conDef = servername.Substring("MONDRIAN:".Length, servername.Length - "MONDRIAN:".Length);

                            this.connectionData = new SoapConnectionData();
                            SoapConnectionData soapConn = (SoapConnectionData)this.connectionData;

                            soapConn.ServerName = conDef;
                            soapConn.Catalog = databasename;
                            soapConn.Cube = cubename;

                            string uri = "";
                            string[] conDefs = conDef.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            foreach (string s in conDefs)
                            {
                                if (s.ToUpper().StartsWith("DATA SOURCE"))
                                {
                                    string[] kv = s.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                    if (kv.Length == 2) uri = kv[1];
                                    break;
                                }
                            }
                            soapConn.Uri = uri;
                            soapConn.Username = "";
                            soapConn.Password = "";

                            soapConn.DataSourceInfo = datasourceinfo;
                            soapConn.ServerType = ServerTypeEnum.Mondrian3;
                        }
                    }
                    break;
                // SOAP connections read URI, proxy, credentials and data source info straight from
                // elements under Connection and keep the parsed server type. ServerName is the raw
                // Server/@name with no prefix handling.
                case ConnectionTypeEnum.SOAP:
                    {
                        this.connectionData = new Olap.SoapConnectionData();
                        Olap.SoapConnectionData soap = (Olap.SoapConnectionData)this.connectionData;

                        soap.ServerName = servername;
                        soap.Uri = Compatibility.CompatibilityHelper.StringFromNode(node, "Connection/Uri/text()");
                        soap.Proxy = Compatibility.CompatibilityHelper.StringFromNode(node, "Connection/Proxy/text()");
                        
                        soap.Catalog = databasename;
                        soap.Cube = cubename;

                        soap.Username = Compatibility.CompatibilityHelper.StringFromNode(node, "Connection/Username/text()");
                        soap.Password = Compatibility.CompatibilityHelper.StringFromNode(node, "Connection/Password/text()");

                        soap.DataSourceInfo = Compatibility.CompatibilityHelper.StringFromNode(node, "Connection/DataSourceInfo/text()");

                        soap.ServerType = sertype;
                    }
                    break;
            }

            // Returns the shared field, so a later Load on the same loader replaces what this call
            // returned.
            return this.connectionData;
        }
    }
}
