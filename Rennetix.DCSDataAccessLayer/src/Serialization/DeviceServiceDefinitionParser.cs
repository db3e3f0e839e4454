/*
 * Turns a device's Config element into the list of common service definitions it uses. Every
 * element under its TypeList children that has both Itf and Assembly attributes is matched against
 * the Type of the common services by the last dot-separated part of Itf. The common services come
 * from the CommonServices singleton, which is created with the given repository path if needed.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Rennetix.DCSDataAccessLayer.Model;

namespace Rennetix.DCSDataAccessLayer.Serialization
{
    public static class DeviceServiceDefinitionParser
    {
        public const string XML_ATTR_SERVICE_NAME   = "Name";
        public const string XML_ATTR_ASSEMBLY       = "Assembly";
        public const string XML_ATTR_CLASS          = "Class";
        public const string XML_ATTR_ACCESS         = "Access"; 
        public const string XML_ATTR_FREQUENCY      = "Freq"; 
        public const string XML_NODE_CONFIG_LINKS   = "RefService";
        public const string XML_ATTR_REFSERVICE_NAME= "Name";
        public const string XML_NODE_TYPE_LIST      = "TypeList";
        public const string XML_NODE_TYPE           = "Type";
        public const string XML_ATTR_TYPE_NAME      = "Itf";
        public const string XML_NODE_PARAM          = "Param";

        public static IList<ServiceDefinition> LoadFromXmlElement(XElement xml_cfg, string xmlRepositoryPath) 
        {
            var services = new List<ServiceDefinition> ();

            XAttribute xaName           = xml_cfg.Attribute(XML_ATTR_SERVICE_NAME); 
            XAttribute xaAssembly       = xml_cfg.Attribute(XML_ATTR_ASSEMBLY); 
            XAttribute xaClass          = xml_cfg.Attribute(XML_ATTR_CLASS); 
            XAttribute xaAccess         = xml_cfg.Attribute(XML_ATTR_ACCESS); 
            XAttribute xaFreq          = xml_cfg.Attribute(XML_ATTR_FREQUENCY); 
            IEnumerable<XElement> refLinks = xml_cfg.Descendants(XML_NODE_CONFIG_LINKS);
            IEnumerable<XElement> itfList   = xml_cfg.Descendants(XML_NODE_TYPE_LIST);
            // Fetched before the loop, even when the Config element lists no types.
            ServiceDefinitions sd = CommonServices.GetInstance (xmlRepositoryPath).GetCommonServicesDefinitions ();

            if (itfList != null) {
                // Descendants of each TypeList include nested elements at any depth, not only its
                // direct Type children.
                foreach ( XElement itfListElt in itfList.Descendants()) {
                    XAttribute cur_itf = itfListElt.Attribute (XML_ATTR_TYPE_NAME);
                    XAttribute itfListEltAssembly = itfListElt.Attribute (XML_ATTR_ASSEMBLY);

                    if (cur_itf != null && itfListEltAssembly != null) {
                        // For an Itf of "A.B.IFoo" the key is "IFoo", and the first common service
                        // whose Type equals it is taken. A name without dots is used whole. An
                        // unmatched type is skipped, so the list can hold fewer items than there
                        // are types, or the same definition twice.
                        ServiceDefinition serviceConfig = sd.Services
                            .Where (s => s.Type == cur_itf.Value.Split ('.').LastOrDefault ())
                            .DefaultIfEmpty (null)
                            .FirstOrDefault ();

                        if (serviceConfig != null) {
                            services.Add(serviceConfig);
                        }
                    }
                }
            }
            return services;
        }
    }
}
