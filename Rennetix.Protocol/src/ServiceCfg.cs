using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Rennetix.Modules;

namespace Rennetix.Protocol
{
    /// <summary>
    /// Contains the description of the services.
    /// </summary>
    public class ServiceCfg : IServiceCfg
    {
        #region Constants

        /// <summary>
        /// Name attribute.
        /// </summary>
        public const string XML_ATTR_SERVICE_NAME = "Name";
        /// <summary>
        /// Assembly attribute.
        /// </summary>
        public const string XML_ATTR_ASSEMBLY = "Assembly";
        /// <summary>
        /// Class attribute.
        /// </summary>
        public const string XML_ATTR_CLASS = "Class";

        /// <summary>
        /// Access attribute.
        /// </summary>
        public const string XML_ATTR_ACCESS = "Access";
        /// <summary>
        /// Is exposed attribute.
        /// </summary>
        public const string XML_ATTR_FORCE = "Force";

        /// <summary>
        /// Compatibility attribute.
        /// </summary>
        public const string XML_ATTR_COMPATIBILITY = "Compatibility";
        /// <summary>
        /// Frequency attribute.
        /// </summary>
        public const string XML_ATTR_FREQUENCY = "Freq";
        /// <summary>
        /// Service type attribute.
        /// </summary>
        public const string XML_ATTR_TYPE = "Type";
        /// <summary>
        /// Unit attribute.
        /// </summary>
        public const string XML_ATTR_UNIT = "Unit";
        /// <summary>
        /// Scale attribute.
        /// </summary>
        public const string XML_ATTR_SCALE = "Scale";
        /// <summary>
        /// Frame name attribute
        /// </summary>
        public const string XML_ATTR_FRAME = "Frame";

        /// <summary>
        /// Node containing links on other frame.
        /// </summary>
        public const string XML_NODE_CONFIG_LINKS = "RefService";

        /// <summary>
        /// Node containing service refered by this service.
        /// </summary>
        public const string XML_NODE_TYPE_LIST = "TypeList";

        /// <summary>
        /// Node containing value of Type attribute.
        /// </summary>
        /// <remarks>This values can set morte priciser the type of value.
        /// Ex : Active power registry (record).
        /// It can be used instead of setting value on Type attribute</remarks>
        public const string XML_NODE_TYPE = "Type";

        /// <summary>
        /// Node containing value of Type attribute 
        /// </summary>
        public const string XML_ATTR_TYPE_NAME = "Itf";

        /// <summary>
        /// Node containing value of Type attribute 
        /// </summary>
        public const string XML_ATTR_TYPE_SERVICE_ID = "ServiceID";

        /// <summary>
        /// Attribute naming a service in Rennetix.Services.dll when a TypeList entry has neither
        /// Assembly nor Itf.
        /// </summary>
        public const string XML_ATTR_TYPE_SERVICE_NAME = "ServiceName";
        /// <summary>
        /// Node containing value of a service parameter.
        /// </summary>
        public const string XML_NODE_PARAM = "Param";

        /// <summary>
        /// Service is readable.
        /// </summary>
        public const int ACCESS_R = 1;
        /// <summary>
        /// Service is writable.
        /// </summary>
        public const int ACCESS_W = 2;

        /// <summary>
        /// Default value for assembly attribute if not filled
        /// </summary>
        public const string SERVICE_CONF_DEFAULT_ASSEMBLY = "Rennetix.DirisDevice.dll";
        /// <summary>
        /// Default value for class attribute if not filled
        /// </summary>
        public const string SERVICE_CONF_DEFAULT_CLASS = "Rennetix.DirisDevice.DirisValueAG";

        #endregion

        private string m_ServiceName;
        private string m_sAssembly = string.Empty;
        private string m_sClass = string.Empty;

        /// <summary>
        /// Service access.
        /// </summary>
        /// <remarks>See ACCESS_XXX constantes.</remarks>
        private int m_iAccess = 0;
        private bool m_force = false;
        private int m_compatibility = 0;

        /// <summary>
        /// Services are polled every ten seconds unless Freq is given.
        /// </summary>
        private TimeSpan m_frequency = TimeSpan.FromSeconds(10);

        private List<Type> m_ServiceTypeList;

        private string m_sType = string.Empty;
        private string m_sUnit = string.Empty;
        private string m_sScale = string.Empty;
        private string m_sFrame = string.Empty;

