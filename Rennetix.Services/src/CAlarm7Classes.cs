/*
 * Alarm settings for several device variants, each narrowing a shared base class by overriding its
 * hooks. The hooks cap how many alarms of each AlarmType a combination alarm may reference, limit
 * which acknowledgement methods or alarm types are offered, and add range rules to validation.
 * Offered choices are EnumValue entries that pair an enum's integer value with a string id made of
 * a prefix and the enum member's name. The file ends with a parameterless marker attribute for
 * properties.
 */
namespace Rennetix.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.Runtime.Serialization;

    using Ixvetia.Framework.Extension;
    using Ixvetia.Validation;

    [DataContract]
    public class CBooleanAlarm : CAlarmB30
    {
        private const string SystemAlarmTypeStr = "SystemAlarmType_";

        /// <summary>
        /// Gives this alarm its own ValidationManager so that InitializeValidation has a manager to
        /// add rules to. The constructor does not call InitializeValidation itself.
        /// </summary>
        public CBooleanAlarm()
        {
            ValidationManager = new ValidationManager();
        }

        [DataMember]
        public double StartupDelay { get; set; }
        [DataMember]
        public double DropoutDelay { get; set; }
        [DataMember]
        public bool Equality { get; set; }
        [DataMember]
        public string BooleanAlarmName { get; set; }
        [DataMember]
        public int InstanceIndex { get; set; }
        [DataMember]
        public int InstanceType { get; set; }

        [DataMember]
        public VariableDataAccess VariableDataAccess { get; set; }
        [DataMember]
        public AlarmBasedON AlarmBasedOn { get; set; }
        [DataMember]
        public IList<EnumValue> AvailableBasedOnValues { get; set; }

        /// <summary>
        /// The base rules are kept by calling base first. Both delays are then limited to the range
        /// 0 to 20000. The string list repeats those two limits next to each message key.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();
            ValidationManager.SetRuleFor(() => StartupDelay, new RangeValidator<double>(0.0, 20000.0), "DirisDeviceAlarmStartupDelayRangeValidation", new List<string>() { 0.ToString(), 20000.ToString() });
            ValidationManager.SetRuleFor(() => DropoutDelay, new RangeValidator<double>(0.0, 20000.0), "DirisDeviceAlarmDropoutDelayRangeValidation", new List<string>() { 0.ToString(), 20000.ToString() });

           }
        /// <summary>
        /// Replaces any base choices with only None and ModbusOnly. Each string id is the inherited
        /// prefix plus the member name, for example the prefix followed by "ModbusOnly".
        /// </summary>
        protected override void AssignAvailableAcknowledgementMethod()
        {
            AvailableAcknowledgementMethod = new List<EnumValue>();

            AvailableAcknowledgementMethod.Add(new EnumValue() { Value = (int)Acknowledgment.None, EnumStringId = AcknowledgementMethodString + Acknowledgment.None.ToString() });
            AvailableAcknowledgementMethod.Add(new EnumValue() { Value = (int)Acknowledgment.ModbusOnly, EnumStringId = AcknowledgementMethodString + Acknowledgment.ModbusOnly.ToString() });

        }


    }

    [DataContract]
    public class CCombinationAlarmDC : CCombinationAlarmEE100
    {
        public CCombinationAlarmDC()
        { }

        /// <summary>
        /// maxAlarms starts at 0 and the switch has no default. Analog therefore gets 3,
        /// Combination gets 2, and every other type, Logical included, gets 0.
        /// </summary>
        protected override int GetMaxAlarmsNumber(AlarmType value)
        {
            int maxAlarms = 0;
            switch (value)
            {
                case AlarmType.Analog:
                    maxAlarms = 3;
                    break;
                case AlarmType.Combination:
                    maxAlarms = 2;
                    break;
            }

            return maxAlarms;
        }
    }

    [DataContract]
    public class CCombinationAlarmDirisDigiware : CCombinationAlarmEE100
    {
        protected const string AcknowledgementMethodString = "Acknowledgment_";
        protected const string AlarmTypeString = "AlarmType_";
        public CCombinationAlarmDirisDigiware()
        { }
        /// <summary>
        /// The caps are larger here: Analog 9, Boolean 6, and Logical and Combination 4 each. Any
        /// other type falls through to 0.
        /// </summary>
        protected override int GetMaxAlarmsNumber(AlarmType value)
        {
            int maxAlarms = 0;
            switch (value)
            {
                case AlarmType.Analog:
                    maxAlarms = 9;
                    break;
                case AlarmType.Logical:
                    maxAlarms = 4;
                    break;
                case AlarmType.Combination:
                    maxAlarms = 4;
                    break;
                case AlarmType.Boolean:
                    maxAlarms = 6;
                    break;
            }

            return maxAlarms;
        }
    }

    [DataContract]
    public class CCombinationAlarmNewA40 : CCombinationAlarmB30
    {
        public CCombinationAlarmNewA40()
        { }

        private AlarmType m_alarm1Type;
        private AlarmType m_alarm2Type;

        /// <summary>
        /// Analog 9, Combination 4, Logical 3. Boolean and any other type get 0.
        /// </summary>
        protected override int GetMaxAlarmsNumber(AlarmType value)
        {
            int maxAlarms = 0;
            switch (value)
            {
                case AlarmType.Analog:
                    maxAlarms = 9;
                    break;
                case AlarmType.Logical:
                    maxAlarms = 3;
                    break;
                case AlarmType.Combination:
                    maxAlarms = 4;
                    break;
            }

            return maxAlarms;
        }
    }

    [DataContract]
    public class CCombinationAlarmIO20 : CCombinationAlarmB30
    {
        public CCombinationAlarmIO20()
        { }

        /// <summary>
        /// Only Analog and Combination get a non-zero cap, 2 each. These are the same two types
        /// that AssignAvailableAlarmTypes below offers.
        /// </summary>
        protected override int GetMaxAlarmsNumber(AlarmType value)
        {
            int maxAlarms = 0;
            switch (value)
            {
                case AlarmType.Analog:
                    maxAlarms = 2;
                    break;
                case AlarmType.Combination:
                    maxAlarms = 2;
                    break;
            }

            return maxAlarms;
        }

        protected override void AssignAvailableAcknowledgementMethod()
        {
            AvailableAcknowledgementMethod = new List<EnumValue>();

            AvailableAcknowledgementMethod.Add(new EnumValue() { Value = (int)Acknowledgment.None, EnumStringId = AcknowledgementMethodString + Acknowledgment.None.ToString() });
            AvailableAcknowledgementMethod.Add(new EnumValue() { Value = (int)Acknowledgment.ModbusOnly, EnumStringId = AcknowledgementMethodString + Acknowledgment.ModbusOnly.ToString() });

        }

        /// <summary>
        /// Only Analog and Combination can be selected. Leaving a type out here does not change its
        /// cap, which GetMaxAlarmsNumber sets on its own.
        /// </summary>
        protected override void AssignAvailableAlarmTypes()
        {
            AvailableAlarmTypes = new List<EnumValue>();

            AvailableAlarmTypes.Add(new EnumValue() { Value = (int)AlarmType.Analog, EnumStringId = AlarmTypeString + AlarmType.Analog.ToString() });
            AvailableAlarmTypes.Add(new EnumValue() { Value = (int)AlarmType.Combination, EnumStringId = AlarmTypeString + AlarmType.Combination.ToString() });

        }
    }





	
	/// <summary>
	/// A marker with no members that can go only on properties, once per property. Nothing in this
	/// file reads it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class AttrJBusVersionDependent : Attribute
    {
        public AttrJBusVersionDependent()
        {
        }
    }
}
