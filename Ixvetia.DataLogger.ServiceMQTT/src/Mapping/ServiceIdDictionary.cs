/*
 * Loads service-name-mapping.json once into a single shared ServiceDictionary and answers
 * id-to-name and name-to-id lookups. The first GetInstance call creates the instance under a lock
 * and reads the file. A failed read leaves the dictionary null, and lookups then return empty
 * results.
 */
using System;
using System.IO;
using Newtonsoft.Json;

namespace Ixvetia.DataLogger.ServiceMQTT.Mapping
{
    public class ServiceIdDictionary
    {
        #region Constants
        public const string SERVICEID_JSON_FILENAME = "service-name-mapping.json";
        #endregion

        #region Private Fields
        private string m_xmlRepositoryPath;
        /// <summary>
        /// _InstanceLock guards creation of the shared instance; thislock guards loading the
        /// dictionary.
        /// </summary>
        private static ServiceIdDictionary _Instance = null;
        private static readonly object _InstanceLock = new object();
        private object thislock = new object();
        private ServiceDictionary m_serviceDictionary = null;
        #endregion

        #region Constructors

        private ServiceIdDictionary()
        {
            
        }

        #endregion

        #region Public Methods

        public static ServiceIdDictionary GetInstance()
        {
            // With an empty path, Path.Combine yields only the file name, which is resolved
            // against the current directory.
            return GetInstance(string.Empty);
        }

        /// <summary>
        /// The path is used only by the first call; later calls return the existing instance and
        /// ignore their argument.
        /// </summary>
        public static ServiceIdDictionary GetInstance(string xmlRepositoryPath)
        {
            lock (_InstanceLock)
            {
                if (_Instance == null)
                {
                    // _Instance is set before loading. If the file is missing, the
                    // FileNotFoundException leaves GetInstance, and later calls return this
                    // instance with no dictionary.
                    _Instance = new ServiceIdDictionary();
                    _Instance.m_xmlRepositoryPath = xmlRepositoryPath;
                    _Instance.LoadServiceIdDictionary();
                }

                return _Instance;
            }
        }

        /// <summary>
        /// This returns null when loading failed.
        /// </summary>
        public ServiceDictionary GetDico()
        {
            return m_serviceDictionary;
        }

        /// <summary>
        /// When nothing is loaded, this returns string.Empty. When the dictionary is loaded but the
        /// id is absent, TryGetValue sets the result to null.
        /// </summary>
        public string GetNameFromId(int serviceId)
        {
            string serviceName = string.Empty;
            if (m_serviceDictionary != null)
            {
                // If the JSON has no idToName member, this property is null and the lookup throws.
                m_serviceDictionary.idToName.TryGetValue(serviceId.ToString(), out serviceName);
            }
            return serviceName;
        }

        public int GetIdFromName(string serviceName)
        {
            // 0 stands for not found, for a null or empty name and for an unloaded dictionary
            // alike.
            int serviceId = 0;
            if (m_serviceDictionary != null)
            {
                string sId = string.Empty;
                if (!string.IsNullOrEmpty(serviceName))
                {
                    m_serviceDictionary.nameToId.TryGetValue(serviceName, out sId);
                    // A stored value that is not numeric makes Convert.ToInt32 throw a
                    // FormatException.
                    if (!string.IsNullOrEmpty(sId))
                        serviceId = Convert.ToInt32(sId);
                }
            }
            return serviceId;
        }
        #endregion

        #region Private Methods

        protected void LoadServiceIdDictionary()
        {
            LoadServiceIds(GetXmlStreamReaderFromFile(m_xmlRepositoryPath, SERVICEID_JSON_FILENAME));
        }

        protected void LoadServiceIds(StreamReader fs)
        {
            lock (thislock)
            {
                // The dictionary is only loaded once, so later calls keep the first result.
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
            ServiceDictionary _serviceDictionary = null;
            try
            {
                JsonSerializer serializer = new JsonSerializer();
                // On failure null is returned, which the lookups take as not loaded.
                _serviceDictionary = (ServiceDictionary)serializer.Deserialize(fs, typeof(ServiceDictionary));
                // The reader is closed on both paths, here after success and in the catch on
                // failure.
                fs.Close();
            }
            catch(Exception e)
            {
                // Failures are written to the console rather than to log4net.
                Console.WriteLine("Impossible to Deserialize this configuration: " + (e.InnerException ?? e).ToString());
                if (fs != null)
                {
                    fs.Close();
                }
            }

            return _serviceDictionary;
        }

        private StreamReader GetXmlStreamReaderFromFile(string path, string file)
        {
            file = Path.Combine(path, file);
            // The reader returned here is closed by Deserialize.
            if (File.Exists(file))
                return new StreamReader(file);
            else
            {
                throw new FileNotFoundException(string.Format("The specified file could not be found : {0}", file));
            }
        }

        #endregion
    }

}
