/*
 * Converts objects to and from JSON for MQTT payloads, with camel-case names, omitted nulls and
 * embedded type names limited to allowed types. An optional JsonSerializer.json dictionary, loaded
 * once at type initialization, drives plain text replacements, applied after serializing and
 * before deserializing in opposite directions. Failures are logged and swallowed, so callers get
 * an empty string or default(T) instead of an exception.
 */
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.IO;

namespace Ixvetia.Framework.MQTT
{
    public static class JsonSerializer
    {
        private readonly static ILog _logger;
        /// <summary>
        /// Key is the text that appears in serialized output and value is the text Json.NET
        /// produces or expects; it stays null when the file is absent or unreadable.
        /// </summary>
        private readonly static Dictionary<string, string> _mappingList;
        private readonly static JsonSerializerSettings _settings;

        static JsonSerializer()
        {
            _logger = LogManager.GetLogger(typeof(JsonSerializer));
            try
            {
                // The relative name is resolved against the process working directory.
                if (File.Exists("JsonSerializer.json"))
                {
                    _mappingList = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText("JsonSerializer.json"));
                }
                else
                {
                    _logger.Warn("JsonSerializer.json not found: unable to initialize the serialize.");
                }
                // TypeNameHandling.Auto writes a $type only where the runtime type differs from
                // the declared one, such as an object Payload, and the binder then vets each such
                // name read back.
                _settings = new JsonSerializerSettings
                {
                    ContractResolver = new CamelCasePropertyNamesContractResolver(),
                    TypeNameHandling = TypeNameHandling.Auto,
                    SerializationBinder = new KnownTypesBinder(),
                    NullValueHandling = NullValueHandling.Ignore,
                };
            }
            catch (Exception ex)
            {
                _logger.Error("Unable to initialize the serialize.", ex);
            }
        }

        public static String SerializeObject(Object value)
        {
            String serialized_data = String.Empty;

            try
            {
                serialized_data = JsonConvert.SerializeObject(value, _settings);
                if (_mappingList != null)
                {
                    foreach (var pair in _mappingList)
                    {
                        // Replacements run in dictionary order over the whole text, so a value
                        // that also occurs inside property names or string contents is replaced
                        // there too; for a mapping "A" to "B", every "B" becomes "A".
                        serialized_data = serialized_data.Replace(pair.Value, pair.Key);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Unable to serialize the object '{value.GetType()}'", ex);
            }
            return serialized_data;
        }

        public static T DeserializeObject<T>(String value)
        {
            T item = default(T);
            try
            {
                if (_mappingList != null)
                {
                    foreach (var pair in _mappingList)
                    {
                        // The inverse of SerializeObject: each key turns back into its value
                        // before Json.NET parses the text.
                        value = value.Replace(pair.Key, pair.Value);
                    }
                }
                item = JsonConvert.DeserializeObject<T>(value, _settings);
            }
            catch (Exception ex)
            {
                _logger.Error($"Unable to deserialize to the object '{typeof(T)}'", ex);
            }
            return item;
        }

        /// <summary>
        /// Restricts $type names read during deserialization to types under the root namespace,
        /// plus generic collections whose arguments pass the same test.
        /// </summary>
        private sealed class KnownTypesBinder : DefaultSerializationBinder
        {
            /// <summary>
            /// Takes the first segment of this class's namespace plus a dot, here "Ixvetia.", so
            /// the prefix check below cannot match a namespace that merely starts with the same
            /// letters.
            /// </summary>
            private static readonly string _root = typeof(JsonSerializer).Namespace.Split('.')[0] + ".";

            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = base.BindToType(assemblyName, typeName);
                if (!IsKnown(type))
                {
                    // Throwing aborts the whole deserialization; DeserializeObject catches it and
                    // returns default(T).
                    throw new JsonSerializationException($"Type '{typeName}' is not allowed.");
                }
                return type;
            }

            private static bool IsKnown(Type type)
            {
                if (type.IsArray)
                {
                    // Arrays are judged by their element type, recursively for jagged arrays.
                    return IsKnown(type.GetElementType());
                }
                if (type.IsGenericType)
                {
                    foreach (Type argument in type.GetGenericArguments())
                    {
                        if (!IsKnown(argument))
                        {
                            return false;
                        }
                    }
                    // A System.Collections.Generic definition is accepted only after every
                    // argument passed: List<Ixvetia.X> is allowed and List<string> is not, since
                    // string lies in System. A generic defined elsewhere still needs its own
                    // namespace to match the root.
                    if (type.GetGenericTypeDefinition().Namespace == "System.Collections.Generic")
                    {
                        return true;
                    }
                }
                return type.Namespace != null && (type.Namespace + ".").StartsWith(_root, StringComparison.Ordinal);
            }
        }

        /// <summary>
        /// Reads the whole file and parses it with Json.NET's default settings, without the mapping
        /// replacements or the type binder; a missing file or bad JSON is logged and gives
        /// default(T).
        /// </summary>
        public static T DeserializeFile<T>(String file)
        {
            T item = default(T);
            try
            {
                item = JsonConvert.DeserializeObject<T>(File.ReadAllText(file));
            }
            catch (Exception ex)
            {
                _logger.Error($"Unable to deserialize to the object '{typeof(T)}'", ex);
            }
            return item;
        }
    }
}
