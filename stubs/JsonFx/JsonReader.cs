// Stand-in for JsonFx v1's JsonReader (JsonFx.Json), only the static members 007 (JsonHelper) and
// 008 (UpdaterClient) call, written from those callers and handing on to Newtonsoft.Json. It keeps
// the result shapes the callers rely on: objects become Dictionary<string, object>; arrays become
// arrays typed by their items (Dictionary<string, object>[], string[], int[]..., object[] when
// mixed); integers become int, or long/decimal when they do not fit; fractions become double;
// date-like strings stay strings.
namespace JsonFx.Json
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;

    public static class JsonReader
    {
        private static readonly JsonSerializerSettings TypedSettings = new JsonSerializerSettings
        {
            ContractResolver = new JsonNameContractResolver(),
            NullValueHandling = NullValueHandling.Ignore,
            DateParseHandling = DateParseHandling.None,
        };

        /// <summary>Reads JSON into plain objects (see the file comment for the shapes).</summary>
        public static object Deserialize(string value)
        {
            using (var reader = new JsonTextReader(new StringReader(value)))
            {
                reader.DateParseHandling = DateParseHandling.None;
                reader.FloatParseHandling = FloatParseHandling.Double;
                if (!reader.Read())
                {
                    return null;
                }

                object result = ReadValue(reader);
                if (reader.Read())
                {
                    throw new JsonReaderException("Unexpected content after the JSON value.");
                }

                return result;
            }
        }

        /// <summary>Reads JSON into a T; [JsonName] gives a member's field name.</summary>
        public static T Deserialize<T>(string value)
        {
            return JsonConvert.DeserializeObject<T>(value, TypedSettings);
        }

        private static object ReadValue(JsonTextReader reader)
        {
            switch (reader.TokenType)
            {
                case JsonToken.StartObject:
                    var obj = new Dictionary<string, object>();
                    while (reader.Read() && reader.TokenType != JsonToken.EndObject)
                    {
                        string name = (string)reader.Value;
                        reader.Read();
                        obj[name] = ReadValue(reader);
                    }

                    return obj;
                case JsonToken.StartArray:
                    var items = new List<object>();
                    while (reader.Read() && reader.TokenType != JsonToken.EndArray)
                    {
                        items.Add(ReadValue(reader));
                    }

                    return ToTypedArray(items);
                case JsonToken.Integer:
                    return ToInteger(reader.Value);
                case JsonToken.Float:
                    return Convert.ToDouble(reader.Value, CultureInfo.InvariantCulture);
                case JsonToken.Null:
                case JsonToken.Undefined:
                    return null;
                case JsonToken.Comment:
                    reader.Read();
                    return ReadValue(reader);
                default:
                    return reader.Value;
            }
        }

        private static object ToInteger(object value)
        {
            if (value is long)
            {
                long number = (long)value;
                return number >= int.MinValue && number <= int.MaxValue ? (object)(int)number : number;
            }

            // Past long: decimal while it fits, else double.
            decimal big;
            string text = Convert.ToString(value, CultureInfo.InvariantCulture);
            return decimal.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out big)
                ? (object)big
                : double.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>The array's element type is the items' one type; nulls keep it only for
        /// reference types; anything else gives object[].</summary>
        private static Array ToTypedArray(List<object> items)
        {
            Type[] types = items.Where(i => i != null).Select(i => i.GetType()).Distinct().ToArray();
            Type elementType = types.Length == 1 ? types[0] : typeof(object);
            if (elementType.IsValueType && items.Contains(null))
            {
                elementType = typeof(object);
            }

            Array array = Array.CreateInstance(elementType, items.Count);
            for (int i = 0; i < items.Count; i++)
            {
                array.SetValue(items[i], i);
            }

            return array;
        }

        /// <summary>Takes a member's JSON name from [JsonName].</summary>
        private sealed class JsonNameContractResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                var name = (JsonNameAttribute)Attribute.GetCustomAttribute(member, typeof(JsonNameAttribute));
                if (name != null && !string.IsNullOrEmpty(name.Name))
                {
                    property.PropertyName = name.Name;
                }

                return property;
            }
        }
    }
}
