/*
 * Builds connection data from a MetaCube description. SOAP and MicrosoftSqlClient connection types
 * copy fields across directly. For any other connection type, the server name's prefix picks the
 * route. "ORACLE:" gives OLAP data with an explicit connection string. "ESSBASE:" and "MONDRIAN:"
 * give SOAP data whose URI comes from the Data Source entry after the prefix. Any other name gives
 * OLAP data, using the MetaCube connection string only when its server type is
 * UseConnectionString. ConnectionFactory picks the connection class from the runtime type of the
 * result.
 */
using System;

using Calrivex.Lib.Core;
using Calrivex.Lib.Olap;
using Calrivex.Meta.Document;

namespace Calrivex.Lib.Factory
{
    public class ConnectionDataFactory
    {
        public IConnectionData NewConnectionData(MetaCube metaCube)
        {
            IConnectionData cd;
            // Only the connection type chooses the first branch; the server name prefixes matter
            // only in the default case.
            switch (metaCube.ConnectionType)
            {
                
                // SOAP copies every field from the MetaCube unchanged, including the credentials.
                case ConnectionTypeEnum.SOAP:
                    cd = new SoapConnectionData();
                    SoapConnectionData scd = cd as SoapConnectionData;
                    scd.ServerName = metaCube.ServerName;
                    scd.Catalog = metaCube.DataBaseName;
                    scd.Cube = metaCube.CubeName;
                    scd.Uri = metaCube.Uri;
                    scd.Proxy = metaCube.Proxy;
                    scd.Username = metaCube.Username;
                    scd.Password = metaCube.Password;
                    scd.DataSourceInfo = metaCube.DataSourceInfo;
                    scd.ServerType = metaCube.ServerType;
                    break;
                // SQL client data carries only a caption, the raw connection string as Location
                // and the server type; no catalog or cube is set.
                case ConnectionTypeEnum.MicrosoftSqlClient:                    
                    cd = new MicrosoftSqlConnectionData();
                    cd.Caption = metaCube.ConnectionName;
                    cd.Location = metaCube.ConnectionString;
                    (cd as MicrosoftSqlConnectionData).ServerType = metaCube.ServerType;
                    break;
                default:
                    {
                        string cs;
                        // The prefixes are compared case-sensitively, so "oracle:" falls through
                        // to the plain OLAP branch.
                        if (metaCube.ServerName.StartsWith("ORACLE:"))
                        {
                            // Removes the seven characters of "ORACLE:"; for example "ORACLE:Data
                            // Source=db;" leaves "Data Source=db;".
                            cs = metaCube.ServerName.Substring(7, metaCube.ServerName.Length - 7);
                            cd = new OlapConnectionData();
                            OlapConnectionData ocd = cd as OlapConnectionData;
                            // Server keeps the full prefixed name, while only the stripped text
                            // goes into the connection string.
                            ocd.Server = metaCube.ServerName;
                            ocd.Database = metaCube.DataBaseName;
                            ocd.Cube = metaCube.CubeName;
                            ocd.ServerType = ServerTypeEnum.UseConnectionString;
                            // The catalog name alone chooses the User ID. The text after the
                            // prefix is joined with no separator, so it needs its own trailing ';'
                            // to stay a separate entry.
                            if (ocd.Database == "FAA")
                            {
                                ocd.ExplicitConnectionString = cs + "Initial catalog=" + ocd.Database + ";PWD=YOUR_PASSWORD;User ID=FAA";
                            }
                            else
                            {
                                ocd.ExplicitConnectionString = cs + "Initial catalog=" + ocd.Database + ";PWD=YOUR_PASSWORD;User ID=olaptrain";
                            }
                        }

                        else if (metaCube.ServerName.StartsWith("ESSBASE:"))
                        {
                            // Removes the eight characters of "ESSBASE:"; ServerName gets this
                            // text for now and is replaced further down.
                            cs = metaCube.ServerName.Substring(8, metaCube.ServerName.Length - 8);
                            cd = new SoapConnectionData();
                            SoapConnectionData scd2 = cd as SoapConnectionData;
                            scd2.ServerName = cs;
                            scd2.Catalog = metaCube.DataBaseName;
                            scd2.Cube = metaCube.CubeName;
                            
                            string ds, h, servername;
                            // Splitting on ';' with empty entries removed means a trailing ';'
                            // adds no extra part.
                            string[] spl = cs.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries), spl2; ;
                            ds = "";
                            foreach (string item in spl)
                            {
                                if (item.ToUpper().StartsWith("DATA SOURCE"))
                                {
                                    spl2 = item.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                    if (spl2.Length == 2)
                                    {
                                        ds = spl2[1];
                                    }
                                    break;
                                }
                            }
                            scd2.Uri = ds; // when an HttpServer is present
                            scd2.Proxy = metaCube.Proxy;
                            
                            // This branch uses fixed credentials instead of the MetaCube username
                            // and password.
                            scd2.Username = "admin";
                            scd2.Password = "YOUR_PASSWORD";                            
                            
                            servername = "";
                            // The server name lookup repeats the same scan; the server name is the
                            // data source without its http:// or https:// scheme.
                            foreach (string item in spl)
                            {
                                if (item.ToUpper().StartsWith("DATA SOURCE"))
                                {
                                    spl2 = item.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                    if (spl2.Length == 2)
                                    {
                                        servername = spl2[1];

                                        if (servername.ToUpper().StartsWith("HTTP://"))
                                        {
                                            servername = servername.Substring(7, servername.Length - 7);
                                        }
                                        else if (servername.ToUpper().StartsWith("HTTPS://"))
                                        {
                                            servername = servername.Substring(8, servername.Length - 8);
                                        }
                                    }
                                    break;
                                }
                            }
                            // Both DataSourceInfo and ServerName use the scheme-less name,
                            // replacing the prefixed text assigned to ServerName above.
                            scd2.DataSourceInfo = "Provider=Essbase;Data Source=" + servername + ";";
                            scd2.ServerName = servername;
                            scd2.ServerType = ServerTypeEnum.Hyperion;                           
                        }
                        else if (metaCube.ServerName.StartsWith("MONDRIAN:"))
                        {
                            // Removes the nine characters of "MONDRIAN:"; unlike Essbase,
                            // ServerName keeps this text and the MetaCube credentials are used.
                            cs = metaCube.ServerName.Substring(9, metaCube.ServerName.Length - 9);
                            cd = new SoapConnectionData();
                            SoapConnectionData scd2 = cd as SoapConnectionData;
                            scd2.ServerName = cs;
                            scd2.Catalog = metaCube.DataBaseName;
                            scd2.Cube = metaCube.CubeName;

                            string ds;
                            string[] spl = cs.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries), spl2; ;
                            ds = "";
                            foreach (string item in spl)
                            {
                                if (item.ToUpper().StartsWith("DATA SOURCE"))
                                {
                                    spl2 = item.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                    if (spl2.Length == 2)
                                    {
                                        ds = spl2[1];
                                    }
                                    break;
                                }
                            }
                            scd2.Uri = ds; // when an HttpServer is present
                            scd2.Proxy = metaCube.Proxy;

                            scd2.Username = metaCube.Username;
                            scd2.Password = metaCube.Password;
                            // Built from the catalog, not the data source; a catalog "Sales" gives
                            // "Provider=Mondrian;DataSource=MondrianSales;".
                            scd2.DataSourceInfo = "Provider=Mondrian;DataSource=Mondrian" + scd2.Catalog + ";";
                            scd2.ServerType = ServerTypeEnum.Mondrian3;
                        }
                        else
                        {
                            // Only this server type carries the MetaCube connection string
                            // through, and it returns at once instead of reaching the shared
                            // return.
                            if (metaCube.ServerType == ServerTypeEnum.UseConnectionString)
                            {
                                cd = new OlapConnectionData();
                                OlapConnectionData ocd = cd as OlapConnectionData;
                                ocd.ServerType = metaCube.ServerType;
                                ocd.Server = metaCube.ServerName;
                                ocd.Database = metaCube.DataBaseName;
                                ocd.Cube = metaCube.CubeName;
                                ocd.ExplicitConnectionString = metaCube.ConnectionString;
                                return ocd;
                            }
                            // For every other server type, no explicit string is set, and the
                            // server, database, cube and type are passed through as given.
                            cd = new OlapConnectionData();
                            OlapConnectionData ocd2 = cd as OlapConnectionData;
                            ocd2.Server = metaCube.ServerName;
                            ocd2.Database = metaCube.DataBaseName;
                            ocd2.Cube = metaCube.CubeName;
                            ocd2.ServerType = metaCube.ServerType;
                        }
                        
                    }
                    break;
            }
            return cd;
        }
    }
}
