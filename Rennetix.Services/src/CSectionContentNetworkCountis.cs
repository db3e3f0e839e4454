/*
 * Defines two network configuration sections. The first is an empty subclass of the shared network
 * section. The second is a standalone E43 section, built on the generic configuration base, that
 * carries its own CT primary, CT secondary, network type and choice lists. The E43 constructor
 * fills the network list and the CT primary list; the CT primary list depends on the firmware
 * flag, and changing that flag through its property rebuilds the list. Its value-related overrides
 * all return an empty string, so the section exposes no displayable value or unit.
 */
#region Using Directives
using System.Collections.Generic;
using System.Runtime.Serialization;
#endregion

namespace Rennetix.Services
{
    /// <summary>
    /// Adds no members; it gives the Countis device its own data contract type over the base
    /// network section.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class CSectionContentNetworkCountis : CSectionContentNetwork
    {
        public CSectionContentNetworkCountis()
        {
        }
    }

    [System.Runtime.Serialization.DataContractAttribute()]
    public class CSectionContentNetworkCountisE43 : CCfgSectionContentBase, Rennetix.Services.Setup.ICfgSectionContentNetwork, ICfgSectionNetwork, ICfgSection, IValue, ICfgSectionGeneralSettings
    {
        /// <summary>
        /// Key prefix for CT primary choices; for CT50 it yields "CountisE43CTPrimary_CT50".
        /// </summary>
        protected const string COUNTIS_CT_PRIMARY = "CountisE43CTPrimary_";
        /// <summary>
        /// Key prefix for network choices; for OneBL it yields "NetworkType_OneBL".
        /// </summary>
        protected const string NWType = "NetworkType_";

        /// <summary>
        /// Backing field for IsNewFirmware. It starts false, so the constructor builds the shorter
        /// CT primary list that begins at CT50.
        /// </summary>
        private bool isNewFirmware;
        public CSectionContentNetworkCountisE43()
        {
            // Both choice lists are populated at construction. The CT list reads IsNewFirmware,
            // which is still false at this point.
            AssignAvailableNetworks();
            AssignAvailableCTPrimary();
        }

        [DataMember]
        public CountisE43CTPrimary CTPrimary { get; set; }

        [DataMember]
        public CTSecondary CTSecondary { get; set; }

        [DataMember]
        public bool IsNewFirmware
        {
            get { return isNewFirmware; }
            // The list is rebuilt only when the flag actually changes, so assigning the same value
            // again does no work. CTPrimary is left as it is, so a value such as CT10 stays
            // selected after the flag goes back to false, even though it is no longer offered.
            set {  if (IsNewFirmware != value) { isNewFirmware = value;  AssignAvailableCTPrimary(); } }
        }  

