/*
 * Extends a pulse output with alarm settings: alarm type, specified time, upper and lower
 * thresholds, hysteresis and relay state, plus a list of alarm types to offer. The base
 * constructor runs first and, through the overridden AssignAvailablePulseOutputAllocation, offers
 * four allocations. This constructor then fills the alarm type list through a virtual method that
 * subclasses replace. InitializeValidation adds range rules for the specified time and the
 * hysteresis on top of the base manager.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CfgPulseOutputA10A20 : CfgPulseOutput
    {
        /// <summary>
        /// Prefix for alarm type string ids; for example, it joined with CPF gives
        /// "PulseAlarmType_CPF".
        /// </summary>
        protected const string PulseAlarmTypeStr = "PulseAlarmType_";
        #region Properties

        private PulseAlarmType _alarmType;

        [DataMember]
        public PulseAlarmType AlarmType
        {
            get { return _alarmType; }
            set { _alarmType = value; }
        }

        /// <summary>
        /// This integer is checked against the range 1 to 999 once InitializeValidation has run.
        /// </summary>
        private Int32 _alarmSpecifiedTime;

        [DataMember]
        public Int32 AlarmSpecifiedTime
        {
            get { return _alarmSpecifiedTime; }
            set { _alarmSpecifiedTime = value; }
        }

        /// <summary>
        /// Both thresholds are doubles and get no validation rule here.
        /// </summary>
        private Double _alarmUpperThreshold;

        [DataMember]
        public Double AlarmUpperThreshold
        {
            get { return _alarmUpperThreshold; }
            set { _alarmUpperThreshold = value; }
        }

        private Double _alarmLowerThreshold;

        [DataMember]
        public Double AlarmLowerThreshold
        {
            get { return _alarmLowerThreshold; }
            set { _alarmLowerThreshold = value; }
        }

        /// <summary>
        /// This integer is checked against the range 0 to 99 by the rule set in
        /// InitializeValidation.
        /// </summary>
        private Int32 _alarmHysteresis;

        [DataMember]
        public Int32 AlarmHysteresis
        {
            get { return _alarmHysteresis; }
            set { _alarmHysteresis = value; }
        }

        /// <summary>
        /// Serialized with the other alarm fields; no choice list or validation rule is set up for
        /// it here.
        /// </summary>
        private RelayState _RelayState;

        [DataMember]
        public RelayState RelayState
        {
            get { return _RelayState; }
            set { _RelayState = value; }
        }


        private IList<EnumValue> _AvailableAlarmTypes;

        [DataMember]
        public IList<EnumValue> AvailableAlarmTypes
        {
            get { return _AvailableAlarmTypes; }
            set { _AvailableAlarmTypes = value; }
        }

        #endregion

        /// <summary>
        /// Runs after CfgPulseOutput's constructor has filled the allocation, duration and value
        /// lists, so only the alarm types remain to fill. A subclass override of
        /// AssignAvailableAlarmTypes runs here.
        /// </summary>
        public CfgPulseOutputA10A20()
        {
            AssignAvailableAlarmTypes();
        }

        public override void InitializeValidation()
        {
            // Must come first: it creates the manager these rules are added to, and calling
            // SetRuleFor on a null manager would throw.
            base.InitializeValidation();

            // Each rule takes the property as an expression, a validator with its bounds, a
            // message key, and the bounds as strings, here "1" and "999".
            ValidationManager.SetRuleFor<Int32>(() => AlarmSpecifiedTime, new RangeValidator<Int32>(1, 999), "DirisDeviceAlarmSpecifiedTimeRangeValidation", new List<String>() { (1).ToString(), (999).ToString() });
            ValidationManager.SetRuleFor<Int32>(() => AlarmHysteresis, new RangeValidator<Int32>(0, 99), "DirisDeviceAlarmHysteresisRangeValidation", new List<String>() { (0).ToString(), (99).ToString() });
        }

        /// <summary>
        /// Keeps the two base choices and appends Alarm and Command, giving four entries in the
        /// order KWhPositive, KvarhPositive, Alarm, Command.
        /// </summary>
        public override void AssignAvailablePulseOutputAllocation()
        {
            base.AssignAvailablePulseOutputAllocation();
            AvailablePulseOutputAllocation.Add(new EnumValue { Value = (int)PulseOutputAllocation.Alarm, EnumStringId = CfgPulseOutput.PulseAllocationStr + PulseOutputAllocation.Alarm.ToString() });
            AvailablePulseOutputAllocation.Add(new EnumValue { Value = (int)PulseOutputAllocation.Command, EnumStringId = CfgPulseOutput.PulseAllocationStr + PulseOutputAllocation.Command.ToString() });
        }

        /// <summary>
        /// Adds nothing to the base list of six values; the duration override below likewise keeps
        /// the base nine.
        /// </summary>
        public override void AssignAvailablePulseOutputValue()
        {
            base.AssignAvailablePulseOutputValue();
        }

        public override void AssignAvailablePulseOutputDuration()
        {
            base.AssignAvailablePulseOutputDuration();
        }

        /// <summary>
        /// Builds fifteen alarm types, ending with InternalTemperature. CfgPulseOutputA17 and
        /// CfgPulseOutputA20v3 replace this list rather than extend it.
        /// </summary>
        public virtual void AssignAvailableAlarmTypes()
        {
            AvailableAlarmTypes = new List<EnumValue>();
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.I, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.I.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.In, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.In.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.U, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.U.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.V, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.V.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.P, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.P.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.Q, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.Q.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.S, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.S.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.CPF, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.CPF.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.LPF, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.LPF.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.THDU, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.THDU.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.THDV, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.THDV.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.THDI, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.THDI.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.HOUR, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.HOUR.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.F, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.F.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.InternalTemperature, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.InternalTemperature.ToString() });
        }
    }
}
