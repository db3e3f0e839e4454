/*
 * Narrows the option lists an EE100 combination alarm offers by overriding two hooks from
 * CCombinationAlarmB30. The acknowledgement choices become None and ModbusOnly, and the alarm
 * types become Analog and Combination. The constructor adds nothing, so the base type decides when
 * the hooks run.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CCombinationAlarmEE100 : CCombinationAlarmB30
    {
        /// <summary>
        /// Each EnumStringId is a prefix plus the enum member name: "Acknowledgment_" +
        /// "ModbusOnly" gives "Acknowledgment_ModbusOnly".
        /// </summary>
        protected const string AcknowledgementMethodString = "Acknowledgment_";
        protected const string AlarmTypeString = "AlarmType_";

        public CCombinationAlarmEE100()
        {
        }

        protected override void AssignAvailableAcknowledgementMethod()
        {
            // A new list is built, so any choices set earlier are discarded rather than merged.
            AvailableAcknowledgementMethod = new List<EnumValue>();
            AvailableAcknowledgementMethod.Add(new EnumValue() { Value = (int)Acknowledgment.None, EnumStringId = AcknowledgementMethodString + Acknowledgment.None.ToString() });
            AvailableAcknowledgementMethod.Add(new EnumValue() { Value = (int)Acknowledgment.ModbusOnly, EnumStringId = AcknowledgementMethodString + Acknowledgment.ModbusOnly.ToString() });
        }

        protected override void AssignAvailableAlarmTypes()
        {
            AvailableAlarmTypes = new List<EnumValue>();
            AvailableAlarmTypes.Add(new EnumValue() { Value = (int)AlarmType.Analog, EnumStringId = AlarmTypeString + AlarmType.Analog.ToString() });
            AvailableAlarmTypes.Add(new EnumValue() { Value = (int)AlarmType.Combination, EnumStringId = AlarmTypeString + AlarmType.Combination.ToString() });
        }
    }
}
