// Stand-in for the CassiniDev web server library, which no registry serves: an HttpListener on
// the configured address and port hands each request (method, headers, body, addresses) to
// Mono's System.Web hosting (ApplicationHost, HttpRuntime) in the application's own AppDomain and
// sends back its status, headers and body. A folder URL gets the folder's default page. When
// ASP.NET unloads the application (web.config or bin changed), the next request starts it anew.
// Of the server, only what CassiniService calls is public: the constructor, Start, ShutDown and
// Dispose; Host and the request and response data are public to cross into that AppDomain.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace CassiniDev
{
    public class Server : IDisposable
    {
        private static readonly string[] DefaultPages = { "Default.aspx", "index.html" };

        private readonly int _port;
        private readonly string _virtualPath;
        private readonly string _physicalPath;
        private readonly IPAddress _ipAddress;
        private readonly string _hostName;
        private readonly object _hostLock = new object();
        private HttpListener _listener;
        private Host _host;

        public Server(int port, string virtualPath, string physicalPath, IPAddress ipAddress, string hostName)
        {
            _port = port;
            _virtualPath = "/" + (virtualPath ?? "").Trim('/');
            _physicalPath = physicalPath;
            _ipAddress = ipAddress;
            _hostName = hostName;
        }

        public void Start()
        {
            getHost();

            string address = IPAddress.Any.Equals(_ipAddress) ? "+" : _ipAddress.ToString();
            _listener = new HttpListener();
            _listener.Prefixes.Add(string.Format("http://{0}:{1}{2}", address, _port, _virtualPath.TrimEnd('/') + "/"));
            _listener.Start();
            _listener.BeginGetContext(onContext, _listener);
        }

        /// <summary>
        /// The application's host, created (again) when there is none.
        /// </summary>
        private Host getHost()
        {
            lock (_hostLock)
            {
                if (_host == null)
                {
                    // The host type must load in the application's AppDomain, whose probing path is its bin.
                    string self = typeof(Host).Assembly.Location;
                    string bin = Directory.CreateDirectory(Path.Combine(_physicalPath, "bin")).FullName;
                    File.Copy(self, Path.Combine(bin, Path.GetFileName(self)), true);
                    _host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), _virtualPath, _physicalPath);
                }
                return _host;
            }
        }

        /// <summary>
        /// Forgets a host whose application ASP.NET has unloaded or is unloading, and unloads
        /// its AppDomain if that is still there.
        /// </summary>
        private void dropHost(Host host)
        {
            lock (_hostLock)
            {
                if (_host == host)
                    _host = null;
            }
            try
            {
                AppDomain.Unload(host.Domain);
            }
            catch (Exception)
            {
                // already unloaded, or being unloaded by ASP.NET itself
            }
        }

        private void onContext(IAsyncResult ar)
        {
            var listener = (HttpListener)ar.AsyncState;
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(ar);
                listener.BeginGetContext(onContext, listener);
            }
            catch (Exception)
            {
                return; // stopped
            }
            try
            {
                ResponseData response = process(readRequest(context.Request));
                context.Response.StatusCode = response.Status;
                foreach (var header in response.Headers)
                    addHeader(context.Response, header[0], header[1]);
                context.Response.ContentLength64 = response.Body.Length;
                context.Response.OutputStream.Write(response.Body, 0, response.Body.Length);
            }
            catch (Exception)
            {
                context.Response.StatusCode = 500;
            }
            context.Response.Close();
        }

        /// <summary>
        /// Runs the request in the application; an application that ASP.NET has unloaded since
        /// the last request is started anew for it.
        /// </summary>
        private ResponseData process(RequestData request)
        {
            Host host = getHost();
            try
            {
                return host.Process(request);
            }
            catch (Exception)
            {
                dropHost(host);
                if (_listener == null)
                    throw; // shut down meanwhile
                return getHost().Process(request);
            }
        }

        private RequestData readRequest(HttpListenerRequest request)
        {
            var body = new MemoryStream();
            request.InputStream.CopyTo(body);
            string path = defaultPage(Uri.UnescapeDataString(request.Url.AbsolutePath).Substring(_virtualPath.TrimEnd('/').Length).TrimStart('/'));
            int pathInfo = pathInfoStart(path);
            return new RequestData
            {
                Verb = request.HttpMethod,
                Version = "HTTP/" + request.ProtocolVersion,
                RawUrl = request.RawUrl,
                Page = path.Substring(0, pathInfo),
                PathInfo = path.Substring(pathInfo),
                Query = request.Url.Query.TrimStart('?'),
                Headers = request.Headers.AllKeys.Select(name => new[] { name, request.Headers[name] }).ToArray(),
                Body = body.ToArray(),
                LocalAddress = request.LocalEndPoint.Address.ToString(),
                LocalPort = request.LocalEndPoint.Port,
                RemoteAddress = request.RemoteEndPoint.Address.ToString(),
                RemotePort = request.RemoteEndPoint.Port,
            };
        }

        /// <summary>
        /// A page naming a folder of the application becomes that folder's default page, where
        /// it has one.
        /// </summary>
        private string defaultPage(string page)
        {
            string folder = Path.Combine(_physicalPath, page);
            if (Directory.Exists(folder))
            {
                string name = DefaultPages.FirstOrDefault(p => File.Exists(Path.Combine(folder, p)));
                if (name != null)
                    return Path.Combine(page, name);
            }
            return page;
        }

        /// <summary>
        /// Where the path info begins: after the first part of the path that names a file.
        /// </summary>
        private int pathInfoStart(string path)
        {
            for (int end = path.IndexOf('/'); end >= 0; end = path.IndexOf('/', end + 1))
                if (File.Exists(Path.Combine(_physicalPath, path.Substring(0, end))))
                    return end;
            return path.Length;
        }

        private static void addHeader(HttpListenerResponse response, string name, string value)
        {
            // The listener writes the length and the connection headers itself.
            if (name.Equals("Content-Length", StringComparison.OrdinalIgnoreCase) ||
                name.Equals("Transfer-Encoding", StringComparison.OrdinalIgnoreCase) ||
                name.Equals("Keep-Alive", StringComparison.OrdinalIgnoreCase))
                return;
            if (name.Equals("Connection", StringComparison.OrdinalIgnoreCase))
                response.KeepAlive = !value.Equals("close", StringComparison.OrdinalIgnoreCase);
            else
                response.AppendHeader(name, value);
        }

        public void ShutDown()
        {
            if (_listener != null)
            {
                _listener.Close();
                _listener = null;
            }
            Host host = _host;
            if (host != null)
                dropHost(host);
        }

        public void Dispose()
        {
            ShutDown();
        }
    }

    /// <summary>
    /// One request as the listener received it, handed to the application's AppDomain.
    /// </summary>
    [Serializable]
    public class RequestData
    {
        public string Verb;
        public string Version;
        public string RawUrl;
        public string Page;
        public string PathInfo;
        public string Query;
        public string[][] Headers;
        public byte[] Body;
        public string LocalAddress;
        public int LocalPort;
        public string RemoteAddress;
        public int RemotePort;
    }

    /// <summary>
    /// The application's answer: status, every header it sent, and the body.
    /// </summary>
    [Serializable]
    public class ResponseData
    {
        public int Status = 200;
        public List<string[]> Headers = new List<string[]>();
        public byte[] Body;
    }

    /// <summary>
    /// Lives in the application's AppDomain and runs one request there.
    /// </summary>
    public class Host : MarshalByRefObject
    {
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public AppDomain Domain
        {
            get { return AppDomain.CurrentDomain; }
        }

        public ResponseData Process(RequestData data)
        {
            var request = new Request(data);
            HttpRuntime.ProcessRequest(request);
            request.Done.WaitOne(TimeSpan.FromSeconds(60));
            request.Response.Body = request.Body.ToArray();
            return request.Response;
        }
    }

    internal class Request : SimpleWorkerRequest
    {
        public readonly MemoryStream Body = new MemoryStream();
        public readonly ManualResetEvent Done = new ManualResetEvent(false);
        public readonly ResponseData Response = new ResponseData();
        private readonly RequestData _data;

        public Request(RequestData data) : base(data.Page, data.Query, TextWriter.Null)
        {
            _data = data;
        }

        public override string GetHttpVerbName()
        {
            return _data.Verb;
        }

        public override string GetHttpVersion()
        {
            return _data.Version;
        }

        public override string GetRawUrl()
        {
            return _data.RawUrl;
        }

        public override string GetFilePath()
        {
            return GetAppPath().TrimEnd('/') + "/" + _data.Page;
        }

        public override string GetFilePathTranslated()
        {
            return Path.Combine(GetAppPathTranslated(), _data.Page);
        }

        public override string GetUriPath()
        {
            return GetFilePath() + _data.PathInfo;
        }

        public override string GetPathInfo()
        {
            return _data.PathInfo;
        }

        public override string GetKnownRequestHeader(int index)
        {
            return GetUnknownRequestHeader(GetKnownRequestHeaderName(index));
        }

        public override string GetUnknownRequestHeader(string name)
        {
            var header = _data.Headers.FirstOrDefault(h => string.Equals(h[0], name, StringComparison.OrdinalIgnoreCase));
            return header == null ? null : header[1];
        }

        public override string[][] GetUnknownRequestHeaders()
        {
            return _data.Headers.Where(h => GetKnownRequestHeaderIndex(h[0]) < 0).ToArray();
        }

        public override byte[] GetPreloadedEntityBody()
        {
            return _data.Body;
        }

        public override int GetPreloadedEntityBodyLength()
        {
            return _data.Body.Length;
        }

        public override int GetTotalEntityBodyLength()
        {
            return _data.Body.Length;
        }

        public override bool IsEntireEntityBodyIsPreloaded()
        {
            return true;
        }

        public override string GetLocalAddress()
        {
            return _data.LocalAddress;
        }

        public override int GetLocalPort()
        {
            return _data.LocalPort;
        }

        public override string GetRemoteAddress()
        {
            return _data.RemoteAddress;
        }

        public override int GetRemotePort()
        {
            return _data.RemotePort;
        }

        public override void SendStatus(int statusCode, string statusDescription)
        {
            Response.Status = statusCode;
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            Response.Headers.Add(new[] { GetKnownResponseHeaderName(index), value });
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            Response.Headers.Add(new[] { name, value });
        }

        public override void SendResponseFromMemory(byte[] data, int length)
        {
            Body.Write(data, 0, length);
        }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (var file = File.OpenRead(filename))
            {
                file.Position = offset;
                var data = new byte[length < 0 ? file.Length - offset : length];
                int read = file.Read(data, 0, data.Length);
                Body.Write(data, 0, read);
            }
        }

        public override void EndOfRequest()
        {
            Done.Set();
        }
    }
}
