/*
 * Holds network settings for one retrofit device model. It extends the retrofit base with
 * voltage-transformer, neutral-CT and hour-meter settings, all serialized as data-contract
 * members. Construction runs in two stages. The base constructor fills the network and CT-primary
 * choice lists, and this dispatches to this class's override of AssignAvailableNetworks. This
 * constructor then fills the hour-allocation list. InitializeValidation adds range rules whose
 * lower bounds partly come from enum settings as they stand when it is called, so those settings
 * should be assigned first.
 */
using Ixvetia.Validation;
using Rennetix.Services.Setup;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentNetworkA40R : CSectionContentNetworkRetrofit
    {
        /// <summary>
        /// Prefix for the string ids of hour-allocation choices; appending a member name gives ids
        /// such as HourAllocation_Currents.
        /// </summary>
        protected const string HourAllocationStr = "HourAllocation_";

        /// <summary>
        /// Runs after the base constructor, so AvailableNetworks already holds the seven-entry list
        /// from the override below when the hour-allocation list is built here.
        /// </summary>
        public CSectionContentNetworkA40R()
        {
            AssignAvailableHourAllocation();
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
        /// Replaces the whole list with nine entries in fixed order, each pairing the enum's
        /// integer value with the prefix plus the member name, e.g. E1 gives id HourAllocation_E1.
        /// Calling it again discards any list set by a caller or by deserialization.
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

        public override void InitializeValidation()
        {
            base.InitializeValidation();
            // Threshold is held to the range 0 to 9999; the string list repeats the same two
            // bounds as text next to the message id.
            ValidationManager.SetRuleFor(() => HourMeterTriggerThreshold, new RangeValidator<int>(0, 9999), "DirisDeviceHourMeterThresholdRangeValidation", new List<string>() { 0.ToString(), 9999.ToString() });
            // The lower bound is the integer value of NeutralCTSecondary read now, not at each
            // check, so a later change to the secondary keeps the old bound until validation is
            // set up again; if the property was never assigned, the enum default 0 gives a range
            // of 0 to 10000.
            ValidationManager.SetRuleFor(() => NeutralCTPrimary, new RangeValidator<int>((int)NeutralCTSecondary, 10000), "DirisDeviceCTPrimaryRangeValidation", new List<string>() { ((int)NeutralCTSecondary).ToString(), 10000.ToString() });
            // Same snapshot pattern: lower bound from the current VoltageTransformerSecondary
            // value, upper bound 500000.
            ValidationManager.SetRuleFor(() => VoltageTransformerPrimary, new RangeValidator<int>((int)VoltageTransformerSecondary, 500000), "DirisDeviceVoltageTransformerPrimaryRangeValidation", new List<string>() { ((int)VoltageTransformerSecondary).ToString(), 500000.ToString() });
        }

        /// <summary>
        /// Adds TwoNBL to the base's six network choices, giving seven; because the base
        /// constructor calls this virtual method, this version is the one in place right after
        /// construction.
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
