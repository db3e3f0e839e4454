using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Protocol;
using Rennetix.Device;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Base for meter configuration values whose registers start at m_Address and span m_Length
    /// registers, both read from the XML node. Subclasses write by unlocking, writing and then
    /// saving.
    /// </summary>
    public abstract class DirisValueDirisMeterB30Configuration : DeviceValue
    {
        /// <summary>
        /// DirisMeterB30 Unlock register address
        /// </summary>
        protected const ushort UNLOCK_REGISTER_ADDRESS = 58112;

        /// <summary>
        /// The address attribute string used to read the address field from the xml node
        /// </summary>
        protected const string XML_ATTR_ADDRESS = "Address";

        /// <summary>
        /// The length attribute string used to read the length field from the xml node
        /// </summary>
        protected const string XML_ATTR_LENGTH = "Length";

        /// <summary>
        /// DirisMeterB30 Save register address
        /// </summary>
        protected const ushort SAVE_REGISTER_ADDRESS = 57856;

        /// <summary>
        ///  The register address in ModBus from where we read
        /// </summary>
        protected ushort m_Address;

        /// <summary>
        /// The number of registers to read
        /// </summary>
        protected ushort m_Length;

        /// <summary>
        /// SAVE VALUE
        /// </summary>
        protected const ushort SAVE_VALUE = 0xa1;

        /// <summary>
        /// RESET VALUE
        /// </summary>
        protected const ushort RESET_VALUE = 0xb2;

        /// <summary>
        ///Constructor
        /// </summary>
        /// <param name="xml_node_param">xml node</param>
        public DirisValueDirisMeterB30Configuration(XElement xml_node_param)
        {
            // A null node, a missing attribute or an unparsable value leaves the field at zero, so
            // reads then start at register 0 with a length of 0.
            if (xml_node_param != null)
            {
                XAttribute attr = xml_node_param.Attribute(XML_ATTR_ADDRESS);
                if (attr != null)
                {
                    // TryParse writes zero to m_Address on failure, so a value outside 0..65535 or
                    // a non-number becomes address 0 rather than raising.
                    if (!ushort.TryParse(attr.Value, out m_Address))
                    {
                      
                    }
                }
                else
                {

                }

                attr = xml_node_param.Attribute(XML_ATTR_LENGTH);
                if (attr != null)
                {
                    // Same rule as the address: a bad or missing Length gives 0.
                    if (!ushort.TryParse(attr.Value, out m_Length))
                    {
                      
                    }
                }
                else
                {

                }
            }
            else
            {

            }
        }

        /// <summary>
        /// Stub to implement abstract function from base class
        /// </summary>
        /// <param name="cacheParam">cache parameter</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {

        }

        /// <summary>
        /// Unlock register function
        /// </summary>
        /// <param name="s_dev_name">device name</param>
        /// <param name="service">service</param>
        /// <param name="value">value</param>
        /// <param name="protocol">protocol</param>
        /// <returns>the result </returns>
        protected ICmdResult UnlockRegister(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;

            // A protocol that is not ProtocolModBus makes modRTU null, and the Write call below
            // then throws NullReferenceException.
            ProtocolModBus.ProtocolModBus modRTU = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModBusCfg = service as ServiceModBusCfg;

            // This pair of words is written to the unlock register before any configuration write;
            // the values are sent as they stand.
            ushort[] valtosend = new ushort[2] { 0x1AA9, 0x0000 };

            // The value argument is not used; only the fixed unlock words are sent.
            result = modRTU.Write(s_dev_name, serviceModBusCfg, UNLOCK_REGISTER_ADDRESS, valtosend);
            return result;
        }

        /// <summary>
        /// Save register function
        /// </summary>
        /// <param name="s_dev_name">device name</param>
        /// <param name="service">service</param>
        /// <param name="value">value</param>
        /// <param name="protocol">protocol</param>
        /// <returns>the result </returns>
        protected ICmdResult SaveRegister(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;

            ProtocolModBus.ProtocolModBus modRTU = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModBusCfg = service as ServiceModBusCfg;

            // SAVE_VALUE written to the save register commits the changes made since the unlock.
            ushort[] valtosend = new ushort[1] { SAVE_VALUE };

            result = modRTU.Write(s_dev_name, serviceModBusCfg, SAVE_REGISTER_ADDRESS, valtosend);
            return result;
        }

        /// <summary>
        /// Reset device function
        /// </summary>
        /// <param name="s_dev_name">device name</param>
        /// <param name="service">service</param>
        /// <param name="value">value</param>
        /// <param name="protocol">protocol</param>
        /// <returns>the result </returns>
        protected ICmdResult ResetDevice(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;

            ProtocolModBus.ProtocolModBus modRTU = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModBusCfg = service as ServiceModBusCfg;

            // Reset uses the same register as save, with RESET_VALUE in place of SAVE_VALUE, so
            // the word written decides which action the device takes.
            ushort[] valtosend = new ushort[1] { RESET_VALUE };

            // A wrong constant here turns a save into a reset or the reverse.
            result = modRTU.Write(s_dev_name, serviceModBusCfg, SAVE_REGISTER_ADDRESS, valtosend);
            return result;
        }
    }
}
