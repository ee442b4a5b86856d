/*
 * Holds the exchange, queue and routing-key formats used both to build routing keys and to bind
 * and parse them. It maps a uid to one of SourceGroupsCount groups and converts Unix seconds. It
 * also decodes UTF-8 JSON message bodies.
 */
using System;
using System.Text;
using Drarerex.Analytics.DataContract;
using Drarerex.Analytics.DataContract.HeatMap;
using Drarerex.Analytics.DataContract.Messaging;
using Newtonsoft.Json;

namespace Drarerex.Analytics.RabbitMQ
{
    public static class Helper
    {
        public const string AnalyticsExchange = "drarerex.analytics";
        public const string RegularQueue = "drarerex.analytics.regular";

        public const string SourceGroupRoutingFormat = "heatmap.{0}.#";

        public const string ConfigurationMessageRoutingFormat = "heatmap.{0}.{1}.{2}";
        public const string ConfigurationMessageFlag = "cfg";

        public const string SampleMessageRoutingFormat = "heatmap.{0}.{1}.{2}.{3}";
        public const string SampleMessageFlag = "smpl";


        public const string RoutingAny = "#";

        public const int SourceGroupsCount = 16;

        /// <summary>
        /// The cast to uint keeps the result in 0..15 even for a negative hash: a hash of -1
        /// becomes 4294967295, and 4294967295 % 16 is 15.
        /// </summary>
        private static byte transformUidToSourceGroup(Guid g)
        {
            return (byte)((uint)g.GetHashCode() % SourceGroupsCount);
        }

        /// <summary>
        /// A configuration message gives heatmap.group.uid.cfg and a sample gives
        /// heatmap.group.uid.smpl.TypeName, of which the consumer reads only the fourth word; any
        /// other message type throws NotSupportedException.
        /// </summary>
        public static string MakeRouting(Guid uid, BasicMessage message)
        {
            if (message is ConfigurationMessage)
            {
                return String.Format(ConfigurationMessageRoutingFormat, transformUidToSourceGroup(uid),
                        (message as ConfigurationMessage).Source.Uid, ConfigurationMessageFlag);
            }
            if (message is BasicSampleMessage)
            {
                return String.Format(SampleMessageRoutingFormat, transformUidToSourceGroup(uid),
                        (message as BasicSampleMessage).SourceUid, SampleMessageFlag, message.GetType().Name);
            }

            throw new NotSupportedException(String.Format("Unknown message {0}", message.GetType()));
        }

        private static readonly DateTime _epoch = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        /// <summary>
        /// The cast truncates toward zero: 1.9 seconds after the epoch gives 1, and 1.5 seconds
        /// before gives -1; the DateTime's Kind is not taken into account.
        /// </summary>
        public static long ToUnixDateTime(this DateTime time)
        {
            return (long)(time - _epoch).TotalSeconds;
        }

        public static DateTime FromUnixDateTime(this long unixTime)
        {
            return _epoch.AddSeconds(unixTime);
        }

        public static T Deserialize<T>(this byte[] body)
            where T : BasicMessage
        {
            string jsonString = Encoding.UTF8.GetString(body);
            return JsonConvert.DeserializeObject<T>(jsonString);
        }
    }
} 
