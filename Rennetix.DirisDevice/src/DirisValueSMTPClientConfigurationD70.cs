/*
 * Maps the D70 SMTP client configuration between a service section object and Modbus word blocks
 * by overriding the G50 base's mapping steps. The sender pair, AssignEmailSenderSettings and
 * AssignEmailSenderSettingsRegs, uses one layout: an activation word, a 25-word server name, two
 * IPv4 words, two port words, two flag words and a 25-word user name. The email pair,
 * AssignEmailSettings and GetRegistersFromValue, handles a 103-word block of addresses, language,
 * threshold and cycle time. The password is set empty on read and is written on its own to a
 * register span whose address and length come from XML attributes.
 */
using Rennetix.DCSDataAccessLayer;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Net;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueSMTPClientConfigurationD70 : DirisValueSMTPClientConfigurationG50
    {
        #region Constant
        /// <summary>
        /// Attribute names on the configuration node that give the password's start register and
        /// its length in words. The constructor parses both.
        /// </summary>
        protected const string XML_ATTR_PASSWORD_ADDRESS = "AddressPassword";
        protected const string XML_ATTR_PASSWORD_LENGTH = "LengthPassword";
        
        /// <summary>
        /// Start registers returned by GetEmailLanguageAddress and GetTestEmailAddress. The
        /// trailing comments give the decimal form.
        /// </summary>
        protected const ushort AVAILABLE_LANGUAGE_ADDRESS = 0x7970; //31088
        protected const ushort TEST_MAIL_ADDRESS = 0x7990; //31120
        #endregion

        #region Protected Members
        /// <summary>
        /// Password span read from XML. Each field stays 0 when its attribute is missing or does
        /// not parse as a ushort, because TryParse writes 0 on failure.
        /// </summary>
        protected ushort m_PasswordAddress;
        protected ushort m_PasswordLength;
        #endregion Protected Members

        #region Constructor
        /// <summary>
        /// Replaces the base's value holders with a Modbus list and the D70 section type, so the
        /// casts to CSectionContentSMTPClientD70 in the overrides below find SMTPServerName.
        /// </summary>
        public DirisValueSMTPClientConfigurationD70(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentSMTPClientD70();
            if (xml_node_param != null)
            {
                XAttribute xml_attr = xml_node_param.Attribute(XML_ATTR_PASSWORD_ADDRESS);
                if (xml_attr != null)
                {
                    UInt16.TryParse(xml_attr.Value, out m_PasswordAddress);
                }

                xml_attr = xml_node_param.Attribute(XML_ATTR_PASSWORD_LENGTH);
                if (xml_attr != null)
                {
                    UInt16.TryParse(xml_attr.Value, out m_PasswordLength);
                }
            }
        }
        #endregion Constructor

        #region Protected Methods
        /// <summary>
        /// Decodes the sender block, so regs must hold at least 57 words: word 0 is activation,
        /// 1–25 the server name, 26–27 the IPv4 address, 28 the port, 29 the secured port, 30
        /// security, 31 authentication and 32–56 the user name.
        /// </summary>
        protected override void AssignEmailSenderSettings(ushort[] regs, CSectionContentSMTPClientG50 sectioncontent)
        {
            sectioncontent.Activation = GetEnableOrDisbaleValue(regs[0]);
            ushort[] dataRegs = new ushort[25];
            Array.Copy(regs, 1, dataRegs, 0, 25);
            (sectioncontent as CSectionContentSMTPClientD70).SMTPServerName = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(dataRegs);
            sectioncontent.SMTPServerIPAddress = (regs[26]>>8) + "." + ((byte)regs[26]) + "." + (regs[27]>>8) + "." + ((byte)regs[27]);
            sectioncontent.Port = regs[28];
            sectioncontent.SecuredPort = regs[29];
            sectioncontent.Security = GetEnableOrDisbaleValue(regs[30]);
            sectioncontent.Authentication = GetEnableOrDisbaleValue(regs[31]);
            dataRegs = new ushort[25];
            Array.Copy(regs, 32, dataRegs, 0, 25);
            sectioncontent.UserName = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(dataRegs);
            // The password is not decoded from these words. The field is set empty on every read.
            sectioncontent.Password = String.Empty;
        }

        /// <summary>
        /// Encodes into the same positions AssignEmailSenderSettings reads, so the two must change
        /// together. writeValuesRegs comes from the caller and must hold at least 57 words.
        /// </summary>
        protected override void AssignEmailSenderSettingsRegs(CSectionContentSMTPClientG50 sectioncontent, ref ushort[] writeValuesRegs)
        {
            writeValuesRegs[0] = GetSuitableEnableOrDisbaleValueforEnum(sectioncontent.Activation);
            // The server IP words, 26 and 27, hold the four address bytes, high byte first.
            IPAddress ipAddress;
            // Words 26 and 27 are set only when the string parses to a four-byte address.
            // Otherwise they keep whatever the caller's array held.
            if (IPAddress.TryParse(sectioncontent.SMTPServerIPAddress, out ipAddress))
            {
                byte[] ipBytes = ipAddress.GetAddressBytes();
                if (ipBytes.Length == 4)
                {
                    writeValuesRegs[26] = (ushort)((ipBytes[0] << 8) | ipBytes[1]);
                    writeValuesRegs[27] = (ushort)((ipBytes[2] << 8) | ipBytes[3]);
                }
            }
            // The server name fills words 1–25 and the user name fills words 32–56. Neither
            // overlaps the IP words set above, so the order of these steps does not matter.
            ushort[] dataRegs = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString((sectioncontent as CSectionContentSMTPClientD70).SMTPServerName, 25);
            Array.Copy(dataRegs, 0, writeValuesRegs, 1, 25);
            writeValuesRegs[28] = (ushort)sectioncontent.Port;
            writeValuesRegs[29] = (ushort)sectioncontent.SecuredPort;
            writeValuesRegs[30] = GetSuitableEnableOrDisbaleValueforEnum( sectioncontent.Security);
            writeValuesRegs[31] = GetSuitableEnableOrDisbaleValueforEnum(sectioncontent.Authentication);
            dataRegs = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(sectioncontent.UserName, 25);
            Array.Copy(dataRegs, 0, writeValuesRegs, 32, 25);
        }

        /// <summary>
        /// Decodes the email block. The source address is at words 0–24, the three destinations at
        /// 25–49, 50–74 and 75–99, the language at word 100, the criticality threshold at 101 and
        /// the cycle time at 102. regs must hold at least 103 words.
        /// </summary>
        protected override void AssignEmailSettings(ushort[] regs, ushort [] jbusTableVersion, CSectionContentSMTPClientG50 sectioncontent)
        {
            ushort[] dataRegs = new ushort[25];
            Array.Copy(regs, 0, dataRegs, 0, 25);
            sectioncontent.SourceEmailAddress = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(dataRegs);
            dataRegs = new ushort[25];
            Array.Copy(regs, 25, dataRegs, 0, 25);
            sectioncontent.DestinationEmailAddress1 = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(dataRegs);
            dataRegs = new ushort[25];
            Array.Copy(regs, 50, dataRegs, 0, 25);
            sectioncontent.DestinationEmailAddress2 = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(dataRegs);
            dataRegs = new ushort[25];
            Array.Copy(regs, 75, dataRegs, 0, 25);
            sectioncontent.DestinationEmailAddress3 = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(dataRegs);
            dataRegs = new ushort[1];
            Array.Copy(regs, 100, dataRegs, 0, 1);
            // The language is held in the single word 100 and goes through the same string decoder
            // as the addresses.
            sectioncontent.Language = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(dataRegs);
            sectioncontent.CriticalityThreshold = GetCriticalThreholdValue(regs[101]);
            sectioncontent.CycleTime = regs[102];
        }

        protected override ushort GetEmailLanguageAddress()
        {
            return AVAILABLE_LANGUAGE_ADDRESS;
        }

        protected override ushort GetTestEmailAddress()
        {
            return TEST_MAIL_ADDRESS;
        }

        /// <summary>
        /// Builds the 103-word write image in exactly the layout that AssignEmailSettings reads, so
        /// that a read after a write restores every field.
        /// </summary>
        protected override ushort[] GetRegistersFromValue(ushort[] versionNumber, CSectionContentSMTPClientG50 value)
        {
            ushort[] writeValuesRegs = new ushort[103];

            ushort[] dataRegs = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(value.SourceEmailAddress, 25);
            Array.Copy(dataRegs, 0, writeValuesRegs, 0, 25);

            dataRegs = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(value.DestinationEmailAddress1, 25);
            Array.Copy(dataRegs, 0, writeValuesRegs, 25, 25);

            dataRegs = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(value.DestinationEmailAddress2, 25);
            Array.Copy(dataRegs, 0, writeValuesRegs, 50, 25);

            dataRegs = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(value.DestinationEmailAddress3, 25);
            Array.Copy(dataRegs, 0, writeValuesRegs, 75, 25);
            dataRegs = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(value.Language, 1);
            // Only the first word of the one-word language encoding is kept, at position 100.
            writeValuesRegs[100] = dataRegs[0];

            writeValuesRegs[101] = GetCriticalThresholdWordValueFromEnum(value.CriticalityThreshold);
            writeValuesRegs[102] = (ushort)value.CycleTime;
            return writeValuesRegs;
        }

        /// <summary>
        /// Sends one Modbus write to m_PasswordAddress and returns its result as is. If
        /// m_PasswordLength is 0, the buffer is empty.
        /// </summary>
        protected override ICmdResult WritePasswordTable(string deviceName,CSectionContentSMTPClientG50 valueG50, ServiceModBusCfg serviceModbusCfg, ProtocolModBus.ProtocolModBus protocolModBus)
        {
            ICmdResult cmdResult = null;
            // The buffer is sized from the XML length, and at most 10 words are copied into it. If
            // m_PasswordLength is less than 10, the password is cut to that length. If it is more
            // than 10, the extra words are sent as 0.
            ushort[] tempRegAaray = new ushort[m_PasswordLength];

            ushort[] dataRegs = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(valueG50.Password, 10);
            // For example, with m_PasswordLength 6, words 0–5 of the encoding are sent. With 12,
            // words 10 and 11 go out as 0.
            Array.Copy(dataRegs, 0, tempRegAaray, 0, Math.Min(10, tempRegAaray.Length));

            cmdResult = protocolModBus.Write(deviceName, serviceModbusCfg, m_PasswordAddress, tempRegAaray);
            return cmdResult;
        }
        #endregion Protected Methods

    }
}
