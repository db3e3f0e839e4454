/*
 * Reads and writes a Modbus device's serial communication settings, which live in two register
 * areas. A main block at m_Address holds baud rate, stop bit and parity, and a separate
 * slave-address area has its location and size taken from the XML node. ReadServiceForced reads
 * both areas into the cached communication section. WriteServiceForced changes only the slave
 * address, with an unlock before and a save after the write.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueCommunicationConfigurationIO10 : DirisValueDirisMeterB30Configuration
    {
        /// <summary>
        /// xml tag names
        /// </summary>       
        protected const string XML_ATTR_SLAVE_ADDRESS = "AddressSlave";
        protected const string XML_ATTR_SLAVE_LENGTH = "LengthSlave";

        /// <summary>
        /// protected memeber variable
        /// </summary>
        protected ushort m_SlaveAddress;
        /// <summary>
        /// Both values come from AddressSlave and LengthSlave; a missing or unparsable attribute
        /// leaves the value 0.
        /// </summary>
        protected ushort m_SlaveLength;     
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xml_node_param">xml node reference</param>
        public DirisValueCommunicationConfigurationIO10(XElement xml_node_param)
            : base(xml_node_param)
        {
            // Set after the base constructor runs, so these containers take precedence.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentCommunicationB30();
            if (null != xml_node_param)
            {
                //slave addrs
                XAttribute xattr = xml_node_param.Attribute(XML_ATTR_SLAVE_ADDRESS);
                if (null != xattr)
                {
                    if (false == UInt16.TryParse(xattr.Value, out m_SlaveAddress))
                    {
                        //parsing failed
                    }
                }
                else
                {

                }
                //slave length
                xattr = xml_node_param.Attribute(XML_ATTR_SLAVE_LENGTH);
                if (null != xattr)
                {
                    if (false == UInt16.TryParse(xattr.Value, out m_SlaveLength))
                    {
                        //parsing failed
                    }
                }
                else
                {

                }
            }
        }

        /// <summary>
        /// Empty override; the section is filled only by ReadServiceForced.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
        }
        /// <summary>
        /// Make the reading of the service on the device 
        /// </summary>
        /// <param name="s_dev_name">point to point communication device name single straigth connection between device and MG10</param>      
        /// <param name="param">pointer to memento</param>
        /// <returns>CmdResult</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result = null;
            ushort[] values;
            ProtocolModBus.ProtocolModBus ProtocolModBus = base.Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentCommunicationB30 servcieVal = m_serviceValue as CSectionContentCommunicationB30;
            // The main block must hold at least three words: baud rate, stop bit and parity in
            // that order, each converted to an enum by CommonConfigEnum.
            values = ProtocolModBus.ReadOperation(m_Address, m_Length, null);
            if (null != values)
            {
                servcieVal.CommunicationBaudRate = CommonConfigEnum.GetBaudRate(values[0]);
                servcieVal.CommunicationStopBit = CommonConfigEnum.GetNMStopBit(values[1]);
                servcieVal.CommunicationParity = CommonConfigEnum.GetParity(values[2]);

                // A failed slave read leaves CommunicationSlaveAddress at its earlier value, and
                // the call still reports success. Only a failed main read gives ErrorAccess.
                values = ProtocolModBus.ReadOperation(m_SlaveAddress, m_SlaveLength, null);
                if (null != values)
                {
                    // Only the low 8 bits of the first word are kept; for example, 0x0105 becomes
                    // 5.
                    servcieVal.CommunicationSlaveAddress = (byte)values[0];
                }

                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                result = new CmdResult(s_dev_name, Cfg.ServiceName, CmdResult.ResultCode.ErrorAccess,
                                             string.Format("Error ReadHoldingRegisters for slave"));
            }

            return result;
        }

        /// <summary>
        /// Make the writing of the service on the device 
        /// </summary>
        /// <param name="s_dev_name">point to point communication device name single straigth connection between device and MG10</param>     
        /// <param name="service">service configuration object</param>
        /// <param name="value">pointer to CValue</param> 
        /// <param name="protocol">pointer to interface for protocol</param>
        /// <returns>CmdResult</returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {

            ICmdResult result = null;
            ushort[] values;
            ProtocolModBus.ProtocolModBus ProtocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg moduleService = service as ServiceModBusCfg;
            // Only a CSectionContentCommunicationB30 is accepted; anything else returns
            // InvalidParameter.
            CSectionContentCommunicationB30 servcieVal = value as CSectionContentCommunicationB30;
            //update the value
            if (null != servcieVal)
            {
                //unlock
                result = UnlockRegister(s_dev_name, service, value, protocol);
                // A failed unlock is reported as InvalidParameter rather than as the unlock's own
                // result.
                if (null != result && result.Success)
                {
                    // Only the slave address is sent, as a single word at m_SlaveAddress. The baud
                    // rate, stop bit and parity in the passed value are not written.
                    values = new UInt16[1];
                    values[0] = servcieVal.CommunicationSlaveAddress;

                    result = ProtocolModBus.Write(s_dev_name, moduleService, m_SlaveAddress, values);
                    if (null != result && result.Success)
                    {
                        result = SaveRegister(s_dev_name, moduleService, value, protocol);
                        // Cache is updated only when the save succeeded; otherwise the save
                        // result is returned.
                        if (null != result && result.Success)
                        {
                            // The cache now holds the caller's object itself, not a copy.
                            m_serviceValue = servcieVal;

                            result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                        }
                    }
                    else
                    {
                        // A failed write also maps to InvalidParameter, while a failed save
                        // returns the save's own result.
                        result = new CmdResult(s_dev_name, moduleService.ServiceName,
                                               CmdResult.ResultCode.InvalidParameter, null);
                    }
                }
                else
                {
                    result = new CmdResult(s_dev_name, moduleService.ServiceName,
                                               CmdResult.ResultCode.InvalidParameter, null);
                }
            }
            else
            {
                result = new CmdResult(s_dev_name, moduleService.ServiceName, CmdResult.ResultCode.InvalidParameter, null);
            }
            return result;
        }
    }
}
