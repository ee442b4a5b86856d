/*
 * Writes configuration, detector and zone messages through HeatMapDataWriterService to PostgreSQL
 * and reads them back with raw SQL, filtered by a source Guid fresh for each test. It also checks
 * that a message older than the stored one is rejected, that a connection fault surfaces as
 * DbException, and that sample JSON deserializes to its concrete message type.
 */
using System;
using System.Data.Entity;
using System.Linq;
using Drarerex.Analytics.DataAccess;
using Drarerex.Analytics.DataAccess.BL;
using Drarerex.Analytics.DataContract;
using Drarerex.Analytics.DataContract.Exceptions;
using Drarerex.Analytics.DataContract.HeatMap;
using Drarerex.Analytics.DataContract.Messaging;
using Newtonsoft.Json;
using Xunit;

namespace DataAccess.Tests
{
    /// <summary>
    /// Against the private PostgreSQL that test.sh starts (services.sh).
    /// </summary>
    public class HeatMapDataWriterServiceTests
    {
        private readonly IHeatMapDataWriterService _writer;
        /// <summary>
        /// The factory creates a new Storage context on each Create, and the usings here dispose
        /// each one after a single query.
        /// </summary>
        private readonly DbContextFactory<Storage> _factory = new DbContextFactory<Storage>("Analytics");
        private readonly Guid _source = Guid.NewGuid();

        static HeatMapDataWriterServiceTests()
        {
            // A null initializer stops Entity Framework from running database initialization on
            // its own. The next line then creates the database only if it is missing, once per
            // run.
            Database.SetInitializer<Storage>(null);
            using (var storage = new DbContextFactory<Storage>("Analytics").Create())
                storage.Database.CreateIfNotExists();
        }

        public HeatMapDataWriterServiceTests()
        {
            _writer = new HeatMapDataWriterService(_factory);
        }

        private int count(string table)
        {
            // ::int narrows PostgreSQL's bigint count to match SqlQuery<int>, and {0} is bound as
            // a parameter.
            using (var storage = _factory.Create())
                return storage.Database.SqlQuery<int>("SELECT COUNT(*)::int FROM public.\"" + table + "\" WHERE \"SourceUid\" = {0}", _source).Single();
        }

        [Fact]
        public void EachWriteStoresItsRow()
        {
            _writer.Write(new ConfigurationMessage { Source = new Source { Uid = _source, Name = "cam 1" }, Width = 640, Height = 480, Time = 1000 });
            _writer.Write(new DetectorMessage { SourceUid = _source, X = 10, Y = 20, Time = 1001 });
            _writer.Write(new ZoneMessage { SourceUid = _source, ZoneId = 2, Count = 5, Time = 1001 });

            using (var storage = _factory.Create())
            {
                // Each table holds exactly one row for this source, so the join yields a single
                // row. Its columns map by name onto Row's properties.
                var row = storage.Database.SqlQuery<Row>(
                    "SELECT c.\"Width\", c.\"Name\", d.\"X\", z.\"Count\", d.\"Time\" FROM public.\"HeatMapConfigurations\" c " +
                    "JOIN public.\"DetectorSamples\" d ON d.\"SourceUid\" = c.\"SourceUid\" JOIN public.\"ZoneSamples\" z ON z.\"SourceUid\" = c.\"SourceUid\" " +
                    "WHERE c.\"SourceUid\" = {0}", _source).Single();
                Assert.Equal(640, row.Width);
                Assert.Equal("cam 1", row.Name);
                Assert.Equal(10, row.X);
                Assert.Equal(5, row.Count);
                // Time 1001 is stored as 1001 seconds after the epoch, that is 00:16:41 on its
                // first day.
                Assert.Equal(new DateTime(1970, 1, 1).AddSeconds(1001), row.Time);
            }
        }

        /// <summary>
        /// Public settable properties, so SqlQuery can fill them from columns of the same names.
        /// </summary>
        public class Row
        {
            public int Width { get; set; }
            public string Name { get; set; }
            public int X { get; set; }
            public int Count { get; set; }
            public DateTime Time { get; set; }
        }

        [Fact]
        public void OlderMessageThanStoredThrowsAndIsNotStored()
        {
            _writer.Write(new DetectorMessage { SourceUid = _source, X = 1, Y = 1, Time = 2000 });
            // A second message with the same time is accepted; only a strictly older one, 1999
            // against 2000, throws. That leaves two rows.
            _writer.Write(new DetectorMessage { SourceUid = _source, X = 1, Y = 1, Time = 2000 });

            Assert.Throws<OldMessageException>(() => _writer.Write(new DetectorMessage { SourceUid = _source, X = 1, Y = 1, Time = 1999 }));
            Assert.Equal(2, count("DetectorSamples"));
            // Other kinds of the same source are compared with their own rows.
            _writer.Write(new ZoneMessage { SourceUid = _source, ZoneId = 1, Count = 1, Time = 1999 });
        }

        [Fact]
        public void DatabaseFaultThrowsDbException()
        {
            // "AnalyticsDown" names a connection string this test expects to fail, and the fault
            // must reach the caller as DbException.
            var writer = new HeatMapDataWriterService(new DbContextFactory<Storage>("AnalyticsDown"));

            Assert.Throws<DbException>(() => writer.Write(new ZoneMessage { SourceUid = _source, ZoneId = 1, Count = 1, Time = 1 }));
        }

        [Fact]
        public void SampleJsonDeserializesToItsKind()
        {
            // The round trip through the base type must give back the concrete type, with its
            // fields set.
            var detector = JsonConvert.DeserializeObject<BasicSampleMessage>(
                JsonConvert.SerializeObject(new DetectorMessage { SourceUid = _source, X = 3, Y = 4, Time = 5 }));
            var zone = JsonConvert.DeserializeObject<BasicSampleMessage>("{\"Type\":\"ZoneMessage\",\"ZoneId\":7,\"Count\":2}");

            var d = Assert.IsType<DetectorMessage>(detector);
            Assert.Equal(_source, d.SourceUid);
            Assert.Equal(4, d.Y);
            Assert.Equal(7, Assert.IsType<ZoneMessage>(zone).ZoneId);
            // An unknown Type value is expected to fail deserialization rather than yield a base
            // message.
            Assert.Throws<JsonSerializationException>(() => JsonConvert.DeserializeObject<BasicSampleMessage>("{\"Type\":\"Other\"}"));
        }
    }
}
