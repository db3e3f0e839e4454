    /*
     * Device-specific alarm data contracts. Two combination alarm classes fix how many alarms of
     * each AlarmType a device allows. Three alarm classes add startup and dropout delays, kept
     * between 0 and 20000 by validation rules added on top of the base rules. The inrush and
     * system alarm classes also build, in their constructors, the list of enum choices offered for
     * their load or alarm type, each tagged with a string id made of a prefix and the enum member
     * name.
     */
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.Runtime.Serialization;
    using Ixvetia.Framework.Extension;
    using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CCombinationAlarmG50 : CCombinationAlarmB30
    {
        public CCombinationAlarmG50()
        { }

        /// <summary>
        /// Every listed type allows 2 alarms on this device; any other AlarmType value falls
        /// through the switch and gives 0.
        /// </summary>
        protected override int GetMaxAlarmsNumber(AlarmType value)
        {
            int maxAlarms = 0;
            switch (value)
            {
                case AlarmType.Analog:
                    maxAlarms = 2;
                    break;
                 case AlarmType.Logical:
                    maxAlarms = 2;
                    break;

                case AlarmType.Combination:
                    maxAlarms = 2;
                    break;
            }

            return maxAlarms;

        }
    }
    [DataContract]
    public class CCombinationAlarmI45 : CCombinationAlarmB30
    {
        public CCombinationAlarmI45()
        { }

        /// <summary>
        /// Limits differ per type here: Analog gives 8, Logical 2 and Combination 4, so
        /// AlarmType.Combination returns 4; an unlisted type returns 0.
        /// </summary>
        protected override int GetMaxAlarmsNumber(AlarmType value)
        {
            int maxAlarms = 0;

            switch (value)
            {
                case AlarmType.Analog:
                    maxAlarms = 8;
                    break;
                case AlarmType.Logical:
                    maxAlarms = 2;
                    break;
                case AlarmType.Combination:
                    maxAlarms = 4;
                    break;
            }

            return maxAlarms;
        }
    }
    [DataContract]
    public class CEN50160AlarmB30 : CAlarmB30
    {
        public CEN50160AlarmB30()
        {
            // A fresh ValidationManager per instance, so the rules added in InitializeValidation
            // belong to this alarm object alone.
            ValidationManager = new ValidationManager();
        }

        [DataMember]
        public EventType EventType { get; set; }

        [DataMember]
        public double StartupDelay { get; set; }
        [DataMember]
        public double DropoutDelay { get; set; }

        public override void InitializeValidation()
        {
            base.InitializeValidation();
 			// The base rules are registered first, then the two delay ranges are added to the same
 			// manager; the string list passes the bounds 0 and 20000 as text alongside the rule's
 			// message key.
 			ValidationManager.SetRuleFor(() => StartupDelay, new RangeValidator<double>(0.0, 20000.0), "DirisDeviceAlarmStartupDelayRangeValidation", new List<string>() { 0.ToString(), 20000.ToString() });
            ValidationManager.SetRuleFor(() => DropoutDelay, new RangeValidator<double>(0.0, 20000.0), "DirisDeviceAlarmDropoutDelayRangeValidation", new List<string>() { 0.ToString(), 20000.ToString() });

          }
    }
    [DataContract]
    public class CInrushAlarmB30 : CAlarmB30
    {
        private const string LoadNumberStr = "LoadNumber_";
        public CInrushAlarmB30()
        {
            ValidationManager = new ValidationManager();
            // The choices are built at construction, so a new instance already offers all five
            // load numbers.
            AssignAvailableLoadNumbers();
        }

        [DataMember]
        public LoadNumber Load { get; set; }

        [DataMember]
        public double StartupDelay { get; set; }
        [DataMember]
        public double DropoutDelay { get; set; }
        [DataMember]
        public IList<EnumValue> AvailableLoadNumbers { get; set; }

        public override void InitializeValidation()
        {
            base.InitializeValidation();
 			// Same 0 to 20000 delay ranges as CEN50160AlarmB30, added after the base rules.
 			ValidationManager.SetRuleFor(() => StartupDelay, new RangeValidator<double>(0.0, 20000.0), "DirisDeviceAlarmStartupDelayRangeValidation", new List<string>() { 0.ToString(), 20000.ToString() });
            ValidationManager.SetRuleFor(() => DropoutDelay, new RangeValidator<double>(0.0, 20000.0), "DirisDeviceAlarmDropoutDelayRangeValidation", new List<string>() { 0.ToString(), 20000.ToString() });

        }

        /// <summary>
        /// Replaces the list with a new one holding Unknown and Load1 to Load4 in that order; each
        /// id is the prefix plus the member name, so Load2 gives LoadNumber_Load2.
        /// </summary>
        public void AssignAvailableLoadNumbers()
        {
            AvailableLoadNumbers = new List<EnumValue>();
            AvailableLoadNumbers.Add(new EnumValue() { Value = (int)LoadNumber.Unknown, EnumStringId = LoadNumberStr + LoadNumber.Unknown.ToString() });
            AvailableLoadNumbers.Add(new EnumValue() { Value = (int)LoadNumber.Load1, EnumStringId = LoadNumberStr + LoadNumber.Load1.ToString() });
            AvailableLoadNumbers.Add(new EnumValue() { Value = (int)LoadNumber.Load2, EnumStringId = LoadNumberStr + LoadNumber.Load2.ToString() });
            AvailableLoadNumbers.Add(new EnumValue() { Value = (int)LoadNumber.Load3, EnumStringId = LoadNumberStr + LoadNumber.Load3.ToString() });
            AvailableLoadNumbers.Add(new EnumValue() { Value = (int)LoadNumber.Load4, EnumStringId = LoadNumberStr + LoadNumber.Load4.ToString() });
        }
    }
    [DataContract]
    public class CSystemAlarmB30 : CAlarmB30
    {
        private const string SystemAlarmTypeStr = "SystemAlarmType_";
        public CSystemAlarmB30()
        {
            ValidationManager = new ValidationManager();
            // Built at construction, so a new instance already lists all five system alarm
            // choices.
            AssignAvailableSystemAlarms();
        }

        [DataMember]
        public SystemAlarmType AlarmType { get; set; }

        [DataMember]
        public double StartupDelay { get; set; }
        [DataMember]
        public double DropoutDelay { get; set; }
        [DataMember]
        public IList<EnumValue> AvailableSystemAlarms { get; set; }

        public override void InitializeValidation()
        {
            base.InitializeValidation();
 			// Same 0 to 20000 delay ranges as the other alarm classes here, added after the base
 			// rules.
 			ValidationManager.SetRuleFor(() => StartupDelay, new RangeValidator<double>(0.0, 20000.0), "DirisDeviceAlarmStartupDelayRangeValidation", new List<string>() { 0.ToString(), 20000.ToString() });
            ValidationManager.SetRuleFor(() => DropoutDelay, new RangeValidator<double>(0.0, 20000.0), "DirisDeviceAlarmDropoutDelayRangeValidation", new List<string>() { 0.ToString(), 20000.ToString() });

        }

        /// <summary>
        /// Rebuilds the list with None, NetRotation, VIAssociation, CTDisconnected and BadCTPrim in
        /// that order; NetRotation's id, for example, is SystemAlarmType_NetRotation.
        /// </summary>
        public void AssignAvailableSystemAlarms()
        {
            AvailableSystemAlarms = new List<EnumValue>();
            AvailableSystemAlarms.Add(new EnumValue() { Value = (int)SystemAlarmType.None, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.None.ToString() });
            AvailableSystemAlarms.Add(new EnumValue() { Value = (int)SystemAlarmType.NetRotation, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.NetRotation.ToString() });
            AvailableSystemAlarms.Add(new EnumValue() { Value = (int)SystemAlarmType.VIAssociation, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.VIAssociation.ToString() });
            AvailableSystemAlarms.Add(new EnumValue() { Value = (int)SystemAlarmType.CTDisconnected, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.CTDisconnected.ToString() });
            AvailableSystemAlarms.Add(new EnumValue() { Value = (int)SystemAlarmType.BadCTPrim, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.BadCTPrim.ToString() });
        }
    }
}
