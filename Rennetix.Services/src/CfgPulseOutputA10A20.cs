/*
 * Extends a pulse output with alarm settings: an alarm type chosen from its own option list, a
 * delay, upper and lower thresholds, hysteresis and a relay state. The allocation list gains Alarm
 * and Command entries through an override that the base constructor already calls, so a new
 * instance offers numbers 0, 1, 5 and 6. The alarm type list is built afterwards in this
 * constructor. InitializeValidation adds range rules for the delay and hysteresis on top of the
 * fresh manager made by the base.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    /// <summary>
    /// Description of CfgPulseOutputA10A20
    /// </summary>
    [DataContract]
    public class CfgPulseOutputA10A20 : CfgPulseOutput
    {
        #region Fields

        /// <summary>
        /// Prefix for alarm type keys, for example PulseAlarmType_THDU for number 14.
        /// </summary>
        protected const string PulseAlarmTypeStr = "PulseAlarmType_";

        #endregion Fields

        #region Constructors

        public CfgPulseOutputA10A20()
        {
            // Runs after the base constructor, so the allocation, value and duration lists already
            // exist when the alarm types are added.
            AssignAvailableAlarmTypes();
        }

        #endregion Constructors

        #region Methods

        public override void InitializeValidation()
        {
            // Must come first: the base replaces ValidationManager with a new instance, so rules
            // set before this call would be lost, and on a first call the manager could still be
            // null.
            base.InitializeValidation();

            // The delay range is 1 to 999; the thresholds, alarm type and relay state get no rule
            // in this class.
            ValidationManager.SetRuleFor(
                () => AlarmSpecifiedTime,
                new RangeValidator<int>(1, 999),
                "DirisDeviceAlarmSpecifiedTimeRangeValidation",
                new List<string> { 1.ToString(), 999.ToString() });

            ValidationManager.SetRuleFor(
                () => AlarmHysteresis,
                new RangeValidator<int>(0, 99),
                "DirisDeviceAlarmHysteresisRangeValidation",
                new List<string> { 0.ToString(), 99.ToString() });
        }

        /// <summary>
        /// Extended with the alarm and command allocations.
        /// </summary>
        public override void AssignAvailablePulseOutputAllocation()
        {
            // The base call creates the list holding numbers 0 and 1; adding entries first would
            // hit a null list during construction or be wiped by the base's new list.
            base.AssignAvailablePulseOutputAllocation();
            // Numbers 2 to 4 are skipped, so for this type the allocation numbers run 0, 1, 5, 6.
            AvailablePulseOutputAllocation.Add(new EnumValue
            {
                Value = 5,
                EnumStringId = PulseAllocationStr + PulseOutputAllocation.Alarm.ToString()
            });
            AvailablePulseOutputAllocation.Add(new EnumValue
            {
                Value = 6,
                EnumStringId = PulseAllocationStr + PulseOutputAllocation.Command.ToString()
            });
        }
        /// <summary>
        /// The value and duration overrides only defer to the base, so those lists match the
        /// parent's six values and nine durations.
        /// </summary>
        public override void AssignAvailablePulseOutputValue()
        {
            base.AssignAvailablePulseOutputValue();
        }

        public override void AssignAvailablePulseOutputDuration()
        {
            base.AssignAvailablePulseOutputDuration();
        }

        public virtual void AssignAvailableAlarmTypes()
        {
            // Rebuilt from scratch on each call, like the base lists.
            AvailableAlarmTypes = new List<EnumValue>();
            AvailableAlarmTypes.Add(new EnumValue
            {
                Value = 0,
                EnumStringId = PulseAlarmTypeStr + PulseAlarmType.I.ToString()
            });
            AvailableAlarmTypes.Add(new EnumValue
            {
                Value = 1,
                EnumStringId = PulseAlarmTypeStr + PulseAlarmType.In.ToString()
            });
            AvailableAlarmTypes.Add(new EnumValue
            {
                Value = 2,
                EnumStringId = PulseAlarmTypeStr + PulseAlarmType.U.ToString()
            });
            AvailableAlarmTypes.Add(new EnumValue
            {
                Value = 3,
                EnumStringId = PulseAlarmTypeStr + PulseAlarmType.V.ToString()
            });
            // Numbers jump from 3 to 9 here; since they are written out, the gap lives only in
            // this list and not in any cast from the enum.
            AvailableAlarmTypes.Add(new EnumValue
            {
                Value = 9,
                EnumStringId = PulseAlarmTypeStr + PulseAlarmType.P.ToString()
            });
            AvailableAlarmTypes.Add(new EnumValue
            {
                Value = 10,
                EnumStringId = PulseAlarmTypeStr + PulseAlarmType.Q.ToString()
            });
            AvailableAlarmTypes.Add(new EnumValue
            {
                Value = 11,
                EnumStringId = PulseAlarmTypeStr + PulseAlarmType.S.ToString()
            });
            AvailableAlarmTypes.Add(new EnumValue
            {
                Value = 12,
                EnumStringId = PulseAlarmTypeStr + PulseAlarmType.CPF.ToString()
            });
            AvailableAlarmTypes.Add(new EnumValue
            {
                Value = 13,
                EnumStringId = PulseAlarmTypeStr + PulseAlarmType.LPF.ToString()
            });
            AvailableAlarmTypes.Add(new EnumValue
            {
                Value = 14,
                EnumStringId = PulseAlarmTypeStr + PulseAlarmType.THDU.ToString()
            });
            AvailableAlarmTypes.Add(new EnumValue
            {
                Value = 15,
                EnumStringId = PulseAlarmTypeStr + PulseAlarmType.THDV.ToString()
            });
            AvailableAlarmTypes.Add(new EnumValue
            {
                Value = 16,
                EnumStringId = PulseAlarmTypeStr + PulseAlarmType.THDI.ToString()
            });
            AvailableAlarmTypes.Add(new EnumValue
            {
                Value = 17,
                EnumStringId = PulseAlarmTypeStr + PulseAlarmType.HOUR.ToString()
            });
            AvailableAlarmTypes.Add(new EnumValue
            {
                Value = 18,
                EnumStringId = PulseAlarmTypeStr + PulseAlarmType.F.ToString()
            });
            // Last of the fifteen options, number 19.
            AvailableAlarmTypes.Add(new EnumValue
            {
                Value = 19,
                EnumStringId = PulseAlarmTypeStr + PulseAlarmType.InternalTemperature.ToString()
            });
        }

        #endregion Methods

        #region Properties

        [DataMember]
        public PulseAlarmType AlarmType { get; set; }

        [DataMember]
        public int AlarmSpecifiedTime { get; set; }

        [DataMember]
        public double AlarmUpperThreshold { get; set; }

        [DataMember]
        public double AlarmLowerThreshold { get; set; }

        /// <summary>
        /// Only this and AlarmSpecifiedTime have validation rules; the double thresholds get no
        /// rule in this class.
        /// </summary>
        [DataMember]
        public int AlarmHysteresis { get; set; }

        [DataMember]
        public RelayState RelayState { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableAlarmTypes { get; set; }

        #endregion Properties
    }
}
