/*
 * Adapts the alarm-capable pulse output with a double SpecifiedTime and an AlarmEnable status. It
 * narrows the choices rather than extending them. It offers three allocations without Command, and
 * twelve alarm types that start with Cd and leave out V, HOUR, F and InternalTemperature.
 * Validation keeps the inherited rules and adds a 1 to 99.9 range on SpecifiedTime.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CfgPulseOutputA17 : CfgPulseOutputA10A20
    {
        #region Properties
        
        /// <summary>
        /// Unlike the inherited integer AlarmSpecifiedTime, this is a double; both are serialized.
        /// </summary>
        private Double _SpecifiedTime;

        [DataMember]
        public Double SpecifiedTime
        {
            get { return _SpecifiedTime; }
            set { _SpecifiedTime = value; }
        }

        private YesNoStatus _AlarmEnable;

        [DataMember]
        public YesNoStatus AlarmEnable
        {
            get { return _AlarmEnable; }
            set { _AlarmEnable = value; }
        }
        #endregion

        /// <summary>
        /// By this point the base constructors have already called these same overrides through
        /// virtual dispatch. The calls here replace each list with a fresh one that has the same
        /// content.
        /// </summary>
        public CfgPulseOutputA17()
        {
            AssignAvailablePulseOutputAllocation();
            AssignAvailableAlarmTypes();
        }

        /// <summary>
        /// Does not call base, so the list is rebuilt from scratch: KWhPositive, KvarhPositive,
        /// Alarm.
        /// </summary>
        public override void AssignAvailablePulseOutputAllocation()
        {
            AvailablePulseOutputAllocation = new List<EnumValue>();
            AvailablePulseOutputAllocation.Add(new EnumValue { Value = (int)PulseOutputAllocation.KWhPositive, EnumStringId = CfgPulseOutput.PulseAllocationStr + PulseOutputAllocation.KWhPositive.ToString() });
            AvailablePulseOutputAllocation.Add(new EnumValue { Value = (int)PulseOutputAllocation.KvarhPositive, EnumStringId = CfgPulseOutput.PulseAllocationStr + PulseOutputAllocation.KvarhPositive.ToString() });
            AvailablePulseOutputAllocation.Add(new EnumValue { Value = (int)PulseOutputAllocation.Alarm, EnumStringId = CfgPulseOutput.PulseAllocationStr + PulseOutputAllocation.Alarm.ToString() });
        }

        /// <summary>
        /// Builds twelve entries with Cd first, without calling base, so the inherited
        /// fifteen-entry list is not reused.
        /// </summary>
        public override void AssignAvailableAlarmTypes()
        {
            AvailableAlarmTypes = new List<EnumValue>();
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.Cd, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.Cd.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.I, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.I.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.In, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.In.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.U, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.U.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.P, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.P.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.Q, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.Q.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.S, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.S.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.CPF, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.CPF.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.LPF, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.LPF.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.THDU, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.THDU.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.THDV, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.THDV.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.THDI, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.THDI.ToString() });
        }

        public override void InitializeValidation()
        {
            base.InitializeValidation();
            // Clears any rule on SpecifiedTime so the range below is the only one on it. The
            // inherited rules on AlarmSpecifiedTime and AlarmHysteresis stay in place.
            ValidationManager.UnsetRuleFor<Double>(() => SpecifiedTime);
            // The bound text comes from Double.ToString with the current culture, for example
            // "99.9", or "99,9" where a comma is the decimal separator.
            ValidationManager.SetRuleFor<Double>(() => SpecifiedTime, new RangeValidator<Double>(1, 99.9), "DirisDeviceAlarmSpecifiedTimeRangeValidation", new List<String>() { (1).ToString(), (99.9).ToString() });
        }
    }
}
