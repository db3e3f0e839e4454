/*
 * Reads a Modbus register block into a synchro section content. The first register is decoded to a
 * synchro source and the second is copied as the logger period. The constructor swaps in a fresh
 * ModBusValueList and CSectionContentSNTPTopSynchrosG50 after the base constructor, and the read
 * and write methods cast back to that type, so both depend on it. Each read also rebuilds the list
 * of selectable sources, whose string ids join a fixed prefix with the enum name.
 */
using log4net;
using Rennetix.Driver;
using Rennetix.Protocol;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    public class DirisValueConsumptionConfigurationNewA40 : DirisValueDirisMeterG50Configuration
    {
        /// <summary>
        /// Prefix for the EnumStringId of each offered source, giving for example
        /// "SynchroSource_Internal_Clock".
        /// </summary>
        private const string SourceType = "SynchroSource_";

        protected const string XML_ATTR_AVG_VALUE_SUPPORTED_JBUS_VERSION = "AvgValueSupportedJbusVersion";

        /// <summary>
        /// Parsed from the AvgValueSupportedJbusVersion attribute. It stays 0 when the node or the
        /// attribute is missing, and ushort.TryParse also leaves 0 when the text is not a number
        /// from 0 to 65535.
        /// </summary>
        protected ushort m_Avg_SupportedJbusVersion;

        public DirisValueConsumptionConfigurationNewA40(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentSNTPTopSynchrosG50();
            if (xml_node_param != null)
            {
                XAttribute attr = xml_node_param.Attribute(XML_ATTR_AVG_VALUE_SUPPORTED_JBUS_VERSION);

                if (attr != null)
                {
                    ushort.TryParse(attr.Value, out m_Avg_SupportedJbusVersion);
                }
            }
        }

        /// <summary>
        /// Within this class the section content is filled only by ReadServiceForced, so this
        /// override adds no update of its own.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // nothing to do here...
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result = null;
            ushort[] regs;

            var objprotoval = (Protocol as ProtocolModBus.ProtocolModBus);
            var sectionContent = (m_serviceValue as CSectionContentSNTPTopSynchrosG50);

            // The reply must hold at least two registers, since regs[0] and regs[1] are both read.
            // A null reply gives error code -4 and leaves the previous content untouched.
            regs = objprotoval.ReadOperation(m_Address, m_Length);
            if (regs != null)
            {
                sectionContent.AvailableSources = AssignAvailableSynchroSources();
                sectionContent.ProductHistoLogger = GetSynchroSourceValue(regs[0]);
                sectionContent.ProductHistoLoggerPeriod = regs[1];
                result = new Rennetix.Protocol.CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
                result = new Rennetix.Protocol.CmdResult(s_dev_name, Cfg.ServiceName, -4, String.Format("Unable to read the data"));

            return result;
        }

        /// <summary>
        /// Virtual so that a subclass can offer a different set. Each Value is the enum's own
        /// integer, not the register code, so Communication is listed as
        /// (int)SynchroSource.Communication rather than 3.
        /// </summary>
        protected virtual IList<EnumValue> AssignAvailableSynchroSources()
        {
            IList<EnumValue> availableSources = new List<EnumValue>();
            availableSources.Add(new EnumValue() { Value = (int)SynchroSource.Internal_Clock, EnumStringId = SourceType + SynchroSource.Internal_Clock.ToString() });
            availableSources.Add(new EnumValue() { Value = (int)SynchroSource.External_Clock, EnumStringId = SourceType + SynchroSource.External_Clock.ToString() });
            availableSources.Add(new EnumValue() { Value = (int)SynchroSource.Communication, EnumStringId = SourceType + SynchroSource.Communication.ToString() });

            return availableSources;
        }

        /// <summary>
        /// Get synchro source enum value
        /// </summary>
        private SynchroSource GetSynchroSourceValue(ushort synchro)
        {
            // Register codes 0, 1 and 3 each map to a source. Code 2 and any other value fall back
            // to Internal_Clock, so a reading of 2 is shown as Internal_Clock.
            switch (synchro)
            {
                case 0:
                    return SynchroSource.Internal_Clock;

                case 1:
                    return SynchroSource.External_Clock;

                case 3:
                    return SynchroSource.Communication;

                default:
                    return SynchroSource.Internal_Clock;
            }
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] regs;
            var objprotoval = (protocol as ProtocolModBus.ProtocolModBus);
            var sModBuscfg = (service as ProtocolModBus.ServiceModBusCfg);

            var section_content = (value as CSectionContentSNTPTopSynchrosG50);

            // Content of any other type, or null, is rejected with code -2 before any register is
            // touched.
            if (section_content == null)
            {
                result = new Rennetix.Protocol.CmdResult(s_dev_name, sModBuscfg.ServiceName, -2);
                return result;
            }

            return result;
        }

        private ushort GetSuitableSynchroSourceValueforEnum(SynchroSource synchroSource)
        {
            switch (synchroSource)
            {
                case SynchroSource.Internal_Clock:
                    return 0;

                case SynchroSource.External_Clock:
                    return 1;

                case SynchroSource.Communication:
                    return 3;

                default:
                    return 0;
            }
        }
    }
}
