/*
 * Holds network settings for a device model that does not use the retrofit base. The settings are
 * network type, nominal frequency, nominal voltage, phase rotation and voltage-transformer values,
 * together with the choice lists offered for the enum settings. The constructor fills all three
 * lists, and each entry's string id is a prefix joined to an enum member name. The content reports
 * an empty value and unit. InitializeValidation applies fixed numeric ranges to the three voltage
 * values.
 */
using Ixvetia.Validation;
using Rennetix.Services.Setup;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentNetworkB30 : CCfgSectionContentBase, ICfgSectionContentNetwork
    {
        /// <summary>
        /// This prefix differs from the retrofit classes' NetworkType_, so ids here read like
        /// NetworkB30Type_ThreePN.
        /// </summary>
        protected const string NWType = "NetworkB30Type_";
        protected const string NomFreq = "NominalB30Frequency_";
        protected const string NWPhaseRotation = "PhaseRotation_";

        /// <summary>
        /// The three builders are not virtual and each replaces only its own list, so their order
        /// here does not change the result.
        /// </summary>
        public CSectionContentNetworkB30()
        {
            AssignAvailableNetworks();
            AssignAvailableFrequency();
            AssignAvailabePhaseRotation();
        }

        [DataMember]
        public NetworkB30Type B30NetworkType
        {
            get;
            set;
        }

        [DataMember]
        public NominalB30Frequency B30NominalFrequency
        {
            get;
            set;
        }

        [DataMember]
        public int NominalVoltage
        {
            get;
            set;
        }

        [DataMember]
        public PhaseRotation PhaseRotationNWK
        {
            get;
            set;
        }

        [DataMember]
        public VTPresent VoltageTransformer
        {
            get;
            set;
        }

        [DataMember]
        public int VoltageTransformerPrimary
        {
            get;
            set;
        }

        /// <summary>
        /// Plain int here rather than the enum used by the retrofit models, so it gets its own
        /// fixed range and does not serve as a bound for another rule.
        /// </summary>
        [DataMember]
        public int VoltageTransformerSecondary
        {
            get;
            set;
        }

        [DataMember]
        public IList<EnumValue> AvailableNetworks
        {
            get;
            set;
        }

        [DataMember]
        public IList<EnumValue> AvailableFrequency
        {
            get;
            set;
        }

        [DataMember]
        public IList<EnumValue> AvailablePhaseRotation
        {
            get;
            set;
        }

        /// <summary>
        /// Always an empty string; string's ToString with a format provider returns the same string
        /// unchanged.
        /// </summary>
        public override string Value
        {
            get
            {
                return string.Empty.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Format and provider are ignored; the result is always Value.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Five network choices in fixed order; OnePN, for example, yields id NetworkB30Type_OnePN
        /// with Value equal to the enum's integer.
        /// </summary>
        public void AssignAvailableNetworks()
        {
            AvailableNetworks = new List<EnumValue>()
            {
                new EnumValue() { Value = (int)NetworkB30Type.OnePN, EnumStringId = NWType + NetworkB30Type.OnePN.ToString() },
                new EnumValue() { Value = (int)NetworkB30Type.TwoP, EnumStringId = NWType + NetworkB30Type.TwoP.ToString() },
                new EnumValue() { Value = (int)NetworkB30Type.TwoPN, EnumStringId = NWType + NetworkB30Type.TwoPN.ToString() },
                new EnumValue() { Value = (int)NetworkB30Type.ThreeP, EnumStringId = NWType + NetworkB30Type.ThreeP.ToString() },
                new EnumValue() { Value = (int)NetworkB30Type.ThreePN, EnumStringId = NWType + NetworkB30Type.ThreePN.ToString() }
            };
        }

        /// <summary>
        /// Two frequency entries; Freq60 yields id NominalB30Frequency_Freq60.
        /// </summary>
        public void AssignAvailableFrequency()
        {
            AvailableFrequency = new List<EnumValue>()
            {
                new EnumValue() { Value = (int)NominalB30Frequency.Freq50, EnumStringId = NomFreq + NominalB30Frequency.Freq50.ToString() },
                new EnumValue() { Value = (int)NominalB30Frequency.Freq60, EnumStringId = NomFreq + NominalB30Frequency.Freq60.ToString() }
            };
        }

        /// <summary>
        /// Two rotation orders, giving ids PhaseRotation_V1V2V3 and PhaseRotation_V1V3V2.
        /// </summary>
        public void AssignAvailabePhaseRotation()
        {
            AvailablePhaseRotation = new List<EnumValue>()
            {
                new EnumValue() { Value = (int)PhaseRotation.V1V2V3, EnumStringId = NWPhaseRotation + PhaseRotation.V1V2V3.ToString() },
                new EnumValue() { Value = (int)PhaseRotation.V1V3V2, EnumStringId = NWPhaseRotation + PhaseRotation.V1V3V2.ToString() }
            };
        }

        public override void InitializeValidation()
        {
            base.InitializeValidation();
            // Nominal voltage and VT primary share the range 100 to 630000; these rules are set
            // whatever VoltageTransformer holds.
            ValidationManager.SetRuleFor(() => NominalVoltage, new RangeValidator<int>(100, 630000), "DirisDeviceNominalVoltageRangeValidation", new List<string>() { 100.ToString(), 630000.ToString() });
            ValidationManager.SetRuleFor(() => VoltageTransformerPrimary, new RangeValidator<int>(100, 630000), "DirisDeviceVoltageTransformerPrimaryRangeValidation", new List<string>() { 100.ToString(), 630000.ToString() });
            // Secondary range 100 to 520; all bounds in this method are constants, so no setting
            // needs to be assigned before it runs.
            ValidationManager.SetRuleFor(() => VoltageTransformerSecondary, new RangeValidator<int>(100, 520), "DirisDeviceVoltageTransformerSecondaryRangeValidation", new List<string>() { 100.ToString(), 520.ToString() });
        }
    }
}