        /// <summary>
        /// Service parameter value node.
        /// </summary>
        private XElement m_param;

        /// <summary>
        /// Ends up as the last entry read from TypeList, since each entry overwrites it.
        /// </summary>
        private string m_FinalServiceName = string.Empty;

        /// <summary>
        /// Default constructor.
        /// </summary>
        protected ServiceCfg()
        {
            m_ServiceTypeList = new List<Type>();
            ServiceList = new List<string>();
        }

        /// <summary>
        /// Create a simple service cfg with the name
        /// </summary>
        /// <param name="serviceName">Service name</param>
        public ServiceCfg(string serviceName) : this(String.Empty, serviceName)
        { }

        /// <summary>
        /// Create a simple service cfg with a frame name and the name of the service
        /// </summary>
        /// <param name="frameName">Frame name</param>
        /// <param name="serviceName">Service name</param>
        protected ServiceCfg(string frameName, string serviceName)
        {
            FrameName = frameName;
            ServiceName = serviceName;
            FinalServiceName = serviceName;
            m_ServiceTypeList = new List<Type>();
            ServiceList = new List<string>();
        }


        /// <summary>
        /// Default constructor.
        /// </summary>
        public ServiceCfg(XElement xml_cfg)
            : this()
        {
            // Absent attributes keep the defaults set in the field initializers.
            XAttribute nameNode = xml_cfg.Attribute(XML_ATTR_SERVICE_NAME);
            XAttribute assemblyNode = xml_cfg.Attribute(XML_ATTR_ASSEMBLY);
            XAttribute classNode = xml_cfg.Attribute(XML_ATTR_CLASS);
            XAttribute accessNode = xml_cfg.Attribute(XML_ATTR_ACCESS);
            XAttribute forceNode = xml_cfg.Attribute(XML_ATTR_FORCE);
            XAttribute compatibility = xml_cfg.Attribute(XML_ATTR_COMPATIBILITY);
            XAttribute freqNode = xml_cfg.Attribute(XML_ATTR_FREQUENCY);
            XAttribute typeNode = xml_cfg.Attribute(XML_ATTR_TYPE);
            XAttribute unitNode = xml_cfg.Attribute(XML_ATTR_UNIT);
            XAttribute scaleNode = xml_cfg.Attribute(XML_ATTR_SCALE);
            XAttribute frameNode = xml_cfg.Attribute(XML_ATTR_FRAME);
            
            var linksNode = xml_cfg.Descendants(XML_NODE_CONFIG_LINKS);
            var typeListNode = xml_cfg.Descendants(XML_NODE_TYPE_LIST);

            if (nameNode != null)
            {
                m_ServiceName = nameNode.Value;
            }

            // Only the first Param node is kept.
            m_param = xml_cfg.Descendants(XML_NODE_PARAM).FirstOrDefault();
            m_sAssembly = (assemblyNode != null) ? assemblyNode.Value : SERVICE_CONF_DEFAULT_ASSEMBLY;
            m_sClass = (classNode != null) ? classNode.Value : SERVICE_CONF_DEFAULT_CLASS;

            if (accessNode != null)
            {
                // Access is a bit mask of ACCESS_R and ACCESS_W, so 3 means read and write.
                m_iAccess = Int32.Parse(accessNode.Value, CultureInfo.InvariantCulture);
            }
            else
            {
                // Without an Access attribute the service is both readable and writable.
                m_iAccess = ACCESS_R | ACCESS_W;
            }

            if (forceNode != null)
            {
                // Only the exact lower-case "true" enables Force; "True" leaves it false.
                m_force = (forceNode.Value == "true");
            }

            if (freqNode != null)
            {
                // Freq is in milliseconds, so "2000" polls every two seconds.
                m_frequency = TimeSpan.FromMilliseconds(Int32.Parse(freqNode.Value, CultureInfo.InvariantCulture));
            }
            if (typeNode != null)
            {
                m_sType = typeNode.Value;
            }
            if (unitNode != null)
            {
                m_sUnit = unitNode.Value;
            }
            if (scaleNode != null)
            {
                m_sScale = scaleNode.Value;
            }
            if (frameNode != null)
            {
                m_sFrame = frameNode.Value;
            }
            if (compatibility != null)
            {
                m_compatibility = int.Parse(compatibility.Value);
            }
            // Replaces the list created by the default constructor.
            m_ServiceTypeList = new List<Type>();
            // Descendants is never null, so this test always passes; an absent TypeList simply
            // yields no elements.
            if (typeListNode != null)
            {
                foreach (XElement typeElement in typeListNode.Descendants())
                {
                    XAttribute typeNameNode = typeElement.Attribute(XML_ATTR_TYPE_NAME);
                    XAttribute assemblyNameNode = typeElement.Attribute(XML_ATTR_ASSEMBLY);
                    XAttribute serviceName = typeElement.Attribute(XML_ATTR_TYPE_SERVICE_NAME);
                    XAttribute serviceTypeId = typeElement.Attribute(XML_ATTR_TYPE_SERVICE_ID);
                    
                    // An entry with neither Assembly nor Itf must carry ServiceName, otherwise
                    // reading its value throws.
                    if(assemblyNameNode == null && typeNameNode == null)
                    {
                        assemblyNameNode = new XAttribute(XML_ATTR_ASSEMBLY, "Rennetix.Services.dll");
                        typeNameNode = new XAttribute(XML_ATTR_TYPE_NAME, serviceName.Value);
                    }
                    
                    // Only the text after the last dot is kept, so "A.B.PowerService" becomes
                    // "PowerService".
                    m_FinalServiceName = typeNameNode.Value.Split('.').LastOrDefault();
                    Type serviceType = AssemblyManager.Instance.GetType(assemblyNameNode.Value, m_FinalServiceName);
                    // Types that cannot be resolved are left out of the type list, but their names
                    // are still added to ServiceList, so the two lists can differ in length.
                    if (serviceType != null)
                    {
                        m_ServiceTypeList.Add(serviceType);
                    }
                    ServiceList.Add(m_FinalServiceName);
                }
            }
        }


