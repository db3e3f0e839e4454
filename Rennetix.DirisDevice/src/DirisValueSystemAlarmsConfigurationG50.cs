/*
 * Narrows the alarm types offered by the inherited B30 system alarm configuration to seven, while
 * keeping all other behaviour from the base class. Each entry pairs the enum's integer value with
 * a string ID. The ID is made from the inherited SystemAlarmTypeStr prefix followed by the enum
 * member name.
 */
using Rennetix.Services;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueSystemAlarmsConfigurationG50 : DirisValueSystemAlarmsConfigurationB30
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DirisValueSystemAlarmsConfigurationG50"/> class.
        /// </summary>
        /// <param name="xml_node_param">The xml_node_param.</param>
        public DirisValueSystemAlarmsConfigurationG50(XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        /// <summary>
        /// Gets the available system alarm types.
        /// </summary>
        /// <returns>System alarm type list</returns>
        protected override IList<EnumValue> GetAvailableSystemAlarmTypes()
        {
            // Each call returns a new list, and entries keep the order in which they are added
            // below.
            List<EnumValue> listEnum = new List<EnumValue>();
            // The string ID is the prefix followed by the member name, for example
            // SystemAlarmTypeStr + "DEVICE_FAILURE".
            listEnum.Add(new EnumValue { Value = (int)SystemAlarmType.DEVICE_FAILURE, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.DEVICE_FAILURE.ToString() });
            listEnum.Add(new EnumValue { Value = (int)SystemAlarmType.VOLTAGE_FAULT, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.VOLTAGE_FAULT.ToString() });
            listEnum.Add(new EnumValue { Value = (int)SystemAlarmType.PHASE_ROTATION_SEQUENCE_FAULT, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.PHASE_ROTATION_SEQUENCE_FAULT.ToString() });
            listEnum.Add(new EnumValue { Value = (int)SystemAlarmType.CURRENT_FAULT, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.CURRENT_FAULT.ToString() });
            listEnum.Add(new EnumValue { Value = (int)SystemAlarmType.POWER_FAULT, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.POWER_FAULT.ToString() });
            listEnum.Add(new EnumValue { Value = (int)SystemAlarmType.FREQUENCY_FAULT, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.FREQUENCY_FAULT.ToString() });
            listEnum.Add(new EnumValue { Value = (int)SystemAlarmType.THD_FAULT, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.THD_FAULT.ToString() });

            return listEnum;
        }
    }
}
