/*
 * Configures logical alarms for this device variant, reusing the inherited IO10 behaviour and
 * narrowing only the selectable inputs. GetAvailableInputs returns four entries, the network fault
 * and inputs 0 to 2, each pairing the numeric Inputs value with a string id built from the
 * inherited prefix.
 */
using Rennetix.Protocol;
using Rennetix.Services;
using System.Collections.Generic;
using System.Xml.Linq;
namespace Rennetix.DirisDevice
{

    public class DirisValueLogicalAlarmsConfigurationNewA40 : DirisValueLogicalAlarmsConfigurationIO10
    {
        public DirisValueLogicalAlarmsConfigurationNewA40(XElement xml_node_param) :
            base(xml_node_param)
        {

        }
        
        /// <summary>
        /// Offers the network fault plus inputs 0 to 2. Each display id is m_InputEnumToStringIdPrefix followed by the
        /// enum name, so renaming an Inputs member changes its string id.
        /// </summary>
        protected override IList<EnumValue> GetAvailableInputs()
        {
            // Entries are added in a fixed order with the network fault first. A fresh list is
            // built on every call, so changes to one result do not affect the next.
            var available_inputs = new List<EnumValue>();
            available_inputs.Add(new EnumValue()
                
            {
                Value = (ushort)Inputs.Network_Fault,
                EnumStringId = string.Concat(m_InputEnumToStringIdPrefix, Inputs.Network_Fault.ToString())
            });
             available_inputs.Add(new EnumValue()
            {
                Value = (ushort)Inputs.Input0,
                EnumStringId = string.Concat(m_InputEnumToStringIdPrefix, Inputs.Input0.ToString())
            });

            available_inputs.Add(new EnumValue()
            {
                Value = (ushort)Inputs.Input1,
                EnumStringId = string.Concat(m_InputEnumToStringIdPrefix, Inputs.Input1.ToString())
            });
            available_inputs.Add(new EnumValue()
            {
                Value = (ushort)Inputs.Input2,
                EnumStringId = string.Concat(m_InputEnumToStringIdPrefix, Inputs.Input2.ToString())
            });

            return available_inputs;
        }
    }
}
