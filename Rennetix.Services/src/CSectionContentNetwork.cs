/*
 * Network section of the device configuration: the CT primary and secondary, the chosen network
 * type, and the list of network types offered for choice. The constructor fills AvailableNetworks
 * through a virtual method that a subclass can override. InitializeValidation adds rules on
 * CTPrimary whose lower bound depends on CTSecondary's value when it runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Rennetix.Services.Exception;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [System.Runtime.Serialization.DataContractAttribute]
    public class CSectionContentNetwork : CCfgSectionContentBase, Rennetix.Services.Setup.ICfgSectionContentNetwork
    {
        /// <summary>
        /// Prefix for the network string ids, for example "NetworkType_ThreeNBL" for Value 3. It is
        /// protected so that an override of AssignAvailableNetworks can build matching ids.
        /// </summary>
        protected const string NWType = "NetworkType_";
        [System.Runtime.Serialization.DataMemberAttribute]
        public int CTPrimary { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        public CTSecondary CTSecondary { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        public IList<EnumValue> AvailableNetworks { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        public NetworkType DeviceNetwork { get; set; }

        public CSectionContentNetwork()
        {
            // This is a virtual call made from the constructor, so a subclass override runs before
            // that subclass's own constructor body.
            AssignAvailableNetworks();
        }

        public override void InitializeValidation()
        {
            base.InitializeValidation();

            // The lower bound is CTSecondary's integer value read at this moment. Changing
            // CTSecondary later leaves the bound unchanged until InitializeValidation runs again.
            // A second, required rule is also registered for the same property.
            this.ValidationManager.SetRuleFor(() => CTPrimary, new RangeValidator<int>((int)CTSecondary, 9999), "DirisDeviceCTPrimaryRangeValidation", new List<String>() { ((int)CTSecondary).ToString(), 9999.ToString() });
            this.ValidationManager.SetRuleFor(() => CTPrimary, new RequiredValidator<int>(), "DirisDeviceCTPrimaryRequiredValidation", new List<String>() { });
        }

        public override string Value
        {
            get
            {
                return string.Empty.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        public virtual void AssignAvailableNetworks()
        {
            // Rebuilds the list from scratch: six entries, with Value 0 to 5 written as literals.
            AvailableNetworks = new List<EnumValue>();
            AvailableNetworks.Add(new EnumValue() { Value = 0, EnumStringId = NWType + NetworkType.OneBL.ToString() });
            AvailableNetworks.Add(new EnumValue() { Value = 1, EnumStringId = NWType + NetworkType.TwoBL.ToString() });
            AvailableNetworks.Add(new EnumValue() { Value = 2, EnumStringId = NWType + NetworkType.ThreeBL.ToString() });
            AvailableNetworks.Add(new EnumValue() { Value = 3, EnumStringId = NWType + NetworkType.ThreeNBL.ToString() });
            AvailableNetworks.Add(new EnumValue() { Value = 4, EnumStringId = NWType + NetworkType.FourBL.ToString() });
            AvailableNetworks.Add(new EnumValue() { Value = 5, EnumStringId = NWType + NetworkType.FourNBL.ToString() });
        }
    }
}
