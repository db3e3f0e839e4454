/*
 * Builds the list of alarm types offered for this device, overriding GetAlarmTypes of the base
 * configuration value. Three types are always offered, and a fourth, SET_RESET_All_Thresholds, is
 * added only when the device reports a high enough jbus version.
 */
using Rennetix.Services;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary> Value for U30 device.
    /// Allows obtain extended alarms list choices for device with a sufficient jbus version.
    /// </summary>
    public class DirisValueCombinationAlarmsConfigurationU30 : DirisValueCombinationAlarmsConfigurationEE100
    {
        public DirisValueCombinationAlarmsConfigurationU30(XElement xml_node_param) : base(xml_node_param)
        {
        }

        protected override IList<EnumValue> GetAlarmTypes(double jbusVersion)
        {
            IList<EnumValue> alarmTypeList = new List<EnumValue>();
            alarmTypeList.Add(new EnumValue() { Value = (int)AlarmType.On.GetHashCode(), EnumStringId = AlarmTypeString + AlarmType.On.ToString() });
            alarmTypeList.Add(new EnumValue() { Value = (int)AlarmType.On_off.GetHashCode(), EnumStringId = AlarmTypeString + AlarmType.On_off.ToString() });
            alarmTypeList.Add(new EnumValue() { Value = (int)AlarmType.Off_on.GetHashCode(), EnumStringId = AlarmTypeString + AlarmType.Off_on.ToString() });
            // A threshold of zero means the extended type is never offered. Otherwise, with a
            // threshold of 2.1, a jbusVersion of 2.0 yields three entries and 2.1 or more yields
            // four.
            if (m_ExtendedAlarmTypeJbusVersion != 0)
            {
                if (jbusVersion >= m_ExtendedAlarmTypeJbusVersion)
                {
                    alarmTypeList.Add(new EnumValue() { Value = (int)AlarmType.SET_RESET_All_Thresholds.GetHashCode(), EnumStringId = AlarmTypeString + AlarmType.SET_RESET_All_Thresholds.ToString() });
                }
            }
            return alarmTypeList;


        }
    }
}
