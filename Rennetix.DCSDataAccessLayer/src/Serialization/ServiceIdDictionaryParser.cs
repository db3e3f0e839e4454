/*
 * Reads the service id mapping as JSON, using Json.NET, from an open text reader into a
 * ServiceDictionary.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using Rennetix.DCSDataAccessLayer.Model;

namespace Rennetix.DCSDataAccessLayer.Serialization
{
    public static class ServiceIdDictionaryParser
    {
        public static Rennetix.DCSDataAccessLayer.Model.ServiceDictionary DeserializeXml(StreamReader fs)
        {
            Rennetix.DCSDataAccessLayer.Model.ServiceDictionary ret = null;
            try
            {
                JsonSerializer serializer = new JsonSerializer();
                // Returns null on failure, which the lookups take as not loaded; the reader is
                // closed on both paths.
                ret = (Rennetix.DCSDataAccessLayer.Model.ServiceDictionary)serializer.Deserialize(fs, typeof(Rennetix.DCSDataAccessLayer.Model.ServiceDictionary));
                fs.Close();
            }
            catch (Exception ex)
            {
                // Logs the inner exception when there is one, otherwise the exception itself,
                // before closing the reader.
                Console.WriteLine("Impossible to Deserialize this configuration: " + (ex.InnerException ?? ex).ToString());
                if (fs != null)
                {
                    fs.Close();
                }
            }

            return ret;
        }
    }
}
