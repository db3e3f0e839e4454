/*
 * Extends the pulse output configuration with an alarm mode. It offers seven output allocations
 * and fifteen alarm types. It stores the alarm's type, specified time, upper and lower thresholds,
 * hysteresis and relay state. The constructor runs the base constructor and then fills the alarm
 * type list. The allocation list comes from the override below wherever it is called, and
 * validation adds ranges for the specified time and hysteresis to the base rules.
 */
namespace Rennetix.Services
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Ixvetia.Validation;

    [DataContract]
    public class CfgPulseOutputNewA10A20 : CfgPulseOutput
    {
        #region Constructors

        public CfgPulseOutputNewA10A20()
            : base()
        {
            // A virtual call from the constructor: an override in a further derived class runs
            // before that class's constructor body.
            this.AssignAvailableAlarmTypes();
        }

        #endregion

        public override void InitializeValidation()
        {
            // The base rules are set first; the two ranges below are added to the same manager.
            base.InitializeValidation();
            // AlarmSpecifiedTime must lie in 1 to 999.
            this.ValidationManager.SetRuleFor(() => this.AlarmSpecifiedTime, new RangeValidator<int>(1, 999), "DirisDeviceAlarmSpecifiedTimeRangeValidation", new List<string> { 1.ToString(), 999.ToString() });
            // AlarmHysteresis must lie in 0 to 99; the upper and lower thresholds get no rule
            // here.
            this.ValidationManager.SetRuleFor(() => this.AlarmHysteresis, new RangeValidator<int>(0, 99), "DirisDeviceAlarmHysteresisRangeValidation", new List<string> { 0.ToString(), 99.ToString() });
        }

        public override void AssignAvailablePulseOutputAllocation()
        {
            // Replaces the base list with seven entries in this order: KWhPositive, KvarhPositive,
            // KVah, KWhNegative, KvarhNegative, Alarm and Command. Each id is the inherited
            // PulseAllocationStr plus the member name.
            this.AvailablePulseOutputAllocation = new List<EnumValue>();
            this.AvailablePulseOutputAllocation.Add(new EnumValue { Value = Convert.ToInt32(PulseOutputAllocation.KWhPositive), EnumStringId = PulseAllocationStr + PulseOutputAllocation.KWhPositive.ToString() });
            this.AvailablePulseOutputAllocation.Add(new EnumValue { Value = Convert.ToInt32(PulseOutputAllocation.KvarhPositive), EnumStringId = PulseAllocationStr + PulseOutputAllocation.KvarhPositive.ToString() });
            this.AvailablePulseOutputAllocation.Add(new EnumValue { Value = Convert.ToInt32(PulseOutputAllocation.KVah), EnumStringId = PulseAllocationStr + PulseOutputAllocation.KVah.ToString() });
            this.AvailablePulseOutputAllocation.Add(new EnumValue { Value = Convert.ToInt32(PulseOutputAllocation.KWhNegative), EnumStringId = PulseAllocationStr + PulseOutputAllocation.KWhNegative.ToString() });
            this.AvailablePulseOutputAllocation.Add(new EnumValue { Value = Convert.ToInt32(PulseOutputAllocation.KvarhNegative), EnumStringId = PulseAllocationStr + PulseOutputAllocation.KvarhNegative.ToString() });
            this.AvailablePulseOutputAllocation.Add(new EnumValue { Value = Convert.ToInt32(PulseOutputAllocation.Alarm), EnumStringId = PulseAllocationStr + PulseOutputAllocation.Alarm.ToString() });
            this.AvailablePulseOutputAllocation.Add(new EnumValue { Value = Convert.ToInt32(PulseOutputAllocation.Command), EnumStringId = PulseAllocationStr + PulseOutputAllocation.Command.ToString() });
        }

        public override void AssignAvailablePulseOutputValue()
        {
            // Only calls the base, so the value options are the same as in CfgPulseOutput.
            base.AssignAvailablePulseOutputValue();
        }

        public override void AssignAvailablePulseOutputDuration()
        {
            // Only calls the base, so the duration options are the same as in CfgPulseOutput.
            base.AssignAvailablePulseOutputDuration();
        }

        public virtual void AssignAvailableAlarmTypes()
        {
            // Fifteen alarm types in this order: I, In, U, V, P, Q, S, CPF, LPF, THDU, THDV, THDI,
            // HOUR, F and InternalTemperature. A new list replaces any earlier one.
            this.AvailableAlarmTypes = new List<EnumValue>();
            this.AvailableAlarmTypes.Add(new EnumValue { Value = Convert.ToInt32(PulseAlarmType.I), EnumStringId = PulseAlarmTypeStr + PulseAlarmType.I.ToString() });
            this.AvailableAlarmTypes.Add(new EnumValue { Value = Convert.ToInt32(PulseAlarmType.In), EnumStringId = PulseAlarmTypeStr + PulseAlarmType.In.ToString() });
            this.AvailableAlarmTypes.Add(new EnumValue { Value = Convert.ToInt32(PulseAlarmType.U), EnumStringId = PulseAlarmTypeStr + PulseAlarmType.U.ToString() });
            this.AvailableAlarmTypes.Add(new EnumValue { Value = Convert.ToInt32(PulseAlarmType.V), EnumStringId = PulseAlarmTypeStr + PulseAlarmType.V.ToString() });
            this.AvailableAlarmTypes.Add(new EnumValue { Value = Convert.ToInt32(PulseAlarmType.P), EnumStringId = PulseAlarmTypeStr + PulseAlarmType.P.ToString() });
            this.AvailableAlarmTypes.Add(new EnumValue { Value = Convert.ToInt32(PulseAlarmType.Q), EnumStringId = PulseAlarmTypeStr + PulseAlarmType.Q.ToString() });
            this.AvailableAlarmTypes.Add(new EnumValue { Value = Convert.ToInt32(PulseAlarmType.S), EnumStringId = PulseAlarmTypeStr + PulseAlarmType.S.ToString() });
            this.AvailableAlarmTypes.Add(new EnumValue { Value = Convert.ToInt32(PulseAlarmType.CPF), EnumStringId = PulseAlarmTypeStr + PulseAlarmType.CPF.ToString() });
            this.AvailableAlarmTypes.Add(new EnumValue { Value = Convert.ToInt32(PulseAlarmType.LPF), EnumStringId = PulseAlarmTypeStr + PulseAlarmType.LPF.ToString() });
            this.AvailableAlarmTypes.Add(new EnumValue { Value = Convert.ToInt32(PulseAlarmType.THDU), EnumStringId = PulseAlarmTypeStr + PulseAlarmType.THDU.ToString() });
            this.AvailableAlarmTypes.Add(new EnumValue { Value = Convert.ToInt32(PulseAlarmType.THDV), EnumStringId = PulseAlarmTypeStr + PulseAlarmType.THDV.ToString() });
            this.AvailableAlarmTypes.Add(new EnumValue { Value = Convert.ToInt32(PulseAlarmType.THDI), EnumStringId = PulseAlarmTypeStr + PulseAlarmType.THDI.ToString() });
            this.AvailableAlarmTypes.Add(new EnumValue { Value = Convert.ToInt32(PulseAlarmType.HOUR), EnumStringId = PulseAlarmTypeStr + PulseAlarmType.HOUR.ToString() });
            this.AvailableAlarmTypes.Add(new EnumValue { Value = Convert.ToInt32(PulseAlarmType.F), EnumStringId = PulseAlarmTypeStr + PulseAlarmType.F.ToString() });
            this.AvailableAlarmTypes.Add(new EnumValue { Value = Convert.ToInt32(PulseAlarmType.InternalTemperature), EnumStringId = PulseAlarmTypeStr + PulseAlarmType.InternalTemperature.ToString() });
        }

        /// <summary>
        /// Prefix for alarm type ids, e.g. PulseAlarmType_THDU.
        /// </summary>
        protected const string PulseAlarmTypeStr = "PulseAlarmType_";

        /// <summary>
        /// Property AlarmType
        /// </summary>
        [DataMember]
        public PulseAlarmType AlarmType
        {
            get;
            set;
        }

        /// <summary>
        /// Property AlarmSpecifiedTime
        /// </summary>
        [DataMember]
        public int AlarmSpecifiedTime
        {
            // Kept in 1 to 999 by InitializeValidation.
            get;
            set;
        }

        /// <summary>
        /// Property AlarmUpperThreshold
        /// </summary>
        [DataMember]
        public double AlarmUpperThreshold
        {
            // No rule here ties the upper threshold to the lower one.
            get;
            set;
        }

        /// <summary>
        /// Property AlarmLowerThreshold
        /// </summary>
        [DataMember]
        public double AlarmLowerThreshold
        {
            get;
            set;
        }

        /// <summary>
        /// Property AlarmHysteresis
        /// </summary>
        [DataMember]
        public int AlarmHysteresis
        {
            // Kept in 0 to 99 by InitializeValidation.
            get;
            set;
        }

        [DataMember]
        public RelayState RelayState
        {
            get;
            set;
        }

        [DataMember]
        public IList<EnumValue> AvailableAlarmTypes
        {
            // Filled by AssignAvailableAlarmTypes during construction.
            get;
            set;
        }
    }
}
