/*
 * Extends the shared network section with voltage-transformer and neutral CT settings. It adds
 * validation rules whose lower bounds come from the matching secondary values, and a network
 * choice list of seven types. The A60 and A80 sections derive from it and run its
 * InitializeValidation before adding their own rules.
 */
#region Using Directives

using Ixvetia.Validation;
using System.Collections.Generic;
using System.Runtime.Serialization;

#endregion

namespace Rennetix.Services
{
    [System.Runtime.Serialization.DataContractAttribute()]
    public class CSectionContentNetworkWithVT : CSectionContentNetwork
    {
        public CSectionContentNetworkWithVT()
        {
        }

        [DataMember]
        public VTPresent VoltageTransformerPresent { get; set; }

        [DataMember]
        public VTSecondary VoltageTransformerSecondary { get; set; }

        [DataMember]
        public int VoltageTransformerPrimary { get; set; }

        [DataMember]
        public VTPresent NeutralCTPresent { get; set; }

        [DataMember]
        public int NeutralCTPrimary { get; set; }

        [DataMember]
        public CTSecondary NeutralCTSecondary { get; set; }

        public override void InitializeValidation()
        {
            // Replaces any existing manager instead of calling the base method, so rules
            // registered earlier are dropped, and subclasses must call this before adding theirs.
            ValidationManager = new ValidationManager();
            // The lower bound is read from CTSecondary when this line runs, not when validation
            // happens. If its integer value is 5, the rule checks against 5 and 10000 and the
            // message gets "5" and "10000". A later change to CTSecondary needs
            // InitializeValidation to run again.
            ValidationManager.SetRuleFor(() => CTPrimary, new RangeValidator<int>((int)CTSecondary, 10000), "DirisDeviceCTPrimaryRangeValidation", new List<string>() { ((int)CTSecondary).ToString(), 10000.ToString() });
            ValidationManager.SetRuleFor(() => NeutralCTPrimary, new RangeValidator<int>((int)NeutralCTSecondary, 10000), "DirisDeviceCTPrimaryRangeValidation", new List<string>() { ((int)NeutralCTSecondary).ToString(), 10000.ToString() });
            // Same pattern for the voltage-transformer primary, bounded below by the secondary's
            // integer value and above by 500000.
            ValidationManager.SetRuleFor(() => VoltageTransformerPrimary, new RangeValidator<int>((int)VoltageTransformerSecondary, 500000), "DirisDeviceVoltageTransformerPrimaryRangeValidation", new List<string>() { ((int)VoltageTransformerSecondary).ToString(), 500000.ToString() });
        }

        /// <summary>
        /// Builds seven entries: the same order as the E43 section's list, with TwoNBL added
        /// between TwoBL and ThreeBL.
        /// </summary>
        public override void AssignAvailableNetworks()
        {

            AvailableNetworks = new List<EnumValue>();
            AvailableNetworks.Add(new EnumValue { Value = (int)(NetworkType.OneBL), EnumStringId = NWType + NetworkType.OneBL.ToString() });
            AvailableNetworks.Add(new EnumValue { Value = (int)(NetworkType.TwoBL), EnumStringId = NWType + NetworkType.TwoBL.ToString() });
            AvailableNetworks.Add(new EnumValue { Value = (int)(NetworkType.TwoNBL), EnumStringId = NWType + NetworkType.TwoNBL.ToString() });
            AvailableNetworks.Add(new EnumValue { Value = (int)(NetworkType.ThreeBL), EnumStringId = NWType + NetworkType.ThreeBL.ToString() });
            AvailableNetworks.Add(new EnumValue { Value = (int)(NetworkType.ThreeNBL), EnumStringId = NWType + NetworkType.ThreeNBL.ToString() });
            AvailableNetworks.Add(new EnumValue { Value = (int)(NetworkType.FourBL), EnumStringId = NWType + NetworkType.FourBL.ToString() });
            AvailableNetworks.Add(new EnumValue { Value = (int)(NetworkType.FourNBL), EnumStringId = NWType + NetworkType.FourNBL.ToString() });
        }
    }
}
