/*
 * Reads AlarmDefinitions from an XML stream with XmlSerializer and closes that stream whether or
 * not parsing succeeds. On any failure it logs to the console and returns an empty
 * AlarmDefinitions instead of throwing.
 */
using Rennetix.ScheduleDataAccessLayer.Model;
using System;
using System.IO;
using System.Xml.Serialization;

namespace Rennetix.ScheduleDataAccessLayer.Serialization
{
    public static class AlarmDefinitionsParser
    {
        /// <summary>
        /// Deserilizes the AlarmDefinitions included in the Base Configuration File
        /// </summary>
        public static AlarmDefinitions DeserializeXml(Stream fs)
        {
            AlarmDefinitions instance = new AlarmDefinitions();
            try
            {
                // Create an instance of the XmlSerializer class.
                XmlSerializer serializer = new XmlSerializer(typeof(AlarmDefinitions));

                instance = (AlarmDefinitions)serializer.Deserialize(fs);
            }
            catch (Exception e)
            {
                // XmlSerializer wraps parse errors in an InvalidOperationException, so the inner
                // exception usually carries the real cause and its position.
                Console.WriteLine("Impossible to Deserialize this configuration: " + (e.InnerException ?? e).ToString());
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
            return instance;
        }
    }
}
