/*
 * Translates between numeric service ids and service names using a mapping loaded once from
 * service-name-mapping.json under the repository path given to the first GetInstance call. Loading
 * happens inside GetInstance under a static lock. Both lookups read the stored mapping, and when
 * it did not load they return their empty values instead of failing.
 */
using System;
using System.IO;

using Rennetix.DCSDataAccessLayer.Serialization;
using Rennetix.DCSDataAccessLayer.Model;

namespace Rennetix.DCSDataAccessLayer
{
    public class ServiceIdDictionary
    {
        private static ServiceIdDictionary _Instance = null;
        private static readonly object _InstanceLock = new object ();

        private string m_xmlRepositoryPath;

        private object thislock = new object();

        private ServiceDictionary m_serviceDictionary = null;

        private ServiceIdDictionary()
        {}

        public static ServiceIdDictionary GetInstance ()
        {
            return GetInstance (string.Empty);
        }

        public static ServiceIdDictionary GetInstance(string xmlRepositoryPath)
        {
            lock (_InstanceLock)
            {
                if (_Instance == null)
                {
                    // Assigned before loading, so if the file is missing, the exception leaves
                    // this instance in place without a mapping, and later calls return it
                    // unchanged.
                    _Instance = new ServiceIdDictionary ();
                    _Instance.m_xmlRepositoryPath = xmlRepositoryPath;
                    _Instance.LoadServiceIdDictionary ();
                }

                return _Instance;
            }
        }

        /// <summary>
        /// Returns the stored mapping object itself, which is null if loading failed.
        /// </summary>
        public ServiceDictionary GetDico()
        {
            return m_serviceDictionary;
        }

        public string GetNameFromId(int serviceId)
        {
            string serviceName = string.Empty;

            if(m_serviceDictionary != null)
            {
                // The mapping keys are strings, so the id is looked up by its decimal text: 7 is
                // looked up as "7".
                m_serviceDictionary.idToName.TryGetValue(serviceId.ToString(), out serviceName);
            }

            return serviceName;
        }

        public int GetIdFromName(string serviceName)
        {
            int id = 0;

            if(m_serviceDictionary != null)
            {
                string str_id = string.Empty;

                if(!string.IsNullOrEmpty(serviceName))
                {
                    m_serviceDictionary.nameToId.TryGetValue(serviceName, out str_id);

                    // A name mapped to "42" gives 42. An unknown or empty name gives 0, the same
                    // value as an unloaded mapping, and non-numeric text makes Convert.ToInt32
                    // throw FormatException.
                    if(!string.IsNullOrEmpty(str_id))
                        id = Convert.ToInt32(str_id);
                }
            }

            return id;
        }

        protected void LoadServiceIdDictionary ()
        {
            LoadServiceIds(DataAccessContextProvider.GetXmlStreamReaderFromFile (m_xmlRepositoryPath, Constants.SERVICEID_JSON_FILENAME));
        }

        protected void LoadServiceIds(StreamReader fs)
        {
            lock(thislock)
            {
        	    if (m_serviceDictionary == null)
                {
                    try
                    {
            	        m_serviceDictionary = Deserialize(fs);
                    }
                    catch (Exception)
                    {
                    }
        	    }
            }
        }

        private ServiceDictionary Deserialize(StreamReader fs)
        {
            return ServiceIdDictionaryParser.DeserializeXml(fs);
        }
    }
}
