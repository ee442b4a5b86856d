// Stand-in for the CassiniDev web server library, which no registry serves: an HttpListener on
// the configured address and port hands each request to Mono's System.Web hosting
// (ApplicationHost, HttpRuntime) in the application's own AppDomain. Only what CassiniService
// calls is here: the constructor, Start, ShutDown and Dispose.
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace CassiniDev
{
    public class Server : IDisposable
    {
        private readonly int _port;
        private readonly string _virtualPath;
        private readonly string _physicalPath;
        private readonly IPAddress _ipAddress;
        private readonly string _hostName;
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
            // The host type must load in the application's AppDomain, whose probing path is its bin.
            string self = typeof(Host).Assembly.Location;
            string bin = Directory.CreateDirectory(Path.Combine(_physicalPath, "bin")).FullName;
            File.Copy(self, Path.Combine(bin, Path.GetFileName(self)), true);
            _host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), _virtualPath, _physicalPath);

            string address = IPAddress.Any.Equals(_ipAddress) ? "+" : _ipAddress.ToString();
            _listener = new HttpListener();
            _listener.Prefixes.Add(string.Format("http://{0}:{1}{2}", address, _port, _virtualPath.TrimEnd('/') + "/"));
            _listener.Start();
            _listener.BeginGetContext(onContext, _listener);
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
                string page = context.Request.Url.AbsolutePath.Substring(_virtualPath.TrimEnd('/').Length).TrimStart('/');
                int status;
                string contentType;
                byte[] body = _host.Process(page, context.Request.Url.Query.TrimStart('?'), out status, out contentType);
                context.Response.StatusCode = status;
                if (contentType != null)
                    context.Response.ContentType = contentType;
                context.Response.OutputStream.Write(body, 0, body.Length);
            }
            catch (Exception)
            {
                context.Response.StatusCode = 500;
            }
            context.Response.Close();
        }

        public void ShutDown()
        {
            if (_listener != null)
            {
                _listener.Close();
                _listener = null;
            }
            if (_host != null)
            {
                AppDomain.Unload(_host.Domain);
                _host = null;
            }
        }

        public void Dispose()
        {
            ShutDown();
        }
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

        public byte[] Process(string page, string query, out int status, out string contentType)
        {
            var request = new Request(page, query);
            HttpRuntime.ProcessRequest(request);
            request.Done.WaitOne(TimeSpan.FromSeconds(60));
            status = request.Status;
            contentType = request.ContentType;
            return request.Body.ToArray();
        }
    }

    internal class Request : SimpleWorkerRequest
    {
        public readonly MemoryStream Body = new MemoryStream();
        public readonly ManualResetEvent Done = new ManualResetEvent(false);
        public int Status = 200;
        public string ContentType;

        public Request(string page, string query) : base(page, query, TextWriter.Null)
        {
        }

        public override void SendStatus(int statusCode, string statusDescription)
        {
            Status = statusCode;
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            if (index == HeaderContentType)
                ContentType = value;
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            if (string.Equals(name, "Content-Type", StringComparison.OrdinalIgnoreCase))
                ContentType = value;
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
