/*
 * Maps the SNTP server and time-zone settings of a device between ModBus holding registers and a
 * CSectionContentSNTPServerG50 object. The constructor takes the time-zone register address, two
 * register counts and a minimum JBUS version from XML attributes. ReadServiceForced reads the SNTP
 * block at the inherited m_Address and decodes it with AssignDerivedFields. It then reads the
 * time-zone block at m_TimeZoneAddress in one of two layouts, chosen by comparing the device's
 * JBUS version with that minimum, and records which time-zone properties apply in the content's
 * dependency dictionary. WriteServiceForced runs the reverse path: unlock, encode and write the
 * SNTP block with AssignDerivedFieldsRegs, write the time-zone block in the layout chosen by the
 * same threshold, then save. Lookup methods convert between register words and the
 * DateTimeZoneGMT, DateTimeZone and DHCP enums, and the switch-based ones return a fixed fallback
 * for unlisted input.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Uses two register blocks: the inherited m_Address/m_Length block for the server settings,
    /// and a block at m_TimeZoneAddress whose layout depends on the device's JBUS version. Read and
    /// write branch on the same threshold, m_SupportedJbusVersion. Below it the device uses a
    /// two-register layout holding a seconds offset. At or above it the device uses a four-register
    /// layout holding a seconds value, a daylight-saving flag and a zone index.
    /// </summary>
    public class DirisValueSNTPServerConfigurationG50 : DirisValueDirisMeterG50Configuration
    {
        #region XML & member vars
        /// <summary>
        /// Names of the XML attributes read by the constructor. Each one that is present overrides
        /// the matching field below, and its text must parse as an unsigned 16-bit value.
        /// </summary>
        protected const string XML_ATTR_TIMEZONE_ADDRESS = "TimeZoneAddress";
        protected const string XML_ATTR_TIMEZONE_LENGTH = "TimeZoneLength";
        protected const string XML_ATTR_GMT_TIMEZONE_LENGTH = "GMTTimeZoneLength";
        protected const string XML_ATTR_SUPPORTED_JBUS_VERSION = "SupportedJBusVersion";

        /// <summary>
        /// Minimum raw JBUS version at which the four-register time-zone layout is used. It is also
        /// stored as MinJbusVersion in each dependency entry that ReadServiceForced writes. When
        /// the attribute is absent or unparsable the value is zero, so any device version not below
        /// zero selects the newer layout.
        /// </summary>
        protected UInt16 m_SupportedJbusVersion;

        // fields-------------
        // Time zone
        protected ushort m_TimeZoneAddress;
        /// <summary>
        /// Register count read at m_TimeZoneAddress for the older layout. ReadServiceForced uses
        /// words 0 and 1 of that read, so it must be at least 2. The newer layout reads
        /// m_GMTTimeZoneLength words from the same address and uses words 2 and 3, so that length
        /// must be at least 4. Writes ignore both lengths and always send 2 or 4 words.
        /// </summary>
        protected UInt16 m_TimeZoneLength;

        // GMT Times zone
        protected ushort m_GMTTimeZoneLength;
        #endregion

        #region Constructor
        /// <summary>
        /// The base constructor runs first; then the protocol and service containers are replaced
        /// and the four attributes are parsed. A null node leaves every field declared in this
        /// class at zero.
        /// </summary>
        public DirisValueSNTPServerConfigurationG50(XElement xml_node_param)
            : base(xml_node_param)
        {
            // Both containers are created once here. ReadServiceForced overwrites this same
            // content object on each call instead of allocating a new one, so any field a given
            // read does not touch keeps its earlier value.
            this.m_protoValue = new ModBusValueList();
            this.m_serviceValue = new CSectionContentSNTPServerG50();

            // configuration overwriting
            if (xml_node_param != null)
            {
                XAttribute xa_attr = null;

                // Each attribute is looked up and parsed on its own, so any subset may appear, in
                // any order.
                xa_attr = xml_node_param.Attribute(XML_ATTR_TIMEZONE_ADDRESS);
                if (xa_attr != null)
                {
                    // UInt16.TryParse writes zero when it fails and its boolean result is not
                    // checked. A present but malformed or out-of-range value, such as "70000" or
                    // "-1", therefore sets the field to 0 instead of leaving it unchanged.
                    UInt16.TryParse(xa_attr.Value, out m_TimeZoneAddress);
                } // if (xa_attr != null)

                xa_attr = xml_node_param.Attribute(XML_ATTR_TIMEZONE_LENGTH);
                if (xa_attr != null)
                {
                    UInt16.TryParse(xa_attr.Value, out m_TimeZoneLength);
                } // if (xa_attr != null)

                xa_attr = xml_node_param.Attribute(XML_ATTR_SUPPORTED_JBUS_VERSION);
                if (xa_attr != null)
                {
                    UInt16.TryParse(xa_attr.Value, out m_SupportedJbusVersion);
                } // if (xa_attr != null)

                xa_attr = xml_node_param.Attribute(XML_ATTR_GMT_TIMEZONE_LENGTH);
                if (xa_attr != null)
                {
                    UInt16.TryParse(xa_attr.Value, out m_GMTTimeZoneLength);
                } // if (xa_attr != null)

            }
        }
        #endregion

        #region Override methods
        /// <summary>
        /// Makes no change to the content. ReadServiceForced fills m_serviceValue directly from the
        /// registers it reads, so a refresh that goes through this hook leaves the content as it
        /// was.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // do nothing, readservice of this class not using this function

        } // UpdateServiceValue

        /// <summary>
        /// Performs a live read in up to two ModBus transactions: the SNTP block first, then the
        /// time-zone block. The time-zone block's address is fixed, but its length and decoding
        /// depend on the JBUS version check. The method returns CmdResultOK only when both reads
        /// return data. A failed first read returns -4 at once. A failed second read keeps the
        /// decoded SNTP fields and the dependency entries but still returns -4.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result = null;
            UInt16[] regs = null;
            // Set true exactly when the newer, four-register time-zone layout is selected. It
            // later drives the IsSupportedInCurrentVersion flags, which show which time-zone
            // property is meaningful for this device.
            bool isDST = false;

            // ModBus protocol
            ProtocolModBus.ProtocolModBus proto = base.Protocol as ProtocolModBus.ProtocolModBus;
            // The cast relies on m_serviceValue still being the content object created in the
            // constructor; that object is updated in place.
            CSectionContentSNTPServerG50 sectioncontent = this.m_serviceValue as CSectionContentSNTPServerG50;

            // Reads m_Length registers from m_Address. AssignDerivedFields indexes words 0 to 8,
            // so m_Length must be at least 9. A null array means the read failed, and all decoding
            // is skipped.
            regs = proto.ReadOperation(this.m_Address, this.m_Length, null);
            if (regs != null)
            {
                // The SNTP fields are decoded before the time-zone read, so they stay in the
                // content even if that second read fails.
                AssignDerivedFields(regs, sectioncontent);
                // A device version equal to the threshold already uses the newer layout; only a
                // lower version takes the older one.
                if (DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(base.Cfg, base.Protocol) >= this.m_SupportedJbusVersion)
                {
                    isDST= true;
                    // Reads m_GMTTimeZoneLength words, not m_TimeZoneLength. Only word 2 (the
                    // daylight-saving flag) and word 3 (the zone index) are decoded, and
                    // GatewayTimeZone keeps its previous value.
                    regs = proto.ReadOperation(this.m_TimeZoneAddress, m_GMTTimeZoneLength, null);
                    if (regs != null)
                    {
                        // Only the raw value 1 counts as enabled; any other word gives OFF.
                        sectioncontent.DayLightSavingTime = this.GetEnableOrDisbaleValue(regs[2]);
                        // The zone index maps through GetGMTTimeZone. For example, index 12 gives
                        // DateTimeZoneGMT.GMT, and any index above 97 falls back to GMT_Plus13_00.
                        sectioncontent.GatewayGMTTimeZone = this.GetGMTTimeZone(regs[3]);
                    }
                    else
                    {
                        // The SNTP fields decoded above stay in the content and the dependency
                        // entries below are still written, but the caller gets error -4 instead of
                        // the content.
                        result = new CmdResult(s_dev_name, this.Cfg.ServiceName, -4, string.Format("Unable to read the data"));
                    }
                }
                else
                {
                    // The device version is below the threshold, so the older two-register layout
                    // is used.
                    isDST = false;
                    // In this layout the offset is a count of seconds spread over words 0 and 1.
                    // TwoWordsModBusValue combines the two words, and the result is truncated to
                    // int.
                    regs = proto.ReadOperation(this.m_TimeZoneAddress, this.m_TimeZoneLength, null);
                    if (regs != null)
                    {
                        // For example, a combined value of 19800 maps to GMT_Plus_5_30. A value
                        // that matches none of the 34 known offsets yields GMT_Plus_0_00, the same
                        // as a real 0.
                        int timezoneValInSecs = (int)(new TwoWordsModBusValue(regs[0], regs[1])).DoubleValue;
                        // This layout has no daylight-saving register, so the flag is forced off;
                        // GatewayGMTTimeZone keeps its previous value.
                        sectioncontent.DayLightSavingTime = DHCP.OFF;
                        sectioncontent.GatewayTimeZone = this.GetTimeZoneValue(timezoneValInSecs);
                    }
                    else
                    {
                        result = new CmdResult(s_dev_name, this.Cfg.ServiceName, -4, string.Format("Unable to read the data"));
                    }  
                }
                // The three dependency entries are rewritten after every successful first read,
                // whatever the second read returned, so they reflect the layout chosen by the
                // latest version check. GatewayTimeZone is marked supported only for the older
                // layout; the other two entries only for the newer one. Each entry is replaced
                // with a new item rather than edited.
                if (sectioncontent.PropertyDependencyDictionary.Keys.Contains("GatewayTimeZone"))
                {
                    sectioncontent.PropertyDependencyDictionary["GatewayTimeZone"] = new CPropertyDependencyItem() { MinJbusVersion = m_SupportedJbusVersion, IsSupportedInCurrentVersion = !isDST };
                }
                else
                {
                    sectioncontent.PropertyDependencyDictionary.Add("GatewayTimeZone", new CPropertyDependencyItem() { MinJbusVersion = m_SupportedJbusVersion, IsSupportedInCurrentVersion = !isDST });
                }
                if (sectioncontent.PropertyDependencyDictionary.Keys.Contains("GatewayGMTTimeZone"))
                {
                    sectioncontent.PropertyDependencyDictionary["GatewayGMTTimeZone"] = new CPropertyDependencyItem() { MinJbusVersion = m_SupportedJbusVersion, IsSupportedInCurrentVersion = isDST };
                }
                else
                {
                    sectioncontent.PropertyDependencyDictionary.Add("GatewayGMTTimeZone", new CPropertyDependencyItem() { MinJbusVersion = m_SupportedJbusVersion, IsSupportedInCurrentVersion = isDST });
                }
                if (sectioncontent.PropertyDependencyDictionary.Keys.Contains("DayLightSavingTime"))
                {
                    sectioncontent.PropertyDependencyDictionary["DayLightSavingTime"] = new CPropertyDependencyItem() { MinJbusVersion = m_SupportedJbusVersion, IsSupportedInCurrentVersion = isDST };
                }
                else
                {
                    sectioncontent.PropertyDependencyDictionary.Add("DayLightSavingTime", new CPropertyDependencyItem() { MinJbusVersion = m_SupportedJbusVersion, IsSupportedInCurrentVersion = isDST });
                }
                // result is still null only when the second read succeeded, because both failure
                // branches assign the -4 error.
                if (result == null)
                {
                    result = new CmdResultOK(s_dev_name, this.Cfg.ServiceName, this.ServiceValue);
                }
            } // if (regs != null)
            else
            {
                // No time-zone read is attempted when the SNTP block cannot be read, and the
                // content object is left unmodified.
                result = new CmdResult(s_dev_name, this.Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            }
            return result;
        }
        #endregion

        #region methods
        // New SNTP configuration
        protected virtual void AssignDerivedFields(UInt16[] regs, CSectionContentSNTPServerG50 sectioncontent)
        {
            // Decodes the SNTP block from fixed positions: word 0 activation, words 1 and 2 the
            // server address, word 3 the port, word 4 the slave time update flag, and words 5 to 6
            // and 7 to 8 two two-word cyclic times. AssignDerivedFieldsRegs writes the same
            // positions, so a change to one layout must be mirrored in the other. The method is
            // virtual, so a subclass can replace the decoding.
            sectioncontent.Activation = this.GetEnableOrDisbaleValue(regs[0]);
            sectioncontent.SNTPServerIPAddress = (regs[1] >> 8) + "." + ((byte)regs[1]) + "." + (regs[2] >> 8) + "." + ((byte)regs[2]);
            // The port is the raw unsigned word, so it always lies between 0 and 65535.
            sectioncontent.SNTPServerPort = (int)regs[3];
            sectioncontent.SlaveTimeUpdate = GetEnableOrDisbaleValue(regs[4]);
            // TwoWordsModBusValue decides how the two words combine. The resulting double is
            // truncated to int, so any fractional part is dropped.
            sectioncontent.GatewayCyclicTime = (int)(new TwoWordsModBusValue(regs[5], regs[6])).DoubleValue;
            sectioncontent.SlaveCyclicTime = (int)(new TwoWordsModBusValue(regs[7], regs[8])).DoubleValue;
        }

        /// <summary>
        /// Converts the zone index read from word 3 of the newer layout into DateTimeZoneGMT.
        /// Indexes 0 to 35 run from GMT_Minus11_00 up to GMT_Plus14_00, index 36 is GMT_Minus12_00,
        /// and 37 to 97 map to GMT_Zone37 through GMT_Zone97. SetGMTTimeZoneValue is the exact
        /// inverse for these 98 indexes, so a read followed by a write preserves the index.
        /// </summary>
        protected DateTimeZoneGMT GetGMTTimeZone(UInt16 timezoneValue)
        {
            // Start value and fallback for any index not listed, that is, 98 and above. It
            // coincides with index 33, so writing such a content back sends 33.
            DateTimeZoneGMT result = DateTimeZoneGMT.GMT_Plus13_00;
            switch (timezoneValue)
            {
                case (0): result = DateTimeZoneGMT.GMT_Minus11_00; break;
                case (1): result = DateTimeZoneGMT.GMT_Minus10_00; break;
                case (2): result = DateTimeZoneGMT.GMT_Minus9_00; break;
                case (3): result = DateTimeZoneGMT.GMT_Minus8_00; break;
                case (4): result = DateTimeZoneGMT.GMT_Minus7_00; break;
                case (5): result = DateTimeZoneGMT.GMT_Minus6_00; break;
                case (6): result = DateTimeZoneGMT.GMT_Minus5_00; break;
                case (7): result = DateTimeZoneGMT.GMT_Minus4_00; break;
                case (8): result = DateTimeZoneGMT.GMT_Minus3_30; break;
                case (9): result = DateTimeZoneGMT.GMT_Minus3_00; break;
                case (10): result = DateTimeZoneGMT.GMT_Minus2_00; break;
                case (11): result = DateTimeZoneGMT.GMT_Minus1_00; break;
                case (12): result = DateTimeZoneGMT.GMT; break;
                case (13): result = DateTimeZoneGMT.GMT_Plus1_00; break;
                case (14): result = DateTimeZoneGMT.GMT_Plus2_00; break;
                case (15): result = DateTimeZoneGMT.GMT_Plus3_00; break;
                case (16): result = DateTimeZoneGMT.GMT_Plus3_30; break;
                case (17): result = DateTimeZoneGMT.GMT_Plus4_00; break;
                case (18): result = DateTimeZoneGMT.GMT_Plus4_30; break;
                case (19): result = DateTimeZoneGMT.GMT_Plus5_00; break;
                case (20): result = DateTimeZoneGMT.GMT_Plus5_30; break;
                case (21): result = DateTimeZoneGMT.GMT_Plus5_45; break;
                case (22): result = DateTimeZoneGMT.GMT_Plus6_00; break;
                case (23): result = DateTimeZoneGMT.GMT_Plus6_30; break;
                case (24): result = DateTimeZoneGMT.GMT_Plus7_00; break;
                case (25): result = DateTimeZoneGMT.GMT_Plus8_00; break;
                case (26): result = DateTimeZoneGMT.GMT_Plus9_00; break;
                case (27): result = DateTimeZoneGMT.GMT_Plus9_30; break;
                case (28): result = DateTimeZoneGMT.GMT_Plus10_00; break;
                case (29): result = DateTimeZoneGMT.GMT_Plus10_30; break;
                case (30): result = DateTimeZoneGMT.GMT_Plus11_00; break;
                case (31): result = DateTimeZoneGMT.GMT_Plus12_00; break;
                case (32): result = DateTimeZoneGMT.GMT_Plus12_45; break;
                case (33): result = DateTimeZoneGMT.GMT_Plus13_00; break;
                case (34): result = DateTimeZoneGMT.GMT_Plus13_45; break;
                case (35): result = DateTimeZoneGMT.GMT_Plus14_00; break;
                case (36): result = DateTimeZoneGMT.GMT_Minus12_00; break;
                case (37): result = DateTimeZoneGMT.GMT_Zone37; break;
                case (38): result = DateTimeZoneGMT.GMT_Zone38; break;
                case (39): result = DateTimeZoneGMT.GMT_Zone39; break;
                case (40): result = DateTimeZoneGMT.GMT_Zone40; break;
                case (41): result = DateTimeZoneGMT.GMT_Zone41; break;
                case (42): result = DateTimeZoneGMT.GMT_Zone42; break;
                case (43): result = DateTimeZoneGMT.GMT_Zone43; break;
                case (44): result = DateTimeZoneGMT.GMT_Zone44; break;
                case (45): result = DateTimeZoneGMT.GMT_Zone45; break;
                case (46): result = DateTimeZoneGMT.GMT_Zone46; break;
                case (47): result = DateTimeZoneGMT.GMT_Zone47; break;
                case (48): result = DateTimeZoneGMT.GMT_Zone48; break;
                case (49): result = DateTimeZoneGMT.GMT_Zone49; break;
                case (50): result = DateTimeZoneGMT.GMT_Zone50; break;
                case (51): result = DateTimeZoneGMT.GMT_Zone51; break;
                case (52): result = DateTimeZoneGMT.GMT_Zone52; break;
                case (53): result = DateTimeZoneGMT.GMT_Zone53; break;
                case (54): result = DateTimeZoneGMT.GMT_Zone54; break;
                case (55): result = DateTimeZoneGMT.GMT_Zone55; break;
                case (56): result = DateTimeZoneGMT.GMT_Zone56; break;
                case (57): result = DateTimeZoneGMT.GMT_Zone57; break;
                case (58): result = DateTimeZoneGMT.GMT_Zone58; break;
                case (59): result = DateTimeZoneGMT.GMT_Zone59; break;
                case (60): result = DateTimeZoneGMT.GMT_Zone60; break;
                case (61): result = DateTimeZoneGMT.GMT_Zone61; break;
                case (62): result = DateTimeZoneGMT.GMT_Zone62; break;
                case (63): result = DateTimeZoneGMT.GMT_Zone63; break;
                case (64): result = DateTimeZoneGMT.GMT_Zone64; break;
                case (65): result = DateTimeZoneGMT.GMT_Zone65; break;
                case (66): result = DateTimeZoneGMT.GMT_Zone66; break;
                case (67): result = DateTimeZoneGMT.GMT_Zone67; break;
                case (68): result = DateTimeZoneGMT.GMT_Zone68; break;
                case (69): result = DateTimeZoneGMT.GMT_Zone69; break;
                case (70): result = DateTimeZoneGMT.GMT_Zone70; break;
                case (71): result = DateTimeZoneGMT.GMT_Zone71; break;
                case (72): result = DateTimeZoneGMT.GMT_Zone72; break;
                case (73): result = DateTimeZoneGMT.GMT_Zone73; break;
                case (74): result = DateTimeZoneGMT.GMT_Zone74; break;
                case (75): result = DateTimeZoneGMT.GMT_Zone75; break;
                case (76): result = DateTimeZoneGMT.GMT_Zone76; break;
                case (77): result = DateTimeZoneGMT.GMT_Zone77; break;
                case (78): result = DateTimeZoneGMT.GMT_Zone78; break;
                case (79): result = DateTimeZoneGMT.GMT_Zone79; break;
                case (80): result = DateTimeZoneGMT.GMT_Zone80; break;
                case (81): result = DateTimeZoneGMT.GMT_Zone81; break;
                case (82): result = DateTimeZoneGMT.GMT_Zone82; break;
                case (83): result = DateTimeZoneGMT.GMT_Zone83; break;
                case (84): result = DateTimeZoneGMT.GMT_Zone84; break;
                case (85): result = DateTimeZoneGMT.GMT_Zone85; break;
                case (86): result = DateTimeZoneGMT.GMT_Zone86; break;
                case (87): result = DateTimeZoneGMT.GMT_Zone87; break;
                case (88): result = DateTimeZoneGMT.GMT_Zone88; break;
                case (89): result = DateTimeZoneGMT.GMT_Zone89; break;
                case (90): result = DateTimeZoneGMT.GMT_Zone90; break;
                case (91): result = DateTimeZoneGMT.GMT_Zone91; break;
                case (92): result = DateTimeZoneGMT.GMT_Zone92; break;
                case (93): result = DateTimeZoneGMT.GMT_Zone93; break;
                case (94): result = DateTimeZoneGMT.GMT_Zone94; break;
                case (95): result = DateTimeZoneGMT.GMT_Zone95; break;
                case (96): result = DateTimeZoneGMT.GMT_Zone96; break;
                case (97): result = DateTimeZoneGMT.GMT_Zone97; break;

                default: break;
            }
            return result;
        }

        /// <summary>
        /// Converts the seconds offset read in the older layout into DateTimeZone. The 34 cases are
        /// whole or half hours plus 20700 (5 h 45 min); for example, -16200 (minus 4.5 hours) gives
        /// GMT_Minus_4_30. SetTimeZoneValue maps each of these members back to the same seconds, so
        /// known values round-trip.
        /// </summary>
        protected DateTimeZone GetTimeZoneValue(int timezoneValue)
        {
            // Any offset not listed, such as 1800, falls back to GMT_Plus_0_00 and cannot be told
            // apart from a real 0.
            DateTimeZone result = DateTimeZone.GMT_Plus_0_00;
            switch (timezoneValue)
            {
                case (-43200): result = DateTimeZone.GMT_Minus_12_00; break;
                case (-39600): result = DateTimeZone.GMT_Minus_11_00; break;
                case (-36000): result = DateTimeZone.GMT_Minus_10_00; break;
                case (-32400): result = DateTimeZone.GMT_Minus_9_00; break;
                case (-28800): result = DateTimeZone.GMT_Minus_8_00; break;
                case (-25200): result = DateTimeZone.GMT_Minus_7_00; break;
                case (-21600): result = DateTimeZone.GMT_Minus_6_00; break;
                case (-18000): result = DateTimeZone.GMT_Minus_5_00; break;
                case (-16200): result = DateTimeZone.GMT_Minus_4_30; break;
                case (-14400): result = DateTimeZone.GMT_Minus_4_00; break;
                case (-12600): result = DateTimeZone.GMT_Minus_3_30; break;
                case (-10800): result = DateTimeZone.GMT_Minus_3_00; break;
                case (-7200): result = DateTimeZone.GMT_Minus_2_00; break;
                case (-3600): result = DateTimeZone.GMT_Minus_1_00; break;
                case (0): result = DateTimeZone.GMT_Plus_0_00; break;
                case (3600): result = DateTimeZone.GMT_Plus_1_00; break;
                case (7200): result = DateTimeZone.GMT_Plus_2_00; break;
                case (10800): result = DateTimeZone.GMT_Plus_3_00; break;
                case (12600): result = DateTimeZone.GMT_Plus_3_30; break;
                case (14400): result = DateTimeZone.GMT_Plus_4_00; break;
                case (16200): result = DateTimeZone.GMT_Plus_4_30; break;
                case (18000): result = DateTimeZone.GMT_Plus_5_00; break;
                case (19800): result = DateTimeZone.GMT_Plus_5_30; break;
                case (20700): result = DateTimeZone.GMT_Plus_5_45; break;
                case (21600): result = DateTimeZone.GMT_Plus_6_00; break;
                case (23400): result = DateTimeZone.GMT_Plus_6_30; break;
                case (25200): result = DateTimeZone.GMT_Plus_7_00; break;
                case (28800): result = DateTimeZone.GMT_Plus_8_00; break;
                case (32400): result = DateTimeZone.GMT_Plus_9_00; break;
                case (34200): result = DateTimeZone.GMT_Plus_9_30; break;
                case (36000): result = DateTimeZone.GMT_Plus_10_00; break;
                case (39600): result = DateTimeZone.GMT_Plus_11_00; break;
                case (43200): result = DateTimeZone.GMT_Plus_12_00; break;
                case (46800): result = DateTimeZone.GMT_Plus_13_00; break;
                default: break;
            }
            return result;
        }

        /// <summary>
        /// Reads a flag register, using the DHCP enum as an on/off type. Only exactly 1 gives ON,
        /// so 0, 2 or 0xFFFF all give OFF. GetSuitableEnableOrDisbaleValueforEnum performs the
        /// reverse mapping.
        /// </summary>
        protected DHCP GetEnableOrDisbaleValue(UInt16 val)
        {
            // 0 represents disable
            // 1 represents enable
            return val == 1 ? DHCP.ON : DHCP.OFF;
        }
        #endregion

        #region WriteService methods

        /// <summary>
        /// Applies a CSectionContentSNTPServerG50 to the device in this order: unlock, write the
        /// SNTP block at m_Address, write the time-zone block at m_TimeZoneAddress in the layout
        /// chosen by the JBUS version, then save. Each step runs only if the previous one returned
        /// a non-null, successful result. Any failure, including a value of the wrong type, ends
        /// with error -2 and no further writes, but blocks already written stay written.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            UInt16[] writeValuesRegs = null;
            // ModBus protocol
            ProtocolModBus.ProtocolModBus proto = protocol as ProtocolModBus.ProtocolModBus;
            // This service configuration is passed to every write and supplies the service name
            // for every error result, including the one built when the content cast fails.
            ServiceModBusCfg sevice_mdf = service as ServiceModBusCfg;
            // Variable for content
            CSectionContentSNTPServerG50 sectioncontent = value as CSectionContentSNTPServerG50;
            if (sectioncontent != null)
            {
                // UnlockRegister must succeed before anything is written. On failure its result is
                // discarded and replaced by the generic -2 error below.
                result = this.UnlockRegister(s_dev_name, service, value, protocol);
                if (result != null && result.Success)
                {
                    // The buffer is sized by m_Length, but AssignDerivedFieldsRegs fills only
                    // words 0 to 8. Any further words are sent as zero, and an m_Length below 9
                    // throws IndexOutOfRangeException.
                    writeValuesRegs = new UInt16[this.m_Length];
                    // The buffer is filled before the write, so it must be encoded completely at
                    // this point.
                    AssignDerivedFieldsRegs(sectioncontent, ref writeValuesRegs); // Configuration is applied here
                    result = proto.Write(s_dev_name, sevice_mdf, this.m_Address, writeValuesRegs);
                    if (result != null && result.Success)
                    {
                        #region Setting timezone registers
                        // Uses the same threshold as ReadServiceForced, but checks it through
                        // CheckTheAvailablityByJBusVersion with this instance's Cfg and Protocol,
                        // not the service and protocol arguments.
                        if (DirisValueCommonUtilityFunctions.CheckTheAvailablityByJBusVersion(Cfg, Protocol, this.m_SupportedJbusVersion))
                        {
                            // Newer layout: words 0 and 1 hold seconds, word 2 the daylight-saving
                            // flag and word 3 the zone index. Exactly four words are always sent,
                            // regardless of m_GMTTimeZoneLength.
                            writeValuesRegs = new UInt16[4];
                            // With daylight saving on, words 0 and 1 keep their zero initial
                            // value. With it off, they receive the seconds that
                            // SetGMTTimeZoneSecondsValue assigns to the selected zone.
                            if (sectioncontent.DayLightSavingTime == DHCP.OFF)
                            {
                                int secondsVal = this.SetGMTTimeZoneSecondsValue(sectioncontent.GatewayGMTTimeZone);
                                // The two words returned here are placed at positions 0 and 1 in
                                // the order the helper gives them.
                                UInt16[] gmtSecondsWords = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(secondsVal);
                                writeValuesRegs[0] = gmtSecondsWords[0];
                                writeValuesRegs[1] = gmtSecondsWords[1];
                            }
                            // Word 2 is 1 when DayLightSavingTime is ON and 0 otherwise.
                            writeValuesRegs[2] = this.GetSuitableEnableOrDisbaleValueforEnum(sectioncontent.DayLightSavingTime);
                            // The zone index is written whatever the flag. For example,
                            // GMT_Plus5_30 is sent as 20, and reading 20 back gives GMT_Plus5_30
                            // again.
                            writeValuesRegs[3] = this.SetGMTTimeZoneValue(sectioncontent.GatewayGMTTimeZone);
                            // SaveRegister runs only after this write succeeds, and its result
                            // becomes the method's result.
                            result = proto.Write(s_dev_name, sevice_mdf, this.m_TimeZoneAddress, writeValuesRegs);
                            if (result != null && result.Success)
                            {
                                result = this.SaveRegister(s_dev_name, sevice_mdf, value, protocol);
                            }
                            else
                            {
                                result = new CmdResult(s_dev_name, sevice_mdf.ServiceName, -2);
                            }
                        }
                        else
                        {
                            // Older layout: the selected DateTimeZone becomes a seconds value in
                            // two words. For example, GMT_Plus_5_30 gives 19800, which
                            // GetTimeZoneValue maps back on the next read. GatewayGMTTimeZone and
                            // DayLightSavingTime are not written in this branch.
                            writeValuesRegs = new UInt16[2];
                            int secondsVal = this.SetTimeZoneValue(sectioncontent.GatewayTimeZone);
                            UInt16[] secondsWords = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(secondsVal);
                            writeValuesRegs[0] = secondsWords[0];
                            writeValuesRegs[1] = secondsWords[1];
                            result = proto.Write(s_dev_name, sevice_mdf, this.m_TimeZoneAddress, writeValuesRegs);
                            if (result != null && result.Success)
                            {
                                result = this.SaveRegister(s_dev_name, sevice_mdf, value, protocol);
                            }
                            else
                            {
                                result = new CmdResult(s_dev_name, sevice_mdf.ServiceName, -2);
                            }
                        }
                        #endregion
                        
                        
                    }
                    else
                    {
                        // The SNTP block write failed, so no time-zone write or save is attempted.
                        result = new CmdResult(s_dev_name, sevice_mdf.ServiceName, -2);
                    }
                }
                else
                {
                    result = new CmdResult(s_dev_name, sevice_mdf.ServiceName, -2);
                }
            }
            else
            {
                // value was null or not a CSectionContentSNTPServerG50, so nothing is unlocked or
                // written.
                result = new CmdResult(s_dev_name, sevice_mdf.ServiceName, -2);
            }
            // Every path, successful or not, blocks the calling thread for one second before
            // returning.
            System.Threading.Thread.Sleep(1000);
            return result;
        }

        /// <summary>
        /// Encodes the content into words 0 to 8, in the positions AssignDerivedFields decodes, so
        /// the two methods must change together. The array must hold at least nine words.
        /// </summary>
        protected virtual void AssignDerivedFieldsRegs(CSectionContentSNTPServerG50 value, ref UInt16[] writeValuesRegs)
        {
            writeValuesRegs[0] = GetSuitableEnableOrDisbaleValueforEnum(value.Activation);

            // GetTwoWordsFromIPAddresString produces the two address words. The read side expects
            // each word to hold two octets, high byte first.
            UInt16[] sntpIPRegs = DirisValueCommonUtilityFunctions.GetTwoWordsFromIPAddresString(value.SNTPServerIPAddress);
            writeValuesRegs[1] = sntpIPRegs[0];
            writeValuesRegs[2] = sntpIPRegs[1];

          
            // In an unchecked context the cast keeps only the low 16 bits, so a port of 70000
            // would be written as 4464.
            writeValuesRegs[3] = (UInt16)value.SNTPServerPort;
            writeValuesRegs[4] = GetSuitableEnableOrDisbaleValueforEnum(value.SlaveTimeUpdate);

            // sntpIPRegs is reused as scratch for the two cyclic times. GetWordsFromTwoWordsValue
            // splits each int into the two words stored at positions 5 to 6 and 7 to 8.
            sntpIPRegs = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(value.GatewayCyclicTime);
            writeValuesRegs[5] = sntpIPRegs[0];
            writeValuesRegs[6] = sntpIPRegs[1];

            sntpIPRegs = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(value.SlaveCyclicTime);
            writeValuesRegs[7] = sntpIPRegs[0];
            writeValuesRegs[8] = sntpIPRegs[1];
        }
        /// <summary>
        /// Gives the seconds value written to words 0 and 1 of the newer layout when daylight
        /// saving is off. Values are looked up per member from this table, and several members
        /// share one value; for example, GMT_Zone40 through GMT_Zone50 all give 7200.
        /// ReadServiceForced does not decode these words back. Members not listed give 0.
        /// </summary>
        protected int SetGMTTimeZoneSecondsValue(DateTimeZoneGMT dateTimeZoneGMT)
        {
            int result = 0;
            switch (dateTimeZoneGMT)
            {
                case DateTimeZoneGMT.GMT_Minus11_00: result = -36000; break;
                case DateTimeZoneGMT.GMT_Minus10_00: result = -32400; break;
                case DateTimeZoneGMT.GMT_Minus9_00: result = -28800; break;
                case DateTimeZoneGMT.GMT_Minus8_00: result = -28800; break;
                case DateTimeZoneGMT.GMT_Minus7_00: result = -25200; break;
                case DateTimeZoneGMT.GMT_Minus6_00: result = -25200; break;
                case DateTimeZoneGMT.GMT_Minus5_00: result = -25200; break;
                case DateTimeZoneGMT.GMT_Minus4_00: result = -21600; break;
                case DateTimeZoneGMT.GMT_Minus3_30: result = -21600; break;
                case DateTimeZoneGMT.GMT_Minus3_00: result = -21600; break;
                case DateTimeZoneGMT.GMT_Minus2_00: result = -21600; break;
                case DateTimeZoneGMT.GMT_Minus1_00: result = -18000; break;
                case DateTimeZoneGMT.GMT: result = -18000; break;
                case DateTimeZoneGMT.GMT_Plus1_00: result = -18000; break;
                case DateTimeZoneGMT.GMT_Plus2_00: result = -16200; break;
                case DateTimeZoneGMT.GMT_Plus3_00: result = -14400; break;
                case DateTimeZoneGMT.GMT_Plus3_30: result = -14400; break;
                case DateTimeZoneGMT.GMT_Plus4_00: result = -14400; break;
                case DateTimeZoneGMT.GMT_Plus4_30: result = -14400; break;
                case DateTimeZoneGMT.GMT_Plus5_00: result = -14400; break;
                case DateTimeZoneGMT.GMT_Plus5_30: result = -12600; break;
                case DateTimeZoneGMT.GMT_Plus5_45: result = -10800; break;
                case DateTimeZoneGMT.GMT_Plus6_00: result = -10800; break;
                case DateTimeZoneGMT.GMT_Plus6_30: result = -10800; break;
                case DateTimeZoneGMT.GMT_Plus7_00: result = -10800; break;
                case DateTimeZoneGMT.GMT_Plus8_00: result = -10800; break;
                case DateTimeZoneGMT.GMT_Plus9_00: result = -10800; break;
                case DateTimeZoneGMT.GMT_Plus9_30: result = -7200; break;
                case DateTimeZoneGMT.GMT_Plus10_00: result = -3600; break;
                case DateTimeZoneGMT.GMT_Plus10_30: result = -3600; break;
                case DateTimeZoneGMT.GMT_Plus11_00: result = 0; break;
                case DateTimeZoneGMT.GMT_Plus12_00: result = 0; break;
                case DateTimeZoneGMT.GMT_Plus12_45: result = 0; break;
                case DateTimeZoneGMT.GMT_Plus13_00: result = 0; break;
                case DateTimeZoneGMT.GMT_Plus13_45: result = 3600; break;
                case DateTimeZoneGMT.GMT_Plus14_00: result = 3600; break;
                case DateTimeZoneGMT.GMT_Minus12_00: result = 3600; break;
                case DateTimeZoneGMT.GMT_Zone37: result = 3600; break;
                case DateTimeZoneGMT.GMT_Zone38: result = 3600; break;
                case DateTimeZoneGMT.GMT_Zone39: result = 3600; break;
                case DateTimeZoneGMT.GMT_Zone40: result = 7200; break;
                case DateTimeZoneGMT.GMT_Zone41: result = 7200; break;
                case DateTimeZoneGMT.GMT_Zone42: result = 7200; break;
                case DateTimeZoneGMT.GMT_Zone43: result = 7200; break;
                case DateTimeZoneGMT.GMT_Zone44: result = 7200; break;
                case DateTimeZoneGMT.GMT_Zone45: result = 7200; break;
                case DateTimeZoneGMT.GMT_Zone46: result = 7200; break;
                case DateTimeZoneGMT.GMT_Zone47: result = 7200; break;
                case DateTimeZoneGMT.GMT_Zone48: result = 7200; break;
                case DateTimeZoneGMT.GMT_Zone49: result = 7200; break;
                case DateTimeZoneGMT.GMT_Zone50: result = 7200; break;
                case DateTimeZoneGMT.GMT_Zone51: result = 10800; break;
                case DateTimeZoneGMT.GMT_Zone52: result = 10800; break;
                case DateTimeZoneGMT.GMT_Zone53: result = 10800; break;
                case DateTimeZoneGMT.GMT_Zone54: result = 10800; break;
                case DateTimeZoneGMT.GMT_Zone55: result = 10800; break;
                case DateTimeZoneGMT.GMT_Zone56: result = 12600; break;
                case DateTimeZoneGMT.GMT_Zone57: result = 14400; break;
                case DateTimeZoneGMT.GMT_Zone58: result = 14400; break;
                case DateTimeZoneGMT.GMT_Zone59: result = 14400; break;
                case DateTimeZoneGMT.GMT_Zone60: result = 14400; break;
                case DateTimeZoneGMT.GMT_Zone61: result = 14400; break;
                case DateTimeZoneGMT.GMT_Zone62: result = 16200; break;
                case DateTimeZoneGMT.GMT_Zone63: result = 18000; break;
                case DateTimeZoneGMT.GMT_Zone64: result = 18000; break;
                case DateTimeZoneGMT.GMT_Zone65: result = 18000; break;
                case DateTimeZoneGMT.GMT_Zone66: result = 19800; break;
                case DateTimeZoneGMT.GMT_Zone67: result = 19800; break;
                case DateTimeZoneGMT.GMT_Zone68: result = 20700; break;
                case DateTimeZoneGMT.GMT_Zone69: result = 21600; break;
                case DateTimeZoneGMT.GMT_Zone70: result = 21600; break;
                case DateTimeZoneGMT.GMT_Zone71: result = 21600; break;
                case DateTimeZoneGMT.GMT_Zone72: result = 23400; break;
                case DateTimeZoneGMT.GMT_Zone73: result = 25200; break;
                case DateTimeZoneGMT.GMT_Zone74: result = 25200; break;
                case DateTimeZoneGMT.GMT_Zone75: result = 28800; break;
                case DateTimeZoneGMT.GMT_Zone76: result = 28800; break;
                case DateTimeZoneGMT.GMT_Zone77: result = 28800; break;
                case DateTimeZoneGMT.GMT_Zone78: result = 28800; break;
                case DateTimeZoneGMT.GMT_Zone79: result = 28800; break;
                case DateTimeZoneGMT.GMT_Zone80: result = 28800; break;
                case DateTimeZoneGMT.GMT_Zone81: result = 32400; break;
                case DateTimeZoneGMT.GMT_Zone82: result = 32400; break;
                case DateTimeZoneGMT.GMT_Zone83: result = 32400; break;
                case DateTimeZoneGMT.GMT_Zone84: result = 34200; break;
                case DateTimeZoneGMT.GMT_Zone85: result = 34200; break;
                case DateTimeZoneGMT.GMT_Zone86: result = 36000; break;
                case DateTimeZoneGMT.GMT_Zone87: result = 36000; break;
                case DateTimeZoneGMT.GMT_Zone88: result = 36000; break;
                case DateTimeZoneGMT.GMT_Zone89: result = 36000; break;
                case DateTimeZoneGMT.GMT_Zone90: result = 36000; break;
                case DateTimeZoneGMT.GMT_Zone91: result = 39600; break;
                case DateTimeZoneGMT.GMT_Zone92: result = 39600; break;
                case DateTimeZoneGMT.GMT_Zone93: result = 43200; break;
                case DateTimeZoneGMT.GMT_Zone94: result = 43200; break;
                case DateTimeZoneGMT.GMT_Zone95: result = 43200; break;
                case DateTimeZoneGMT.GMT_Zone96: result = 46800; break;
                case DateTimeZoneGMT.GMT_Zone97: result = 46800; break;
                default: break;
            }
            return result; 
        }
        /// <summary>
        /// Converts a DateTimeZoneGMT member into the zone index written to word 3; it is the
        /// inverse of GetGMTTimeZone. Any member not listed returns 0, which reads back as
        /// GMT_Minus11_00.
        /// </summary>
        protected UInt16 SetGMTTimeZoneValue(DateTimeZoneGMT dateTimeZoneGMT)
        {
            UInt16 result = 0;
            switch (dateTimeZoneGMT)
            {
                case DateTimeZoneGMT.GMT_Minus11_00: result = 0; break;
                case DateTimeZoneGMT.GMT_Minus10_00: result = 1; break;
                case DateTimeZoneGMT.GMT_Minus9_00: result = 2; break;
                case DateTimeZoneGMT.GMT_Minus8_00: result = 3; break;
                case DateTimeZoneGMT.GMT_Minus7_00: result = 4; break;
                case DateTimeZoneGMT.GMT_Minus6_00: result = 5; break;
                case DateTimeZoneGMT.GMT_Minus5_00: result = 6; break;
                case DateTimeZoneGMT.GMT_Minus4_00: result = 7; break;
                case DateTimeZoneGMT.GMT_Minus3_30: result = 8; break;
                case DateTimeZoneGMT.GMT_Minus3_00: result = 9; break;
                case DateTimeZoneGMT.GMT_Minus2_00: result = 10; break;
                case DateTimeZoneGMT.GMT_Minus1_00: result = 11; break;
                case DateTimeZoneGMT.GMT: result = 12; break;
                case DateTimeZoneGMT.GMT_Plus1_00: result = 13; break;
                case DateTimeZoneGMT.GMT_Plus2_00: result = 14; break;
                case DateTimeZoneGMT.GMT_Plus3_00: result = 15; break;
                case DateTimeZoneGMT.GMT_Plus3_30: result = 16; break;
                case DateTimeZoneGMT.GMT_Plus4_00: result = 17; break;
                case DateTimeZoneGMT.GMT_Plus4_30: result = 18; break;
                case DateTimeZoneGMT.GMT_Plus5_00: result = 19; break;
                case DateTimeZoneGMT.GMT_Plus5_30: result = 20; break;
                case DateTimeZoneGMT.GMT_Plus5_45: result = 21; break;
                case DateTimeZoneGMT.GMT_Plus6_00: result = 22; break;
                case DateTimeZoneGMT.GMT_Plus6_30: result = 23; break;
                case DateTimeZoneGMT.GMT_Plus7_00: result = 24; break;
                case DateTimeZoneGMT.GMT_Plus8_00: result = 25; break;
                case DateTimeZoneGMT.GMT_Plus9_00: result = 26; break;
                case DateTimeZoneGMT.GMT_Plus9_30: result = 27; break;
                case DateTimeZoneGMT.GMT_Plus10_00: result = 28; break;
                case DateTimeZoneGMT.GMT_Plus10_30: result = 29; break;
                case DateTimeZoneGMT.GMT_Plus11_00: result = 30; break;
                case DateTimeZoneGMT.GMT_Plus12_00: result = 31; break;
                case DateTimeZoneGMT.GMT_Plus12_45: result = 32; break;
                case DateTimeZoneGMT.GMT_Plus13_00: result = 33; break;
                case DateTimeZoneGMT.GMT_Plus13_45: result = 34; break;
                case DateTimeZoneGMT.GMT_Plus14_00: result = 35; break;
                // GMT_Minus12_00 sits at index 36, after GMT_Plus14_00, matching its position in
                // GetGMTTimeZone.
                case DateTimeZoneGMT.GMT_Minus12_00: result = 36; break;
                case DateTimeZoneGMT.GMT_Zone37: result = 37; break;
                case DateTimeZoneGMT.GMT_Zone38: result = 38; break;
                case DateTimeZoneGMT.GMT_Zone39: result = 39; break;
                case DateTimeZoneGMT.GMT_Zone40: result = 40; break;
                case DateTimeZoneGMT.GMT_Zone41: result = 41; break;
                case DateTimeZoneGMT.GMT_Zone42: result = 42; break;
                case DateTimeZoneGMT.GMT_Zone43: result = 43; break;
                case DateTimeZoneGMT.GMT_Zone44: result = 44; break;
                case DateTimeZoneGMT.GMT_Zone45: result = 45; break;
                case DateTimeZoneGMT.GMT_Zone46: result = 46; break;
                case DateTimeZoneGMT.GMT_Zone47: result = 47; break;
                case DateTimeZoneGMT.GMT_Zone48: result = 48; break;
                case DateTimeZoneGMT.GMT_Zone49: result = 49; break;
                case DateTimeZoneGMT.GMT_Zone50: result = 50; break;
                case DateTimeZoneGMT.GMT_Zone51: result = 51; break;
                case DateTimeZoneGMT.GMT_Zone52: result = 52; break;
                case DateTimeZoneGMT.GMT_Zone53: result = 53; break;
                case DateTimeZoneGMT.GMT_Zone54: result = 54; break;
                case DateTimeZoneGMT.GMT_Zone55: result = 55; break;
                case DateTimeZoneGMT.GMT_Zone56: result = 56; break;
                case DateTimeZoneGMT.GMT_Zone57: result = 57; break;
                case DateTimeZoneGMT.GMT_Zone58: result = 58; break;
                case DateTimeZoneGMT.GMT_Zone59: result = 59; break;
                case DateTimeZoneGMT.GMT_Zone60: result = 60; break;
                case DateTimeZoneGMT.GMT_Zone61: result = 61; break;
                case DateTimeZoneGMT.GMT_Zone62: result = 62; break;
                case DateTimeZoneGMT.GMT_Zone63: result = 63; break;
                case DateTimeZoneGMT.GMT_Zone64: result = 64; break;
                case DateTimeZoneGMT.GMT_Zone65: result = 65; break;
                case DateTimeZoneGMT.GMT_Zone66: result = 66; break;
                case DateTimeZoneGMT.GMT_Zone67: result = 67; break;
                case DateTimeZoneGMT.GMT_Zone68: result = 68; break;
                case DateTimeZoneGMT.GMT_Zone69: result = 69; break;
                case DateTimeZoneGMT.GMT_Zone70: result = 70; break;
                case DateTimeZoneGMT.GMT_Zone71: result = 71; break;
                case DateTimeZoneGMT.GMT_Zone72: result = 72; break;
                case DateTimeZoneGMT.GMT_Zone73: result = 73; break;
                case DateTimeZoneGMT.GMT_Zone74: result = 74; break;
                case DateTimeZoneGMT.GMT_Zone75: result = 75; break;
                case DateTimeZoneGMT.GMT_Zone76: result = 76; break;
                case DateTimeZoneGMT.GMT_Zone77: result = 77; break;
                case DateTimeZoneGMT.GMT_Zone78: result = 78; break;
                case DateTimeZoneGMT.GMT_Zone79: result = 79; break;
                case DateTimeZoneGMT.GMT_Zone80: result = 80; break;
                case DateTimeZoneGMT.GMT_Zone81: result = 81; break;
                case DateTimeZoneGMT.GMT_Zone82: result = 82; break;
                case DateTimeZoneGMT.GMT_Zone83: result = 83; break;
                case DateTimeZoneGMT.GMT_Zone84: result = 84; break;
                case DateTimeZoneGMT.GMT_Zone85: result = 85; break;
                case DateTimeZoneGMT.GMT_Zone86: result = 86; break;
                case DateTimeZoneGMT.GMT_Zone87: result = 87; break;
                case DateTimeZoneGMT.GMT_Zone88: result = 88; break;
                case DateTimeZoneGMT.GMT_Zone89: result = 89; break;
                case DateTimeZoneGMT.GMT_Zone90: result = 90; break;
                case DateTimeZoneGMT.GMT_Zone91: result = 91; break;
                case DateTimeZoneGMT.GMT_Zone92: result = 92; break;
                case DateTimeZoneGMT.GMT_Zone93: result = 93; break;
                case DateTimeZoneGMT.GMT_Zone94: result = 94; break;
                case DateTimeZoneGMT.GMT_Zone95: result = 95; break;
                case DateTimeZoneGMT.GMT_Zone96: result = 96; break;
                case DateTimeZoneGMT.GMT_Zone97: result = 97; break;
                default: break;
            }
            return result;
        }
        /// <summary>
        /// Converts a DateTimeZone into the seconds written in the older layout: hours times 3600
        /// plus minutes times 60. For example, GMT_Minus_3_30 gives -(3 × 3600 + 30 × 60) = -12600.
        /// Any member without a case returns 0, the same as GMT_Plus_0_00.
        /// </summary>
        protected int SetTimeZoneValue(DateTimeZone dateTimeZoneValue)
        {
            int result = 0;
            switch (dateTimeZoneValue)
            {
                case DateTimeZone.GMT_Minus_1_00:
                    result = -3600;
                    break;
                case DateTimeZone.GMT_Minus_2_00:
                    result = -7200;
                    break;
                case DateTimeZone.GMT_Minus_3_00:
                    result = -10800;
                    break;
                case DateTimeZone.GMT_Minus_3_30:
                    result = -12600;
                    break;
                case DateTimeZone.GMT_Minus_4_00:
                    result = -14400;
                    break;
                case DateTimeZone.GMT_Minus_4_30:
                    result = -16200;
                    break;
                case DateTimeZone.GMT_Minus_5_00:
                    result = -18000;
                    break;
                case DateTimeZone.GMT_Minus_6_00:
                    result = -21600;
                    break;
                case DateTimeZone.GMT_Minus_7_00:
                    result = -25200;
                    break;
                case DateTimeZone.GMT_Minus_8_00:
                    result = -28800;
                    break;
                case DateTimeZone.GMT_Minus_9_00:
                    result = -32400;
                    break;
                case DateTimeZone.GMT_Minus_10_00:
                    result = -36000;
                    break;
                case DateTimeZone.GMT_Minus_11_00:
                    result = -39600;
                    break;
                case DateTimeZone.GMT_Minus_12_00:
                    result = -43200;
                    break;
                case DateTimeZone.GMT_Plus_0_00:
                    result = 0;
                    break;
                case DateTimeZone.GMT_Plus_1_00:
                    result = 3600;
                    break;
                case DateTimeZone.GMT_Plus_2_00:
                    result = 7200;
                    break;
                case DateTimeZone.GMT_Plus_3_00:
                    result = 10800;
                    break;
                case DateTimeZone.GMT_Plus_3_30:
                    result = 12600;
                    break;
                case DateTimeZone.GMT_Plus_4_00:
                    result = 14400;
                    break;
                case DateTimeZone.GMT_Plus_4_30:
                    result = 16200;
                    break;
                case DateTimeZone.GMT_Plus_5_00:
                    result = 18000;
                    break;
                case DateTimeZone.GMT_Plus_5_30:
                    result = 19800;
                    break;
                case DateTimeZone.GMT_Plus_5_45:
                    result = 20700;
                    break;
                case DateTimeZone.GMT_Plus_6_00:
                    result = 21600;
                    break;
                case DateTimeZone.GMT_Plus_6_30:
                    result = 23400;
                    break;
                case DateTimeZone.GMT_Plus_7_00:
                    result = 25200;
                    break;
                case DateTimeZone.GMT_Plus_8_00:
                    result = 28800;
                    break;
                case DateTimeZone.GMT_Plus_9_00:
                    result = 32400;
                    break;
                case DateTimeZone.GMT_Plus_9_30:
                    result = 34200;
                    break;
                case DateTimeZone.GMT_Plus_10_00:
                    result = 36000;
                    break;
                case DateTimeZone.GMT_Plus_11_00:
                    result = 39600;
                    break;
                case DateTimeZone.GMT_Plus_12_00:
                    result = 43200;
                    break;
                case DateTimeZone.GMT_Plus_13_00:
                    result = 46800;
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Converts the on/off enum into a register word. OFF gives 0, ON gives 1 and any other
        /// DHCP member also gives 0, which matches GetEnableOrDisbaleValue reading only 1 as ON.
        /// </summary>
        protected UInt16 GetSuitableEnableOrDisbaleValueforEnum(DHCP dhcp)
        {
            UInt16 result = 0;
            switch (dhcp)
            {
                case DHCP.OFF:
                    result = 0;
                    break;
                case DHCP.ON:
                    result = 1;
                    break;

                default:
                    break;
            }
            return result;
        }
        #endregion
    }
}