        /// <summary>
        /// Gets the list of service name composing the service
        /// </summary>
        public List<string> ServiceList { get; private set; }

        /// <summary>
        /// Gets the list of type.
        /// </summary>
        public List<Type> ServiceTypeList
        {
            get { return m_ServiceTypeList; }
        }

        /// <summary>
        /// Gets or sets the assembly path.
        /// </summary>
        public string Assembly
        {
            get { return m_sAssembly; }
            set { m_sAssembly = value; }
        }
        /// <summary>
        /// Gets or sets the class name.
        /// </summary>
        public string Class
        {
            get { return m_sClass; }
            set { m_sClass = value; }
        }

        /// <summary>
        /// Gets or sets the access.
        /// </summary>
        public int Access
        {
            get { return m_iAccess; }
            set { m_iAccess = value; }
        }

        /// <summary>
        /// Gets or sets the compatibility.
        /// </summary>
        public int Compatibility
        {
            get { return m_compatibility; }
            set { m_compatibility = value; }
        }

        /// <summary>
        /// Gets or sets the force value.
        /// </summary>
        public bool Force
        {
            get { return m_force; }
            set { m_force = value; }
        }

        /// <summary>
        /// The parameter value if exists else null.
        /// </summary>
        public XElement Param
        {
            get { return m_param; }
        }

        /// <summary>
        /// Gets the frequency.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int", Justification = "uint is not Clls compliant")]
        public TimeSpan Frequency
        {
            get { return m_frequency; }
        }
               
        /// <summary>
        /// Gets the final type.
        /// </summary>
        public Type FinalServiceType
        {
            // The first resolved type, or null when none could be loaded.
            get { return (ServiceTypeList.Count > 0) ? ServiceTypeList[0] : null; }
        }


        /// <summary>
        /// Gets or sets the service final type name name.
        /// </summary>
        public string FinalServiceName
        {
            get { return m_FinalServiceName; }
            set { m_FinalServiceName = value; }
        }

        public string ServiceName
        {
            get { return m_ServiceName; }
            set { m_ServiceName = value; }
        }

        public string Type
        {
            get { return m_sType; }
            set { m_sType = value; }
        }

        public string Unit
        {
            get { return m_sUnit; }
            set { m_sUnit = value; }
        }

        public string Scale
        {
            get { return m_sScale; }
            set { m_sScale = value; }
        }

        public string FrameName
        {
            get { return m_sFrame; }
            set { m_sFrame = value; }
        }
    }
}
