/*
 * Supplies fixed choice lists for the alarm acknowledgement input and the report output,
 * overriding the base class versions. Both lists are built from constant codes and ignore the
 * configuration and protocol passed in, so every device using this class gets the same three
 * inputs and two relays. Each list pairs a register code with a string id made from a prefix and
 * an enum name.
 */
namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;
    using Rennetix.Services;
    using System.Collections.Generic;
    using System.Xml.Linq;

    /// <summary>
    /// Power-quality alarms restricted to three inputs and two relays.
    /// </summary>
    public class DirisValueEN50160AlarmsConfigurationNewA40 : DirisValueEN50160AlarmsConfigurationB30
    {
        /// <summary>
        /// Only forwards the XML node to the base class, and adds no state of its own.
        /// </summary>
        public DirisValueEN50160AlarmsConfigurationNewA40(XElement xml_node_param) : base(xml_node_param)
        {
        }

        /// <summary>
        /// A new list is built on every call, so a caller changing the returned list does not
        /// affect later calls.
        /// </summary>
        protected override IList<EnumValue> GetAvailableInputsForAcknowlegement(ServiceCfg Cfg, Protocol protocol)
        {
            return new List<EnumValue>
            {
                new EnumValue { 
                    // 0xFF marks no acknowledgement input, because 0 is IN1.
                    Value = 0xff,
                    EnumStringId = m_InputEnumToStringIdPrefix + Inputs.None.ToString()
                },
                new EnumValue { 
                    Value = 0,
                    EnumStringId = m_InputEnumToStringIdPrefix + Inputs.IN1.ToString()
                },
                new EnumValue { 
                    Value = 1,
                    EnumStringId = m_InputEnumToStringIdPrefix + Inputs.IN2.ToString()
                },
                new EnumValue { 
                    Value = 2,
                    EnumStringId = m_InputEnumToStringIdPrefix + Inputs.IN3.ToString()
                }
            };
        }

        /// <summary>
        /// Only codes 0, 1 and 8 are offered, so codes 2 to 7 never appear as choices.
        /// </summary>
        protected override IList<EnumValue> GetAvailableOutputForReport(ServiceCfg Cfg, Protocol protocol)
        {
            return new List<EnumValue>
            {
                new EnumValue { 
                    // No output is code 8 rather than 0xFF, since 0 and 1 are the two relays.
                    Value = 8,
                    EnumStringId = m_OutputEnumToStringIdPrefix + Outputs.None.ToString()
                },
                new EnumValue { 
                    Value = 0,
                    EnumStringId = m_OutputEnumToStringIdPrefix + Outputs.RELAY1.ToString()
                },
                new EnumValue { 
                    Value = 1,
                    EnumStringId = m_OutputEnumToStringIdPrefix + Outputs.RELAY2.ToString()
                }
            };
        }
    }
}
