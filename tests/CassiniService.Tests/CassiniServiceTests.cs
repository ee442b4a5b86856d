/*
 * Runs the Cassini service through a subclass that exposes its protected lifecycle methods and
 * fetches pages over HTTP on a fixed local port. It checks the service's messages in the files of
 * Mono's local event log. The log directory is shared by every test in the run, so each test
 * records a baseline count of a message first and then expects exactly one more. Every instance
 * rewrites the settings file beside the service assembly before creating the service.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using Xunit;

namespace CassiniService.Tests
{
    /// <summary>
    /// Runs the service's own OnStart/OnStop/OnPause/OnContinue on the config beside its exe and
    /// reads what it logged through Mono's local event log.
    /// </summary>
    public class CassiniServiceTests : IDisposable
    {
        private class TestService : global::CassiniService.CassiniService
        {
            public void Start() { OnStart(new string[0]); }
            public void Stop() { OnStop(); }
            public void Pause() { OnPause(); }
            public void Continue() { OnContinue(); }
        }

        /// <summary>
        /// Static, so there is one log directory per test run; entries from earlier tests stay in
        /// it.
        /// </summary>
        private static readonly string LogDir = Path.Combine(Path.GetTempPath(), "cassini-eventlog-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The port here must match the Port written by writeConfig.
        /// </summary>
        private const string Url = "http://127.0.0.1:18081/";
        private readonly string _config = Path.Combine(
            Path.GetDirectoryName(typeof(global::CassiniService.CassiniService).Assembly.Location), "CassiniServiceConfig.xml");
        private readonly TestService _service;

        static CassiniServiceTests()
        {
            // Setting MONO_EVENTLOG_TYPE in the static constructor happens before any instance,
            // and so before the service writes to the event log.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + LogDir);
        }

        public CassiniServiceTests()
        {
            writeConfig("127.0.0.1");
            _service = new TestService();
        }

        public void Dispose()
        {
            _service.Stop();
            _service.Dispose();
        }

        private void writeConfig(string ip)
        {
            File.WriteAllText(_config, "<CassiniSettings><ApplicationPath>www</ApplicationPath><Port>18081</Port>" +
                "<VirtualPath>/</VirtualPath><HostName>localhost</HostName><IP>" + ip + "</IP></CassiniSettings>");
        }

        private static string log()
        {
            var dir = Path.Combine(LogDir, "Application");
            // Concatenates every .log file under the Application log. It returns an empty string
            // before anything has been logged.
            return Directory.Exists(dir) ? string.Concat(Directory.GetFiles(dir, "*.log").Select(File.ReadAllText)) : "";
        }

        private static int count(string text, string what)
        {
            // Counts non-overlapping occurrences as the length removed divided by the length of
            // what. An empty what would divide by zero.
            return (text.Length - text.Replace(what, "").Length) / what.Length;
        }

        private static string get(string page)
        {
            // DownloadString throws WebException on a refused connection or an HTTP error status,
            // which is how the stop and pause tests detect that nothing is served.
            using (var client = new WebClient())
                return client.DownloadString(Url + page);
        }

        [Fact]
        public void StartServesPagesAndStopRefuses()
        {
            int started = count(log(), "Cassini server started"), stopped = count(log(), "Cassini server stopped");
            _service.Start();

            Assert.Contains("Cassini Service static page", get("index.html"));
            string aspx = get("Default.aspx");
            Assert.Contains("Cassini Service: ", aspx);
            // No "<%" in the response shows the page was processed as ASP.NET rather than sent as
            // text.
            Assert.DoesNotContain("<%", aspx);
            Assert.Equal(started + 1, count(log(), "Cassini server started"));

            _service.Stop();
            Assert.Throws<WebException>(() => get("index.html"));
            Assert.Equal(stopped + 1, count(log(), "Cassini server stopped"));
        }

        [Fact]
        public void ContinueAfterPauseServesAgain()
        {
            _service.Start();
            _service.Pause();
            Assert.Throws<WebException>(() => get("index.html"));

            _service.Continue();
            Assert.Contains("static page", get("index.html"));
        }

        [Fact]
        public void SecondStartIsLoggedAndKeepsServing()
        {
            int already = count(log(), "Cassini server already started");
            _service.Start();
            // The second Start is expected to log "already started" once and leave the first
            // server running.
            _service.Start();

            Assert.Equal(already + 1, count(log(), "Cassini server already started"));
            Assert.Contains("static page", get("index.html"));
        }

        [Fact]
        public void BadIpIsLoggedAndTheStartFails()
        {
            // The config is rewritten after the service was built, and Start is then expected to
            // fail. So the IP is read at Start.
            writeConfig("not-an-ip");
            int failed = count(log(), "Failed to start Cassini server");
            // xUnit's Throws<Exception> matches the exact type Exception, not a subclass.
            Assert.Throws<Exception>(() => _service.Start());

            Assert.Equal(failed + 1, count(log(), "Failed to start Cassini server"));
            Assert.Throws<WebException>(() => get("index.html"));
        }
    }
}
