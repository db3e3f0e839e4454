/*
 * Converts service definitions and other objects to and from XML with XmlSerializer. The
 * stream-based pair used by CommonServices always closes the stream it is given and reports
 * failures on the console instead of throwing. The generic helpers take a file name or return a
 * string, and signal failure through their return value: false, an empty string or null.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Rennetix.DCSDataAccessLayer.Model;

namespace Rennetix.DCSDataAccessLayer.Serialization
{
    public static class CommonServiceDefinitionParser
    {
        public static Rennetix.DCSDataAccessLayer.Model.ServiceDefinitions DeserializeXml(Stream fs)
        {
            // Starting from a new empty instance means a failed read still returns an object
            // rather than null.
            Rennetix.DCSDataAccessLayer.Model.ServiceDefinitions ret = new Rennetix.DCSDataAccessLayer.Model.ServiceDefinitions();
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Rennetix.DCSDataAccessLayer.Model.ServiceDefinitions));
                ret = (Rennetix.DCSDataAccessLayer.Model.ServiceDefinitions)serializer.Deserialize(fs);
            }
            catch (Exception ex)
            {
                // InnerException can be null, so the exception itself is printed then; the
                // finally still closes the stream.
                Console.WriteLine("Impossible to Deserialize this configuration: " + (ex.InnerException ?? ex).ToString());
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
            return ret;
        }

        public static void SerializeXml(Stream fs, Rennetix.DCSDataAccessLayer.Model.ServiceDefinitions comServCfg)
        {

            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ServiceDefinitions));
                // Failures are only written to the console and the stream is still closed, so the
                // caller gets no sign that the write failed.
                serializer.Serialize(fs,comServCfg);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Impossible to Serialize this configuration: " + (ex.InnerException ?? ex).ToString());
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }

        public static bool Serialize<T>(string fileName, T toSerialize)
        {
            bool bRet = false;
            XmlWriter writer = null;
            try
            {
                // Mapping the empty prefix to the empty namespace stops XmlSerializer from adding
                // the xsi and xsd namespace declarations to the root element.
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                ns.Add(string.Empty,string.Empty);
                // Uses the runtime type of the value, so a subclass passed as T is written with
                // its own members; a null value throws here, and the method returns false.
                XmlSerializer serializer = new XmlSerializer(toSerialize.GetType());
                // Produces indented output without an XML declaration line.
                XmlWriterSettings settings = new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true };
                using (writer = XmlWriter.Create(fileName, settings))
                {
                    serializer.Serialize(writer, toSerialize,ns);
                }
                writer.Close();
                bRet = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(String.Format("Impossible to Serialize this configuration::File={0}", fileName), ex);
                if (writer != null)
                {
                    writer.Close();
                }
            }
            return bRet;
        }

        public static string Serialize<T>(T toSerialize)
        {
            // The empty string stays the result when serialization fails.
            string bRet = string.Empty;
            try
            {
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                ns.Add(string.Empty, string.Empty);
                XmlSerializer serializer = new XmlSerializer(toSerialize.GetType());
                using (StringWriter textWriter = new StringWriter())
                {
                    serializer.Serialize(textWriter, toSerialize, ns);
                    bRet = textWriter.ToString();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(String.Format("Impossible to Serialize this instance", ex));
            }
            return bRet;
        }

        public static T Deserialize<T>(string fileName) where T : class
        {
            // A null or empty name returns null without touching the file system.
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }

            FileStream fs = null;
            T instance = null;
            try
            {
                // Opens read-only with read sharing, so the file must exist; a missing file or
                // invalid XML is logged and null is returned.
                fs = new FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                instance = (T)serializer.Deserialize(fs);
                fs.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine(String.Format("Impossible to Deserialize this configuration::File={0}", fileName), ex);
                if (fs != null)
                {
                    fs.Close();
                }
            }
            return instance;
        }

    }
}
