/*
 * Wraps JsonFx reading and writing with converters for Unity's Vector2, Vector3 and Quaternion,
 * which are stored as plain objects of their float fields. Each call builds fresh reader or writer
 * settings holding the three converters and works on an in-memory string.
 */
using System.IO;
using UnityEngine;
using Pathfinding.Serialization.JsonFx;
using System.Collections.Generic;

namespace Daltalia
{
    public static class Json
    {
        /// <summary>
        /// Unboxing a null result into a value type T throws NullReferenceException.
        /// </summary>
        public static T Deserialize<T>(string value)
        {
            return (T) Deserialize(value, typeof (T));
        }

        public static object Deserialize(string value, System.Type type)
        {
            JsonReaderSettings readerSettings = new JsonReaderSettings();
            readerSettings.AddTypeConverter(new UnityEngineVector3Converter());
            readerSettings.AddTypeConverter(new UnityEngineVector2Converter());
            readerSettings.AddTypeConverter(new UnityEngineQuaternionConverter());
            var reader = new JsonDataReader(readerSettings);
            
            var stringReader = new StringReader(value);
            return reader.Deserialize(stringReader, type);            
        }

        /// <summary>
        /// Vector3(1, 2, 3) is written as an object whose keys "x", "y" and "z" hold 1, 2 and 3;
        /// prettyPrint only changes the layout.
        /// </summary>
        public static string Serialize(object value, bool prettyPrint)
        {
            var jsonWriterSettings = new JsonWriterSettings() {PrettyPrint = prettyPrint};
            jsonWriterSettings.AddTypeConverter(new UnityEngineVector3Converter());
            jsonWriterSettings.AddTypeConverter(new UnityEngineVector2Converter());
            jsonWriterSettings.AddTypeConverter(new UnityEngineQuaternionConverter());
            var writer = new JsonDataWriter(jsonWriterSettings);
            var sw = new StringWriter();
            writer.Serialize(sw, value);
            return sw.ToString();
        }

        /// <summary>
        /// Converters are matched by exact type, so only Quaternion itself uses this one. Writing
        /// stores x, y, z and w. Reading indexes the dictionary directly, so a missing key throws
        /// KeyNotFoundException.
        /// </summary>
        public class UnityEngineQuaternionConverter : JsonConverter
        {
            public override bool CanConvert(System.Type t)
            {
                return t == typeof (Quaternion);
            }

            public override Dictionary<string, object> WriteJson(System.Type type, object value)
            {
                Quaternion v = (Quaternion) value;
                var data = new Dictionary<string, object>()
                               {
                                   {"x", v.x},
                                   {"y", v.y},
                                   {"z", v.z},
                                   {"w", v.w}
                               };
                return data;
            }

            public override object ReadJson(System.Type type, Dictionary<string, object> value)
            {
                Quaternion result = new Quaternion(CastFloat(value["x"]), CastFloat(value["y"]),
                                                  CastFloat(value["z"]), CastFloat(value["w"]));
                return result;
            }
        }

        /// <summary>
        /// Uses the same scheme with x, y and z. A missing key throws KeyNotFoundException, while
        /// extra keys are ignored.
        /// </summary>
        public class UnityEngineVector3Converter : JsonConverter
        {
            public override bool CanConvert(System.Type t)
            {
                return t == typeof (Vector3);
            }

            public override Dictionary<string, object> WriteJson(System.Type type, object value)
            {
                Vector3 v = (Vector3) value;
                var data = new Dictionary<string, object>()
                               {
                                   {"x", v.x},
                                   {"y", v.y},
                                   {"z", v.z}
                               };
                return data;
            }

            public override object ReadJson(System.Type type, Dictionary<string, object> value)
            {
                Vector3 result = new Vector3(CastFloat(value["x"]), CastFloat(value["y"]),CastFloat(value["z"]));
                return result;
            }
        }

        /// <summary>
        /// Uses the same scheme with x and y only, so a Vector2 stored this way cannot be read back
        /// as a Vector3, because the "z" key is absent.
        /// </summary>
        public class UnityEngineVector2Converter : JsonConverter
        {
            public override bool CanConvert(System.Type t)
            {
                return t == typeof (Vector2);
            }

            public override Dictionary<string, object> WriteJson(System.Type type, object value)
            {
                Vector2 v = (Vector2) value;
                var data = new Dictionary<string, object>()
                               {
                                   {"x", v.x},
                                   {"y", v.y}
                               };
                return data;
            }

            public override object ReadJson(System.Type type, Dictionary<string, object> value)
            {
                Vector2 result = new Vector2(CastFloat(value["x"]), CastFloat(value["y"]));
                return result;
            }
        }
    }
}
