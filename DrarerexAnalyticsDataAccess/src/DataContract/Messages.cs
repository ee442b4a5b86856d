using System;
using Drarerex.Analytics.DataContract.HeatMap;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Drarerex.Analytics.DataContract
{
    /// <summary>
    /// A video source that heat maps are built for.
    /// </summary>
    public class Source
    {
        public Guid Uid { get; set; }
        public string Name { get; set; }
    }
}

namespace Drarerex.Analytics.DataContract.Messaging
{
    public abstract class BasicMessage
    {
        /// <summary>
        /// When the message was made, in Unix seconds.
        /// </summary>
        public long Time { get; set; }
    }

    /// <summary>
    /// A sample of one source. Type names the concrete message, and deserializing a
    /// BasicSampleMessage gives that type.
    /// </summary>
    [JsonConverter(typeof(SampleMessageConverter))]
    public abstract class BasicSampleMessage : BasicMessage
    {
        public Guid SourceUid { get; set; }

        public string Type
        {
            get { return GetType().Name; }
        }
    }

    /// <summary>
    /// Picks the sample class by the message's Type; an unknown or missing Type fails.
    /// </summary>
    public class SampleMessageConverter : JsonConverter
    {
        public override bool CanWrite
        {
            get { return false; }
        }

        public override bool CanConvert(Type objectType)
        {
            return typeof(BasicSampleMessage).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;
            var json = JObject.Load(reader);
            var type = (string)json["Type"];
            BasicSampleMessage message;
            if (type == typeof(DetectorMessage).Name)
                message = new DetectorMessage();
            else if (type == typeof(ZoneMessage).Name)
                message = new ZoneMessage();
            else
                throw new JsonSerializationException("Unknown sample type " + type);
            if (!objectType.IsInstanceOfType(message))
                throw new JsonSerializationException(type + " is not a " + objectType.Name);
            serializer.Populate(json.CreateReader(), message);
            return message;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}

namespace Drarerex.Analytics.DataContract.HeatMap
{
    using Drarerex.Analytics.DataContract.Messaging;

    /// <summary>
    /// The heat map set-up of a source: its frame size.
    /// </summary>
    public class ConfigurationMessage : BasicMessage
    {
        public Source Source { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

        public override string ToString()
        {
            return string.Format("ConfigurationMessage {0} {1}x{2} at {3}", Source == null ? null : (object)Source.Uid, Width, Height, Time);
        }
    }

    /// <summary>
    /// An object detected at a point of the source's frame.
    /// </summary>
    public class DetectorMessage : BasicSampleMessage
    {
        public int X { get; set; }
        public int Y { get; set; }

        public override string ToString()
        {
            return string.Format("DetectorMessage {0} ({1}, {2}) at {3}", SourceUid, X, Y, Time);
        }
    }

    /// <summary>
    /// How many objects were in a zone of the source's frame.
    /// </summary>
    public class ZoneMessage : BasicSampleMessage
    {
        public int ZoneId { get; set; }
        public int Count { get; set; }

        public override string ToString()
        {
            return string.Format("ZoneMessage {0} zone {1}: {2} at {3}", SourceUid, ZoneId, Count, Time);
        }
    }
}

namespace Drarerex.Analytics.DataContract.Exceptions
{
    /// <summary>
    /// The message is older than what is already stored for its source.
    /// </summary>
    public class OldMessageException : Exception
    {
        public OldMessageException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// The analytics database could not store a message; it may succeed later.
    /// </summary>
    public class DbException : Exception
    {
        public DbException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
