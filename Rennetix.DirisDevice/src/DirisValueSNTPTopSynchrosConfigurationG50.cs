/*
 * Reads and writes a block of time-synchronisation settings over Modbus. The main block starts at
 * m_Address: register 0 holds the device sync source, 1 its period, 2 the histo logger source and
 * 3 its period. Devices whose JBus version reaches a threshold taken from XML also have two
 * registers right after the block, at m_Address + m_Length, for the average top synchro source and
 * period. Raw codes 0–3 convert to SynchroSource values through two private switches, one for each
 * direction. Reads fill the shared CSectionContentSNTPTopSynchrosG50 and record which properties
 * the device's version supports. Writes run as unlock, main block, optional average pair, then
 * save.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueSNTPTopSynchrosConfigurationG50 : DirisValueDirisMeterG50Configuration
    {
        /// <summary>
        /// The source type string
        /// </summary>
        private const string SourceType = "SynchroSource_";

        /// <summary>
        /// The Average synchronization JBus version in xml
        /// </summary>
        protected const string XML_ATTR_AVG_VALUE_SUPPORTED_JBUS_VERSION = "AvgValueSupportedJbusVersion";

        /// <summary>
        /// The average synchronization JBus version
        /// </summary>
        protected ushort m_Avg_SupportedJbusVersion;

        /// <summary>
        /// Initializes a new instance of the <see cref="DirisValueSNTPTopSynchrosConfigurationG50"/> class.
        /// </summary>
        /// <param name="xml_node_param">The xml_node_param.</param>
        public DirisValueSNTPTopSynchrosConfigurationG50(XElement xml_node_param)
            : base(xml_node_param)
        {
            // Replaces the protocol and service value objects once the base constructor has run.
            // The read and write methods below rely on m_serviceValue being a
            // CSectionContentSNTPTopSynchrosG50.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentSNTPTopSynchrosG50();

            // If the node is null, or the attribute is missing, m_Avg_SupportedJbusVersion keeps
            // its default of 0. Any non-negative version value then counts as supporting the
            // average registers.
            if (xml_node_param != null)
            {
                XAttribute avgXmlAttrbute = xml_node_param.Attribute(XML_ATTR_AVG_VALUE_SUPPORTED_JBUS_VERSION);
                if (avgXmlAttrbute != null)
                {
                    // When parsing fails, TryParse sets the out value to 0, which gives the same
                    // threshold as a missing attribute. Text such as "abc", or "70000" (beyond
                    // UInt16), yields 0.
                    if (!UInt16.TryParse(avgXmlAttrbute.Value, out m_Avg_SupportedJbusVersion))
                    {
                    }
                }
                else
                {
                }
            }
            else
            {
            }
        }

        /// <summary>
        /// Updates the service value.
        /// </summary>
        /// <param name="cacheParam">The cacheparam.</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        /// <summary>
        /// Reads the service forced.
        /// </summary>
        /// <param name="s_dev_name">Name of the device.</param>
        /// <param name="param">The parameter.</param>
        /// <returns>the command result</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmdResult = null;

            ushort[] protoValueLocal;

            Boolean isSupportedJbusVersion = false;

            ProtocolModBus.ProtocolModBus protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;

            var generalConfigSection = m_serviceValue as CSectionContentSNTPTopSynchrosG50;

            // Reads m_Length registers from m_Address. Indices 0 to 3 are used below, so the block
            // must be at least four registers long. Null stands for a failed read.
            protoValueLocal = protocolModBus.ReadOperation(m_Address, m_Length, null);

            if (protoValueLocal != null)
            {
                // The list of offered sources is rebuilt after every successful read.
                generalConfigSection.AvailableSources = AssignAvailableSynchroSources();
                // Raw codes go through GetSynchroSourceValue. A code outside 0–3 reads back as
                // NONE.
                generalConfigSection.DevicesSynchronisation = GetSynchroSourceValue(protoValueLocal[0]);
                generalConfigSection.DevicesSynchronisationPeriod = protoValueLocal[1];
                generalConfigSection.ProductHistoLogger = GetSynchroSourceValue(protoValueLocal[2]);
                generalConfigSection.ProductHistoLoggerPeriod = protoValueLocal[3];

                // The average pair is read only when the device's JBus version meets the XML
                // threshold. Otherwise the AVG fields keep whatever they held before.
                if (DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(Cfg, Protocol) >= m_Avg_SupportedJbusVersion)
                {
                    isSupportedJbusVersion = true;
                    // The pair sits right after the main block. For example, m_Address 1000 with
                    // m_Length 4 reads registers 1004 and 1005.
                    protoValueLocal = protocolModBus.ReadOperation((UInt16)(m_Address + m_Length), 2, null);

                    if (protoValueLocal != null)
                    {
                        generalConfigSection.AVGTopSynchroSource = GetSynchroSourceValue(protoValueLocal[0]);
                        generalConfigSection.AVGTopSynchroPeriod = protoValueLocal[1];
                    }
                    else
                    {
                        // Returns an error at this point, although the four main fields were
                        // already stored in the shared service value.
                        cmdResult = new CmdResult(s_dev_name, this.Cfg.ServiceName, (int)CmdResult.Status.PROTOCOL_ERROR, string.Format("Unable to read the data"));
                        return cmdResult;
                    }
                }

                // Updates the entry if the key exists and adds it otherwise. Each successful read
                // leaves exactly one entry per key, holding the threshold and whether this device
                // meets it.
                if (generalConfigSection.PropertyDependencyDictionary.Keys.Contains("AVGTopSynchroSource"))
                {
                    // IsSupportedInCurrentVersion is true only when the average registers were
                    // read above. Consumers can use it to tell whether the AVG fields hold device
                    // data.
                    generalConfigSection.PropertyDependencyDictionary["AVGTopSynchroSource"] = new CPropertyDependencyItem()
                    {
                        MinJbusVersion = m_Avg_SupportedJbusVersion,
                        IsSupportedInCurrentVersion = isSupportedJbusVersion
                    };
                }
                else
                {
                    generalConfigSection.PropertyDependencyDictionary.Add("AVGTopSynchroSource", new CPropertyDependencyItem()
                    {
                        MinJbusVersion = m_Avg_SupportedJbusVersion,
                        IsSupportedInCurrentVersion = isSupportedJbusVersion
                    });
                }

                // Does the same for the period property, using the same threshold and the same
                // support flag.
                if (generalConfigSection.PropertyDependencyDictionary.Keys.Contains("AVGTopSynchroPeriod"))
                {
                    generalConfigSection.PropertyDependencyDictionary["AVGTopSynchroPeriod"] = new CPropertyDependencyItem()
                    {
                        MinJbusVersion = m_Avg_SupportedJbusVersion,
                        IsSupportedInCurrentVersion = isSupportedJbusVersion
                    };
                }
                else
                {
                    generalConfigSection.PropertyDependencyDictionary.Add("AVGTopSynchroPeriod", new CPropertyDependencyItem()
                    {
                        MinJbusVersion = m_Avg_SupportedJbusVersion,
                        IsSupportedInCurrentVersion = isSupportedJbusVersion
                    });
                }
                // On success the result carries the updated service value.
                cmdResult = new CmdResultOK(s_dev_name, this.Cfg.ServiceName, this.ServiceValue);
            }
            else
            {
                // A failed read of the main block leaves the service value untouched and reports a
                // protocol error.
                cmdResult = new CmdResult(s_dev_name, this.Cfg.ServiceName, (int)CmdResult.Status.PROTOCOL_ERROR, string.Format("Unable to read the data"));
            }
            return cmdResult;
        }

        /// <summary>
        /// Assigns the available synchronize sources.
        /// </summary>
        /// <returns>Synchro sources list</returns>
        protected virtual IList<EnumValue> AssignAvailableSynchroSources()
        {
            // Each entry's EnumStringId joins the "SynchroSource_" prefix with the enum member
            // name, for example "SynchroSource_SNTP". The method is virtual, so derived classes
            // can offer a different set of sources.
            IList<EnumValue> listEnumValue = new List<EnumValue>();
            listEnumValue.Add(new EnumValue { Value = (int)SynchroSource.NONE, EnumStringId = SourceType + SynchroSource.NONE.ToString() });
            listEnumValue.Add(new EnumValue { Value = (int)SynchroSource.MO, EnumStringId = SourceType + SynchroSource.MO.ToString() });
            listEnumValue.Add(new EnumValue { Value = (int)SynchroSource.SNTP, EnumStringId = SourceType + SynchroSource.SNTP.ToString() });
            listEnumValue.Add(new EnumValue { Value = (int)SynchroSource.IRIG_B00X, EnumStringId = SourceType + SynchroSource.IRIG_B00X.ToString() });
            return listEnumValue;
        }

        /// <summary>
        /// Gets the synchro source.
        /// </summary>
        /// <param name="synchro">The synchro.</param>
        /// <returns>Synchro source value</returns>
        private SynchroSource GetSynchroSourceValue(UInt16 synchro)
        {
            // NONE is the starting value, so codes outside 0–3 (for example 7) map to NONE.
            SynchroSource source = SynchroSource.NONE;
            // Device codes: 0 is NONE, 1 is MO, 2 is SNTP and 3 is IRIG_B00X.
            // GetSuitableSynchroSourceValueforEnum does the reverse conversion.
            switch (synchro)
            {
                case 0:
                    source = SynchroSource.NONE;
                    break;
                case 1:
                    source = SynchroSource.MO;
                    break;
                case 2:
                    source = SynchroSource.SNTP;
                    break;
                case 3:
                    source = SynchroSource.IRIG_B00X;
                    break;
                default:
                    break;
            }
            return source;
        }

        /// <summary>
        /// Writes the service forced.
        /// </summary>
        /// <param name="s_dev_name">Name of the device.</param>
        /// <param name="service">The service.</param>
        /// <param name="value">The value.</param>
        /// <param name="protocol">The protocol.</param>
        /// <returns>the command result</returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult cmdResult = null;
            UInt16[] listUInt16Value = null;

            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg configModBus = service as ServiceModBusCfg;
            CSectionContentSNTPTopSynchrosG50 synchronisationTopSynchros = value as CSectionContentSNTPTopSynchrosG50;
            // A value of the wrong type fails at once, before any unlock or write is tried.
            if (synchronisationTopSynchros != null)
            {
                // The unlock must succeed before any register is written. Each failure after this
                // point returns a protocol error without saving.
                cmdResult = UnlockRegister(s_dev_name, service, value, protocol);
                if (cmdResult != null && cmdResult.Success)
                {
                    // The four words follow the same layout ReadServiceForced reads: source,
                    // period, source, period.
                    listUInt16Value = new UInt16[4];
                    listUInt16Value[0] = GetSuitableSynchroSourceValueforEnum(synchronisationTopSynchros.DevicesSynchronisation);
                    // The period is cast to UInt16. In an unchecked context, values above 65535
                    // keep only their low 16 bits.
                    listUInt16Value[1] = (UInt16)synchronisationTopSynchros.DevicesSynchronisationPeriod;
                    listUInt16Value[2] = GetSuitableSynchroSourceValueforEnum(synchronisationTopSynchros.ProductHistoLogger);
                    listUInt16Value[3] = (UInt16)synchronisationTopSynchros.ProductHistoLoggerPeriod;
                    cmdResult = protocolModBus.Write(s_dev_name, configModBus, m_Address, listUInt16Value);
                    if (cmdResult != null && cmdResult.Success)
                    {
                        // Uses the same version test as the read, so the average pair is written
                        // only on devices where it is also read.
                        if (DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(Cfg, Protocol) >= m_Avg_SupportedJbusVersion)
                        {
                            listUInt16Value = new UInt16[2];
                            listUInt16Value[0] = GetSuitableSynchroSourceValueforEnum(synchronisationTopSynchros.AVGTopSynchroSource);
                            listUInt16Value[1] = (UInt16)synchronisationTopSynchros.AVGTopSynchroPeriod;
                            // Writes to the same address the read uses, directly after the main
                            // block.
                            cmdResult = protocolModBus.Write(s_dev_name, configModBus, (UInt16)(m_Address + m_Length), listUInt16Value);
                        }
                        // Checks the result of the average write when one ran. When it was
                        // skipped, this checks the main write, which has already succeeded.
                        if (cmdResult != null && cmdResult.Success)
                        {
                            // The save result is returned as it is. The service value is not
                            // updated here.
                            cmdResult = SaveRegister(s_dev_name, configModBus, value, protocol);
                        }
                        else
                        {
                            cmdResult = new CmdResult(s_dev_name, configModBus.ServiceName, (int)CmdResult.Status.PROTOCOL_ERROR);
                            return cmdResult;
                        }
                    }
                    else
                    {
                        cmdResult = new CmdResult(s_dev_name, configModBus.ServiceName, (int)CmdResult.Status.PROTOCOL_ERROR);
                        return cmdResult;
                    }
                }
                else
                {
                    cmdResult = new CmdResult(s_dev_name, configModBus.ServiceName, (int)CmdResult.Status.PROTOCOL_ERROR);
                    return cmdResult;
                }
            }
            else
            {
                // The value is not a CSectionContentSNTPTopSynchrosG50, so nothing is sent to the
                // device.
                cmdResult = new CmdResult(s_dev_name, configModBus.ServiceName, (int)CmdResult.Status.PROTOCOL_ERROR);
                return cmdResult;
            }
            return cmdResult;
        }

        /// <summary>
        /// GET suitable synchro source value for enum.
        /// </summary>
        /// <param name="synchroSource">source</param>
        /// <returns>returns the value of synchro source</returns>
        private UInt16 GetSuitableSynchroSourceValueforEnum(SynchroSource synchroSource)
        {
            // Starts at 0, so any enum value not listed below is written as code 0, the same code
            // as NONE.
            UInt16 value = 0;
            switch (synchroSource)
            {
                case SynchroSource.NONE:
                    value = 0;
                    break;
                case SynchroSource.MO:
                    value = 1;
                    break;
                case SynchroSource.SNTP:
                    value = 2;
                    break;
                case SynchroSource.IRIG_B00X:
                    value = 3;
                    break;
                default:
                    break;
            }
            return value;
        }
    }
}
