// Stands in for Independentsoft.Webdav.WebdavSession (the library is not served): the credentials
// and proxy every request of a Resource is sent with.
using System;
using System.IO;
using System.Net;
using System.Text;

namespace Independentsoft.Webdav
{
    public class WebdavSession
    {
        public WebdavSession(NetworkCredential credential) : this(credential, null)
        {
        }

        public WebdavSession(NetworkCredential credential, IWebProxy proxy)
        {
            Credential = credential;
            Proxy = proxy;
        }

        public NetworkCredential Credential { get; private set; }

        public IWebProxy Proxy { get; private set; }

        /// <summary>
        /// Sends one request and returns the response; any status of 400 and above throws a
        /// WebException. Basic credentials go with the first request (user name without domain);
        /// other schemes answer the server's challenge.
        /// </summary>
        internal HttpWebResponse Send(string method, string address, Stream body = null, string contentType = null, string depth = null, string destination = null)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(address));
            request.Method = method;
            request.AllowAutoRedirect = false;
            if (Proxy != null)
                request.Proxy = Proxy;
            if (Credential != null && !string.IsNullOrEmpty(Credential.UserName))
            {
                request.Credentials = Credential;
                request.Headers[HttpRequestHeader.Authorization] = "Basic " +
                    Convert.ToBase64String(Encoding.UTF8.GetBytes(Credential.UserName + ":" + Credential.Password));
            }
            if (depth != null)
                request.Headers["Depth"] = depth;
            if (destination != null)
                request.Headers["Destination"] = new Uri(destination).AbsoluteUri;
            if (body != null)
            {
                request.ContentType = contentType ?? "application/octet-stream";
                MemoryStream buffer = new MemoryStream();
                body.CopyTo(buffer);
                request.ContentLength = buffer.Length;
                using (Stream requestStream = request.GetRequestStream())
                    buffer.WriteTo(requestStream);
            }
            else if (method != "GET")
            {
                request.ContentLength = 0;
            }
            return (HttpWebResponse)request.GetResponse();
        }
    }
}
