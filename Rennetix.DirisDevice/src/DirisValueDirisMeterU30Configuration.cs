using System;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Class for the device value that handles the configuration of the protective relay
    /// </summary>
    public abstract class DirisValueDirisMeterU30Configuration : DeviceValue
    {
        #region Constructors
        /// <summary>
        /// Constructor that initialize the member variables based on the arguments passed
        /// </summary>
        /// <param name="xml_node_param">Xml Node having the start address and devicevalue length</param>
        public DirisValueDirisMeterU30Configuration(XElement xml_node_param)
        {
            // Address and Length stay at 0 when the node or an attribute is missing, or when the
            // text cannot be parsed as an unsigned 16-bit number.
            if (xml_node_param != null)
            {
                XAttribute attrib_address = xml_node_param.Attribute(XML_ATTR_ADDRESS);
                if (attrib_address != null)
                {
                    UInt16.TryParse(attrib_address.Value, out this.m_Address);
                }

                attrib_address = xml_node_param.Attribute(XML_ATTR_LENGTH);
                if (attrib_address != null)
                {
                    UInt16.TryParse(attrib_address.Value, out this.m_Length);
                }
            }

        }
        #endregion End of Constructors

        #region Protected Methods

        /// <summary>
        /// 此方法是无操作方法
        /// </summary>
        /// <param name="cacheParam"></param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            //此方法是无操作方法，目前不使用
        }
        /// <summary>
        /// Writes the unlock sequence to unlock the devices for configuration
        /// </summary>
        /// <param name="s_dev_name">Device Name</param>
        /// <param name="service">Service Specific Configuration</param>
        /// <param name="value">Value to be written in device</param>
        /// <param name="protocol">Communication Protocol specific Object</param>
        /// <returns>Success or failure</returns>
        protected ICmdResult UnlockRegister(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            // Derived classes call this before writing locked configuration registers; the value
            // parameter is not used.
            ICmdResult ret_val = null;
            ProtocolModBus.ProtocolModBus pv = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg sv_cfg = service as ServiceModBusCfg;
            ushort[] write_value = new ushort[2];
            // The two-word unlock sequence is fixed and is written at UNLOCK_REGISTER_ADDRESS.
            write_value[0] = 6825;
            write_value[1] = 0;
            ret_val = pv.Write(s_dev_name, sv_cfg, UNLOCK_REGISTER_ADDRESS, write_value);

            return ret_val;
        }
        /// <summary>
        /// Writes the save sequence to request the device to save the configurations
        /// </summary>
        /// <param name="s_dev_name">Device Name</param>
        /// <param name="service">Service Specific Configuration</param>
        /// <param name="value">Value to be written in device</param>
        /// <param name="protocol">Communication Protocol specific Object</param>
        /// <returns>Success or failure</returns>
        protected ICmdResult SaveRegister(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            // Sends the save command after a successful configuration write so the device keeps
            // the new settings.
            ICmdResult ret_val = null;

            ProtocolModBus.ProtocolModBus pv = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg sv_cfg = service as ServiceModBusCfg;
            ushort[] write_value = new ushort[1];
            // SAVE_VALUE goes to the command register that ResetDevice also writes to.
            write_value[0] = SAVE_VALUE;
            ret_val = pv.Write(s_dev_name, sv_cfg, SAVE_REGISTER_ADDRESS, write_value);

            return ret_val;
        }

        /// <summary>
        /// Writes the reset sequence to reset the Device
        /// </summary>
        /// <param name="s_dev_name">Device Name</param>
        /// <param name="service">Service Specific Configuration</param>
        /// <param name="value">Value to be written in device</param>
        /// <param name="protocol">Communication Protocol specific Object</param>
        /// <returns>Success or failure</returns>
        protected ICmdResult ResetDevice(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            // The reset shares SAVE_REGISTER_ADDRESS with the save; only the command word differs,
            // RESET_VALUE instead of SAVE_VALUE.
            ICmdResult ret_val = null;
            ProtocolModBus.ProtocolModBus pv = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg sv_cfg = service as ServiceModBusCfg;
            ushort[] write_value = new ushort[1];
            write_value[0] = RESET_VALUE;
            // A reset sent before a save can leave changes unsaved, so save first whenever both
            // are needed.
            ret_val = pv.Write(s_dev_name, sv_cfg, SAVE_REGISTER_ADDRESS, write_value);

            return ret_val;
        }
        #endregion End of Protected Methods



        #region Data members
        /// <summary>
        /// Address of the device unlock register
        /// </summary>
        protected const ushort UNLOCK_REGISTER_ADDRESS = 58112;
        /// <summary>
        /// Name of the XElement Attribute which stores the address
        /// </summary>
        protected const string XML_ATTR_ADDRESS = "Address";
        /// <summary>
        /// Name of the XElement Attribute which stores the length of the data
        /// </summary>
        protected const string XML_ATTR_LENGTH = "Length";
        /// <summary>
        /// Address of the device save register
        /// </summary>
        protected const ushort SAVE_REGISTER_ADDRESS = 57856;
        #region Data Members
        /// <summary>
        /// Store all required parameters for the retrieval of the DeviceValue
        /// </summary>
        protected ushort m_Address;
        /// <summary>
        /// Store all required parameters for the retrieval of the DeviceValue
        /// </summary>
        protected ushort m_Length;
        #endregion End of Data Members
        #region General Command
        /// <summary>
        /// Value for saving the configuration data
        /// </summary>
        protected const ushort SAVE_VALUE = 0xA1;
        /// <summary>
        /// Value for reseting the device
        /// </summary>
        protected const ushort RESET_VALUE = 0xB2;

        #endregion General Comnand
        #endregion End of Data members

    }

}
