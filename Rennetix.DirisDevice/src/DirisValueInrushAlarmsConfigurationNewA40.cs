/*
 * Sets up inrush alarms for this meter on top of the B30 alarm behaviour. It reads the supported
 * JBUS version from XML, replaces the protocol and service values with a Modbus list and B30 alarm
 * content, and offers fixed input and output choices.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueInrushAlarmsConfigurationNewA40 : DirisValueInrushAlarmsConfigurationB30
    {
        public DirisValueInrushAlarmsConfigurationNewA40(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentAlarmsB30();

            if (xml_node_param != null)
            {
                XAttribute attr = xml_node_param.Attribute(XML_ATTR_SUPPORTED_JBUS_VERSION);
                if (attr != null)
                {
                    // A malformed value sets m_SupportedJbusVersion to 0 through TryParse. A
                    // missing attribute or null node keeps whatever the base constructor stored.
                    if (!ushort.TryParse(attr.Value, out m_SupportedJbusVersion)) { }
                }
                else { }
            }
            else { }
        }

        /// <summary>
        /// Builds the same four entries on every call without reading from the device: Input24
        /// first, then Input1 to Input3. Each value is the enum cast to ushort, and each string ID
        /// is the prefix plus the enum name.
        /// </summary>
        protected override IList<EnumValue> GetAvailableInputsForAcknowlegement(ServiceCfg Cfg, Rennetix.Protocol.Protocol protocol)
        {
            List<EnumValue> enumValues = new List<EnumValue>();
            enumValues.Add(new EnumValue { Value = (ushort)Inputs.Input24, EnumStringId = m_InputEnumToStringIdPrefix + Inputs.Input24.ToString() });
            enumValues.Add(new EnumValue { Value = (ushort)Inputs.Input1, EnumStringId = m_InputEnumToStringIdPrefix + Inputs.Input1.ToString() });
            enumValues.Add(new EnumValue { Value = (ushort)Inputs.Input2, EnumStringId = m_InputEnumToStringIdPrefix + Inputs.Input2.ToString() });
            enumValues.Add(new EnumValue { Value = (ushort)Inputs.Input3, EnumStringId = m_InputEnumToStringIdPrefix + Inputs.Input3.ToString() });
            return enumValues;
        }

        /// <summary>
        /// Same pattern for outputs: a fixed list of three, Output3 first, then Output1 and
        /// Output2.
        /// </summary>
        protected override IList<EnumValue> GetAvailableOutputForReport(ServiceCfg Cfg, Rennetix.Protocol.Protocol protocol)
        {
            List<EnumValue> enumValues = new List<EnumValue>();
            enumValues.Add(new EnumValue { Value = (ushort)Outputs.Output3, EnumStringId = m_OutputEnumToStringIdPrefix + Outputs.Output3.ToString() });
            enumValues.Add(new EnumValue { Value = (ushort)Outputs.Output1, EnumStringId = m_OutputEnumToStringIdPrefix + Outputs.Output1.ToString() });
            enumValues.Add(new EnumValue { Value = (ushort)Outputs.Output2, EnumStringId = m_OutputEnumToStringIdPrefix + Outputs.Output2.ToString() });

            return enumValues;
        }
    }
}
