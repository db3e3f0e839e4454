/*
 * Converts objects to and from JSON text with DataContractJsonSerializer, using the static type T
 * as the contract type in both directions.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization.Json;
using System.IO;

namespace Rennetix.Services
{
    internal static class Serializer
    {
        public static string Serialize<T>(T toSerialize)
        {
            string result = string.Empty;

            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));

            using (MemoryStream ms = new MemoryStream())
            {
                serializer.WriteObject(ms, toSerialize);
                // WriteObject writes UTF-8 bytes, which are decoded here as UTF-8 into the
                // returned string.
                result = Encoding.UTF8.GetString(ms.ToArray());
            }

            return result;
        }

        public static T Deserialize<T>(string toDeserialize)
        {
            // "" : default value : null for reference types 
            T result = default(T);
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));
            
            // Null or empty input skips parsing and returns default(T), which is null for
            // reference types.
            if (!String.IsNullOrEmpty(toDeserialize)) {
                // The input string is encoded as UTF-16 (Encoding.Unicode) before reading, whereas
                // Serialize decodes UTF-8.
                using (MemoryStream ms = new MemoryStream(Encoding.Unicode.GetBytes(toDeserialize))) {
                    // Malformed JSON makes ReadObject throw, and nothing here catches it.
                    result = (T)serializer.ReadObject(ms);
                }
            }

            return result;
        }
    }
}
