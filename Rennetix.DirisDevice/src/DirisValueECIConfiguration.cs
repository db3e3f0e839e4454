using System.Xml.Linq;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Protocol;
using System;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Base class of the ECI module configuration values
    /// </summary>
    public abstract class DirisValueECIConfiguration : Device.DeviceValue
    {        
        #region ECI Interface reserved addresses

        /// <summary>
        /// Unlock register adddress. Storage forbidden.
        /// </summary>
        protected const ushort UNLOCK_REGISTER_ADDRESS = 0xE300;
        /// <summary>
        /// Save register address. Save all modifications of the Events modification in the non-volatile memory
        /// </summary>
        protected const ushort SAVE_REGISTER_ADDRESS = 0xE200;

        #endregion ECI Interface addresses

        #region XML Node attributes
        /// <summary>
        /// XML Cfg ModBus node addess attribute
        /// </summary>
        protected const string XML_ATTR_ADDRESS = "Address";
        /// <summary>
        /// XML Cfg ModBus node length attribute
        /// </summary>
        protected const string XML_ATTR_LENGTH = "Length";
        #endregion // XML Node attributes

        #region VARIABLES
        /// <summary>
        /// Modbus address
        /// </summary>
        protected ushort m_Address;
        /// <summary>
        /// Modbus length
        /// </summary>
        protected ushort m_Length;
        #endregion // VARIABLES

        #region CONSTRUCTION
        /// <summary>
        /// Construct object with given XML Node (collection)
        /// </summary>
        /// <param name="xml_node_param">XML Node</param>
        public DirisValueECIConfiguration(XElement xml_node_param)
        {   
            if (xml_node_param != null)
            {
                XAttribute xml_attr;
                xml_attr = xml_node_param.Attribute(XML_ATTR_ADDRESS);
                if (xml_attr != null)
                {
                    // If an attribute is missing or does not parse, the value stays 0, so reads
                    // and writes would then target address 0 or a length of 0.
                    UInt16.TryParse(xml_attr.Value, out m_Address);
                }

                xml_attr = xml_node_param.Attribute(XML_ATTR_LENGTH);
                if (xml_attr != null)
                {
                    UInt16.TryParse(xml_attr.Value, out m_Length);
                }
            }
        }
        #endregion CONSTRUCTION

        #region PROTECTED METHODS

        /// <summary>
        /// Write the Unlock register value. Modification is allowed
        /// </summary>
        /// <param name="s_dev_name"></param>
        /// <param name="service"></param>
        /// <param name="value"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        protected ICmdResult UnlockRegister(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult cmdRes = null;
            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg modBusService = service as ServiceModBusCfg;

            // A fixed two-word key written to the unlock register allows the following
            // configuration writes.
            ushort[] registerValueToBeWritten = new ushort[2] { 0x1AA9, 0x0000 };
            cmdRes = protocolModBus.Write(s_dev_name, modBusService, UNLOCK_REGISTER_ADDRESS, registerValueToBeWritten);
            return cmdRes;               
        }

        /// <summary>
        /// Write the Save register value. Modification is allowed
        /// </summary>
        /// <param name="s_dev_name"></param>
        /// <param name="service"></param>
        /// <param name="value"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        protected ICmdResult SaveRegister(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult cmdRes = null;
            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg modBusService = service as ServiceModBusCfg;

            // Writing this code to the save register commits the written registers to non-volatile
            // memory; it must come after the configuration writes.
            ushort[] registerValueToBeWritten = new ushort[1] {0x00A1};
            cmdRes = protocolModBus.Write(s_dev_name, modBusService, SAVE_REGISTER_ADDRESS, registerValueToBeWritten);
            return cmdRes;
        }
        #endregion PROTECTED METHODS
    }
}
