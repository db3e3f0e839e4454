/*
 * Holds one process-wide copy of the common service definitions. They are read once from
 * CommonServicesDefinition.xml under the repository path given to the first GetInstance call.
 * GetInstance creates the instance under a static lock and loads the file through
 * DataAccessContextProvider and CommonServiceDefinitionParser; later calls ignore their path
 * argument. Readers get a copy of the loaded definitions. Saving writes the given definitions back
 * to the same file, and loading and saving share one instance lock.
 */
using System;
using System.IO;

using Rennetix.DCSDataAccessLayer.Serialization;
using Rennetix.DCSDataAccessLayer.Model;

namespace Rennetix.DCSDataAccessLayer
{
    public class CommonServices
    {
        /// <summary>
        /// Assigned before the configuration is loaded, so if opening the file throws, the instance
        /// stays set without definitions and later calls return it without loading again.
        /// </summary>
        private static CommonServices _Instance = null;
        private static readonly object _InstanceLock = new object ();

        private string m_xmlRepositoryPath;

        private object thislock = new object();

        private ServiceDefinitions m_ServiceDefinitions = null;

        private CommonServices()
        {}

        public static CommonServices GetInstance ()
        {
            // An empty path makes Path.Combine return just the file name, so the file is looked up
            // relative to the current directory.
            return GetInstance (string.Empty);
        }

        public static CommonServices GetInstance(string xmlRepositoryPath)
        {
            lock (_InstanceLock)
            {
                if (_Instance == null)
                {
                    _Instance = new CommonServices ();
                    _Instance.m_xmlRepositoryPath = xmlRepositoryPath;
                    _Instance.LoadCommonServicesConfiguration ();
                }

                return _Instance;
            }
        }

        protected void LoadCommonServicesConfiguration ()
        {
            LoadCommonServicesConfiguration(DataAccessContextProvider.GetXmlStreamFromFile (m_xmlRepositoryPath, Constants.COMMONSERVICE_DEFINITION_FILENAME));
        }

        public void SaveCommonServicesConfiguration(ServiceDefinitions serviceDefinitions)
        {
            if (serviceDefinitions == null)
                return;
            // The write stream truncates the existing file, and opening it throws
            // FileNotFoundException if the file does not already exist.
            SaveCommonServicesConfiguration(DataAccessContextProvider.GetXmlWriteStreamFromFile(m_xmlRepositoryPath, Constants.COMMONSERVICE_DEFINITION_FILENAME), serviceDefinitions);
        }

        protected void LoadCommonServicesConfiguration (Stream fs)
        {
            lock(thislock)
            {
        	    // Only the first loaded definitions are kept; once the field is set, a later
        	    // stream passed here leaves it unchanged.
        	    if (m_ServiceDefinitions == null)
                {
                    try
                    {
            	        m_ServiceDefinitions = Deserialize(fs);
                    }
                    catch (Exception)
                    {
                    }
        	    }
            }
        }

        private ServiceDefinitions Deserialize(Stream fs)
        {
            return CommonServiceDefinitionParser.DeserializeXml(fs);
        }

        public ServiceDefinitions GetCommonServicesDefinitions ()
        {
            // Returns a copy so callers cannot change the shared definitions; this dereferences
            // the field, so it relies on loading having set it.
            return m_ServiceDefinitions.Copy();
        }

        protected void SaveCommonServicesConfiguration(Stream fs, ServiceDefinitions serviceDefinitions)
        {
            lock (thislock)
            {
                if (serviceDefinitions != null)
                {
                    Serialize(fs, serviceDefinitions);
                }
            }
        }

        private void Serialize(Stream fs, ServiceDefinitions serviceDefinitions)
        {
            CommonServiceDefinitionParser.SerializeXml(fs, serviceDefinitions);
        }

    }
}
