/*
 * Reads the communication module's settings from four Modbus register blocks into the shared
 * CSectionContentCOMModuleB30 held in m_serviceValue, and writes them back. The constructor takes
 * the network and RS485 block addresses and lengths from XML attributes. ReadServiceForced reads
 * the protocol code at the base address, then the profile at the service config's start address,
 * then the network block, then the RS485 block. WriteServiceForced must get a successful
 * UnlockRegister first, then writes profile, network and RS485 blocks and a final fixed command
 * register. The protocol type is only read, never written, and each private mapping pair converts
 * device codes to enums and back.
 */
using System;
using System.Xml.Linq;
using Rennetix.Driver;
using Rennetix.Protocol;
using Rennetix.Services;


namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Reads and writes the communication module settings: protocol, profile, network settings and
    /// RS485 link, each from its own register block.
    /// </summary>
    public class DirisValueCOMModuleConfigurationB30 : DirisValueDirisMeterB30Configuration
    {
        /// <summary>
        /// XML attribute names for the network-settings block; the read and the write both use the
        /// address, but only the read uses the length.
        /// </summary>
        protected const string XML_ATTR_SGCONFIG_ADDRESS = "AddressSGConfig";
        protected const string XML_ATTR_SGCONFIG_LENGTH = "LengthSGConfig";
        /// <summary>
        /// XML attribute names for the RS485 block; as with the network block, only the read uses
        /// the length.
        /// </summary>
        protected const string XML_ATTR_RS485SETTING_ADDRESS = "AddressRS485Setting";
        protected const string XML_ATTR_RS485SETTING_LENGTH = "LengthRS485Setting";

        /// <summary>
        /// Block addresses and lengths come from XML attributes; a missing or unparsable attribute
        /// leaves them at 0.
        /// </summary>
        protected ushort m_SGConfigAddress;
        protected ushort m_SGConfigLength;
        protected ushort m_RS485SettingAddress;
        protected ushort m_RS485SettingLength;
        /// <summary>
        /// Devcie Value
        /// </summary>
        /// <param name="xml_node_param"></param>
        /// <returns></returns>
        public DirisValueCOMModuleConfigurationB30(XElement xml_node_param)
            : base(xml_node_param)
        {
            // The service value must stay a CSectionContentCOMModuleB30, because ReadServiceForced
            // casts m_serviceValue to that type without a check.
            m_protoValue = new Rennetix.ProtocolModBus.ModBusValueList();
            m_serviceValue = new CSectionContentCOMModuleB30();

            // With no XML node, all four block fields keep their default of 0.
            if (xml_node_param != null)
            {
                XAttribute attr;

                #region read and update the offsets of the configuration params
                
                attr = xml_node_param.Attribute(XML_ATTR_SGCONFIG_ADDRESS);
                if (attr != null)
                {
                    // TryParse sets the field to 0 when it fails, which includes negative values
                    // and anything above 65535.
                    if (!ushort.TryParse(attr.Value, out m_SGConfigAddress))
                    {
                    }
                }

                attr = xml_node_param.Attribute(XML_ATTR_SGCONFIG_LENGTH);
                if (attr != null)
                {
                    if (!ushort.TryParse(attr.Value, out m_SGConfigLength))
                    {
                    }
                }

                attr = xml_node_param.Attribute(XML_ATTR_RS485SETTING_ADDRESS);
                if (attr != null)
                {
                    if (!ushort.TryParse(attr.Value, out m_RS485SettingAddress))
                    {
                    }
                }

                attr = xml_node_param.Attribute(XML_ATTR_RS485SETTING_LENGTH);
                if (attr != null)
                {
                    if (!ushort.TryParse(attr.Value, out m_RS485SettingLength))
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
        /// Reads four blocks in a fixed order and fails as a whole if any one read fails; the
        /// fields already filled stay in the cached value.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result = null;
            // These direct casts throw InvalidCastException if Protocol is not a ProtocolModBus or
            // Cfg is not a ServiceModBusCfg.
            ProtocolModBus.ProtocolModBus protocol = (ProtocolModBus.ProtocolModBus)Protocol;
            ProtocolModBus.ServiceModBusCfg serviceCfg = (ProtocolModBus.ServiceModBusCfg)Cfg;
            CSectionContentCOMModuleB30 pContent = (CSectionContentCOMModuleB30)m_serviceValue;
            ushort[] aryResult;

            //Read Protocol Type configuration
            aryResult = protocol.ReadOperation(m_Address, m_Length, null);
            // The first block uses m_Address and m_Length from the base configuration, and only
            // its first register is decoded, as the protocol code.
            if (aryResult != null)
            {
                // Codes 0 to 4 map to distinct protocols, and any other code reads as Modbus; for
                // example 7 gives Modbus, the same as 0.
                pContent.ProtocolType = GetProtocolType(aryResult[0]);

                //Read Profile Value
                aryResult = protocol.ReadOperation(serviceCfg.StartAddress, serviceCfg.Len, null);
                // The profile block uses the service config's own start address and length, and
                // the code reads two registers from it: the type and then the selection.
                if (aryResult != null)
                {

                    pContent.ProfileType = GetProfileTypeFromWord(aryResult[0]);
                    pContent.ProfileSelected = GetProfileSelectedFromWord(aryResult[1]);

                    //Read SG Configuration
                    aryResult = protocol.ReadOperation(m_SGConfigAddress, m_SGConfigLength, null);

                    // The code below indexes registers 0 to 8, so m_SGConfigLength is expected to
                    // cover at least nine registers.
                    if (aryResult != null)
                    {
                        // The cast keeps only the low byte; for example 0x0102 becomes 2.
                        pContent.NodeAddress = (byte)aryResult[0];
                        // This uses the module's local baud table (codes 0 to 3), not the
                        // CommonConfigEnum table used for RS485 below.
                        pContent.BaudRate = GetBaudRate(aryResult[1]);
                        // Each address takes two registers, high byte first; for example 0xC0A8,
                        // 0x0001 gives 192.168.0.1.
                        pContent.IPAddress = ((aryResult[2] >> 8) + "." + (byte)aryResult[2] + "." + (aryResult[3] >> 8) + "." + (byte)aryResult[3]);
                        // Decoded the same way as the IP address, from registers 4 and 5; the
                        // gateway comes from registers 6 and 7.
                        pContent.SubnetMask = ((aryResult[4] >> 8) + "." + (byte)aryResult[4] + "." + (aryResult[5] >> 8) + "." + (byte)aryResult[5]);
                        pContent.GateWay = ((aryResult[6] >> 8) + "." + (byte)aryResult[6] + "." + (aryResult[7] >> 8) + "." + (byte)aryResult[7]);
                        // Only 1 means enabled; any other value reads as disabled.
                        pContent.DHCP = aryResult[8] == 1 ? DHCP.Enable : DHCP.Disable;

                        // The RS485 block is read only after all three earlier blocks succeed, and
                        // registers 0 to 2 hold baud rate, stop bits and parity.
                        aryResult = protocol.ReadOperation(m_RS485SettingAddress, m_RS485SettingLength, null);

                        if (aryResult != null)
                        {
                            // Decoded with the shared CommonConfigEnum helpers, which
                            // WriteServiceForced mirrors with the matching
                            // GetSuitable...ValueforEnum calls.
                            pContent.BaudRateRS485 = CommonConfigEnum.GetBaudRate(aryResult[0]);
                            pContent.StopBitRS485 = CommonConfigEnum.GetNMStopBit(aryResult[1]);
                            pContent.ParityRS485 = CommonConfigEnum.GetParity(aryResult[2]);

                            //Return result
                            result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                        }
                        else
                        {
                            //Return result
                            result = new CmdResult(s_dev_name, Cfg.ServiceName, ResultCode.EXE_ERROR, string.Format("Unable to read the data"));
                        }
                    }
                    else
                    {
                        //Return result
                        result = new CmdResult(s_dev_name, Cfg.ServiceName, ResultCode.EXE_ERROR, string.Format("Unable to read the data"));
                    }
                }
                else
                {
                    //Return result
                    result = new CmdResult(s_dev_name, Cfg.ServiceName, ResultCode.EXE_ERROR, string.Format("Unable to read the data"));
                }
            }
            else
            {
                //Return result
                result = new CmdResult(s_dev_name, Cfg.ServiceName, ResultCode.EXE_ERROR, string.Format("Unable to read the data"));
            }

            // Every branch above assigns a result, so a non-null result comes back on each path.
            return result;
        }
        /// <summary>
        /// Maps the protocol register to an enum. There is no reverse mapping, because
        /// WriteServiceForced does not write the protocol type.
        /// </summary>
        COMModuleProtocolType GetProtocolType(ushort value)
        {
            COMModuleProtocolType retVal = COMModuleProtocolType.Modbus;
            switch (value)
            {
                case 0:
                    retVal = COMModuleProtocolType.Modbus;
                    break;
                case 1:
                    retVal = COMModuleProtocolType.BACnetIPV4;
                    break;
                case 2:
                    retVal = COMModuleProtocolType.BACnetMSTP;
                    break;
                case 3:
                    retVal = COMModuleProtocolType.Modbus232;
                    break;
                case 4:
                    retVal = COMModuleProtocolType.Modbus485;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Register 1 means Custom and 0 means Gasoline; unknown values fall back to Custom.
        /// </summary>
        COMModuleProfile GetProfileSelectedFromWord(ushort value)
        {
            // Starting from Custom makes it the value for any code other than 0 or 1.
            COMModuleProfile retVal = COMModuleProfile.Custom;
            switch (value)
            {
                case 1:
                    retVal = COMModuleProfile.Custom;
                    break;
                case 0:
                    retVal = COMModuleProfile.Gasoline;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Unknown register values fall back to EnergyEfficiency, the same default
        /// GetWordFromProfileType writes.
        /// </summary>
        COMModuleProfileType GetProfileTypeFromWord(ushort value)
        {
            // Code 0 is AccountingEnergy, so the fallback differs from the result for 0; for
            // example 9 gives EnergyEfficiency.
            COMModuleProfileType retVal = COMModuleProfileType.EnergyEfficiency;
            switch (value)
            {
                case 0:
                    retVal = COMModuleProfileType.AccountingEnergy;
                    break;
                case 1:
                    retVal = COMModuleProfileType.EnergyEfficiency;
                    break;
                case 2:
                    retVal = COMModuleProfileType.CO2Records;
                    break;
                case 3:
                    retVal = COMModuleProfileType.ImperialUnits;
                    break;
                case 4:
                    retVal = COMModuleProfileType.Cost;
                    break;
                case 5:
                    retVal = COMModuleProfileType.PowerQuality;
                    break;
            }
            return retVal;
        }

       
        /// <summary>
        /// Module baud code 0 to 3; unknown codes read as 38400, matching the write default of 2.
        /// </summary>
        static BaudRate GetBaudRate(ushort regVal)
        {
            // For example code 3 gives 76800, and code 5 falls through to the 38400 default.
            BaudRate baud = BaudRate.BaudRate38400;
            switch (regVal)
            {
                case 0:
                    baud = BaudRate.BaudRate9600;
                    break;
                case 1:
                    baud = BaudRate.BaudRate19200;
                    break;
                case 2:
                    baud = BaudRate.BaudRate38400;
                    break;
                case 3:
                    baud = BaudRate.BaudRate76800;
                    break;
            }
            return baud;
        }

        /// <summary>
        /// Writes profile, then network settings, then RS485, stopping at the first failure, and
        /// ends with a command register write; no SaveRegister call is made here.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Rennetix.Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            // Callers must pass a ProtocolModBus; with "as", any other protocol gives null here
            // and the first Write call then throws.
            ProtocolModBus.ProtocolModBus mbProtocol = protocol as ProtocolModBus.ProtocolModBus;
            ushort[] aryResult;
            ushort[] temp;
            // serviceCfg is also used in the PARAM_EXCEPTION branch, so a ServiceModBusCfg is
            // needed even when the value has the wrong type.
            ProtocolModBus.ServiceModBusCfg serviceCfg = service as ProtocolModBus.ServiceModBusCfg;
            CSectionContentCOMModuleB30 pContent = value as CSectionContentCOMModuleB30;

            // A value of any type other than CSectionContentCOMModuleB30 ends the write at once
            // with PARAM_EXCEPTION.
            if (pContent != null)
            {
                // If unlocking fails, its own result is returned unchanged, because the check
                // below has no else branch.
                result = UnlockRegister(s_dev_name, service, value, protocol);
                if (result != null && result.Success)
                {
                    aryResult = new ushort[2];
                    // These use the reverse tables of GetProfileTypeFromWord and
                    // GetProfileSelectedFromWord, so a value read and written back keeps the same
                    // codes.
                    aryResult[0] = GetWordFromProfileType(pContent.ProfileType);
                    aryResult[1] = GetWordFromProfileSelected(pContent.ProfileSelected);
                    // Always two registers, whatever serviceCfg.Len says.
                    result = mbProtocol.Write(s_dev_name, serviceCfg, serviceCfg.StartAddress, aryResult);

                    // Only a failed profile write is replaced by PARAM_EXCEPTION; when a later
                    // block fails, the failing Write result itself is returned.
                    if (result != null && result.Success)
                    {
                        // Layout mirrors the read: node, baud, IP, mask, gateway as two words
                        // each, then DHCP.
                        aryResult = new ushort[9];
                        // The node address widens from byte to ushort, so a value read with only
                        // its low byte kept is written back as that byte.
                        aryResult[0] = pContent.NodeAddress;
                        // Local baud table; for example BaudRate76800 becomes 3, and any enum not
                        // listed becomes 2.
                        aryResult[1] = GetBaudRateValueforEnum(pContent.BaudRate);
                        // The helper result is indexed at 0 and 1 for the high and low words,
                        // matching the decoding in ReadServiceForced.
                        temp =  DirisValueCommonUtilityFunctions.GetTwoWordsFromIPAddresString(pContent.IPAddress);
                        aryResult[2] = temp[0];
                        aryResult[3] = temp[1];
                        temp = DirisValueCommonUtilityFunctions.GetTwoWordsFromIPAddresString(pContent.SubnetMask);
                        aryResult[4] = temp[0];
                        aryResult[5] = temp[1];
                        temp = DirisValueCommonUtilityFunctions.GetTwoWordsFromIPAddresString(pContent.GateWay);
                        aryResult[6] = temp[0];
                        aryResult[7] = temp[1];
                        // Enable writes 1 and every other state writes 0, matching the read, where
                        // only 1 means enabled.
                        aryResult[8] = pContent.DHCP == DHCP.Enable ? (ushort)1 : (ushort)0;

                        // The nine words go to m_SGConfigAddress; m_SGConfigLength is not used for
                        // writing.
                        result = mbProtocol.Write(s_dev_name, serviceCfg, m_SGConfigAddress, aryResult);

                        if (result != null && result.Success)
                        {
                            // Three registers in the same order the read decodes them: baud rate,
                            // stop bits, parity.
                            aryResult = new ushort[3];

                            aryResult[0] = CommonConfigEnum.GetSuitableBaudRateValueforEnum(pContent.BaudRateRS485);
                            aryResult[1] = CommonConfigEnum.GetSuitableStopBitValueforEnum(pContent.StopBitRS485);
                            aryResult[2] = CommonConfigEnum.GetSuitableParityValueforEnum(pContent.ParityRS485);

                            // This is attempted only after the network block succeeds; a failure
                            // here skips the command write and returns this result.
                            result = mbProtocol.Write(s_dev_name, serviceCfg, m_RS485SettingAddress, aryResult);

                            if (result != null && result.Success)
                            {
                                // Issued only after every settings block was written successfully;
                                // the value and the address are fixed in code, not taken from XML.
                                ushort[] resetValue = new ushort[1];
                                resetValue[0] = 0xA1;
                                ushort resetAddress = 9552;
                                // The method returns the result of this command write, not the
                                // result of the RS485 write.
                                result = mbProtocol.Write(s_dev_name, serviceCfg, resetAddress, resetValue);
                            }
                        }
                    }
                    else
                    {
                        //Return result
                        result = new CmdResult(s_dev_name, serviceCfg.ServiceName, ResultCode.PARAM_EXCEPTION);
                    }
                }
            }
            else
            {
                //Return result
                result = new CmdResult(s_dev_name, serviceCfg.ServiceName, ResultCode.PARAM_EXCEPTION);
            }
            // result is null only when UnlockRegister itself returns null.
            return result;
        }

        /// <summary>
        /// Reverse of GetProfileSelectedFromWord: Custom gives 1, Gasoline gives 0, and any other
        /// enum value defaults to 1.
        /// </summary>
        ushort GetWordFromProfileSelected(COMModuleProfile comModuleProfile)
        {
            ushort retVal = 1;
            switch (comModuleProfile)
            {
                case COMModuleProfile.Custom:
                    retVal = 1;
                    break;
                case COMModuleProfile.Gasoline:
                    retVal = 0;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Reverse of GetProfileTypeFromWord, codes 0 to 5, with any unlisted enum value written as
        /// 1.
        /// </summary>
        ushort GetWordFromProfileType(COMModuleProfileType comModuleProfileType){
            ushort retVal = 1;
            switch (comModuleProfileType)
            {
                case COMModuleProfileType.AccountingEnergy:
                    retVal = 0;
                    break;
                case COMModuleProfileType.EnergyEfficiency:
                    retVal = 1;
                    break;
                case COMModuleProfileType.CO2Records:
                    retVal = 2;
                    break;
                case COMModuleProfileType.ImperialUnits:
                    retVal = 3;
                    break;
                case COMModuleProfileType.Cost:
                    retVal = 4;
                    break;
                case COMModuleProfileType.PowerQuality:
                    retVal = 5;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Reverse of GetBaudRate: 9600 to 76800 map to 0 to 3, and any other rate is written as 2.
        /// </summary>
        static ushort GetBaudRateValueforEnum(BaudRate baudRate)
        {
            ushort value = 2;
            switch (baudRate)
            {
                case BaudRate.BaudRate9600:
                    value = 0;
                    break;
                case BaudRate.BaudRate19200:
                    value = 1;
                    break;
                case BaudRate.BaudRate38400:
                    value = 2;
                    break;
                case BaudRate.BaudRate76800:
                    value = 3;
                    break;
            }
            return value;
        }
    }
}
