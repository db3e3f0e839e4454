/*
 * Maps ATyS SP configuration sections onto Modbus register blocks. The abstract base reads the
 * read and write register addresses, their lengths and an unlock flag from attributes of an XML
 * node. It also offers helpers that write the unlock and save command registers, so subclasses can
 * bracket a configuration write with them. The communication subclass reads one register block and
 * decodes it into IP address, gateway, subnet mask, DHCP state, serial line settings and device
 * address, stored on a CSectionContentCommunicationATySP held in m_serviceValue.
 */
using System;

namespace Rennetix.DirisDevice
{
    using Rennetix.Device;
    using Rennetix.ProtocolModBus;
    using Rennetix.Protocol;
    using Rennetix.Services;
    using System;
    using System.IO.Ports;
    using System.Xml.Linq;

    public abstract class DirisValueATySPConfiguration : DeviceValue
    {
        protected const string XML_ATTR_IS_UNLOCK_REQURIED = "IsUnlockRequired";
        protected const string XML_ATTR_ADDRESS = "Address";
        protected const string XML_ATTR_LENGTH = "Length";
        protected const string XML_ATTR_ADDRESS_WRITE = "WriteAddress";
        protected const string XML_ATTR_LENGTH_WRITE = "WriteLength";

        /// <summary>
        /// The save and unlock commands are each a write of fixed values to these command
        /// registers, done by SaveRegister and UnlockRegister.
        /// </summary>
        protected const ushort SAVE_REGISTER_ADDRESS = 0xE200;
        protected const ushort SAVE_VALUE = 0x00A1;    // Save Command Value
        protected const ushort UNLOCK_REGISTER_ADDRESS = 0xE300;  // Unlock Command Address
        protected const ushort UNLOCK_VALUE = 0x1AA9;    // Unlock Command Value


        /// <summary>
        /// Register block used for reads, taken from the Address and Length attributes.
        /// </summary>
        protected ushort m_Address;
        protected ushort m_Length;
        /// <summary>
        /// Register block for writes, taken from WriteAddress and WriteLength; it stays 0 when
        /// those attributes are absent.
        /// </summary>
        protected ushort m_Address_Write;
        protected ushort m_Length_Write;
        /// <summary>
        /// Subclasses read this as a flag: 1 asks for an unlock before writing, and 0 writes
        /// directly.
        /// </summary>
        protected ushort m_IsUnlockRequired;

        /// <summary>
        /// Each attribute is parsed with ushort.TryParse as a decimal number. A missing attribute,
        /// hex text such as "0x5400", or a value above 65535 leaves that field at 0 without any
        /// error, and a null node leaves all five fields at 0.
        /// </summary>
        public DirisValueATySPConfiguration(XElement xml_node_param)
        {
            ushort out_val;

            if (xml_node_param != null)
            {
                XAttribute xml_attr = xml_node_param.Attribute(XML_ATTR_ADDRESS_WRITE);
                if (xml_attr != null)
                {
                    if (!ushort.TryParse(xml_attr.Value, out out_val))
                    {
                        //Can't parse parameter to a int
                    }
                    else
                    {
                        m_Address_Write = out_val;
                    }
                }
                else
                {
                    //Can't find attribute 
                }

                xml_attr = xml_node_param.Attribute(XML_ATTR_LENGTH_WRITE);
                if (xml_attr != null)
                {
                    if (!ushort.TryParse(xml_attr.Value, out out_val))
                    {
                        //Can't parse parameter to a int
                    }
                    else
                    {
                        m_Length_Write = out_val;
                    }
                }
                else
                {
                    //Can't find attribute 
                }
                xml_attr = xml_node_param.Attribute(XML_ATTR_ADDRESS);
                if (xml_attr != null)
                {
                    if (!ushort.TryParse(xml_attr.Value, out out_val))
                    {
                        //Can't parse parameter to a int
                    }
                    else
                    {
                        m_Address = out_val;
                    }
                }
                else
                {
                    //Can't find attribute 
                }

                xml_attr = xml_node_param.Attribute(XML_ATTR_LENGTH);
                if (xml_attr != null)
                {
                    if (!ushort.TryParse(xml_attr.Value, out out_val))
                    {
                        //Can't parse parameter to a int
                    }
                    else
                    {
                        m_Length = out_val;
                    }
                }
                else
                {
                    //Can't find attribute 
                }
                if (xml_node_param != null)
                {
                   xml_attr = xml_node_param.Attribute(XML_ATTR_IS_UNLOCK_REQURIED);
                    if (xml_attr != null)
                    {
                        if (!ushort.TryParse(xml_attr.Value, out out_val))
                        {
                            //Can't parse parameter to a int
                        }
                        else
                        {
                            m_IsUnlockRequired = out_val;
                        }
                    }
                    else
                    {
                        //Can't find attribute 
                    }
                }
            }
            else
            {
                //Can't find xml_node_param 
            }
        }
        /// <summary>
        /// Writes the single save command word to the save register and returns the protocol's
        /// result as is; callers run it after a successful data write.
        /// </summary>
        protected ICmdResult SaveRegister(string s_dev_name, ServiceCfg service, CValue value, Protocol protocol)
        {
            ICmdResult result = null;
            ProtocolModBus protocolModBus = protocol as ProtocolModBus;
            ServiceModBusCfg serviceModbusCfg = service as ServiceModBusCfg;
            ushort[] dataToWrite = new ushort[] { SAVE_VALUE }; // Save Command 
            result = protocolModBus.Write(s_dev_name, serviceModbusCfg, SAVE_REGISTER_ADDRESS, dataToWrite);
            return result;
        }
        /// <summary>
        /// Writes a two-word block starting at the unlock register: the unlock value followed by 1.
        /// Subclasses call it before a write when m_IsUnlockRequired is 1.
        /// </summary>
        protected ICmdResult UnlockRegister(string s_dev_name, ServiceCfg service, CValue value, Protocol protocol)
        {
            ICmdResult result = null;
            ProtocolModBus protocolModBus = protocol as ProtocolModBus;
            ServiceModBusCfg serviceModbusCfg = service as ServiceModBusCfg;
            ushort[] dataToWrite = new ushort[] { UNLOCK_VALUE, 0x0001 }; // unlock command
            result = protocolModBus.Write(s_dev_name, serviceModbusCfg, UNLOCK_REGISTER_ADDRESS, dataToWrite);
            return result;
        }
    }

