/*
 * Checks the routing keys that Helper.MakeRouting builds and the conversion between DateTime and
 * whole Unix seconds in both directions.
 */
using System;
using Drarerex.Analytics.DataContract;
using Drarerex.Analytics.DataContract.HeatMap;
using Drarerex.Analytics.RabbitMQ;
using Xunit;

namespace AnalyticsRabbitMQ.Tests
{
    public class HelperTests
    {
        [Fact]
        public void MakeRoutingGivesConfigurationAndSampleKeys()
        {
            var uid = Guid.NewGuid();
            var source = Guid.NewGuid();
            // The uid's hash is cast to uint before the modulo, so a negative hash wraps instead
            // of giving a negative group. For example, a hash of -1 becomes 4294967295, and
            // 4294967295 % 16 = 15.
            uint group = (uint)uid.GetHashCode() % 16;

            // The group comes from the first argument and the source segment from the message. A
            // configuration ends in ".cfg", and a sample ends in ".smpl." plus its runtime type
            // name.
            Assert.Equal("heatmap." + group + "." + source + ".cfg",
                Helper.MakeRouting(uid, new ConfigurationMessage { Source = new Source { Uid = source } }));
            Assert.Equal("heatmap." + group + "." + source + ".smpl.ZoneMessage",
                Helper.MakeRouting(uid, new ZoneMessage { SourceUid = source }));
            Assert.Equal("heatmap." + group + "." + source + ".smpl.DetectorMessage",
                Helper.MakeRouting(uid, new DetectorMessage { SourceUid = source }));
        }

        [Fact]
        public void UnixTimeRoundTripsWholeSeconds()
        {
            var time = new DateTime(2024, 2, 29, 13, 14, 15);

            Assert.Equal(1709212455L, time.ToUnixDateTime());
            Assert.Equal(time, time.ToUnixDateTime().FromUnixDateTime());
            // 1 minute 30.9 seconds after the epoch gives 90, so the fraction of a second is
            // dropped rather than rounded.
            Assert.Equal(90L, new DateTime(1970, 1, 1, 0, 1, 30, 900).ToUnixDateTime());
        }
    }
}
