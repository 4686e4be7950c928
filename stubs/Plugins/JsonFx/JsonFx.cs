// A stand-in for the JsonFx API that src/Daltalia/Json.cs calls; the reading and writing is handed on to Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace Pathfinding.Serialization.JsonFx
{
    /// <summary>Turns one type into a dictionary of members and back.</summary>
    public abstract class JsonConverter
    {
        public abstract bool CanConvert(Type t);
        public abstract Dictionary<string, object> WriteJson(Type type, object value);
        public abstract object ReadJson(Type type, Dictionary<string, object> value);

        protected float CastFloat(object o)
        {
            return o == null ? 0f : Convert.ToSingle(o, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public class JsonReaderSettings
    {
        internal readonly List<JsonConverter> Converters = new List<JsonConverter>();

        public void AddTypeConverter(JsonConverter converter)
        {
            Converters.Add(converter);
        }
    }

    public class JsonWriterSettings
    {
        internal readonly List<JsonConverter> Converters = new List<JsonConverter>();

        public bool PrettyPrint { get; set; }

        public void AddTypeConverter(JsonConverter converter)
        {
            Converters.Add(converter);
        }
    }

    public class JsonDataReader
    {
        readonly JsonReaderSettings settings;

        public JsonDataReader(JsonReaderSettings settings)
        {
            this.settings = settings;
        }

        public object Deserialize(TextReader input, Type type)
        {
            var serializer = Adapter.CreateSerializer(settings.Converters, false);
            using (var reader = new JsonTextReader(input))
                return serializer.Deserialize(reader, type);
        }
    }

    public class JsonDataWriter
    {
        readonly JsonWriterSettings settings;

        public JsonDataWriter(JsonWriterSettings settings)
        {
            this.settings = settings;
        }

        public void Serialize(TextWriter output, object value)
        {
            Adapter.CreateSerializer(settings.Converters, settings.PrettyPrint).Serialize(output, value);
        }
    }

    /// <summary>Runs a JsonFx converter inside Newtonsoft.Json; the dictionary holds the object's plain values.</summary>
    class Adapter : Newtonsoft.Json.JsonConverter
    {
        readonly JsonConverter converter;

        Adapter(JsonConverter converter)
        {
            this.converter = converter;
        }

        internal static JsonSerializer CreateSerializer(List<JsonConverter> converters, bool prettyPrint)
        {
            var serializer = new JsonSerializer
            {
                Formatting = prettyPrint ? Formatting.Indented : Formatting.None,
                ObjectCreationHandling = ObjectCreationHandling.Replace,
                MissingMemberHandling = MissingMemberHandling.Ignore
            };
            serializer.Converters.Add(new StringEnumConverter());
            foreach (var converter in converters)
                serializer.Converters.Add(new Adapter(converter));
            return serializer;
        }

        public override bool CanConvert(Type objectType)
        {
            return converter.CanConvert(objectType);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, converter.WriteJson(value.GetType(), value));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return existingValue;
            return converter.ReadJson(objectType, JObject.Load(reader).Properties().ToDictionary(p => p.Name, p => ((JValue) p.Value).Value));
        }
    }
}
