/*
 * Holds the network section settings for a variant based on CSectionContentNetworkRetrofit. It
 * stores voltage-transformer presence, primary and secondary values, neutral current-transformer
 * presence, primary and secondary values, a nominal voltage, and the same hour-meter allocation
 * and threshold data as the other sections. The constructor builds the hour-allocation choices,
 * AssignAvailableNetworks overrides the base to offer its own network list, and
 * InitializeValidation adds range rules after the base ones. Two of those rules take their lower
 * bound from the current secondary setting, so both secondaries must hold their final values
 * before validation is initialised.
 */
namespace Rennetix.Services
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Ixvetia.Common.Misc.Extensions;
    using Ixvetia.Validation;
    using Rennetix.Services.Setup;
    
    [DataContract]
    
    public class CSectionContentNetworkA60R : CSectionContentNetworkRetrofit
    {
        #region Fields
        protected const string HourAllocationStr = "HourAllocation_";
        private VTPresent voltageTransformerPresent;
        /// <summary>
        /// Its underlying integer becomes the lower bound for VoltageTransformerPrimary in
        /// InitializeValidation.
        /// </summary>
        private VTSecondary voltageTransformerSecondary;
        private int voltageTransformerPrimary;
        private VTPresent neutralCTPresent;
        private int neutralCTPrimary;
        /// <summary>
        /// Its underlying integer becomes the lower bound for NeutralCTPrimary in
        /// InitializeValidation.
        /// </summary>
        private CTSecondary neutralCTSecondary;
        private int nominalVoltage;
        private HourAllocation hoursMeterAllocation;
        private Int32 hourMeterThreshold;
        private IList<EnumValue> availableHourAllocation;
        #endregion
               
        #region Properties
        [DataMember]
        public VTPresent VoltageTransformerPresent
        {
            get
            {
                return voltageTransformerPresent;
            }
            set
            {
                voltageTransformerPresent = value;
            }
        }

        [DataMember]
        public VTSecondary VoltageTransformerSecondary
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

        [DataMember]
        public Int32 VoltageTransformerPrimary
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
        public VTPresent NeutralCTPresent
        {
            get
            {
                return neutralCTPresent;
            }
            set
            {
                neutralCTPresent = value;
            }
        }

        [DataMember]
        public Int32 NeutralCTPrimary
        {
            get
            {
                return neutralCTPrimary;
            }
            set
            {
                neutralCTPrimary = value;
            }
        }

        [DataMember]
        public CTSecondary NeutralCTSecondary
        {
            get
            {
                return neutralCTSecondary;
            }
            set
            {
                neutralCTSecondary = value;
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
        public HourAllocation HoursMeterAllocation
        {
            get
            {
                return hoursMeterAllocation;
            }
            set
            {
                hoursMeterAllocation = value;
            }
        }
        [DataMember]
        public Int32 HourMeterTriggerThreshold
        {
            get
            {
                return hourMeterThreshold;
            }
            set
            {
                hourMeterThreshold = value;
            }
        }

        [DataMember]
        public IList<EnumValue> AvailableHourAllocation
        {
            get
            {
                return availableHourAllocation;
            }
            set
            {
                availableHourAllocation = value;
            }
        }

        #endregion

        #region Constructor
        public CSectionContentNetworkA60R()
        {
            // Fills AvailableHourAllocation; this constructor does not itself call the
            // AssignAvailableNetworks override.
            AssignAvailableHourAllocation();
        }
        
        #endregion

        #region Methods
        public override void InitializeValidation()
        {
            // Set rule for nominal voltage
            base.InitializeValidation();
            // Same nominal voltage limits as the other sections, 100 to 600, with the bounds
            // repeated as strings for the message arguments.
            ValidationManager.SetRuleFor<int>(() => NominalVoltage, new RangeValidator<int>(100, 600), 
                "DirisDeviceNominalVoltageRangeValidation", new List<string>() { 100.ToString(), 600.ToString() });

            ValidationManager.SetRuleFor<int>(() => HourMeterTriggerThreshold, new RangeValidator<int>(0, 9999), 
                "DirisDeviceHourMeterThresholdRangeValidation", new List<string>() { 0.ToString(), 9999.ToString() });


            // The lower bound is NeutralCTSecondary cast to its underlying integer and read once,
            // here. If that integer is 5, the allowed primary range becomes 5 to 10000. A later
            // change to NeutralCTSecondary does not move the bound until InitializeValidation runs
            // again.
            ValidationManager.SetRuleFor<int>(() => NeutralCTPrimary, new RangeValidator<int>((int)NeutralCTSecondary, 10000),
                "DirisDeviceCTPrimaryRangeValidation", new List<string>() { ((int)NeutralCTSecondary).ToString(), 10000.ToString() });
            // Same scheme for the voltage transformer: the lower bound comes from
            // VoltageTransformerSecondary's integer value, the upper bound is 500000, and the
            // message arguments are built from the same two numbers.
            ValidationManager.SetRuleFor<int>(() => VoltageTransformerPrimary, new RangeValidator<int>((int)VoltageTransformerSecondary, 500000),
                "DirisDeviceVoltageTransformerPrimaryRangeValidation", new List<string>() { ((int)VoltageTransformerSecondary).ToString(), 500000.ToString() });            
        }

        public void AssignAvailableHourAllocation()
        {            
            // Builds a new nine-entry list on each call; Value runs 0 to 8 in list order and is
            // written literally rather than taken from the enum.
            AvailableHourAllocation = new List<EnumValue>();
            // String ids join the prefix and the member name, so this entry's id is
            // "HourAllocation_AuxiliaryPowerSupply".
            AvailableHourAllocation.Add(new EnumValue() { Value = 0, EnumStringId = HourAllocationStr + HourAllocation.AuxiliaryPowerSupply.ToString() });
            AvailableHourAllocation.Add(new EnumValue() { Value = 1, EnumStringId = HourAllocationStr + HourAllocation.Currents.ToString() });
            AvailableHourAllocation.Add(new EnumValue() { Value = 2, EnumStringId = HourAllocationStr + HourAllocation.PhaseToPhaseVoltage.ToString() });
            AvailableHourAllocation.Add(new EnumValue() { Value = 3, EnumStringId = HourAllocationStr + HourAllocation.E1.ToString() });
            AvailableHourAllocation.Add(new EnumValue() { Value = 4, EnumStringId = HourAllocationStr + HourAllocation.E2.ToString() });
            AvailableHourAllocation.Add(new EnumValue() { Value = 5, EnumStringId = HourAllocationStr + HourAllocation.E3.ToString() });
            AvailableHourAllocation.Add(new EnumValue() { Value = 6, EnumStringId = HourAllocationStr + HourAllocation.E4.ToString() });
            AvailableHourAllocation.Add(new EnumValue() { Value = 7, EnumStringId = HourAllocationStr + HourAllocation.E5.ToString() });
            AvailableHourAllocation.Add(new EnumValue() { Value = 8, EnumStringId = HourAllocationStr + HourAllocation.E6.ToString() });
        }

        /// <summary>
        /// Replaces the base network choices with seven entries, each with an EnumStringId made of
        /// NWType plus a NetworkType member name; the list is rebuilt from scratch on each call.
        /// </summary>
        public override void AssignAvailableNetworks()
        {          
            AvailableNetworks = new List<EnumValue>();
            AvailableNetworks.Add(new EnumValue() { Value = 0, EnumStringId = NWType + NetworkType.OneBL.ToString() });
            AvailableNetworks.Add(new EnumValue() { Value = 1, EnumStringId = NWType + NetworkType.TwoBL.ToString() });
            // Entries are not in Value order: TwoNBL carries Value 6 but sits third, so code that
            // picks by position rather than by Value gets a different network.
            AvailableNetworks.Add(new EnumValue() { Value = 6, EnumStringId = NWType + NetworkType.TwoNBL.ToString() });
            AvailableNetworks.Add(new EnumValue() { Value = 2, EnumStringId = NWType + NetworkType.ThreeBL.ToString() });
            AvailableNetworks.Add(new EnumValue() { Value = 3, EnumStringId = NWType + NetworkType.ThreeNBL.ToString() });
            AvailableNetworks.Add(new EnumValue() { Value = 4, EnumStringId = NWType + NetworkType.FourBL.ToString() });
            AvailableNetworks.Add(new EnumValue() { Value = 5, EnumStringId = NWType + NetworkType.FourNBL.ToString() });
        }

        #endregion
    }
}
