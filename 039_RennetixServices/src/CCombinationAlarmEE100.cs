/*
 * Narrows the combination alarm for one device: only None and ModbusOnly are offered as
 * acknowledgment methods, and only Analog and Combination as alarm types. The per-type maximums
 * come unchanged from CCombinationAlarmB30. AssignAvailableAlarmTypes is reached from the base
 * constructor before this constructor's empty body runs.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Rennetix.Services
{
    [DataContract]
    public class CCombinationAlarmEE100 : CCombinationAlarmB30
    {
        protected const string AcknowledgementMethodString = "Acknowledgment_";
        /// <summary>
        /// Declares its own constant with the same text as the base's, so the string ids match
        /// those the base would build.
        /// </summary>
        protected const string AlarmTypeString = "AlarmType_";



        public CCombinationAlarmEE100()
            : base()
        {
        }
        protected override void AssignAvailableAcknowledgementMethod()
        {
            AvailableAcknowledgementMethod = new List<EnumValue>();
            AvailableAcknowledgementMethod.Add(new EnumValue() { Value = 0, EnumStringId = AcknowledgementMethodString + Acknowledgment.None.ToString() });
            AvailableAcknowledgementMethod.Add(new EnumValue() { Value = 1, EnumStringId = AcknowledgementMethodString + Acknowledgment.ModbusOnly.ToString() });
        }

        protected override void AssignAvailableAlarmTypes()
        {
            AvailableAlarmTypes = new List<EnumValue>();
            AvailableAlarmTypes.Add(new EnumValue() { Value = 0, EnumStringId = AlarmTypeString + AlarmType.Analog.ToString() });
            // Logical is left out, but Combination keeps the value 2, so the numbering still
            // matches the base list.
            AvailableAlarmTypes.Add(new EnumValue() { Value = 2, EnumStringId = AlarmTypeString + AlarmType.Combination.ToString() });
        }


    }
}
