/*
 * Reads and writes the meter's own communication link as a CSectionContentCommunicationB30 kept in
 * m_serviceValue. The constructor loads the slave, mode and RF block addresses and lengths from
 * XML, and the serial block uses the base m_Address and m_Length. Reading starts with the mode
 * block; only a failure there fails the call, and the serial, slave and RF reads are each
 * attempted depending on earlier results. Writing unlocks, writes the slave address, then writes
 * either the serial block or the RF block depending on the mode, saves, and caches the written
 * value. All failures during the write are reported as PARAM_EXCEPTION.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Rennetix.Driver;
using Rennetix.Protocol;
using Rennetix.Services;



namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Reads and writes the meter's own link: slave address, serial mode (serial or wireless),
    /// serial parameters and radio channel and sub-network.
    /// </summary>
    public class DirisValueCommunicationConfigurationB30 : DirisValueDirisMeterB30Configuration
    {
        /// <summary>
        /// XML attribute names for the slave-address and mode blocks.
        /// </summary>
        protected const string XML_ATTR_SLAVE_ADDRESS = "AddressSlave";
        protected const string XML_ATTR_SLAVE_LENGTH = "LengthSlave";
        protected const string XML_ATTR_MODE_ADDRESS = "AddressMode";
        protected const string XML_ATTR_MODE_LENGTH = "LengthMode";
        /// <summary>
        /// XML attribute names for the radio block, which holds the channel and the sub-network.
        /// </summary>
        protected const string XML_ATTR_RF_ADDRESS = "AddressRF";
        protected const string XML_ATTR_RF_LENGTH = "LengthRF";

        /// <summary>
        /// Each of these stays 0 when its attribute is missing or unparsable, or when no XML node
        /// is given.
        /// </summary>
        protected ushort m_SlaveAddress;
        protected ushort m_SlaveLength;
        protected ushort m_ModeAddress;
        protected ushort m_ModeLength;
        protected ushort m_RFAddress;
        protected ushort m_RFLength;

        /// <summary>
        /// Devcie Value
        /// </summary>
        /// <param name="xml_node_param"></param>
        /// <returns></returns>
        public DirisValueCommunicationConfigurationB30(XElement xml_node_param)
            : base(xml_node_param)
        {
            // ReadServiceForced casts m_serviceValue to CSectionContentCommunicationB30, so this
            // type must be kept.
            m_protoValue = new Rennetix.ProtocolModBus.ModBusValueList();
            m_serviceValue = new CSectionContentCommunicationB30();

            // Without a node, every block field stays 0.
            if (xml_node_param != null)
            {
                XAttribute attr;

                #region read and update the offsets of the configuration params
                
                attr = xml_node_param.Attribute(XML_ATTR_SLAVE_ADDRESS);
                if (attr != null)
                {
                    // A failed TryParse sets the field to 0; values above 65535 fail as well.
                    if (!ushort.TryParse(attr.Value, out m_SlaveAddress))
                    {
                    }
                }

                attr = xml_node_param.Attribute(XML_ATTR_SLAVE_LENGTH);
                if (attr != null)
                {
                    if (!ushort.TryParse(attr.Value, out m_SlaveLength))
                    {
                    }
                }

                attr = xml_node_param.Attribute(XML_ATTR_MODE_ADDRESS);
                if (attr != null)
                {
                    if (!ushort.TryParse(attr.Value, out m_ModeAddress))
                    {
                    }
                }

                attr = xml_node_param.Attribute(XML_ATTR_MODE_LENGTH);
                if (attr != null)
                {
                    if (!ushort.TryParse(attr.Value, out m_ModeLength))
                    {
                    }
                }

                attr = xml_node_param.Attribute(XML_ATTR_RF_ADDRESS);
                if (attr != null)
                {
                    if (!ushort.TryParse(attr.Value, out m_RFAddress))
                    {
                    }
                }

                attr = xml_node_param.Attribute(XML_ATTR_RF_LENGTH);
                if (attr != null)
                {
                    if (!ushort.TryParse(attr.Value, out m_RFLength))
                    {
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Update Service Value
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {

        }

        
        /// <summary>
        /// Only the mode read is required. The serial, slave and RF reads may fail without error,
        /// and in that case the previous values are kept while OK is still returned.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result = null;
            // Throws InvalidCastException when Protocol is not a ProtocolModBus.
            ProtocolModBus.ProtocolModBus protocol = (ProtocolModBus.ProtocolModBus)Protocol;
            CSectionContentCommunicationB30 pContent = (CSectionContentCommunicationB30)m_serviceValue;
            ushort[] aryResult;

            //Read Communicaiton Mode
            aryResult = protocol.ReadOperation(m_ModeAddress, m_ModeLength, null);
            // If the mode read fails, nothing else is read and the call reports EXE_ERROR.
            if (aryResult != null)
            {
                // Only 1 means wireless; any other value means serial.
                pContent.CommunicationMode = aryResult[0] == 1 ? CommunicationType.Wireless : CommunicationType.Serial;

                //Read Configuration value
                aryResult = protocol.ReadOperation(m_Address, m_Length, null);
                // Registers 0 to 2 of the base block are baud rate, stop bits and parity; if this
                // read fails, the slave-address read is skipped too.
                if (aryResult != null)
                {
                    pContent.CommunicationBaudRate = CommonConfigEnum.GetBaudRate(aryResult[0]);
                    pContent.CommunicationStopBit = CommonConfigEnum.GetNMStopBit(aryResult[1]);
                    pContent.CommunicationParity = CommonConfigEnum.GetParity(aryResult[2]);
                    //Read SlaveAddress
                    aryResult = protocol.ReadOperation(m_SlaveAddress, m_SlaveLength, null);
                    // The slave read runs only after the serial read succeeds, and only its first
                    // register is used.
                    if (aryResult != null)
                    {
                        // Only the low byte is kept; for example 0x0110 becomes 16.
                        pContent.CommunicationSlaveAddress = (byte)aryResult[0];

                    }
                }

                //Read RF Configuration
                aryResult = protocol.ReadOperation(m_RFAddress, m_RFLength, null);

                // The RF read is attempted even when the serial reads failed, and it needs at
                // least two registers: channel, then sub-network.
                if (aryResult != null)
                {
                    // The channel choice list is filled only when the RF read succeeds, so after a
                    // failed RF read it keeps whatever it held before.
                    pContent.AvailableChannelSelected = GetAvailableChannelSelected();
                    pContent.ChannelSelected = aryResult[0];
                    pContent.SubNetwork = aryResult[1];
                }

                //Return result
                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                //Return result
                result = new CmdResult(s_dev_name, Cfg.ServiceName, ResultCode.EXE_ERROR, string.Format("Unable to read the data"));
            }

            // result is assigned on both paths, so it is never null here.
            return result;
        }

        /// <summary>
        /// Fixed list of radio channels offered for selection; the device's current channel is not
        /// checked against it.
        /// </summary>
        List<int> GetAvailableChannelSelected()
        {
            // A new list is built on each call, so callers can change it without affecting later
            // reads.
            List<int> retVal = new List<int>();
            retVal.Add(420);
            retVal.Add(436);
            retVal.Add(452);
            retVal.Add(472);
            retVal.Add(488);
            retVal.Add(504);
            retVal.Add(534);
            retVal.Add(539);


            return retVal;
        }

        /// <summary>
        /// Writes the slave address, then only the block for the chosen mode, then saves; any
        /// earlier failure reports PARAM_EXCEPTION.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Rennetix.Protocol.Protocol protocol)
        {
            // This method returns no success result other than the one built after a successful
            // save.
            ICmdResult result = null;
            // "as" gives null for a protocol other than a ProtocolModBus, and the first Write then
            // throws.
            ProtocolModBus.ProtocolModBus mbProtocol = protocol as ProtocolModBus.ProtocolModBus;
            ushort[] aryResult;
            // The failure branches read serviceCfg.ServiceName, so a ServiceModBusCfg is needed
            // even when the value has the wrong type.
            ProtocolModBus.ServiceModBusCfg serviceCfg = service as ProtocolModBus.ServiceModBusCfg;
            CSectionContentCommunicationB30 pContent = value as CSectionContentCommunicationB30;

            if (pContent != null)
            {
                // Unlocking must succeed before any register is written; otherwise the result is
                // PARAM_EXCEPTION.
                result = UnlockRegister(s_dev_name, service, value, protocol);
                if (result != null && result.Success)
                {
                    // The slave address is written whatever the mode is, and before the
                    // mode-specific block.
                    aryResult = new ushort[1];
                    aryResult[0] = pContent.CommunicationSlaveAddress;
                    result = mbProtocol.Write(s_dev_name, serviceCfg, m_SlaveAddress, aryResult);

                    if (result != null && result.Success)
                    {
                        // Only the block for the current mode is written, so the settings of the
                        // other mode stay as they are on the device.
                        if (pContent.CommunicationMode == CommunicationType.Serial)
                        {
                            aryResult = new ushort[3];
                            aryResult[0] = CommonConfigEnum.GetSuitableBaudRateValueforEnum(pContent.CommunicationBaudRate);
                            aryResult[1] = CommonConfigEnum.GetSuitableStopBitValueforEnum(pContent.CommunicationStopBit);
                            aryResult[2] = CommonConfigEnum.GetSuitableParityValueforEnum(pContent.CommunicationParity);
                            // The serial block uses the base m_Address, and its layout mirrors the
                            // read.
                            result = mbProtocol.Write(s_dev_name, serviceCfg, m_Address, aryResult);
                        }
                        else if (pContent.CommunicationMode == CommunicationType.Wireless)
                        {
                            aryResult = new ushort[2];
                            // The casts truncate values above 65535 without warning.
                            aryResult[0] = (ushort)pContent.ChannelSelected;
                            aryResult[1] = (ushort)pContent.SubNetwork;
                            // The RF block is written at m_RFAddress, channel first and then
                            // sub-network, as it is read.
                            result = mbProtocol.Write(s_dev_name, serviceCfg, m_RFAddress, aryResult);
                        }

                        // If the mode is neither Serial nor Wireless, the successful slave-address
                        // result reaches this check and saving still runs; the value is cached
                        // even when the save fails.
                        if (result != null && result.Success)
                        {
                            // OK is reported only when saving succeeds.
                            result = SaveRegister(s_dev_name, serviceCfg, value, protocol);
                            // The written value becomes the cached service value without reading
                            // it back.
                            m_serviceValue = pContent;
                            //Return result
                            if (result != null && result.Success)
                                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                            else
                                result = new CmdResult(s_dev_name, serviceCfg.ServiceName, ResultCode.PARAM_EXCEPTION);
                        }
                        else
                        {
                            //Return result
                            result = new CmdResult(s_dev_name, serviceCfg.ServiceName, ResultCode.PARAM_EXCEPTION);
                        }
                    }
                    else
                    {
                        //Return result
                        result = new CmdResult(s_dev_name, serviceCfg.ServiceName, ResultCode.PARAM_EXCEPTION);
                    }
                }
                else
                {
                    //Return result
                    result = new CmdResult(s_dev_name, serviceCfg.ServiceName, ResultCode.PARAM_EXCEPTION);
                }
            }
            else
            {
                //Return result
                result = new CmdResult(s_dev_name, serviceCfg.ServiceName, ResultCode.PARAM_EXCEPTION);
            }
            // Every branch replaces a failure with a new PARAM_EXCEPTION result, so callers do not
            // see the original protocol error.
            return result;
        }
    }
}
