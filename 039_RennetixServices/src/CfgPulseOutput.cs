/*
 * Describes one pulse output: the chosen allocation, value and duration, and for each of these a
 * list of choices to offer. Each choice pairs the enum's int value with a string id made of a
 * prefix and the enum member name. The constructor fills the three choice lists through virtual
 * methods, so a subclass override shapes a list even while this constructor runs, either by
 * calling base and appending or by building its own list. ValidationManager stays null until
 * InitializeValidation is called, and subclasses extend that method with their range rules.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CfgPulseOutput
    {
        /// <summary>
        /// Each prefix is joined to an enum member name; for example, PulseAllocationStr plus
        /// KWhPositive gives "PulseOutputAllocation_KWhPositive".
        /// </summary>
        protected const string PulseAllocationStr = "PulseOutputAllocation_";
        protected const string PulseValueStr = "PulseOutputValue_";
        protected const string PulseDurationStr = "PulseOutputDuration_";

        #region Properties
        private PulseOutputAllocation _pulseAllocation;

        [DataMember]
        public PulseOutputAllocation PulseAllocation
        {
            get { return _pulseAllocation; }
            set { _pulseAllocation = value; }
        }

        private PulseOutputValue _pulseValue;

        [DataMember]
        public PulseOutputValue PulseValue
        {
            get { return _pulseValue; }
            set { _pulseValue = value; }
        }

        private PulseOutputDuration _pulseDuration;

        [DataMember]
        public PulseOutputDuration PulseDuration
        {
            get { return _pulseDuration; }
            set { _pulseDuration = value; }
        }

        /// <summary>
        /// The constructor does not set this field, so it is null until InitializeValidation runs.
        /// It has no DataMember attribute, so it is left out of serialization.
        /// </summary>
        private ValidationManager _validationManager;

        public ValidationManager ValidationManager
        {
            get { return _validationManager; }
            set { _validationManager = value; }
        }

        /// <summary>
        /// The choice lists are DataMembers, so they are serialized together with the selected
        /// values.
        /// </summary>
        private IList<EnumValue> _AvailablePulseOutputAllocation;

        [DataMember]
        public IList<EnumValue> AvailablePulseOutputAllocation
        {
            get { return _AvailablePulseOutputAllocation; }
            set { _AvailablePulseOutputAllocation = value; }
        }

        private IList<EnumValue> _AvailablePulseOutputValue;

        [DataMember]
        public IList<EnumValue> AvailablePulseOutputValue
        {
            get { return _AvailablePulseOutputValue; }
            set { _AvailablePulseOutputValue = value; }
        }

        private IList<EnumValue> _AvailablePulseOutputDuration;

        [DataMember]
        public IList<EnumValue> AvailablePulseOutputDuration
        {
            get { return _AvailablePulseOutputDuration; }
            set { _AvailablePulseOutputDuration = value; }
        }
        #endregion

        /// <summary>
        /// The lists are filled in the order allocation, duration, value. Because these calls are
        /// virtual, the most derived overrides run here, before any derived constructor body.
        /// </summary>
        public CfgPulseOutput()
        {
            AssignAvailablePulseOutputAllocation();
            AssignAvailablePulseOutputDuration();
            AssignAvailablePulseOutputValue();
        }

        /// <summary>
        /// Each call creates a new manager and drops any rules set before. Overrides call base
        /// first so that their rules are added to the new manager.
        /// </summary>
        public virtual void InitializeValidation()
        {
            ValidationManager = new ValidationManager();
        }

        /// <summary>
        /// Replaces the list with a fresh one holding two choices, KWhPositive and KvarhPositive.
        /// Overrides that call base then append to this new list.
        /// </summary>
        public virtual void AssignAvailablePulseOutputAllocation()
        {
            AvailablePulseOutputAllocation = new List<EnumValue>();
            AvailablePulseOutputAllocation.Add(new EnumValue { Value = (int)PulseOutputAllocation.KWhPositive, EnumStringId = CfgPulseOutput.PulseAllocationStr + PulseOutputAllocation.KWhPositive.ToString() });
            AvailablePulseOutputAllocation.Add(new EnumValue { Value = (int)PulseOutputAllocation.KvarhPositive, EnumStringId = CfgPulseOutput.PulseAllocationStr + PulseOutputAllocation.KvarhPositive.ToString() });
        }

        /// <summary>
        /// Offers six choices, listed in order from ZeroPointOneKWhKvarh through
        /// TenThousandKWhKvarh.
        /// </summary>
        public virtual void AssignAvailablePulseOutputValue()
        {
            AvailablePulseOutputValue = new List<EnumValue>();
            AvailablePulseOutputValue.Add(new EnumValue { Value = (int)PulseOutputValue.ZeroPointOneKWhKvarh, EnumStringId = CfgPulseOutput.PulseValueStr + PulseOutputValue.ZeroPointOneKWhKvarh.ToString() });
            AvailablePulseOutputValue.Add(new EnumValue { Value = (int)PulseOutputValue.OneKWhKvarh, EnumStringId = CfgPulseOutput.PulseValueStr + PulseOutputValue.OneKWhKvarh.ToString() });
            AvailablePulseOutputValue.Add(new EnumValue { Value = (int)PulseOutputValue.TenKWhKvarh, EnumStringId = CfgPulseOutput.PulseValueStr + PulseOutputValue.TenKWhKvarh.ToString() });
            AvailablePulseOutputValue.Add(new EnumValue { Value = (int)PulseOutputValue.HundredKWhKvarh, EnumStringId = CfgPulseOutput.PulseValueStr + PulseOutputValue.HundredKWhKvarh.ToString() });
            AvailablePulseOutputValue.Add(new EnumValue { Value = (int)PulseOutputValue.ThousandKWhKvarh, EnumStringId = CfgPulseOutput.PulseValueStr + PulseOutputValue.ThousandKWhKvarh.ToString() });
            AvailablePulseOutputValue.Add(new EnumValue { Value = (int)PulseOutputValue.TenThousandKWhKvarh, EnumStringId = CfgPulseOutput.PulseValueStr + PulseOutputValue.TenThousandKWhKvarh.ToString() });
        }

        /// <summary>
        /// Offers nine choices, from HundredMiliSecond through NineHundredMiliSecond. No subclass
        /// here adds or removes durations: the overrides only call base.
        /// </summary>
        public virtual void AssignAvailablePulseOutputDuration()
        {
            AvailablePulseOutputDuration = new List<EnumValue>();
            AvailablePulseOutputDuration.Add(new EnumValue { Value = (int)PulseOutputDuration.HundredMiliSecond, EnumStringId = CfgPulseOutput.PulseDurationStr + PulseOutputDuration.HundredMiliSecond.ToString() });
            AvailablePulseOutputDuration.Add(new EnumValue { Value = (int)PulseOutputDuration.TwoHundredMiliSecond, EnumStringId = CfgPulseOutput.PulseDurationStr + PulseOutputDuration.TwoHundredMiliSecond.ToString() });
            AvailablePulseOutputDuration.Add(new EnumValue { Value = (int)PulseOutputDuration.ThreeHundredMiliSecond, EnumStringId = CfgPulseOutput.PulseDurationStr + PulseOutputDuration.ThreeHundredMiliSecond.ToString() });
            AvailablePulseOutputDuration.Add(new EnumValue { Value = (int)PulseOutputDuration.FourHundredMiliSecond, EnumStringId = CfgPulseOutput.PulseDurationStr + PulseOutputDuration.FourHundredMiliSecond.ToString() });
            AvailablePulseOutputDuration.Add(new EnumValue { Value = (int)PulseOutputDuration.FiveHundredMiliSecond, EnumStringId = CfgPulseOutput.PulseDurationStr + PulseOutputDuration.FiveHundredMiliSecond.ToString() });
            AvailablePulseOutputDuration.Add(new EnumValue { Value = (int)PulseOutputDuration.SixHundredMiliSecond, EnumStringId = CfgPulseOutput.PulseDurationStr + PulseOutputDuration.SixHundredMiliSecond.ToString() });
            AvailablePulseOutputDuration.Add(new EnumValue { Value = (int)PulseOutputDuration.SevenHundredMiliSecond, EnumStringId = CfgPulseOutput.PulseDurationStr + PulseOutputDuration.SevenHundredMiliSecond.ToString() });
            AvailablePulseOutputDuration.Add(new EnumValue { Value = (int)PulseOutputDuration.EightHundredMiliSecond, EnumStringId = CfgPulseOutput.PulseDurationStr + PulseOutputDuration.EightHundredMiliSecond.ToString() });
            AvailablePulseOutputDuration.Add(new EnumValue { Value = (int)PulseOutputDuration.NineHundredMiliSecond, EnumStringId = CfgPulseOutput.PulseDurationStr + PulseOutputDuration.NineHundredMiliSecond.ToString() });

        }
    }
}
