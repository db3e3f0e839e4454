using log4net;
using System;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Base of the meter services: sets the forced-mode value types and the address of the reset
    /// register.
    /// </summary>
    public abstract class DirisValueMeters : Rennetix.Device.DeviceValue
    {
        /// <summary>
        /// The default counter limit shared by all meters; subclasses can override
        /// GetMaxTotalValue.
        /// </summary>
        private const ulong MAX_TOTAL_VALUE = 9999999;

        /// <summary>
        /// XML attribute for Start address of reset register
        /// </summary>
        public const string XML_ATTR_RESET_ADDR = "StartAddressReset";

        /// <summary>
        /// Start address of reset register
        /// </summary>
        protected UInt16 m_StartAddressReset = 0;

        public DirisValueMeters() : base()
        {
            // Define the data type of Value in forced mode
            m_protoValue = new ProtocolModBus.ModBusValue();

            // Define the data type of ServiceValue in forced mode
            m_serviceValue = new CMeters();
        }

        public DirisValueMeters(XElement xml_node_param)
            : base()
        {
            // Define the data type of Value in forced mode
            m_protoValue = new ProtocolModBus.ModBusValue();

            // Define the data type of ServiceValue in forced mode
            m_serviceValue = new CMeters();

            if (xml_node_param != null)
            {
                XAttribute device_model_attr = xml_node_param.Attribute(XML_ATTR_RESET_ADDR);

                if (device_model_attr != null)
                {
                    int i_value = 0;
                    // A missing or non-numeric attribute leaves the reset address at 0.
                    if (Int32.TryParse(device_model_attr.Value, out i_value))
                    {
                        // Convert.ToUInt16 throws OverflowException for negative values and values
                        // above 65535.
                        m_StartAddressReset = Convert.ToUInt16(i_value);
                    }
                }
            }
        }

        public virtual UInt64 GetMaxTotalValue()
        {
            return MAX_TOTAL_VALUE;
        }
    }
}