        [DataMember]
        public NetworkType DeviceNetwork { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableNetworks { get; set; }
        [DataMember]
        public IList<EnumValue> AvailableCTPrimary { get; set; }

        /// <summary>
        /// Builds six network types in fixed order; unlike the voltage-transformer section's list,
        /// TwoNBL is not included. Being virtual, a subclass may replace the set.
        /// </summary>
        public virtual void AssignAvailableNetworks()
        {
            AvailableNetworks = new List<EnumValue>();
            AvailableNetworks.Add(new EnumValue { Value = (int)(NetworkType.OneBL), EnumStringId = NWType + NetworkType.OneBL.ToString() });
            AvailableNetworks.Add(new EnumValue { Value = (int)(NetworkType.TwoBL), EnumStringId = NWType + NetworkType.TwoBL.ToString() });
            AvailableNetworks.Add(new EnumValue { Value = (int)(NetworkType.ThreeBL), EnumStringId = NWType + NetworkType.ThreeBL.ToString() });
            AvailableNetworks.Add(new EnumValue { Value = (int)(NetworkType.ThreeNBL), EnumStringId = NWType + NetworkType.ThreeNBL.ToString() });
            AvailableNetworks.Add(new EnumValue { Value = (int)(NetworkType.FourBL), EnumStringId = NWType + NetworkType.FourBL.ToString() });
            AvailableNetworks.Add(new EnumValue { Value = (int)(NetworkType.FourNBL), EnumStringId = NWType + NetworkType.FourNBL.ToString() });
        }

        /// <summary>
        /// Always starts from a new list. With IsNewFirmware true, CT10, CT25, CT30 and CT40 come
        /// first, followed by the 27 entries from CT50 to CT6000 shared by both firmware states.
        /// That gives 31 entries against 27 when the flag is false.
        /// </summary>
        public virtual void AssignAvailableCTPrimary()
        {
            AvailableCTPrimary = new List<EnumValue>();
            if (IsNewFirmware)
            {
                AvailableCTPrimary.Add(new EnumValue { Value = (int)(CountisE43CTPrimary.CT10), EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT10.ToString() });
                AvailableCTPrimary.Add(new EnumValue { Value = (int)(CountisE43CTPrimary.CT25), EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT25.ToString() });
                AvailableCTPrimary.Add(new EnumValue { Value = (int)(CountisE43CTPrimary.CT30), EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT30.ToString() });
                AvailableCTPrimary.Add(new EnumValue { Value = (int)(CountisE43CTPrimary.CT40), EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT40.ToString() });
            }
            // Every entry from here to the end of the method is added whatever the firmware flag
            // holds.
            AvailableCTPrimary.Add(new EnumValue { Value = (int)(CountisE43CTPrimary.CT50), EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT50.ToString() });
            AvailableCTPrimary.Add(new EnumValue { Value = (int)(CountisE43CTPrimary.CT60), EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT60.ToString() });
            AvailableCTPrimary.Add(new EnumValue { Value = (int)(CountisE43CTPrimary.CT75), EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT75.ToString() });
            AvailableCTPrimary.Add(new EnumValue { Value = (int)(CountisE43CTPrimary.CT100), EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT100.ToString() });
            AvailableCTPrimary.Add(new EnumValue { Value = (int)(CountisE43CTPrimary.CT125), EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT125.ToString() });
            AvailableCTPrimary.Add(new EnumValue { Value = (int)(CountisE43CTPrimary.CT150), EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT150.ToString() });
            AvailableCTPrimary.Add(new EnumValue { Value = (int)(CountisE43CTPrimary.CT160), EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT160.ToString() });
            AvailableCTPrimary.Add(new EnumValue { Value = (int)(CountisE43CTPrimary.CT200), EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT200.ToString() });
            AvailableCTPrimary.Add(new EnumValue { Value = (int)(CountisE43CTPrimary.CT250), EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT250.ToString() });
            AvailableCTPrimary.Add(new EnumValue { Value = (int)(CountisE43CTPrimary.CT300), EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT300.ToString() });
            AvailableCTPrimary.Add(new EnumValue { Value = (int)(CountisE43CTPrimary.CT400), EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT400.ToString() });
            AvailableCTPrimary.Add(new EnumValue { Value = (int)(CountisE43CTPrimary.CT500), EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT500.ToString() });
            AvailableCTPrimary.Add(new EnumValue { Value = (int)(CountisE43CTPrimary.CT600), EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT600.ToString() });
            AvailableCTPrimary.Add(new EnumValue { Value = (int)(CountisE43CTPrimary.CT700), EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT700.ToString() });
            AvailableCTPrimary.Add(new EnumValue { Value = (int)(CountisE43CTPrimary.CT750), EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT750.ToString() });
            AvailableCTPrimary.Add(new EnumValue { Value = (int)(CountisE43CTPrimary.CT800), EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT800.ToString() });
            AvailableCTPrimary.Add(new EnumValue { Value = (int)(CountisE43CTPrimary.CT1000), EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT1000.ToString() });
            AvailableCTPrimary.Add(new EnumValue { Value = (int)(CountisE43CTPrimary.CT1200), EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT1200.ToString() });
            AvailableCTPrimary.Add(new EnumValue { Value = (int)(CountisE43CTPrimary.CT1250), EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT1250.ToString() });
            AvailableCTPrimary.Add(new EnumValue { Value = (int)(CountisE43CTPrimary.CT1500), EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT1500.ToString() });
            AvailableCTPrimary.Add(new EnumValue { Value = (int)(CountisE43CTPrimary.CT1600), EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT1600.ToString() });
            AvailableCTPrimary.Add(new EnumValue { Value = (int)(CountisE43CTPrimary.CT2000), EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT2000.ToString() });
            AvailableCTPrimary.Add(new EnumValue { Value = (int)(CountisE43CTPrimary.CT2500), EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT2500.ToString() });
            AvailableCTPrimary.Add(new EnumValue { Value = (int)(CountisE43CTPrimary.CT3000), EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT3000.ToString() });
            AvailableCTPrimary.Add(new EnumValue { Value = (int)(CountisE43CTPrimary.CT4000), EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT4000.ToString() });
            AvailableCTPrimary.Add(new EnumValue { Value = (int)(CountisE43CTPrimary.CT5000), EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT5000.ToString() });
            AvailableCTPrimary.Add(new EnumValue { Value = (int)(CountisE43CTPrimary.CT6000), EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT6000.ToString() });
        }
        public override string Value
        {
            get
            {
                // The value is always the empty string; ToString with a format provider returns
                // that same string unchanged.
                string value = string.Empty;
                return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        /// <summary>
        /// Ignores both format and provider and returns the same empty string as Value.
        /// </summary>
        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            return Value;
        }
        /// <summary>
        /// Returns an empty unit string as well, matching the empty Value.
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }
    }
}
