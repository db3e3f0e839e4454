/*
 * Configures combination alarms for the I45 on top of the EE100 version with two changes: the
 * alarm object created is a CCombinationAlarmI45, and the alarm types offered depend on the
 * device's JBUS version.
 */
using Rennetix.Manager;
using Rennetix.Protocol;
using Rennetix.Services;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueCombinationAlarmsConfigurationI45 : DirisValueCombinationAlarmsConfigurationEE100
    {
        public DirisValueCombinationAlarmsConfigurationI45(XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        /// <summary>
        /// Returns the I45 alarm through the B30 return type, so base code handling a
        /// CCombinationAlarmB30 works with it unchanged.
        /// </summary>
        protected override CCombinationAlarmB30 GetCombinationAlarmInstance()
        {
            return new CCombinationAlarmI45();
        }

        /// <summary>
        /// SingleAlarm, MOrMore and MOrLess are offered for every version. Each string id is
        /// AlarmTypeString followed by the enum member name.
        /// </summary>
        protected override IList<EnumValue> GetAlarmTypes(double jbusVersion)
        {
            IList<EnumValue> returnValue = new List<EnumValue>();

            returnValue.Add(new EnumValue() { Value = (int)AlarmType.SingleAlarm, EnumStringId = AlarmTypeString + AlarmType.SingleAlarm.ToString() });
            returnValue.Add(new EnumValue() { Value = (int)AlarmType.MOrMore, EnumStringId = AlarmTypeString + AlarmType.MOrMore.ToString() });
            returnValue.Add(new EnumValue() { Value = (int)AlarmType.MOrLess, EnumStringId = AlarmTypeString + AlarmType.MOrLess.ToString() });
            // Sequence needs a non-zero threshold that jbusVersion reaches. A threshold of 0 hides
            // Sequence on every device, and with a threshold of 3 a device at version 2 gets three
            // types while a device at version 3 gets four.
            if (m_ExtendedAlarmTypeJbusVersion != 0 && jbusVersion >= m_ExtendedAlarmTypeJbusVersion)
            {
                returnValue.Add(new EnumValue() { Value = (int)AlarmType.Sequence, EnumStringId = AlarmTypeString + AlarmType.Sequence.ToString() });
            }

            return returnValue;
        }
    }
}
