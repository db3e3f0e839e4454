using System;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Rennetix.Modules;

namespace Rennetix.Protocol
{
    /// <summary>
    /// Builds service configurations by reflection from Service nodes.
    /// </summary>
    public class ServiceCfgFactory
    {
        public const string XML_NODE_SERVICE = "Service";
        public const string XML_NODE_SERVICE_CFG = "Config";

        public const string SINGLE_SERVICE_CFG_AG_ASSEMBLY = "Rennetix.ProtocolModBus.dll";
        public const string SINGLE_SERVICE_CFG_AG_CLASS = "Rennetix.ProtocolModBus.ServiceModBusFrameCfgAG";

        public const string COMPLEX_SERVICE_CFG_AG_ASSEMBLY = "Rennetix.Protocol.dll";
        public const string COMPLEX_SERVICE_CFG_AG_CLASS = "Rennetix.Protocol.ComplexServiceCfg";
        #region Singleton

        private static readonly ServiceCfgFactory _Instance = new ServiceCfgFactory();

        /// <summary>
        /// Get the instance of the ServiceConfigurationFactory
        /// </summary>
        public static ServiceCfgFactory Instance
        {
            get { return _Instance; }
        }

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        private ServiceCfgFactory()
        {

        }

        /// <summary>
        /// Create the service configuration from the node value in the configuration file.
        /// </summary>
        /// <param name="elt">The service node.</param>
        /// <returns>The created service configuration, or null if it cannot be created.</returns>
        public IServiceCfg CreateServiceCfg(XElement elt)
        {
            var assemblyAttribute = elt.Attribute(@"Assembly");
            var classAttribute = elt.Attribute(@"Class");
            IServiceCfg servicecfg = null;

            System.Reflection.Assembly assembly = null;
            // A missing Assembly is the default assembly for the kind of node; the default Class
            // applies only when the Class is missing too.
            if (assemblyAttribute == null && classAttribute == null)
            {
                // it could be a complex service
                if (elt.Attribute(@"Complex") != null)
                {
                    // A Complex attribute of any value selects the composite configuration.
                    classAttribute = new XAttribute(@"Class", COMPLEX_SERVICE_CFG_AG_CLASS);
                }
                else
                {
                    classAttribute = new XAttribute(@"Class", SINGLE_SERVICE_CFG_AG_CLASS);
                }
            }
            // The configuration is built from the Config child, not the Service node itself.
            assembly = AssemblyManager.Instance.GetAssembly(assemblyAttribute?.Value ?? (elt.Attribute(@"Complex") != null ? COMPLEX_SERVICE_CFG_AG_ASSEMBLY : SINGLE_SERVICE_CFG_AG_ASSEMBLY));

            if (assembly != null)
            {
                // When there is no Config child, null is passed to the constructor.
                Object[] param = new Object[] { elt.Descendants(XML_NODE_SERVICE_CFG).FirstOrDefault() };
                try
                {
                    // Case-insensitive lookup of a constructor taking one XElement; any failure
                    // leaves the result null.
                    servicecfg = assembly.CreateInstance(classAttribute.Value, true, BindingFlags.Default, null, param, System.Globalization.CultureInfo.InvariantCulture, null) as IServiceCfg;
                }
                catch (Exception)
                {
                }
            }
            // Null when the assembly cannot be loaded or the instance cannot be created.
            return servicecfg;
        }
    }
}
