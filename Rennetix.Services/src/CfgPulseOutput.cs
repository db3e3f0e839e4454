/*
 * Describes one pulse output: the chosen allocation, value and duration, plus lists of selectable
 * options that the constructor builds by calling three virtual methods. Each option pairs a
 * written-out number with a text key made of a fixed prefix and an enum member name. Subclasses
 * override these methods to extend or keep the lists, and because the calls start in this
 * constructor, the overrides run before the subclass constructor body. Validation is separate:
 * ValidationManager stays null until InitializeValidation runs.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    /// <summary>
    /// Description of CfgPulseOutput
    /// </summary>
    [DataContract]
    public class CfgPulseOutput
    {
        #region Fields

        /// <summary>
        /// Prefixes joined to enum member names to form text keys; protected so subclasses build
        /// keys the same way.
        /// </summary>
        protected const string PulseAllocationStr = "PulseOutputAllocation_";
        protected const string PulseValueStr = "PulseOutputValue_";
        protected const string PulseDurationStr = "PulseOutputDuration_";

        #endregion Fields

        #region Constructors

        public CfgPulseOutput()
        {
            // These calls are virtual, so a subclass override runs here, before that subclass's
            // constructor body; overrides may rely only on constants and state set up by this
            // class.
            AssignAvailablePulseOutputAllocation();
            AssignAvailablePulseOutputDuration();
            AssignAvailablePulseOutputValue();
        }

        #endregion Constructors

        #region Methods

        public virtual void InitializeValidation()
        {
            // Creates a fresh manager on each call, dropping any rules set earlier; subclasses
            // call this first and then add their rules to the new instance.
            ValidationManager = new ValidationManager();
        }

        #endregion Methods

        #region Properties

        [DataMember]
        public PulseOutputAllocation PulseAllocation { get; set; }

        [DataMember]
        public PulseOutputValue PulseValue { get; set; }

        [DataMember]
        public PulseOutputDuration PulseDuration { get; set; }

        /// <summary>
        /// Not a data member, so it is left out of the serialized contract and is null until
        /// InitializeValidation runs.
        /// </summary>
        public ValidationManager ValidationManager { get; set; }

        /// <summary>
        /// The option lists are data members, so they are serialized alongside the selected values.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailablePulseOutputAllocation { get; set; }

        [DataMember]
        public IList<EnumValue> AvailablePulseOutputValue { get; set; }

        [DataMember]
        public IList<EnumValue> AvailablePulseOutputDuration { get; set; }

        #endregion Properties

        public virtual void AssignAvailablePulseOutputAllocation()
        {
            // Replaces the list with a new one, so a second call discards every entry added
            // before, including those from subclass overrides.
            AvailablePulseOutputAllocation = new List<EnumValue>();
            // Example: the prefix plus KWhPositive gives the key
            // PulseOutputAllocation_KWhPositive, stored with number 0; the numbers are typed in
            // rather than cast from the enum, so this list alone pairs number and name.
            AvailablePulseOutputAllocation.Add(new EnumValue
            {
                Value = 0,
                EnumStringId = PulseAllocationStr + PulseOutputAllocation.KWhPositive.ToString()
            });
            AvailablePulseOutputAllocation.Add(new EnumValue
            {
                Value = 1,
                EnumStringId = PulseAllocationStr + PulseOutputAllocation.KvarhPositive.ToString()
            });
        }
        public virtual void AssignAvailablePulseOutputValue()
        {
            // Six value options numbered 0 to 5, from ZeroPointOneKWhKvarh to TenThousandKWhKvarh.
            AvailablePulseOutputValue = new List<EnumValue>();
            AvailablePulseOutputValue.Add(new EnumValue
            {
                Value = 0,
                EnumStringId = PulseValueStr + PulseOutputValue.ZeroPointOneKWhKvarh.ToString()
            });
            AvailablePulseOutputValue.Add(new EnumValue
            {
                Value = 1,
                EnumStringId = PulseValueStr + PulseOutputValue.OneKWhKvarh.ToString()
            });
            AvailablePulseOutputValue.Add(new EnumValue
            {
                Value = 2,
                EnumStringId = PulseValueStr + PulseOutputValue.TenKWhKvarh.ToString()
            });
            AvailablePulseOutputValue.Add(new EnumValue
            {
                Value = 3,
                EnumStringId = PulseValueStr + PulseOutputValue.HundredKWhKvarh.ToString()
            });
            AvailablePulseOutputValue.Add(new EnumValue
            {
                Value = 4,
                EnumStringId = PulseValueStr + PulseOutputValue.ThousandKWhKvarh.ToString()
            });
            AvailablePulseOutputValue.Add(new EnumValue
            {
                Value = 5,
                EnumStringId = PulseValueStr + PulseOutputValue.TenThousandKWhKvarh.ToString()
            });
        }
        public virtual void AssignAvailablePulseOutputDuration()
        {
            // Nine duration options numbered 0 to 8, from HundredMiliSecond up to
            // NineHundredMiliSecond.
            AvailablePulseOutputDuration = new List<EnumValue>();
            AvailablePulseOutputDuration.Add(new EnumValue
            {
                Value = 0,
                EnumStringId = PulseDurationStr + PulseOutputDuration.HundredMiliSecond.ToString()
            });
            AvailablePulseOutputDuration.Add(new EnumValue
            {
                Value = 1,
                EnumStringId = PulseDurationStr + PulseOutputDuration.TwoHundredMiliSecond.ToString()
            });
            AvailablePulseOutputDuration.Add(new EnumValue
            {
                Value = 2,
                EnumStringId = PulseDurationStr + PulseOutputDuration.ThreeHundredMiliSecond.ToString()
            });
            AvailablePulseOutputDuration.Add(new EnumValue
            {
                Value = 3,
                EnumStringId = PulseDurationStr + PulseOutputDuration.FourHundredMiliSecond.ToString()
            });
            AvailablePulseOutputDuration.Add(new EnumValue
            {
                Value = 4,
                EnumStringId = PulseDurationStr + PulseOutputDuration.FiveHundredMiliSecond.ToString()
            });
            AvailablePulseOutputDuration.Add(new EnumValue
            {
                Value = 5,
                EnumStringId = PulseDurationStr + PulseOutputDuration.SixHundredMiliSecond.ToString()
            });
            AvailablePulseOutputDuration.Add(new EnumValue
            {
                Value = 6,
                EnumStringId = PulseDurationStr + PulseOutputDuration.SevenHundredMiliSecond.ToString()
            });
            AvailablePulseOutputDuration.Add(new EnumValue
            {
                Value = 7,
                EnumStringId = PulseDurationStr + PulseOutputDuration.EightHundredMiliSecond.ToString()
            });
            // Last entry: number 8 with the key PulseOutputDuration_NineHundredMiliSecond.
            AvailablePulseOutputDuration.Add(new EnumValue
            {
                Value = 8,
                EnumStringId = PulseDurationStr + PulseOutputDuration.NineHundredMiliSecond.ToString()
            });
        }
    }
}
