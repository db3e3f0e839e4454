/*
 * Holds the network section settings for the B30 variant, built on CCfgSectionContentBase and
 * ICfgSectionContentNetwork rather than on the other network section classes. It stores network
 * type, nominal frequency, nominal voltage, phase rotation, voltage-transformer presence, and
 * primary and secondary values. The constructor fills three choice lists (network types,
 * frequencies and phase rotations), each pairing a numeric Value with a string id made from a
 * prefix and an enum member name. InitializeValidation adds range rules after the base ones, and
 * the Value and formatting members report an empty string.
 */
namespace Rennetix.Services
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Rennetix.Services.Setup;
    using Ixvetia.Validation;
    using Ixvetia.Common.Misc.Extensions;   

    [DataContract]
    public class CSectionContentNetworkB30 : CCfgSectionContentBase, ICfgSectionContentNetwork
    {
        #region Fields
        /// <summary>
        /// Prefixes for the three choice lists; "NetworkB30Type_" plus "OnePN" gives
        /// "NetworkB30Type_OnePN".
        /// </summary>
        protected const string NWType = "NetworkB30Type_";
        protected const string NomFreq = "NominalB30Frequency_";
        protected const string NWPhaseRotation = "PhaseRotation_";

        private NetworkB30Type type;
        private NominalB30Frequency nominalFrequency;
        private int nominalVoltage;
        private PhaseRotation phaserotation;
        private VTPresent voltageTransformer;
        private int voltageTransformerPrimary;
        /// <summary>
        /// Unlike in the A60R section, the secondary here is a plain int, validated by its own
        /// range rather than used as a bound for the primary.
        /// </summary>
        private int voltageTransformerSecondary;
        private IList<EnumValue> availableType;
        private IList<EnumValue> availableFrequency;
        private IList<EnumValue> availablePhaseRotation;
        #endregion

        #region Properties
        [DataMember]
        public NetworkB30Type B30NetworkType
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        [DataMember]
        public NominalB30Frequency B30NominalFrequency
        {
            get
            {
                return nominalFrequency;
            }
            set
            {
                nominalFrequency = value;
            }
        }

        [DataMember]
        public int NominalVoltage
        {
            get
            {
                return nominalVoltage;
            }
            set
            {
                nominalVoltage = value;
            }
        }

        [DataMember]
        public PhaseRotation PhaseRotationNWK
        {
            get
            {
                return phaserotation;
            }
            set
            {
                phaserotation = value;
            }
        }

        [DataMember]
        public VTPresent VoltageTransformer
        {
            get
            {
                return voltageTransformer;
            }
            set
            {
                voltageTransformer = value;
            }
        }

        [DataMember]
        public int VoltageTransformerPrimary
        {
            get
            {
                return voltageTransformerPrimary;
            }
            set
            {
                voltageTransformerPrimary = value;
            }
        }

        [DataMember]
        public int VoltageTransformerSecondary
        {
            get
            {
                return voltageTransformerSecondary;
            }
            set
            {
                voltageTransformerSecondary = value;
            }
        }

        /// <summary>
        /// Exposed as AvailableNetworks but stored in the availableType field.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableNetworks
        {
            get
            {
                return availableType;
            }
            set
            {
                availableType = value;
            }
        }
        [DataMember]
        public IList<EnumValue> AvailableFrequency
        {
            get
            {
                return availableFrequency;
            }
            set
            {
                availableFrequency = value;
            }
        }

        [DataMember]
        public IList<EnumValue> AvailablePhaseRotation
        {
            get
            {
                return availablePhaseRotation;
            }
            set
            {
                availablePhaseRotation = value;
            }
        }
        
        /// <summary>
        /// Returns an empty string in every case; the invariant-culture ToString call on it changes
        /// nothing.
        /// </summary>
        public override string Value
        {
            get 
            { 
                string value = string.Empty;
                return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Ignores format and provider and returns Value, so the result is that same empty string.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.Value;
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }
        #endregion

        #region Constructor
        public CSectionContentNetworkB30()
        {
            // The three calls are independent and each replaces only its own list, so their order
            // does not matter.
            AssignAvailableNetworks();
            AssignAvailableFrequency();
            AssignAvailabePhaseRotation();           
        }
 
 
        #endregion

        #region Methods
        public void AssignAvailableNetworks()
        {
           
            AvailableNetworks = new List<EnumValue>();
            // Values start at 1 here, not 0, and rise with list order up to 5 for ThreePN.
            AvailableNetworks.Add(new EnumValue() { Value = 1, EnumStringId = NWType + NetworkB30Type.OnePN.ToString() });
            AvailableNetworks.Add(new EnumValue() { Value = 2, EnumStringId = NWType + NetworkB30Type.TwoP.ToString() });
            AvailableNetworks.Add(new EnumValue() { Value = 3, EnumStringId = NWType + NetworkB30Type.TwoPN.ToString() });
            AvailableNetworks.Add(new EnumValue() { Value = 4, EnumStringId = NWType + NetworkB30Type.ThreeP.ToString() });
            AvailableNetworks.Add(new EnumValue() { Value = 5, EnumStringId = NWType + NetworkB30Type.ThreePN.ToString() });
        }

        public void AssignAvailableFrequency()
        {           
            AvailableFrequency = new List<EnumValue>();
            // Two frequency choices with Values 0 and 1; the id joins NomFreq and the member name,
            // e.g. "NominalB30Frequency_Freq60" for Value 1.
            AvailableFrequency.Add(new EnumValue() { Value = 0, EnumStringId = NomFreq + NominalB30Frequency.Freq50.ToString() });
            AvailableFrequency.Add(new EnumValue() { Value = 1, EnumStringId = NomFreq + NominalB30Frequency.Freq60.ToString() });
        }

        public void AssignAvailabePhaseRotation()
        {
           AvailablePhaseRotation = new List<EnumValue>();
            // Two phase-rotation choices with Values 0 and 1 and ids such as
            // "PhaseRotation_V1V3V2".
            AvailablePhaseRotation.Add(new EnumValue() { Value = 0, EnumStringId = NWPhaseRotation + PhaseRotation.V1V2V3.ToString() });
            AvailablePhaseRotation.Add(new EnumValue() { Value = 1, EnumStringId = NWPhaseRotation + PhaseRotation.V1V3V2.ToString() });
        }

        public override void InitializeValidation()
        {
            // Base rules come first; nominal voltage is then bounded by 100 and 630000, far wider
            // than the 100 to 600 used by the A60 and A80 sections.
            base.InitializeValidation();
            // Set rule for nominal voltage
            ValidationManager.SetRuleFor<int>(() => NominalVoltage, new RangeValidator<int>(100, 630000), 
                "DirisDeviceNominalVoltageRangeValidation", new List<string>() { 100.ToString(), 630000.ToString() });

            // The VT primary shares the nominal voltage limits, fixed numbers rather than bounds
            // taken from the secondary.
            ValidationManager.SetRuleFor<int>(() => VoltageTransformerPrimary, new RangeValidator<int>(100, 630000),
                "DirisDeviceVoltageTransformerPrimaryRangeValidation", new List<string>() { 100.ToString(), 630000.ToString() });

            // The secondary is held between 100 and 520, checked independently of the primary.
            ValidationManager.SetRuleFor<int>(() => VoltageTransformerSecondary, new RangeValidator<int>(100, 520),
                "DirisDeviceVoltageTransformerSecondaryRangeValidation", new List<string>() { 100.ToString(), 520.ToString() });
        }
        #endregion
    }
}
