/*
 * Holds the alarm definitions as a lazily created process-wide singleton: the first GetInstance
 * call opens the definitions file under the given repository path, deserializes it once and caches
 * the result. Callers read the data through GetSoftAlarmsServices, which returns deep copies, so
 * the cached object itself is not handed out.
 */
using Rennetix.ScheduleDataAccessLayer.Model;
using Rennetix.ScheduleDataAccessLayer.Serialization;
using System;
using System.IO;

namespace Rennetix.ScheduleDataAccessLayer
{
    public class Alarms
    {
        private string m_xmlRepositoryPath;
        private Object thislock = new Object(); //Controld acces to this configuration

        private Alarms()
        {
        }

        public static Alarms GetInstance()
        {
            return GetInstance(string.Empty);
        }

        public static Alarms GetInstance(string xmlRepositoryPath)
        {
            // Only the first successful call uses its path, and later calls return the cached
            // instance whatever path they pass. If loading throws, for example because the file is
            // missing, m_Instance stays null and the next call tries again.
            lock (s_instanceLock)
            {
                if (m_Instance == null)
                {
                    Alarms instance = new Alarms();
                    instance.m_xmlRepositoryPath = xmlRepositoryPath;
                    instance.LoadAlarmsConfiguration();
                    m_Instance = instance;
                }
                return m_Instance;
            }
        }
        private AlarmDefinitions m_AlarmsDefinitions = null;


        protected void LoadAlarmsConfiguration()
        {
            LoadAlarmsConfiguration(DataAccessContextProvider.GetXmlStreamFromFile(m_xmlRepositoryPath, Constants.ALARMS_DEFINITION_FILENAME));
        }

        protected void LoadAlarmsConfiguration(Stream fs)
        {
            lock (thislock)
            {
                // The null check keeps the definitions loaded once per instance even if this is
                // called again.
                if (m_AlarmsDefinitions == null)
                {
                    m_AlarmsDefinitions = this.Deserialize(fs);
                }
            }
        }

        private AlarmDefinitions Deserialize(Stream fs)
        {
            return AlarmDefinitionsParser.DeserializeXml(fs);
        }

        public AlarmDefinitions GetSoftAlarmsServices()
        {
            return m_AlarmsDefinitions.Copy();
        }

        private static Alarms m_Instance = null;
        private static readonly Object s_instanceLock = new Object();
    }
}
