/*
 * Adapts the inherited B30 combination-alarm configuration to the G50 by overriding two hooks: one
 * supplies a G50 alarm object in place of the B30 one, and the other narrows the alarm types
 * offered.
 */
using System.Collections.Generic;
using System.Xml.Linq;

using Rennetix.Device;
using Rennetix.Services;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using LibErrorCode = Rennetix.Protocol.ErrorCode;

namespace Rennetix.DirisDevice
{
    public class DirisValueCombinationAlarmsConfigurationG50 : DirisValueCombinationAlarmsConfigurationB30
    {
        public DirisValueCombinationAlarmsConfigurationG50(XElement xml_node_param)
            : base(xml_node_param)
        {   
        }

        protected override CCombinationAlarmB30 GetCombinationAlarmInstance()
        {
            return (new CCombinationAlarmG50());
        }


        /// <summary>
        /// The jbusVersion argument is not consulted, so every version gets the same three entries.
        /// Each label is AlarmTypeString followed by the enum member name.
        /// </summary>
        protected override IList<EnumValue> GetAlarmTypes(double jbusVersion)
        {
            IList<EnumValue> alarm_type_list = new List<EnumValue>();

            alarm_type_list.Add(new EnumValue() { Value = (int)(AlarmType.None), EnumStringId = AlarmTypeString + AlarmType.None.ToString() });
            alarm_type_list.Add(new EnumValue() { Value = (int)(AlarmType.Delayed_Recovery), EnumStringId = AlarmTypeString + AlarmType.Delayed_Recovery.ToString() });
            alarm_type_list.Add(new EnumValue() { Value = (int)(AlarmType.Delayed_Latching), EnumStringId = AlarmTypeString + AlarmType.Delayed_Latching.ToString() });

            return alarm_type_list;
        }
    }
}