    public class DirisValueCommunicationConfigurationATySP : DirisValueATySPConfiguration
    {
        public DirisValueCommunicationConfigurationATySP(XElement xml_node_param)
            : base(xml_node_param)
        {
            // The content object created here is the one ReadServiceForced fills and returns
            // through ServiceValue.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentCommunicationATySP();
        }

        /// <summary>
        /// Left empty because the communication values are decoded only in ReadServiceForced,
        /// straight from the registers.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result = null;
            ushort[] data;
            ProtocolModBus protocolModBus = Protocol as ProtocolModBus;
            CSectionContentCommunicationATySP communication = m_serviceValue as CSectionContentCommunicationATySP;
            // The block is indexed up to register 19, so the configured Length has to be at least
            // 20.
            data = protocolModBus.ReadOperation(m_Address, m_Length);
            if (data != null)
            {
                communication.IPAddress = data[0] + "." + data[1] + "." + data[2] + "." + data[3];
                communication.GateWay = data[4] + "." + data[5] + "." + data[6] + "." + data[7];
                communication.SubnetMask = data[8] + "." + data[9] + "." + data[10] + "." + data[11];
                communication.DHCP = getDHCP(data[12]);
                // Registers 13, 14 and 18 are skipped, and the serial settings come from registers
                // 15 to 17.
                communication.BaudRate = getBaudRate(data[15]);
                communication.Parity = getParity(data[16]);
                communication.StopBit = getStopBit(data[17]);
                // The cast keeps only the low byte of the register.
                communication.DeviceAddress = (byte)data[19];
                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                // On a failed read the content object keeps whatever the last successful read put
                // into it.
                result = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            }
            return result;
        }

        private DHCP getDHCP(ushort val)
        {
            // Only 1 means enabled; 0 and any other value give Disabled.
            if (val == 1)
                return DHCP.Enabled;
            else
                return DHCP.Disabled;
        }

        private StopBits getStopBit(ushort val)
        {
            StopBits stopBits = StopBits.None;
            // Codes 1 and 2 map to one and two stop bits, and any other code yields StopBits.None.
            switch (val)
            {
                case 1:
                    stopBits = StopBits.One;
                    break;
                case 2:
                    stopBits = StopBits.Two;
                    break;
            }
            return stopBits;
        }

        private Parity getParity(ushort val)
        {
            Parity parity = Parity.None;
            // Codes 0 to 2 give None, Even and Odd, and unknown codes also fall back to None.
            switch (val)
            {
                case 0:
                    parity = Parity.None;
                    break;
                case 1:
                    parity = Parity.Even;
                    break;
                case 2:
                    parity = Parity.Odd;
                    break;
            }
            return parity;
        }

        private int getBaudRate(ushort val)
        {
            int baudRate = 0;
            // Codes 0, 1 and 2 give 2400, 4800 and 9600 baud, and any other code returns 0.
            switch (val)
            {
                case 0:
                    baudRate = 2400;
                    break;
                case 1:
                    baudRate = 4800;
                    break;
                case 2:
                    baudRate = 9600;
                    break;
            }
            return baudRate;
        }
    }
}
