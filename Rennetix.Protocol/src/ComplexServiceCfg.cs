using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.Protocol
{
    /// <summary>
    /// A composite service configuration
    /// </summary>
    public class ComplexServiceCfg : ServiceCfg
    {

        /// <summary>
        /// Attribute to know that it is a hidden service
        /// </summary>
        public const string XML_ATTR_COMPLEX = "Complex";


        /// <summary>
        /// Node containing service refered by this service.
        /// </summary>
        private const string XML_NODE_SUB_SERVICE_LIST = "SubServiceList";

        /// <summary>
        /// Builds the composite service from the Config node; sub-service names come from every
        /// element below SubServiceList.
        /// </summary>
        public ComplexServiceCfg(XElement xml_cfg)
            : base(xml_cfg)
        {
            // Complex service has a list of referenced service
            var serviceListNode = xml_cfg.Descendants(XML_NODE_SUB_SERVICE_LIST);

            // Descendants never returns null, so a missing SubServiceList yields an empty list
            // rather than null.
            SubServiceNameList = serviceListNode != null
                ? serviceListNode.Descendants().Select(item => item.Value).ToList()
                : null;
            // Both Assembly and Class are needed to load a custom strategy; otherwise the values
            // are just grouped.
            XAttribute assemblyNode = xml_cfg.Attribute(XML_ATTR_ASSEMBLY);
            XAttribute classNode = xml_cfg.Attribute(XML_ATTR_CLASS);

            if (assemblyNode != null && classNode != null)
            {
                var assemblyMain = AssemblyManager.Instance.GetAssembly(assemblyNode.Value);
                // A class that does not implement IValueStrategy leaves the strategy null.
                ValueStrategy = assemblyMain.CreateInstance(classNode.Value) as IValueStrategy;
            }
            else
            {
                ValueStrategy = new GroupedServices();
            }
        }

        /// <summary>
        /// Programmatic composite: read-only and grouping its sub-services.
        /// </summary>
        public ComplexServiceCfg(string frameName, string serviceName) : base(frameName, serviceName)
        {
            Access = ACCESS_R;
            ValueStrategy = new GroupedServices();
        }

        /// <summary>
        /// Gets or sets the list of IServiceCfg factorized by the current service
        /// </summary>
        public List<string> SubServiceNameList { get; set; }


        /// <summary>
        /// Gets or sets the strategy used to compute the service value.
        /// </summary>
        public IValueStrategy ValueStrategy { get; set; }

    }
}
