/*
 * Reads and writes the synchronisation source and period of a product history logger, plus an
 * averaging top-synchro pair that is read only when the device's JBUS version reaches a threshold
 * taken from the XML node. The constructor replaces the base's proto and service values with a
 * Modbus value list and a CSectionContentSNTPTopSynchrosG50, which ReadServiceForced fills and
 * returns. On a successful read it also records, in the service value's
 * PropertyDependencyDictionary, the minimum version for the two averaging properties and whether
 * the current device meets it. GetSynchroSourceValue and GetSuitableSynchroSourceValueforEnum
 * convert between register codes 0 to 3 and SynchroSource.
 */
namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;
    using Rennetix.ProtocolModBus;
    using Rennetix.Services;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    public class DirisValueConsumptionTopSynchrosConfigurationNewA40 : DirisValueDirisMeterG50Configuration
    {
        private const string SourceType = "SynchroSource_";
        protected const string XML_ATTR_AVG_VALUE_SUPPORTED_JBUS_VERSION = "AvgValueSupportedJbusVersion";
        /// <summary>
        /// Minimum raw JBUS version for the averaging registers. It is 0 when the attribute is
        /// missing or not a valid ushort, and then any version of 0 or more counts as supported.
        /// </summary>
        protected ushort m_Avg_SupportedJbusVersion;

        public DirisValueConsumptionTopSynchrosConfigurationNewA40(XElement xml_node_param) : base(xml_node_param)
        {
            XAttribute attribute;
            this.m_protoValue = new ModBusValueList();
            this.m_serviceValue = new CSectionContentSNTPTopSynchrosG50();
            if (xml_node_param != null)
            {
                attribute = xml_node_param.Attribute(XML_ATTR_AVG_VALUE_SUPPORTED_JBUS_VERSION);
                if (attribute != null)
                {
                    ushort num;
                    // A failed parse sets num to 0, so a malformed attribute behaves the same as a
                    // missing one.
                    ushort.TryParse(attribute.Value, out num);
                    this.m_Avg_SupportedJbusVersion = num;
                }
            }
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            ushort[] numArray;
            bool flag = false;
            ProtocolModBus base2 = base.Protocol as ProtocolModBus;
            CSectionContentSNTPTopSynchrosG50 m_serviceValue = this.m_serviceValue as CSectionContentSNTPTopSynchrosG50;
            // Only words 0 and 1 of this block are decoded: the logger's synchro source code and
            // its period.
            numArray = base2.ReadOperation(this.m_Address, this.m_Length);
            if (numArray != null)
            {
                m_serviceValue.ProductHistoLogger = this.GetSynchroSourceValue(numArray[0]);
                m_serviceValue.ProductHistoLoggerPeriod = numArray[1];
                double jBUSVesrionInRawValue = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(base.Cfg, base.Protocol);
                // flag becomes true before the second read, so it means the version supports the
                // pair, not that the pair was read.
                if (jBUSVesrionInRawValue >= this.m_Avg_SupportedJbusVersion)
                {
                    flag = true;
                    // The averaging pair sits right after the main block. Example: m_Address
                    // 0x0200 and m_Length 2 read two words from 0x0202.
                    ushort address = (ushort) (this.m_Address + this.m_Length);
                    numArray = base2.ReadOperation(address, 2);
                    if (numArray != null)
                    {
                        m_serviceValue.AVGTopSynchroSource = this.GetSynchroSourceValue(numArray[0]);
                        m_serviceValue.AVGTopSynchroPeriod = numArray[1];
                    }
                    else
                    {
                        // Returning here keeps the logger fields already decoded but leaves both
                        // dependency entries as the previous read left them.
                        result = new CmdResult(s_dev_name, base.Cfg.ServiceName, -4, string.Format("Unable to read the data", new object[0]));
                        return result;
                    }
                }
                // Both entries are overwritten or added on every successful read, so they hold the
                // latest flag. Using the indexer for an existing key avoids Add throwing on a
                // duplicate.
                if (m_serviceValue.PropertyDependencyDictionary.Keys.Contains<string>("AVGTopSynchroSource"))
                {
                    m_serviceValue.PropertyDependencyDictionary["AVGTopSynchroSource"] = new CPropertyDependencyItem { 
                        MinJbusVersion = this.m_Avg_SupportedJbusVersion,
                        IsSupportedInCurrentVersion = flag
                    };
                }
                else
                {
                    m_serviceValue.PropertyDependencyDictionary.Add("AVGTopSynchroSource", new CPropertyDependencyItem { 
                        MinJbusVersion = this.m_Avg_SupportedJbusVersion,
                        IsSupportedInCurrentVersion = flag
                    });
                }
                if (m_serviceValue.PropertyDependencyDictionary.Keys.Contains<string>("AVGTopSynchroPeriod"))
                {
                    m_serviceValue.PropertyDependencyDictionary["AVGTopSynchroPeriod"] = new CPropertyDependencyItem { 
                        MinJbusVersion = this.m_Avg_SupportedJbusVersion,
                        IsSupportedInCurrentVersion = flag
                    };
                }
                else
                {
                    m_serviceValue.PropertyDependencyDictionary.Add("AVGTopSynchroPeriod", new CPropertyDependencyItem { 
                        MinJbusVersion = this.m_Avg_SupportedJbusVersion,
                        IsSupportedInCurrentVersion = flag
                    });
                }
                result = new CmdResultOK(s_dev_name, base.Cfg.ServiceName, this.ServiceValue);
            }
            else
            {
                result = new CmdResult(s_dev_name, base.Cfg.ServiceName, -4, string.Format("Unable to read the data", new object[0]));
            }
            return result;
        }

        /// <summary>
        /// Codes 0 to 3 here match GetSynchroSourceValue and GetSuitableSynchroSourceValueforEnum.
        /// Because the method is virtual, a subclass may return a different list.
        /// </summary>
        protected virtual IList<EnumValue> AssignAvailableSynchroSources()
        {
            return new List<EnumValue>
            {
                new EnumValue { 
                    Value = 0,
                    EnumStringId = SourceType + SynchroSource.CLOCK.ToString()
                },
                new EnumValue { 
                    Value = 1,
                    EnumStringId = SourceType + SynchroSource.BUS.ToString()
                },
                new EnumValue { 
                    Value = 2,
                    EnumStringId = SourceType + SynchroSource.IN1.ToString()
                },
                new EnumValue { 
                    Value = 3,
                    EnumStringId = SourceType + SynchroSource.INTERNAL.ToString()
                }
            };
        }

        private SynchroSource GetSynchroSourceValue(ushort synchro)
        {
            // Codes outside 0 to 3 decode as CLOCK, which a later write stores as 0.
            SynchroSource source = SynchroSource.CLOCK;
            switch (synchro)
            {
                case 0:
                    source = SynchroSource.CLOCK;
                    break;

                case 1:
                    source = SynchroSource.BUS;
                    break;

                case 2:
                    source = SynchroSource.IN1;
                    break;

                case 3:
                    source = SynchroSource.INTERNAL;
                    break;
            }
            return source;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] numArray;
            ProtocolModBus us = protocol as ProtocolModBus;
            ServiceModBusCfg cfg = service as ServiceModBusCfg;
            CSectionContentSNTPTopSynchrosG50 csntpg = value as CSectionContentSNTPTopSynchrosG50;
            if (csntpg != null)
            {
                result = this.UnlockRegister(s_dev_name, service, value, protocol);
                if ((result != null) && result.Success)
                {
                    // Only the logger source and period are written, at m_Address; the averaging
                    // pair read from m_Address + m_Length is not written here.
                    numArray = new ushort[2];
                    numArray[0] = this.GetSuitableSynchroSourceValueforEnum(csntpg.ProductHistoLogger);
                    // The cast narrows the period to ushort.
                    numArray[1] = (ushort) csntpg.ProductHistoLoggerPeriod;
                    result = us.Write(s_dev_name, cfg, this.m_Address, numArray);
                    if ((result != null) && result.Success)
                    {
                        // The save runs only after a successful write, and its result is returned
                        // unchanged.
                        result = this.SaveRegister(s_dev_name, cfg, value, protocol);
                        return result;
                    }
                    // A failed write, like a failed unlock, is reported as the generic code -2,
                    // and the underlying result is dropped.
                    result = new CmdResult(s_dev_name, cfg.ServiceName, -2);
                    return result;
                }
                result = new CmdResult(s_dev_name, cfg.ServiceName, -2);
                return result;
            }
            result = new CmdResult(s_dev_name, cfg.ServiceName, -2);
            return result;
        }

        private ushort GetSuitableSynchroSourceValueforEnum(SynchroSource synchroSource)
        {
            ushort num = 0;
            switch (synchroSource)
            {
                case SynchroSource.CLOCK:
                    num = 0;
                    break;

                case SynchroSource.BUS:
                    num = 1;
                    break;

                case SynchroSource.IN1:
                    num = 2;
                    break;

                case SynchroSource.INTERNAL:
                    num = 3;
                    break;
            }
            return num;
        }
    }
}
