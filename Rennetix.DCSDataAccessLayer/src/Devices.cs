/*
 * Keeps one process-wide copy of the device definitions read from DevicesDefinitions.xml under the
 * repository path given to the first GetInstance call. Queries filter a copy, so they never alter
 * the loaded data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Rennetix.DCSDataAccessLayer.Serialization;
using Rennetix.DCSDataAccessLayer.Model;

namespace Rennetix.DCSDataAccessLayer
{
    public class Devices
    {
        private static Devices _Instance = null;
        private static readonly object _InstanceLock = new object ();

        private string m_xmlRepositoryPath;
        private object thislock = new object ();
        private DevicesDefinitions m_DevicesDefinitions = null;

        private Devices ()
        { 
        }

        public static Devices GetInstance ()
        {
            return GetInstance (string.Empty);
        }

        public static Devices GetInstance (string xmlRepositoryPath)
        {
            lock (_InstanceLock) {
                if (_Instance == null) {
                    Devices instance = new Devices ();
                    instance.m_xmlRepositoryPath = xmlRepositoryPath;
                    instance.LoadDeviceConfiguration ();
                    // Published only after loading finishes, so if opening the file throws,
                    // _Instance stays null and the next call tries again.
                    _Instance = instance;
                }

                return _Instance;
            }
        }

        public IList<string> GetDeviceTypeNames ()
        {
            return m_DevicesDefinitions.Copy().DeviceTypes.Select (s => s.Name).ToList();
        }

        public DevicesDefinitions GetDeviceDefinitions (string deviceType, string protocolType)
        {
            DevicesDefinitions ret = m_DevicesDefinitions.Copy();
            // A null or empty deviceType keeps all types; otherwise the name must match exactly,
            // including case.
            if( !string.IsNullOrEmpty(deviceType) )
                ret.DeviceTypes = ret.DeviceTypes.Where(d => d.Name==deviceType).ToList();

            ret.DeviceTypes.ForEach(d =>
            {
                // Protocol matching is a case-insensitive substring test on DevType: protocolType
                // "ab" keeps a DevType of "xABy", and a null or empty protocolType keeps every
                // definition.
                if(!string.IsNullOrEmpty(protocolType))
                    d.DeviceDefinitions = d.DeviceDefinitions.Where(s => s.DevType.ToUpper().Contains(protocolType.ToUpper())).ToList();
            });

            return ret;
        }

        protected void LoadDeviceConfiguration ()
        {
            LoadDeviceConfiguration (DataAccessContextProvider.GetXmlStreamFromFile (m_xmlRepositoryPath, Constants.DEVICES_DEFINITIONS_FILENAME));
        }

        protected void LoadDeviceConfiguration (Stream fs)
        {
            lock (thislock) {
                // Only the first loaded definitions are kept; another call with a stream leaves
                // them unchanged.
                if (m_DevicesDefinitions == null) {
                    try {
                        m_DevicesDefinitions = Deserialize (fs);
                    } catch (Exception) {
                    }
                }
            }
        }

        private DevicesDefinitions Deserialize (Stream fs)
        {
            return DeviceDefinitionParser.DeserializeXml (fs);
        }
    }
}
