// Stands in for Independentsoft.Webdav.Resource (the library is not served): the WebDAV methods
// the tree calls (GET, PUT, PROPFIND, MKCOL, DELETE, MOVE, COPY) over HttpWebRequest.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;

namespace Independentsoft.Webdav
{
    public class Resource
    {
        private const string Dav = "DAV:";
        private const string AllProperties = "<?xml version=\"1.0\" encoding=\"utf-8\"?><D:propfind xmlns:D=\"DAV:\"><D:allprop/></D:propfind>";

        private readonly WebdavSession session;
        private readonly string address;

        public Resource(WebdavSession session, string address)
        {
            this.session = session;
            this.address = address;
        }

        /// <summary>
        /// Reads the whole resource at the address given to the constructor.
        /// </summary>
        public Stream GetInputStream()
        {
            MemoryStream content = new MemoryStream();
            using (HttpWebResponse response = session.Send("GET", address))
            using (Stream stream = response.GetResponseStream())
                stream.CopyTo(content);
            content.Position = 0;
            return content;
        }

        /// <summary>
        /// Writes the stream from its current position to the resource at address (PUT).
        /// </summary>
        public void Upload(string address, Stream stream)
        {
            session.Send("PUT", address, stream).Close();
        }

        public bool Exists(string address)
        {
            try
            {
                session.Send("PROPFIND", address, Body(), "text/xml; charset=utf-8", "0").Close();
                return true;
            }
            catch (WebException e)
            {
                HttpWebResponse response = e.Response as HttpWebResponse;
                if (response != null && response.StatusCode == HttpStatusCode.NotFound)
                    return false;
                throw;
            }
        }

        public void CreateFolder(string address)
        {
            session.Send("MKCOL", address).Close();
        }

        public void Delete(string address)
        {
            session.Send("DELETE", address).Close();
        }

        public void Move(string source, string destination)
        {
            session.Send("MOVE", source, destination: destination).Close();
        }

        public void Copy(string source, string destination)
        {
            session.Send("COPY", source, depth: "infinity", destination: destination).Close();
        }

        /// <summary>
        /// PROPFIND with depth 1: one entry for the collection itself and one per member, each
        /// with an absolute, unescaped address (collections end with '/') and the asked
        /// properties. IsFolder ("t" or "f") comes from DAV:resourcetype and DisplayName from the
        /// last segment of the href; other properties are those the server returns.
        /// </summary>
        public ResourceInfo[] List(string address, PropertyName[] properties)
        {
            XmlDocument multiStatus = new XmlDocument();
            using (HttpWebResponse response = session.Send("PROPFIND", address, Body(), "text/xml; charset=utf-8", "1"))
            using (Stream stream = response.GetResponseStream())
                multiStatus.Load(stream);

            XmlNamespaceManager ns = new XmlNamespaceManager(multiStatus.NameTable);
            ns.AddNamespace("D", Dav);
            List<ResourceInfo> result = new List<ResourceInfo>();
            foreach (XmlElement entry in multiStatus.SelectNodes("/D:multistatus/D:response", ns))
            {
                Uri uri = new Uri(new Uri(address), entry.SelectSingleNode("D:href", ns).InnerText.Trim());
                bool isFolder = entry.SelectSingleNode("D:propstat/D:prop/D:resourcetype/D:collection", ns) != null;
                string entryAddress = Uri.UnescapeDataString(uri.AbsoluteUri);
                if (isFolder && !entryAddress.EndsWith("/"))
                    entryAddress += "/";

                ResourceInfo info = new ResourceInfo(entryAddress);
                foreach (PropertyName name in properties)
                {
                    if (name.Equals(DavProperty.IsFolder))
                        info.Properties.Add(new Property(name, isFolder ? "t" : "f"));
                    else if (name.Equals(DavProperty.DisplayName))
                        info.Properties.Add(new Property(name, entryAddress.TrimEnd('/').Split('/').Last()));
                    else
                    {
                        XmlNode value = entry.SelectNodes("D:propstat/D:prop/*", ns).Cast<XmlNode>()
                            .FirstOrDefault(n => n.LocalName == name.Name && n.NamespaceURI == name.Namespace);
                        if (value != null)
                            info.Properties.Add(new Property(name, value.InnerText));
                    }
                }
                result.Add(info);
            }
            return result.ToArray();
        }

        private static Stream Body()
        {
            return new MemoryStream(System.Text.Encoding.UTF8.GetBytes(AllProperties));
        }
    }
}
