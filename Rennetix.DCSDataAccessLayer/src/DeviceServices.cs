/*
 * Attaches service definitions to device definitions. GetServiceDefinitions asks the Devices
 * singleton for the filtered devices, then opens each device's service description file and hands
 * it to LoadServices. LoadServices parses the Service elements once per file name and caches the
 * resulting list. Each Service element's Config child is resolved by DeviceServiceDefinitionParser
 * against the common service definitions, so the Devices and CommonServices singletons are created
 * with this instance's repository path if they do not exist yet. Subclasses can hook root-level
 * parsing and per-service loading through the virtual methods.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Reflection;

using Rennetix.DCSDataAccessLayer.Serialization;
using Rennetix.DCSDataAccessLayer.Model;

namespace Rennetix.DCSDataAccessLayer
{
    public class DeviceServices
    {
        private static DeviceServices _Instance = null;

        public const string XML_NODE_SERVICE = "Service";
        public const string XML_NODE_SERVICE_CFG = "Config";

        private string m_xmlRepositoryPath;
        private object thislock = new object();
        private IDictionary<string, List<ServiceDefinition>> m_servicesPerDeviceFile = null;

        private DeviceServices()
        { }

        public static DeviceServices GetInstance()
        {
            return GetInstance(string.Empty);
        }

        public static DeviceServices GetInstance(string xmlRepositoryPath)
        {
            // The path from the first call is stored; arguments of later calls are ignored once
            // the instance exists.
            if (_Instance == null)
            {
                _Instance = new DeviceServices();
                _Instance.m_xmlRepositoryPath = xmlRepositoryPath;
            }

            return _Instance;
        }

        /// <summary>
        /// Returns the services resolved from the first Config descendant of the given Service
        /// element, which can be an empty list.
        /// </summary>
        protected virtual IList<ServiceDefinition> LoadDeviceServiceDefinition(XElement elt)
        {
            XAttribute xaModelAssembly = elt.Attribute("Assembly"); 
            XAttribute xaModelClass    = elt.Attribute("Class");       
            IList<ServiceDefinition> model_services     = null;

            model_services      = DeviceServiceDefinitionParser.LoadFromXmlElement(elt.Descendants(XML_NODE_SERVICE_CFG).FirstOrDefault(), m_xmlRepositoryPath);

            return model_services;
        }

        /// <summary>
        /// Called with the root element before Service elements are collected, giving subclasses a
        /// place to read other parts of the file; the base version does nothing.
        /// </summary>
        protected virtual void ParseAnythingSpecific(XElement root)
        {

        }

        protected IEnumerable<XElement> GetXmlServicesElements(Stream s_def_file_stream)
        {
            IEnumerable<XElement> ret = null;

            using (XmlReader s_def_file_reader = XmlReader.Create(s_def_file_stream))
            {
                s_def_file_reader.MoveToContent();
                // ReadFrom builds the whole root element in memory, so the Descendants query
                // returned below can still be enumerated after the reader and the stream are
                // closed.
                XElement root_node = (XElement)XNode.ReadFrom(s_def_file_reader);

                this.ParseAnythingSpecific(root_node);

                if (root_node != null)
                {
                    ret = root_node.Descendants(XML_NODE_SERVICE);
                }

                s_def_file_reader.Close();
            }

            return ret;
        }

        protected List<ServiceDefinition> LoadServices(Stream s_def_file_stream, string s_def_file_name)
        {
            lock (thislock)
            {
                if (m_servicesPerDeviceFile == null)
                    m_servicesPerDeviceFile = new Dictionary<string, List<ServiceDefinition>>();

                // The cache is keyed by file name: a second device with the same description file
                // gets the very same List instance, and its newly opened stream is just closed.
                if (!m_servicesPerDeviceFile.ContainsKey(s_def_file_name))
                {
                    IEnumerable<XElement> s_def_services = null;

                    try
                    {
                        s_def_services = this.GetXmlServicesElements(s_def_file_stream);
                    }
                    finally
                    {
                        // Close the opened file
                        if (s_def_file_stream != null)
                            s_def_file_stream.Close();
                    }

                    if (s_def_services != null)
                    {
                        // Each Service element yields a list of definitions, and SelectMany
                        // flattens them; a file with two Service elements that each resolve one
                        // type gives a two-item list.
                        m_servicesPerDeviceFile[s_def_file_name] =
                            s_def_services
                                .Select(s => this.LoadDeviceServiceDefinition(s))
                                .SelectMany(s => s)
                                .ToList()
                                ;
                    }
                }
                else if (s_def_file_stream != null)
                {
                    s_def_file_stream.Close();
                }
            }

            return m_servicesPerDeviceFile[s_def_file_name];
        }

        public DevicesDefinitions GetServiceDefinitions(string deviceType, string protocolType)
        {
            IList<ServiceDefinition> service_def_list = null;
            DevicesDefinitions dd = Devices.GetInstance(m_xmlRepositoryPath).GetDeviceDefinitions(deviceType, protocolType);

            // Every device of every filtered type gets its Services set to the cached list for its
            // description file; LoadServices closes the stream opened here whether or not the file
            // was already cached.
            dd.DeviceTypes.SelectMany(s => s.DeviceDefinitions).ToList().ForEach(d =>
            {
                d.Services = LoadServices(DataAccessContextProvider.GetXmlStreamFromFile(m_xmlRepositoryPath, d.DevServicesDescriptionFile), d.DevServicesDescriptionFile);
            });

            return dd;
        }
    }
}
