/*
 * Holds network settings for another retrofit device model, with the same voltage-transformer,
 * neutral-CT and hour-meter settings as CSectionContentNetworkA40R plus a nominal voltage, all
 * serialized as data-contract members. The base constructor fills the network and CT-primary lists
 * through the virtual AssignAvailableNetworks, which reaches this class's seven-entry override.
 * This constructor then builds the hour-allocation list. InitializeValidation adds four range
 * rules to the inherited setup, and two of them take their lower bound from enum settings as they
 * stand when it runs.
 */
using Ixvetia.Validation;
using Rennetix.Services.Setup;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentNetworkA60R : CSectionContentNetworkRetrofit
    {
        /// <summary>
        /// Prefix joined with a HourAllocation member name, e.g.
        /// HourAllocation_PhaseToPhaseVoltage.
        /// </summary>
        protected const string HourAllocationStr = "HourAllocation_";

        public CSectionContentNetworkA60R()
        {
            // The base constructor has already built AvailableNetworks and AvailableCTPrimary by
            // the time this line runs.
            AssignAvailableHourAllocation();
        }

        public override void InitializeValidation()
        {
            // The inherited setup runs first; the rules below then add checks for this class's own
            // properties.
            base.InitializeValidation();
            // Nominal voltage is limited to 100 to 600 here, a much narrower fixed range than the
            // B30 model's 100 to 630000.
            ValidationManager.SetRuleFor(() => NominalVoltage, new RangeValidator<int>(100, 600), "DirisDeviceNominalVoltageRangeValidation", new List<string>() { 100.ToString(), 600.ToString() });
            // Threshold range 0 to 9999, with the bounds repeated as text for the message id.
            ValidationManager.SetRuleFor(() => HourMeterTriggerThreshold, new RangeValidator<int>(0, 9999), "DirisDeviceHourMeterThresholdRangeValidation", new List<string>() { 0.ToString(), 9999.ToString() });
            // Lower bound is (int)NeutralCTSecondary captured at this call; an unassigned
            // secondary leaves the enum default 0, so the range becomes 0 to 10000 until
            // validation is set up again after the secondary changes.
            ValidationManager.SetRuleFor(() => NeutralCTPrimary, new RangeValidator<int>((int)NeutralCTSecondary, 10000), "DirisDeviceCTPrimaryRangeValidation", new List<string>() { ((int)NeutralCTSecondary).ToString(), 10000.ToString() });
            // Same capture for the voltage transformer: the current VoltageTransformerSecondary
            // value up to 500000.
            ValidationManager.SetRuleFor(() => VoltageTransformerPrimary, new RangeValidator<int>((int)VoltageTransformerSecondary, 500000), "DirisDeviceVoltageTransformerPrimaryRangeValidation", new List<string>() { ((int)VoltageTransformerSecondary).ToString(), 500000.ToString() });
        }

        [DataMember]
        public VTPresent VoltageTransformerPresent
        {
            get;
            set;
        }
        

        [DataMember]
        public VTSecondary VoltageTransformerSecondary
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

        [DataMember]
        public VTPresent NeutralCTPresent
        {
            get;
            set;
        }

        [DataMember]
        public int NeutralCTPrimary
        {
            get;
            set;
        }

        [DataMember]
        public CTSecondary NeutralCTSecondary
        {
            get;
            set;
        }

        /// <summary>
        /// An int left at its default 0 falls outside the 100 to 600 rule set in
        /// InitializeValidation until a value is assigned.
        /// </summary>
        [DataMember]
        public int NominalVoltage
        {
            get;
            set;
        }

        [DataMember]
        public HourAllocation HoursMeterAllocation
        {
            get;
            set;
        }

        [DataMember]
        public int HourMeterTriggerThreshold
        {
            get;
            set;
        }

        [DataMember]
        public IList<EnumValue> AvailableHourAllocation
        {
            get;
            set;
        }

        /// <summary>
        /// Builds a fresh nine-entry list in fixed order, replacing any earlier one; each entry's
        /// Value is the enum's integer and its id is the prefix plus the member name, e.g.
        /// HourAllocation_E6.
        /// </summary>
        public void AssignAvailableHourAllocation()
        {
            AvailableHourAllocation = new List<EnumValue>()
            {
                new EnumValue() { Value = (int)HourAllocation.AuxiliaryPowerSupply, EnumStringId = HourAllocationStr + HourAllocation.AuxiliaryPowerSupply.ToString() },
                new EnumValue() { Value = (int)HourAllocation.Currents, EnumStringId = HourAllocationStr + HourAllocation.Currents.ToString() },
                new EnumValue() { Value = (int)HourAllocation.PhaseToPhaseVoltage, EnumStringId = HourAllocationStr + HourAllocation.PhaseToPhaseVoltage.ToString()},
                new EnumValue() { Value = (int)HourAllocation.E1, EnumStringId = HourAllocationStr + HourAllocation.E1.ToString()},
                new EnumValue() { Value = (int)HourAllocation.E2, EnumStringId = HourAllocationStr + HourAllocation.E2.ToString()},
                new EnumValue() { Value = (int)HourAllocation.E3, EnumStringId = HourAllocationStr + HourAllocation.E3.ToString()},
                new EnumValue() { Value = (int)HourAllocation.E4, EnumStringId = HourAllocationStr + HourAllocation.E4.ToString()},
                new EnumValue() { Value = (int)HourAllocation.E5, EnumStringId = HourAllocationStr + HourAllocation.E5.ToString()},
                new EnumValue() { Value = (int)HourAllocation.E6, EnumStringId = HourAllocationStr + HourAllocation.E6.ToString()},
            };
        }

        /// <summary>
        /// Seven network choices, one more than the base because TwoNBL is included; this override
        /// is the one the base constructor calls.
        /// </summary>
        public override void AssignAvailableNetworks()
        {
            AvailableNetworks = new List<EnumValue>()
            {
                new EnumValue() { Value = (int)NetworkType.OneBL, EnumStringId = NWType + NetworkType.OneBL.ToString() },
                new EnumValue() { Value = (int)NetworkType.TwoBL, EnumStringId = NWType + NetworkType.TwoBL.ToString() },
                new EnumValue() { Value = (int)NetworkType.TwoNBL, EnumStringId = NWType + NetworkType.TwoNBL.ToString() },
                new EnumValue() { Value = (int)NetworkType.ThreeBL, EnumStringId = NWType + NetworkType.ThreeBL.ToString() },
                new EnumValue() { Value = (int)NetworkType.ThreeNBL, EnumStringId = NWType + NetworkType.ThreeNBL.ToString() },
                new EnumValue() { Value = (int)NetworkType.FourBL, EnumStringId = NWType + NetworkType.FourBL.ToString() },
                new EnumValue() { Value = (int)NetworkType.FourNBL, EnumStringId = NWType + NetworkType.FourNBL.ToString() }
            };
        }
    }
}
