/*
 * Saves and loads objects as XML through DataContractSerializer or as JSON through Json.NET, to
 * streams or to files. The file overloads open a FileStream and pass it to the matching stream
 * overload, and saving replaces any existing file. Loading returns default(T) instead of throwing
 * when a file is missing or its content cannot be read, and logs through one shared log4net
 * logger.
 */
namespace Ixvetia.EnergyServer.Framework
{
    using log4net;
    using Newtonsoft.Json;
    using System;
    using System.IO;
    using System.Runtime.Serialization;

    public class Serializer
    {
        #region Private Fields

        private static ILog _logger = LogManager.GetLogger(typeof(Serializer));

        #endregion Private Fields

        #region Public Methods

        public void SerializeWithDataContractSerializer<T>(T data, String fileName)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Create))
            {
                SerializeWithDataContractSerializer<T>(data, fs);
            }
        }

        public T DeserializeWithDataContractSerializer<T>(String fileName)
        {
            T result = default(T);

            try
            {
                if (File.Exists(fileName))
                {
                    using (FileStream fs = new FileStream(fileName, FileMode.Open))
                    {
                        result = DeserializeWithDataContractSerializer<T>(fs);

                        // For reference types, a failed read in the stream overload gives null and
                        // is logged again here with the file name. For value types, default(T) is
                        // not null, so no message appears.
                        if (result == null)
                        {
                            _logger.ErrorFormat("Unable to deserialize the file '{0}'", fileName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures opening or reading the file, such as a file held open
                // elsewhere, and returns default(T).
                _logger.Error(string.Format("Unable to access the file '{0}'", fileName), ex);
            }

            return result;
        }

        public void SerializeWithDataContractSerializer<T>(T data, Stream stream)
        {
            // Writing starts at offset zero, so the stream must support seeking.
            stream.Position = 0;
            DataContractSerializer serializer = new DataContractSerializer(typeof(T));
            serializer.WriteObject(stream, data);
        }

        public T DeserializeWithDataContractSerializer<T>(Stream stream)
        {
            T result = default(T);

            try
            {
                // Reading always starts from the beginning, whatever the caller's current
                // position.
                stream.Position = 0;
                DataContractSerializer deserializer = new DataContractSerializer(typeof(T));
                result = (T)deserializer.ReadObject(stream);
            }
            catch (Exception ex)
            {
                _logger.Error("Unable to deserialize the stream", ex);
            }

            return result;
        }

        public void SerializeWithJsonSerializer<T>(T data, String fileName)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Create))
            {
                SerializeWithJsonSerializer<T>(data, fs);
            }
        }

        public T DeserializeWithJsonSerializer<T>(String fileName)
        {
            T result = default(T);

            // Unlike the XML variant, this has no try block, so errors opening the file reach the
            // caller. Only parse errors are logged and swallowed by the stream overload.
            if (File.Exists(fileName))
            {
                using (FileStream fs = new FileStream(fileName, FileMode.Open))
                {
                    result = DeserializeWithJsonSerializer<T>(fs);

                    if (result == null)
                    {
                        _logger.ErrorFormat("Unable to deserialize the file '{0}'", fileName);
                    }
                }
            }

            return result;
        }

        public void SerializeWithJsonSerializer<T>(T data, Stream stream)
        {
            // Disposing the StreamWriter flushes the JSON and also closes the stream, so callers
            // cannot use the stream afterwards.
            using (StreamWriter w = new StreamWriter(stream))
            using (JsonTextWriter writer = new JsonTextWriter(w))
            {
                JsonSerializer ser = new JsonSerializer();
                ser.Serialize(writer, data);
            }
        }

        public T DeserializeWithJsonSerializer<T>(Stream stream)
        {
            T result = default(T);

            try
            {
                stream.Position = 0;
                // Disposing the StreamReader closes the stream that was passed in.
                using (StreamReader r = new StreamReader(stream))
                using (JsonTextReader reader = new JsonTextReader(r))
                {
                    JsonSerializer ser = new JsonSerializer();
                    result = ser.Deserialize<T>(reader);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Unable to deserialize the stream", ex);
            }

            return result;
        }

        #endregion Public Methods
    }
}
