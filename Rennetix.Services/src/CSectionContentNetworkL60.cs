/*
 * Adapts the B30 network section for the L60 product. After the base constructor, the constructor
 * replaces the network options with OnePN, TwoP and DC, and the frequency options with Freq50 and
 * Freq60. The section adds a stored nominal frequency value. Its validation keeps the base rules
 * and adds ranges for frequency and nominal voltage.
 */
namespace Rennetix.Services
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Ixvetia.Validation;

    [DataContract]
    public class CSectionContentNetworkL60 : CSectionContentNetworkB30
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CSectionContentNetworkL60"/>class. 
        /// </summary>
        public CSectionContentNetworkL60()
            : base()
        {
            // These run after the base constructor, so the lists built here replace any the base
            // filled.
            this.AssignAvailableNetworks();
            this.AssignAvailableFrequency();
        }

        #endregion

        /// <summary>
        /// Gets or sets the nominal frequency
        /// </summary>
        [DataMember]
        public int NominalFrequencyValue
        {
            get;
            set;
        }

        public void AssignAvailableNetworks()
        {
            this.AvailableNetworks = new List<EnumValue>();
            // Three entries in this order: OnePN, TwoP and DC. The ids use the inherited NWType
            // prefix plus the member name.
            this.AvailableNetworks.Add(new EnumValue { Value = Convert.ToInt32(NetworkB30Type.OnePN), EnumStringId = NWType + NetworkB30Type.OnePN.ToString() });
            this.AvailableNetworks.Add(new EnumValue { Value = Convert.ToInt32(NetworkB30Type.TwoP), EnumStringId = NWType + NetworkB30Type.TwoP.ToString() });
            this.AvailableNetworks.Add(new EnumValue { Value = Convert.ToInt32(NetworkB30Type.DC), EnumStringId = NWType + NetworkB30Type.DC.ToString() });
        }

        public void AssignAvailableFrequency()
        {
            // Two entries, Freq50 and then Freq60, with ids built on the inherited NomFreq prefix.
            this.AvailableFrequency = new List<EnumValue>();
            this.AvailableFrequency.Add(new EnumValue { Value = Convert.ToInt32(NominalB30Frequency.Freq50), EnumStringId = NomFreq + NominalB30Frequency.Freq50.ToString() });
            this.AvailableFrequency.Add(new EnumValue { Value = Convert.ToInt32(NominalB30Frequency.Freq60), EnumStringId = NomFreq + NominalB30Frequency.Freq60.ToString() });
        }

        public override void InitializeValidation()
        {
            base.InitializeValidation();
            // NominalFrequencyValue must lie in 10 to 460.
            this.ValidationManager.SetRuleFor(() => this.NominalFrequencyValue, new RangeValidator<int>(10, 460), "DirisDeviceNominalFrequencyRangeValidation", new List<string> { 10.ToString(), 460.ToString() });
            // A NominalVoltage range of 24 to 630000 is added after the base rules. How it
            // combines with any base rule on the same property depends on
            // ValidationManager.SetRuleFor.
            this.ValidationManager.SetRuleFor(() => this.NominalVoltage, new RangeValidator<int>(24, 630000), "DirisDeviceNominalVoltageRangeValidation", new List<string> { 24.ToString(), 630000.ToString() });
        }
    }
}
