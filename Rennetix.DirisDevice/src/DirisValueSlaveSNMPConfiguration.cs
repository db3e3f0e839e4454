/*
 * Reads and writes the slave SNMP settings as one Modbus block at m_Address, plus read and write
 * password spans whose addresses and lengths come from XML attributes. The block holds activation,
 * five 8-word community strings, authentication and privacy protocol words, read and write user
 * names, the trap setup, two trap hosts as IPv4 words plus ports, and a two-word report frequency.
 * Passwords are set empty on read. A write runs unlock, block write, save, read-password write,
 * write-password write and a second save, in that order, and stops at the first failure with code
 * -2.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueSlaveSNMPConfiguration : DirisValueDirisMeterB30Configuration
    {
        #region Members
        /// <summary>
        /// Attribute names for the two password spans. The constructor parses each one into the
        /// matching field below.
        /// </summary>
        protected const string XML_ATTR_READ_PASSWORD_ADDRESS = "ReadPasswordAddress";
        protected const string XML_ATTR_READ_PASSWORD_LENGTH = "ReadPasswordLength";

        protected const string XML_ATTR_WRITE_PASSWORD_ADDRESS = "WritePasswordAddress";
        protected const string XML_ATTR_WRITE_PASSWORD_LENGTH = "WritePasswordLength";

        #endregion Members

        #region Protected Members
        /// <summary>
        /// Password spans read from XML. Each stays 0 when its attribute is missing or does not
        /// parse as a ushort.
        /// </summary>
        protected ushort m_ReadPassworrdAddress;
        protected ushort m_ReadPasswordLength;
        protected ushort m_WritePasswordAddress;
        protected ushort m_WritePasswordLength;
        #endregion Protected Members

        #region Constructor
        /// <summary>
        /// Installs the SNMP section type that both ReadServiceForced and WriteServiceForced cast
        /// to.
        /// </summary>
        public DirisValueSlaveSNMPConfiguration(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentSlaveSNMP();
            if (xml_node_param != null)
            {
                XAttribute xml_attr = xml_node_param.Attribute(XML_ATTR_READ_PASSWORD_ADDRESS);
                if (xml_attr != null)
                {
                    UInt16.TryParse(xml_attr.Value, out m_ReadPassworrdAddress);
                }

                xml_attr = xml_node_param.Attribute(XML_ATTR_READ_PASSWORD_LENGTH);
                if (xml_attr != null)
                {
                    UInt16.TryParse(xml_attr.Value, out m_ReadPasswordLength);
                }

                xml_attr = xml_node_param.Attribute(XML_ATTR_WRITE_PASSWORD_ADDRESS);
                if (xml_attr != null)
                {
                    UInt16.TryParse(xml_attr.Value, out m_WritePasswordAddress);
                }

                xml_attr = xml_node_param.Attribute(XML_ATTR_WRITE_PASSWORD_LENGTH);
                if (xml_attr != null)
                {
                    UInt16.TryParse(xml_attr.Value, out m_WritePasswordLength);
                }
            }
        }
        #endregion Constructor

        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        #region IValue Members

        #region IValue Read/write

        /// <summary>
        /// Decodes the block into the cached section in place, so regs must hold at least 84 words.
        /// A null read returns code -4 and leaves the cache as it was. The community strings sit in
        /// 8-word slots at 1, 9, 17, 25 and 33, the read user at 43 and the write user at 59. Words
        /// 51–58 and 67–74 are not read by this method.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmdResult;
            ProtocolModBus.ProtocolModBus proto = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentSlaveSNMP sectioncontent = m_serviceValue as CSectionContentSlaveSNMP;
            ushort[] regs = proto.ReadOperation(m_Address,m_Length);

            if (regs != null)
            {
                // Enum words are converted by CommonConfigEnum helpers. The matching Set helpers
                // in WriteServiceForced must produce the same word values for a write to read back
                // unchanged.
                sectioncontent.Activation = CommonConfigEnum.GetSNMPActivation(regs[0]);
                ushort[] actualRegValues = new ushort[8];
                Array.Copy(regs, 1, actualRegValues, 0, 8);
                sectioncontent.CommunityReadV1 = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(actualRegValues);
                actualRegValues = new ushort[8];
                Array.Copy(regs, 9, actualRegValues, 0, 8);
                sectioncontent.CommunityWriteV1 = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(actualRegValues);
                actualRegValues = new ushort[8];
                Array.Copy(regs, 17, actualRegValues, 0, 8);
                sectioncontent.CommunityTrapV1 = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(actualRegValues);
                actualRegValues = new ushort[8];
                Array.Copy(regs, 25, actualRegValues, 0, 8);
                sectioncontent.CommunityReadV2 = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(actualRegValues);
                actualRegValues = new ushort[8];
                Array.Copy(regs, 33, actualRegValues, 0, 8);
                sectioncontent.CommunityWriteV2 = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(actualRegValues);
                sectioncontent.AuthenticationProtocol = CommonConfigEnum.GetSNMPAuthenticationProtocol(regs[41]);
                sectioncontent.PrivacyProtocol = CommonConfigEnum.GetSNMPPrivacyProtocol(regs[42]);
                actualRegValues = new ushort[8];
                Array.Copy(regs, 43, actualRegValues, 0, 8);
                sectioncontent.ReadUser = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(actualRegValues);
                sectioncontent.ReadPassword = string.Empty;
                actualRegValues = new ushort[8];
                Array.Copy(regs, 59, actualRegValues, 0, 8);
                sectioncontent.WriteUser = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(actualRegValues);
                sectioncontent.WritePassword = string.Empty;
                sectioncontent.TrapConfiguration = CommonConfigEnum.GetSNMPTrapConfiguration(regs[75]);
                sectioncontent.TrapHost1IP = (regs[76] >> 8) + "." + ((byte)regs[76]) + "." + (regs[77] >> 8) + "." + ((byte)regs[77]);
                sectioncontent.TrapHost1Port = regs[78];
                sectioncontent.TrapHost2IP = (regs[79] >> 8) + "." + ((byte)regs[79]) + "." + (regs[80] >> 8) + "." + ((byte)regs[80]);
                sectioncontent.TrapHost2Port = regs[81];
                // The frequency is two words joined by TwoWordsModBusValue and read as an int, the
                // reverse of GetWordsFromTwoWordsValue on write.
                TwoWordsModBusValue twoWordsValue = new TwoWordsModBusValue(regs[82], regs[83]);
                sectioncontent.TrapReportFrequency = twoWordsValue.IntValue;
                cmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                cmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            }
            return cmdResult;
        }

        /// <summary>
        /// The block buffer is m_Length words, so m_Length must be at least 84 for indexes 0–83 to
        /// exist. Words not set here, such as 51–58 and 67–74, are sent as 0.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Rennetix.Protocol.Protocol protocol)
        {
            ICmdResult cmdResult = null;
            ProtocolModBus.ProtocolModBus proto = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModbusCfg = service as ServiceModBusCfg;
            CSectionContentSlaveSNMP sectioncontent = value as CSectionContentSlaveSNMP;
            if (sectioncontent != null)
            {
                cmdResult = UnlockRegister(s_dev_name, service, value, protocol);
                if (cmdResult != null && cmdResult.Success)
                {
                    ushort[] writeValuesRegs = new ushort[m_Length];

                    // The slot offsets below must match ReadServiceForced exactly. A shifted
                    // offset writes a value that reads back into a different field.
                    writeValuesRegs[0] = CommonConfigEnum.SetSNMPActivation(sectioncontent.Activation);

                    ushort[] dataRegs = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(sectioncontent.CommunityReadV1, 8);
                    Array.Copy(dataRegs, 0, writeValuesRegs, 1, 8);
                    dataRegs = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(sectioncontent.CommunityWriteV1, 8);
                    Array.Copy(dataRegs, 0, writeValuesRegs, 9, 8);
                    dataRegs = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(sectioncontent.CommunityTrapV1, 8);
                    Array.Copy(dataRegs, 0, writeValuesRegs, 17, 8);
                    dataRegs = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(sectioncontent.CommunityReadV2, 8);
                    Array.Copy(dataRegs, 0, writeValuesRegs, 25, 8);
                    dataRegs = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(sectioncontent.CommunityWriteV2, 8);
                    Array.Copy(dataRegs, 0, writeValuesRegs, 33, 8);
                    writeValuesRegs[41] = CommonConfigEnum.SetSNMPAuthenticationProtocol(sectioncontent.AuthenticationProtocol);
                    writeValuesRegs[42] = CommonConfigEnum.SetSNMPPrivacyProtocol(sectioncontent.PrivacyProtocol);

                    dataRegs = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(sectioncontent.ReadUser, 8);
                    Array.Copy(dataRegs, 0, writeValuesRegs, 43, 8);
                    dataRegs = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(sectioncontent.WriteUser, 8);
                    Array.Copy(dataRegs, 0, writeValuesRegs, 59, 8);
                    writeValuesRegs[75] = CommonConfigEnum.SetSNMPTrapConfiguration(sectioncontent.TrapConfiguration);
                    // Each trap host string is turned into two words by
                    // GetTwoWordsFromIPAddresString and placed at 76–77 or 79–80.
                    dataRegs = DirisValueCommonUtilityFunctions.GetTwoWordsFromIPAddresString(sectioncontent.TrapHost1IP);
                    writeValuesRegs[76] = dataRegs[0];
                    writeValuesRegs[77] = dataRegs[1];
                    writeValuesRegs[78] = (ushort)sectioncontent.TrapHost1Port;
                    dataRegs = DirisValueCommonUtilityFunctions.GetTwoWordsFromIPAddresString(sectioncontent.TrapHost2IP);
                    writeValuesRegs[79] = dataRegs[0];
                    writeValuesRegs[80] = dataRegs[1];
                    writeValuesRegs[81] = (ushort)sectioncontent.TrapHost2Port;
                    // The frequency is split into the two words that the read side joins from 82
                    // and 83.
                    dataRegs = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(sectioncontent.TrapReportFrequency);
                    writeValuesRegs[82] = dataRegs[0];
                    writeValuesRegs[83] = dataRegs[1];

                    // The save follows only a successful Write, and the outcome of both decides
                    // whether the password writes go ahead.
                    cmdResult = proto.Write(s_dev_name, serviceModbusCfg, m_Address, writeValuesRegs);
                    if (cmdResult != null && cmdResult.Success)
                        cmdResult = SaveRegister(s_dev_name, serviceModbusCfg, value, protocol);

                    if (cmdResult != null && cmdResult.Success)
                    {
                        ushort[] tempRegAaray = new ushort[m_ReadPasswordLength];

                        dataRegs = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(sectioncontent.ReadPassword, 8);
                        Array.Copy(dataRegs, 0, writeValuesRegs, 0, 8);

                        tempRegAaray = dataRegs;
                        // The read password goes to its own register span. The write password is
                        // attempted only if this write succeeds.
                        cmdResult = proto.Write(s_dev_name, serviceModbusCfg, m_ReadPassworrdAddress, tempRegAaray);

                        if (cmdResult != null && cmdResult.Success)
                        {
                            ushort[] tempRegAaray2 = new ushort[m_WritePasswordLength];
                            dataRegs = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(sectioncontent.WritePassword, 8);
                            tempRegAaray2 = dataRegs;
                            Array.Copy(dataRegs, 0, writeValuesRegs, 0, 8);
                            cmdResult = proto.Write(s_dev_name, serviceModbusCfg, m_WritePasswordAddress, tempRegAaray2);
                            if (cmdResult != null && cmdResult.Success)
                            {
                                // A second save follows the password writes. The cached section is
                                // replaced before that save's result is checked, so a failed final
                                // save returns -2 with the cache already holding the new values.
                                cmdResult = SaveRegister(s_dev_name, serviceModbusCfg, value, protocol);
                                m_serviceValue = sectioncontent;
                                if (cmdResult != null && cmdResult.Success)
                                    cmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                                else
                                    cmdResult = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, -2);
                            }
                            else
                            {
                                cmdResult = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, -2);
                            }
                        }
                        else
                        {
                            cmdResult = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, -2);
                        }
                    }
                    else
                    {
                        cmdResult = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, -2);
                    }
                }
                else
                {
                    cmdResult = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, -2);
                }
            }
            else
            {
                cmdResult = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, -2);
            }
            return cmdResult;
        }

        #endregion IValue Read/write

        #endregion
    }
}
