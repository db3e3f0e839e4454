/*
 * Reads and writes a device's SMTP client settings as Modbus register blocks and converts them to
 * and from a CSectionContentSMTPClientG50. A read fetches the sender block at m_Address, then the
 * e-mail block at m_EmailAddress, then the table version word, then the language list. Each step
 * runs only after the previous one returned data, and the results fill the object held in
 * m_serviceValue. A write unlocks the device and packs the same two blocks in reverse, with a
 * password-table hook between them. It reads the table version again so the e-mail block uses the
 * device's layout, then saves and can trigger a test mail. Virtual hooks let subclasses move
 * register addresses or change how blocks are packed.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// class DirisValueSMTPClientConfigurationG50
    /// implements the ValueConfiguration for the SMTP client configuration
    /// </summary>
    public class DirisValueSMTPClientConfigurationG50 : DirisValueDirisMeterG50Configuration
    {
        /// <summary>
        /// XML attribute holding the e-mail block's start register, parsed in the constructor into
        /// m_EmailAddress.
        /// </summary>
        protected const string XML_ATTR_EMAIL_ADDRESS = "AddressEmail";

        /// <summary>
        /// XML attribute holding the e-mail block's word count, parsed in the constructor into
        /// m_EmailLength.
        /// </summary>
        protected const string XML_ATTR_EMAIL_LENGTH = "LengthEmail";

        /// <summary>
        /// Start register of the e-mail block. It stays 0 when the attribute is missing or fails to
        /// parse, because TryParse writes 0 to its out value on failure.
        /// </summary>
        protected UInt16 m_EmailAddress;

        /// <summary>
        /// Word count used when reading the e-mail block. AssignEmailSettings reads words up to
        /// index 92, so this must be at least 93 for a read to decode.
        /// </summary>
        protected UInt16 m_EmailLength;
		
		/// <summary>
		/// Default register addresses; subclasses can move them through GetEmailLanguageAddress and
		/// GetTestEmailAddress.
		/// </summary>
		protected const UInt16 AVAILABLE_LANGUAGE_ADDRESS = 0x7900;

        /// <summary>
        /// Number of words read from the language list; each word is decoded on its own as one
        /// language entry.
        /// </summary>
        protected const UInt16 AVAILABLE_LANGUAGE_LENGTH = 20;

        /// <summary>
        /// Default register that receives the send command for a test mail, returned by
        /// GetTestEmailAddress.
        /// </summary>
        protected const UInt16 TEST_MAIL_ADDRESS = 0x7980;

        /// <summary>
        /// Word written to the test-mail register to make the device send a test message.
        /// </summary>
        const int sendEmailCommandValue = 1;

        /// <summary>
        /// Register holding the table version word, read before both decoding and encoding the
        /// e-mail block.
        /// </summary>
        private const UInt16 JBUS_TABLE_VERSION_ADDRESS = 0xC356;

        /// <summary>
        /// The version is a single word; only element 0 of the result is used.
        /// </summary>
        private const UInt16 JBUS_TABLE_VERSION_ADDRESS_LENGTH = 1;

        /// <summary>
        /// Table versions are compared as the raw word divided by 100, so 200 is 2.00 and counts as
        /// the old layout, while 201 and above use the wider address fields.
        /// </summary>
        private double OLD_JBUS_TABLE_VERSION = 2.00;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xml_node_param"></param>
        public DirisValueSMTPClientConfigurationG50( XElement xml_node_param )
            : base( xml_node_param )
        {
            // Creates the object that ReadServiceForced fills in place through a cast of
            // m_serviceValue.
            m_protoValue = new ModBusValueList( );
            m_serviceValue = new CSectionContentSMTPClientG50( );

            // read the configuration
            //---
            if( xml_node_param != null )
            {
                // A value outside 0 to 65535, or in hex form such as "0x7900", fails the decimal
                // parse and leaves the address at 0.
                XAttribute attribute = xml_node_param.Attribute( XML_ATTR_EMAIL_ADDRESS );
                if( attribute != null )
                {
                    UInt16.TryParse( attribute.Value, out m_EmailAddress );
                }

                // Parsed the same way as the address, so a bad or missing length also ends up as
                // 0.
                XAttribute lengthAttribute = xml_node_param.Attribute(XML_ATTR_EMAIL_LENGTH);
                if (lengthAttribute != null)
                {
                    UInt16.TryParse(lengthAttribute.Value, out m_EmailLength);
                }
            }
        }

        /// <summary>
        /// Left empty; the service value is filled directly by ReadServiceForced instead.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {

        }

        /// <summary>
        /// A null from the sender block, the e-mail block, the table version or the language list
        /// fails with -4.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult e_result = null;
            

            // Both casts use as, and the read sequence assumes the protocol is Modbus and the
            // service value has the SMTP type.
            ProtocolModBus.ProtocolModBus proto = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentSMTPClientG50 pi_value = m_serviceValue as CSectionContentSMTPClientG50;

            var value_regs = proto.ReadOperation(m_Address, m_Length);
            if (value_regs != null)
            {
                // The sender fields are written to pi_value before the later reads. If a later
                // read fails, -4 is returned but those fields keep the new values.
                AssignEmailSenderSettings(value_regs, pi_value);
                value_regs = proto.ReadOperation(m_EmailAddress, m_EmailLength);
                if (value_regs != null)
                {
                    // The version is needed before decoding, because AssignEmailSettings chooses
                    // between two destination layouts based on it.
                    var jbustableVersion = proto.ReadOperation(JBUS_TABLE_VERSION_ADDRESS, JBUS_TABLE_VERSION_ADDRESS_LENGTH);
                    if (jbustableVersion != null)
                    {
                        AssignEmailSettings(value_regs, jbustableVersion, pi_value);
                        //read language
                        value_regs = proto.ReadOperation(GetEmailLanguageAddress(), AVAILABLE_LANGUAGE_LENGTH);
                        if (value_regs != null)
                        {
                            // A one-word buffer is reused so that each register decodes into its
                            // own string. Words that decode to an empty string are skipped, so the
                            // list can hold fewer than 20 entries.
                            ushort[] langValue = new ushort[1];
                            // The list is rebuilt on each successful read, so languages from an
                            // earlier read never pile up.
                            pi_value.AvailableLanguage = new List<string>();
                            foreach (var lang in value_regs)
                            {
                                langValue[0] = lang;
                                var availableLang = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(langValue);
                                if (!String.IsNullOrEmpty(availableLang))
                                    pi_value.AvailableLanguage.Add(availableLang);
                            }
                        }
                        else
                        {
                            e_result = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
                            return e_result;
                        }
                    }
                    else
                    {
                        e_result = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
                        return e_result;
                    }
                }
                else
                {
                    e_result = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
                    return e_result;
                }

                // Success is reported only when all four reads returned data, with the filled
                // ServiceValue attached.
                e_result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);

            }
            else
            {
                e_result = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
                return e_result;
            }

            return e_result;
        }

        /// <summary>
        /// assign register values to email sender settings
        /// </summary>
        /// <param name="regs"></param>
        /// <param name="sectioncontent"></param>
        protected virtual void AssignEmailSenderSettings(ushort[] regs, CSectionContentSMTPClientG50 sectioncontent)
        {
            // Sender block layout: word 0 activation, words 1 and 2 the IPv4 address, word 3 port,
            // word 4 secured port, words 5 and 6 security and authentication, 7 to 36 user name,
            // and 37 to 46 password. The array therefore needs at least 47 words.
            sectioncontent.Activation = this.GetEnableOrDisbaleValue(regs[0]);
            sectioncontent.SMTPServerIPAddress = (regs[1] >> 8) + "." + (byte)regs[1] + "." + (regs[2] >> 8) + "." + (byte)regs[2];
            // Ports are taken as unsigned words, so they range from 0 to 65535.
            sectioncontent.Port = (int)regs[3];
            sectioncontent.SecuredPort = (int)regs[4];
            sectioncontent.Security = this.GetEnableOrDisbaleValue(regs[5]);
            sectioncontent.Authentication = this.GetEnableOrDisbaleValue(regs[6]);
            var userNameRegs = new ushort[30];
            // The user name spans 30 words starting at word 7.
            Array.Copy(regs, 7, userNameRegs, 0, 30);
            sectioncontent.UserName = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(userNameRegs);
            var passwordRegs = new ushort[10];
            // The password spans 10 words starting at word 37, directly after the user name.
            Array.Copy(regs, 37, passwordRegs, 0, 10);
            sectioncontent.Password = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(passwordRegs);
        }

        /// <summary>
        /// assign register values to email settings
        /// </summary>
        /// <param name="regs"></param>
        /// <param name="jbusTableVersion"></param>
        /// <param name="sectioncontent"></param>
        protected virtual void AssignEmailSettings(ushort[] regs, ushort[] jbusTableVersion, CSectionContentSMTPClientG50 sectioncontent)
        {
            // E-mail block layout: words 0 to 14 hold the source address, then the three
            // destinations, word 90 the language, word 91 the threshold code and word 92 the cycle
            // time.
            var sourceEmailRegs = new UInt16[15];
            Array.Copy(regs, 0, sourceEmailRegs, 0, 15);
            sectioncontent.SourceEmailAddress = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(sourceEmailRegs);
            var version = jbusTableVersion[0] / 100.0;
            // Newer tables give each destination 25 words at 15, 40 and 65; older ones give 15
            // words at 15, 30 and 45, leaving words 60 to 89 unused.
            if (version > OLD_JBUS_TABLE_VERSION)
            {
                var mailAddRegs1 = new UInt16[25];
                Array.Copy(regs, 15, mailAddRegs1, 0, 25);
                sectioncontent.DestinationEmailAddress1 = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(mailAddRegs1);
                var mailAddRegs2 = new UInt16[25];
                Array.Copy(regs, 40, mailAddRegs2, 0, 25);
                sectioncontent.DestinationEmailAddress2 = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(mailAddRegs2);
                var mailAddRegs3 = new UInt16[25];
                Array.Copy(regs, 65, mailAddRegs3, 0, 25);
                sectioncontent.DestinationEmailAddress3 = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(mailAddRegs3);
            }
            else
            {
                var mailAddRegs1 = new UInt16[15];
                Array.Copy(regs, 15, mailAddRegs1, 0, 15);
                sectioncontent.DestinationEmailAddress1 = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(mailAddRegs1);
                var mailAddRegs2 = new UInt16[15];
                Array.Copy(regs, 30, mailAddRegs2, 0, 15);
                sectioncontent.DestinationEmailAddress2 = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(mailAddRegs2);
                var mailAddRegs3 = new UInt16[15];
                Array.Copy(regs, 45, mailAddRegs3, 0, 15);
                sectioncontent.DestinationEmailAddress3 = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(mailAddRegs3);
            }
            var languageRegs = new UInt16[1];
            // The language sits at word 90 in both layouts and is decoded from that single word.
            Array.Copy(regs, 90, languageRegs, 0, 1);
            sectioncontent.Language = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(languageRegs);
            // Any threshold code other than 0, 1 or 2 reads back as the first threshold.
            sectioncontent.CriticalityThreshold = GetCriticalThreholdValue(regs[91]);
            // The cycle time is the raw word, with no scaling.
            sectioncontent.CycleTime = (int)regs[92];
        }

       /// <summary>
       /// Default address of the language list; subclasses override it for devices whose list sits
       /// elsewhere.
       /// </summary>
       protected virtual  UInt16 GetEmailLanguageAddress()
       {
           return AVAILABLE_LANGUAGE_ADDRESS; 
       }
       
       /// <summary>
       /// Default address of the test-mail command register; subclasses can override it.
       /// </summary>
       protected virtual UInt16 GetTestEmailAddress()
       {
           return TEST_MAIL_ADDRESS;
       }

        /// <summary>
        /// Turns the stored threshold code back into the enum, mirroring
        /// GetCriticalThresholdWordValueFromEnum for codes 0, 1 and 2.
        /// </summary>
        protected CriticalityTHD GetCriticalThreholdValue(UInt16 criticalValue)
        {
            CriticalityTHD threhold = CriticalityTHD.Tout_CriticalityThreshold;
            switch (criticalValue)
            {
                case 0:
                    threhold = CriticalityTHD.Tout_CriticalityThreshold;
                    break;
                case 1:
                    threhold = CriticalityTHD.Urgent_CriticalityThreshold;
                    break;
                case 2:
                    threhold = CriticalityTHD.Alarm_CriticalityThreshold;
                    break;
            }

            return threhold;
        }

        /// <summary>
        /// Used for every on/off word in the sender block (activation, security and
        /// authentication), even though it returns the DHCP enum.
        /// </summary>
        protected DHCP GetEnableOrDisbaleValue(UInt16 value)
        {
            // Only 1 counts as enabled; every other value, not only 0, reads as disabled.
            if (value == 1)
                return DHCP.Enabled;
            else
                return DHCP.Disabled;
        }

        /// <summary>
        /// Sender block, password table and e-mail block are written in that order, with
        /// SaveRegister only after all three succeed, so a failure part way leaves the changes
        /// unsaved.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult e_result = null;
            // The casts use as; only valueG50 is checked for null before use.
            ProtocolModBus.ProtocolModBus proto = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModbusCfg = service as ServiceModBusCfg;
            CSectionContentSMTPClientG50 valueG50 = value as CSectionContentSMTPClientG50;

            // When the value is not the SMTP section type, -2 is returned and nothing is sent to
            // the device.
            if (valueG50 != null)
            {
                //g50 device is a locked device. Before writing to the device it should be unlocked.
                e_result = UnlockRegister(s_dev_name, service, value, protocol);
                // If unlocking fails, there is no else branch. The unlock result itself, possibly
                // null, is returned at the end of the method.
                if (e_result != null && e_result.Success)
                {
                    // The buffer is m_Length words long, so m_Length must be at least 47 or the
                    // copies at offsets 7 and 37 throw.
                    var valueRegs = new UInt16[this.m_Length];
                    // Packs the sender fields in the same word layout that
                    // AssignEmailSenderSettings decodes.
                    this.AssignEmailSenderSettingsRegs(valueG50, ref valueRegs);
                    // The whole m_Length-word buffer is written at m_Address, so any words past 46
                    // are sent as zeros.
                    e_result = proto.Write(s_dev_name, serviceModbusCfg, this.m_Address, valueRegs); ;
                    if (e_result != null && e_result.Success)
                    {
                        // A virtual step; the base version always reports success.
                        e_result = WritePasswordTable(s_dev_name, valueG50, serviceModbusCfg, proto);
                        if (e_result != null && e_result.Success)
                        {
                            // The table version is read again before writing so the e-mail block
                            // is packed in the same layout the device uses, and a stored address
                            // is not split across the wrong fields.
                            var jbustableVersion = proto.ReadOperation(JBUS_TABLE_VERSION_ADDRESS, JBUS_TABLE_VERSION_ADDRESS_LENGTH);
                            if (jbustableVersion != null)
                            {
                                // GetRegistersFromValue always returns 93 words, whatever
                                // m_EmailLength is.
                                valueRegs = this.GetRegistersFromValue(jbustableVersion, valueG50);
                                e_result = proto.Write(s_dev_name, serviceModbusCfg, this.m_EmailAddress, valueRegs); ;
                                if (e_result != null && e_result.Success)
                                {
                                    //save the smtp email register
                                    e_result = SaveRegister(s_dev_name, serviceModbusCfg, value, protocol);
                                    // A test mail is attempted only when the save succeeded and
                                    // IsSendTestMail is set. A failed save is returned as its own
                                    // result.
                                    if (e_result != null && e_result.Success && valueG50.IsSendTestMail)
                                    {
                                        #region SendTestMail
                                        //send email
                                        e_result = UnlockRegister(s_dev_name, service, value, protocol);
                                        if (e_result != null && e_result.Success)
                                        {
                                            // A one-word write of the command value to the
                                            // test-mail register.
                                            valueRegs = new UInt16[1];
                                            valueRegs[0] = sendEmailCommandValue;
                                            e_result = proto.Write(s_dev_name, serviceModbusCfg, this.GetTestEmailAddress(), valueRegs);
                                            if (e_result != null && e_result.Success)
                                            {
                                                // A failed test-mail write or its save is returned
                                                // as that failure instead of -2, while settings
                                                // saved before it stay saved.
                                                e_result = SaveRegister(s_dev_name, serviceModbusCfg, value, protocol);
                                            }
                                        }
                                        else
                                        {
                                            // Failing to unlock for the test mail gives -2, even
                                            // though the settings were already saved.
                                            e_result = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, -2);
                                            return e_result;
                                        }
                                        #endregion
                                    }
                                }
                                else
                                {
                                    // A failed e-mail block write and a failed version read both
                                    // give -4 with the read message. Failures of the sender block
                                    // or the password table give -2.
                                    e_result = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
                                    return e_result;
                                }
                            }
                            else
                            {
                                e_result = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
                                return e_result;
                            }
                        }
                        else
                        {
                            // A password table failure gives -2, after the sender block has
                            // already been written but before anything is saved.
                            e_result = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, -2);
                            return e_result;
                        }
                    }
                    else
                    {
                        // A sender block write failure gives -2, before anything else is written.
                        e_result = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, -2);
                        return e_result;
                    }
                }
            }
            else
            {
                e_result = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, -2);
                return e_result;
            }

            return e_result;
        }

        /// <summary>
        /// The protocol is passed in already cast to Modbus, so an override can write its own
        /// registers on that connection.
        /// </summary>
        protected virtual ICmdResult WritePasswordTable(string deviceName, CSectionContentSMTPClientG50 valueG50, ServiceModBusCfg serviceModbusCfg, ProtocolModBus.ProtocolModBus protocolModBus)
        {
            // Base devices have no separate password table, so this step always succeeds;
            // subclasses override it where the password is stored elsewhere.
            return new CmdResultOK(deviceName, serviceModbusCfg.ServiceName);
        }

        /// <summary>
        /// The reverse of AssignEmailSenderSettings. It fills the caller's array in place, which
        /// needs at least 47 words.
        /// </summary>
        protected virtual void AssignEmailSenderSettingsRegs(CSectionContentSMTPClientG50 sectioncontent, ref ushort[] writeValuesRegs)
        {
            writeValuesRegs[0] = GetSuitableEnableOrDisbaleValueforEnum(sectioncontent.Activation);
            // Only the first two words returned for the IP address are used.
            var smtpServerIpRegs = DirisValueCommonUtilityFunctions.GetTwoWordsFromIPAddresString(sectioncontent.SMTPServerIPAddress);
            writeValuesRegs[1] = smtpServerIpRegs[0];
            writeValuesRegs[2] = smtpServerIpRegs[1];
            // An unchecked cast keeps the low 16 bits. For example, port 70000 would be written as
            // 4464.
            writeValuesRegs[3] = (UInt16)sectioncontent.Port;
            writeValuesRegs[4] = (UInt16)sectioncontent.SecuredPort;
            writeValuesRegs[5] = GetSuitableEnableOrDisbaleValueforEnum(sectioncontent.Security);
            writeValuesRegs[6] = GetSuitableEnableOrDisbaleValueforEnum(sectioncontent.Authentication);
            // Requested as exactly 30 words so that it fills words 7 to 36.
            var userNameRegs = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(sectioncontent.UserName, 30);
            Array.Copy(userNameRegs, 0, writeValuesRegs, 7, 30);
            // Requested as exactly 10 words so that it fills words 37 to 46.
            var passwordRegs = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(sectioncontent.Password, 10);
            Array.Copy(passwordRegs, 0, writeValuesRegs, 37, 10);
        }

        protected virtual UInt16[] GetRegistersFromValue(ushort[] versionNumber, CSectionContentSMTPClientG50 value)
        {
            // The block is always 93 words; in the old layout words 60 to 89 are sent as zeros.
            UInt16[] registers = new UInt16[93];
            var sourceEmailRegs = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(value.SourceEmailAddress, 15);
            Array.Copy(sourceEmailRegs, 0, registers, 0, 15);
            // Uses the same version rule as the reader, so a block written here decodes with the
            // same layout.
            var version = versionNumber[0] / 100.0;
            if (version > OLD_JBUS_TABLE_VERSION)
            {
                // In the newer layout, each destination is packed into 25 words at offsets 15, 40
                // and 65.
                var mailAddRegs1 = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(value.DestinationEmailAddress1, 25);
                Array.Copy(mailAddRegs1, 0, registers, 15, 25);
                var mailAddRegs2 = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(value.DestinationEmailAddress2, 25);
                Array.Copy(mailAddRegs2, 0, registers, 40, 25);
                var mailAddRegs3 = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(value.DestinationEmailAddress3, 25);
                Array.Copy(mailAddRegs3, 0, registers, 65, 25);
            }
            else
            {
                // In the older layout, each destination is packed into 15 words at offsets 15, 30
                // and 45.
                var mailAddRegs1 = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(value.DestinationEmailAddress1, 15);
                Array.Copy(mailAddRegs1, 0, registers, 15, 15);
                var mailAddRegs2 = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(value.DestinationEmailAddress2, 15);
                Array.Copy(mailAddRegs2, 0, registers, 30, 15);
                var mailAddRegs3 = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(value.DestinationEmailAddress3, 15);
                Array.Copy(mailAddRegs3, 0, registers, 45, 15);
            }
            // The language takes one word, so only the characters that fit in a single word are
            // kept.
            var languageRegs = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(value.Language, 1);
            registers[90] = languageRegs[0];
            // Word 91 holds the threshold code, 0 to 2.
            registers[91] = GetCriticalThresholdWordValueFromEnum(value.CriticalityThreshold);
            // The cycle time goes through the same unchecked 16-bit cast as the ports.
            registers[92] = (UInt16)value.CycleTime;

            return registers;
        }

        /// <summary>
        /// The inverse of GetCriticalThreholdValue.
        /// </summary>
        protected UInt16 GetCriticalThresholdWordValueFromEnum(CriticalityTHD criticalityTHD)
        {
            // Any threshold value outside the three known ones is sent as 0.
            UInt16 wordValue = 0;
            switch (criticalityTHD)
            {
                case CriticalityTHD.Tout_CriticalityThreshold:
                    wordValue = 0;
                    break;
                case CriticalityTHD.Urgent_CriticalityThreshold:
                    wordValue = 1;
                    break;
                case CriticalityTHD.Alarm_CriticalityThreshold:
                    wordValue = 2;
                    break;
            }

            return wordValue;
        }

        /// <summary>
        /// The inverse of GetEnableOrDisbaleValue; Enabled is written as 1.
        /// </summary>
        protected UInt16 GetSuitableEnableOrDisbaleValueforEnum(DHCP dhcp)
        {
            // Any value other than Enabled is sent as 0.
            UInt16 returnValue = 0;
            switch (dhcp)
            {
                case DHCP.Enabled:
                    returnValue = 1;
                    break;
                case DHCP.Disabled:
                    returnValue = 0;
                    break;
            }

            return returnValue;
        }
    }
}
