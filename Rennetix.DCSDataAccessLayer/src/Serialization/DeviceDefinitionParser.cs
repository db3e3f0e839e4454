/*
 * Reads the device definitions file into a DevicesDefinitions object with XmlSerializer and closes
 * the stream once reading ends.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using Rennetix.DCSDataAccessLayer.Model;

namespace Rennetix.DCSDataAccessLayer.Serialization
{
    public static class DeviceDefinitionParser
    {
        /// <summary>
        /// Extra types handed to XmlSerializer so it accepts derived types, such as the coupled
        /// trap alarm, where a base type is declared; a new array is built on each access.
        /// </summary>
        private static Type[] ExtraTypesDevDefs
        {
            get
            {
                return new Type[]{
                    typeof(DevicesDefinitions),
                    typeof(List<DeviceDefinition>),
                    typeof(DeviceCoupledTrapAlarmAvailable),
                    typeof(DeviceAlarmsAvailable)};
            }
        }

        public static DevicesDefinitions DeserializeXml(Stream fs)
        {
            // This new empty object is what is returned when deserialization fails with an inner
            // exception present.
            DevicesDefinitions ret = new DevicesDefinitions ();
            try
            {
                XmlSerializer serializer = new XmlSerializer (typeof(DevicesDefinitions), DeviceDefinitionParser.ExtraTypesDevDefs);
                ret = (DevicesDefinitions)serializer.Deserialize (fs);
                fs.Close ();
            }
            catch (Exception ex) {
                Console.WriteLine ("Impossible to Deserialize this configuration: " + ex.InnerException.ToString ());

                if(fs != null) {
                    fs.Close ();
                }
            }

            return ret;
        }
    }
}
