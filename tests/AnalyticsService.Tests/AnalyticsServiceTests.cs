/*
 * Drives the analytics service end to end: start it, publish JSON messages to its exchange, then
 * poll row counts, queue state and captured Trace output until the expected effect appears or a
 * deadline passes. Every test uses a fresh source Guid, and every row count filters on it, so rows
 * left by other tests don't count. Tests that need an outage stop the broker or the database
 * through an external script and restart it in a finally block, so later tests find both running.
 * Dispose stops the service and then removes the trace listener.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Drarerex.Analytics.DataAccess.BL;
using Drarerex.Analytics.DataContract;
using Drarerex.Analytics.DataContract.HeatMap;
using Drarerex.Analytics.DataContract.Messaging;
using Drarerex.Analytics.RabbitMQ;
using Drarerex.Analytics.Service;
using Newtonsoft.Json;
using Npgsql;
using RabbitMQ.Client;
using Xunit;

namespace AnalyticsService.Tests
{
    /// <summary>
    /// Runs the service's own OnStart/OnStop on its App.config against the private broker and
    /// database that test.sh starts; services.sh stops and restarts them where a test needs it.
    /// </summary>
    public class AnalyticsServiceTests : IDisposable
    {
        /// <summary>
        /// The subclass exists only to expose the protected OnStart and OnStop to the tests.
        /// </summary>
        private class TestService : Drarerex.Analytics.Service.AnalyticsService
        {
            public void Start() { OnStart(new string[0]); }
            public void Stop() { OnStop(); }
        }

        private readonly TestService _service = new TestService();
        private readonly Guid _uid = Guid.NewGuid();
        private readonly ConnectionFactory _broker = new ConnectionFactory { HostName = "127.0.0.1" };
        private readonly StringWriter _log = new StringWriter();
        /// <summary>
        /// Trace writes and logged() both go through this synchronized wrapper over _log.
        /// </summary>
        private readonly TextWriter _writer;
        private readonly TextWriterTraceListener _listener;

        public AnalyticsServiceTests()
        {
            // Its writes hold the lock of the synchronized writer, which logged takes to read.
            _writer = TextWriter.Synchronized(_log);
            _listener = new TextWriterTraceListener(_writer);
            Trace.Listeners.Add(_listener);
        }

        public void Dispose()
        {
            _service.Stop();
            _service.Dispose();
            // The listener is removed after Stop, so anything Stop traces still lands in this
            // test's log and nothing from later tests does.
            Trace.Listeners.Remove(_listener);
        }

        private static void services(string args)
        {
            // The script path comes from the ANALYTICS_SERVICES environment variable, with args
            // such as "stop pg". The call waits for the script to exit, so the outage or restart
            // is in place before the test goes on.
            using (var p = Process.Start("bash", Environment.GetEnvironmentVariable("ANALYTICS_SERVICES") + " " + args))
                p.WaitForExit();
        }

        /// <summary>
        /// Polls every 100 ms. It returns false only when a poll fails after the deadline has
        /// passed, so the condition is checked once more past the deadline before giving up.
        /// </summary>
        private static bool waitFor(Func<bool> condition, int seconds = 20)
        {
            var until = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > until)
                    return false;
                Thread.Sleep(100);
            }
            return true;
        }

        private void publish(string routingKey, string body)
        {
            // Each publish opens and closes its own connection and sends with no basic properties.
            using (var connection = _broker.CreateConnection())
            using (var model = connection.CreateModel())
                model.BasicPublish(Helper.AnalyticsExchange, routingKey, null, Encoding.UTF8.GetBytes(body));
        }

        private void publish(BasicMessage message)
        {
            // The routing key comes from _uid and the message type, which is where the service
            // expects a message for this source.
            publish(Helper.MakeRouting(_uid, message), JsonConvert.SerializeObject(message));
        }

        private QueueDeclareOk queue()
        {
            // QueueDeclarePassive throws when the queue does not exist or the broker can't be
            // reached. The catch turns both into null, so callers can poll until the queue
            // appears.
            try
            {
                using (var connection = _broker.CreateConnection())
                using (var model = connection.CreateModel())
                    return model.QueueDeclarePassive(Helper.RegularQueue);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private long rows(string table)
        {
            // Uses the same "Analytics" connection string as the service. The table name is put
            // into a quoted identifier, and the uid is bound as a parameter.
            using (var connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["Analytics"].ConnectionString))
            using (var command = new NpgsqlCommand("SELECT COUNT(*) FROM public.\"" + table + "\" WHERE \"SourceUid\" = @uid", connection))
            {
                connection.Open();
                command.Parameters.AddWithValue("uid", _uid);
                // PostgreSQL's COUNT(*) is bigint, hence the cast to long.
                return (long)command.ExecuteScalar();
            }
        }

        private int logged(string text)
        {
            string all;
            lock (_writer)
                all = _log.ToString();
            // Counts non-overlapping occurrences. Example: in a 30-character log holding a
            // 5-character text twice, Replace leaves 20 characters, and (30 − 20) / 5 = 2.
            return (all.Length - all.Replace(text, "").Length) / text.Length;
        }

        private ConfigurationMessage configuration(long time)
        {
            return new ConfigurationMessage { Source = new Source { Uid = _uid, Name = "cam" }, Width = 640, Height = 480, Time = time };
        }

        [Fact]
        public void ConfigurationMessageIsStoredAndLeavesQueue()
        {
            _service.Start();
            publish(configuration(100));

            Assert.True(waitFor(() => rows("HeatMapConfigurations") == 1));
            Assert.True(waitFor(() => queue().MessageCount == 0));
        }

        [Fact]
        public void StartCreatesMissingDatabaseAndStores()
        {
            // Connects to the "postgres" maintenance database, because the target database can't
            // be dropped from its own session.
            var server = new NpgsqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["Analytics"].ConnectionString);
            string database = server.Database;
            server.Database = "postgres";
            // Clearing the pools first keeps pooled connections from holding the database open
            // during the drop. WITH (FORCE) ends any other sessions.
            NpgsqlConnection.ClearAllPools();
            using (var connection = new NpgsqlConnection(server.ConnectionString))
            using (var command = new NpgsqlCommand("DROP DATABASE IF EXISTS \"" + database + "\" WITH (FORCE)", connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }

            _service.Start();
            publish(new DetectorMessage { SourceUid = _uid, X = 1, Y = 2, Time = 100 });

            Assert.True(waitFor(() => rows("DetectorSamples") == 1));
            // The new database holds only the published detector row, so the other two tables
            // count zero for this source.
            Assert.Equal(0, rows("HeatMapConfigurations") + rows("ZoneSamples"));
        }

        [Fact]
        public void SamplesAreStoredInTheirTables()
        {
            _service.Start();
            publish(new DetectorMessage { SourceUid = _uid, X = 1, Y = 2, Time = 100 });
            publish(new ZoneMessage { SourceUid = _uid, ZoneId = 3, Count = 4, Time = 100 });

            Assert.True(waitFor(() => rows("DetectorSamples") == 1 && rows("ZoneSamples") == 1));
        }

        [Fact]
        public void InvalidMessagesAreDroppedNotRequeued()
        {
            _service.Start();
            // One key has an unknown suffix. The other has a valid sample key but a body that is
            // not JSON.
            string badKey = "heatmap.3." + _uid + ".unknown", badJson = "heatmap.3." + _uid + ".smpl.DetectorMessage";
            publish(badKey, "{}");
            publish(badJson, "{not json");
            // The configuration goes last, so its stored row shows that the service has reached
            // the two bad messages.
            publish(configuration(100));

            Assert.True(waitFor(() => rows("HeatMapConfigurations") == 1));
            // The half-second pause leaves time for any redelivery. Exactly one log line per bad
            // key then shows each was handled once and not requeued.
            Thread.Sleep(500);
            Assert.Equal(1, logged("routing key " + badKey));
            Assert.Equal(1, logged("routing key " + badJson));
            Assert.Equal(0, rows("DetectorSamples"));
            Assert.Equal(0u, queue().MessageCount);
        }

        [Fact]
        public void SampleIsRequeuedWhileDatabaseIsDownAndStoredOnceItIsBack()
        {
            _service.Start();
            services("stop pg");
            try
            {
                publish(new DetectorMessage { SourceUid = _uid, X = 1, Y = 2, Time = 100 });
                // Two or more fault lines show the same delivery was tried again after the first
                // failed write.
                Assert.True(waitFor(() => logged("Analytics database fault") >= 2));
            }
            finally
            {
                services("start pg");
            }

            // The longer 30-second limit gives the database time to come back before the requeued
            // sample is stored.
            Assert.True(waitFor(() => rows("DetectorSamples") == 1, 30));
        }

        /// <summary>
        /// Its first write throws an IOException; it records the sources of the writes after it.
        /// </summary>
        private class WriterFailingOnce : IHeatMapDataWriterService
        {
            /// <summary>
            /// Consumer threads add to the list and the test reads it, both under a lock on the
            /// list itself.
            /// </summary>
            public readonly List<Guid> Written = new List<Guid>();
            private bool _failed;

            public void Write(ConfigurationMessage message)
            {
                if (!_failed)
                {
                    _failed = true;
                    throw new IOException("write failed");
                }
                lock (Written)
                    Written.Add(message.Source.Uid);
            }

            public void Write(DetectorMessage message) { }

            public void Write(ZoneMessage message) { }
        }

        [Fact]
        public void DeliveryWhoseWriteThrowsIOExceptionIsRequeuedAndWritten()
        {
            var writer = new WriterFailingOnce();
            // The pool consumes a single group, computed from _uid the same way MakeRouting
            // computes it, so the published configuration lands in that group. Disposing the pool
            // at the end of the using block stops it.
            using (new HeatmapConsumerPool("127.0.0.1", new[] { ((uint)_uid.GetHashCode() % Helper.SourceGroupsCount).ToString() }, writer))
            {
                publish(configuration(100));

                // The first Write throws, so _uid only shows up if the delivery is requeued and
                // delivered again.
                Assert.True(waitFor(() => { lock (writer.Written) return writer.Written.Contains(_uid); }));
            }
        }

        [Fact]
        public void BrokerDownAtStartIsRetriedAndConsumedOnceUp()
        {
            services("stop rabbit");
            try
            {
                _service.Start();
                // With the broker stopped, Start is expected to log the connection failure exactly
                // once and still return.
                Assert.Equal(1, logged("Failed to connected to any Broker"));
            }
            finally
            {
                services("start rabbit");
            }

            // A queue with at least one consumer shows the service connected on its own once the
            // broker came back.
            Assert.True(waitFor(() => queue() != null && queue().ConsumerCount > 0, 30));
            publish(configuration(100));
            Assert.True(waitFor(() => rows("HeatMapConfigurations") == 1));
        }

        /// <summary>
        /// Starts the service in an AppDomain of its own whose config has enable="false".
        /// </summary>
        public class DisabledRun : MarshalByRefObject
        {
            /// <summary>
            /// Runs inside the other AppDomain, so it adds its own Trace listener there and returns
            /// the captured text as a string across the boundary.
            /// </summary>
            public string Start()
            {
                var log = new StringWriter();
                Trace.Listeners.Add(new TextWriterTraceListener(log));
                using (var service = new TestService())
                {
                    service.Start();
                    service.Stop();
                }
                return log.ToString();
            }
        }

        [Fact]
        public void DisabledStartsNothing()
        {
            var setup = AppDomain.CurrentDomain.SetupInformation;
            string config = Path.Combine(Path.GetTempPath(), "analytics-disabled-" + _uid + ".config");
            // Writes a copy of this test's config with enable="true" turned into enable="false".
            // The file name carries _uid so runs don't share it.
            File.WriteAllText(config, File.ReadAllText(setup.ConfigurationFile).Replace("enable=\"true\"", "enable=\"false\""));
            var domain = AppDomain.CreateDomain("disabled", null, new AppDomainSetup { ApplicationBase = setup.ApplicationBase, ConfigurationFile = config });
            try
            {
                // DisabledRun derives from MarshalByRefObject, so the unwrapped object is a proxy
                // and Start executes in the new domain under its config.
                var run = (DisabledRun)domain.CreateInstanceAndUnwrap(typeof(DisabledRun).Assembly.FullName, typeof(DisabledRun).FullName);
                string log = run.Start();

                Assert.Contains("HeatMapConfigSection.Instance.IsEnabled == false", log);
                Assert.DoesNotContain("Trying to connect", log);
            }
            finally
            {
                // Unloading the domain and deleting the config happen in finally, so even a failed
                // assert doesn't leave them behind.
                AppDomain.Unload(domain);
                File.Delete(config);
            }
        }
    }
}
