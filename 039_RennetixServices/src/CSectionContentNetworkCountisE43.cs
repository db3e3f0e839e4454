/*
 * Holds the network settings of a Countis E43 configuration section, together with the option
 * lists a caller chooses them from. The constructor fills AvailableNetworks with six network types
 * and AvailableCTPrimary with the primary current ratings. IsNewFirmware decides whether the four
 * lowest ratings are in the ratings list. Each option is an EnumValue that pairs the integer of an
 * enum member with a string id made of a fixed prefix and the member name. Changing IsNewFirmware
 * rebuilds AvailableCTPrimary, so the property then refers to a new list and a reference taken
 * earlier keeps the old entries. The section has no text value of its own: Value,
 * ToFormattedString and DefaultUnit all return an empty string.
 */
#region

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Common.Misc.Extensions;
using System.Globalization;

#endregion

namespace Rennetix.Services
{
  /// <summary>
  /// In this class, the members marked DataMember take part in data-contract serialization: the
  /// three selections, the firmware flag and both option lists.
  /// </summary>
  [DataContract]
  public class CSectionContentNetworkCountisE43 : CCfgSectionContentBase, Setup.ICfgSectionContentNetwork, ICfgSectionNetwork, ICfgSectionGeneralSettings, ICfgSection, IValue
    {
         /// <summary>
         /// Prefix of every CT primary option's string id; CountisE43CTPrimary.CT50 gives
         /// "CountisE43CTPrimary_CT50".
         /// </summary>
         protected const string COUNTIS_CT_PRIMARY = "CountisE43CTPrimary_";
        /// <summary>
        /// Prefix of every network option's string id; NetworkType.ThreeNBL gives
        /// "NetworkType_ThreeNBL".
        /// </summary>
        protected const string NWType = "NetworkType_";
        /// <summary>
        /// Backing field of IsNewFirmware. It starts false, so the constructor builds the ratings
        /// list without CT10, CT25, CT30 and CT40.
        /// </summary>
        private bool isNewFirmware = false;
        
        /// <summary>
        /// Both option lists are built here, so a new instance offers its choices at once; the
        /// selections themselves keep their default enum values.
        /// </summary>
        public CSectionContentNetworkCountisE43()
        {
           
            AssignAvailableNetworks();
        AssignAvailableCTPrimary();
        }
        

        #region ICfgSectionNetwork Members

        [DataMember]
        public CountisE43CTPrimary CTPrimary { get; set; }
        [DataMember]
        public CTSecondary CTSecondary { get; set; }
        [DataMember]
        public bool IsNewFirmware 
        {
          get
          { return isNewFirmware; }
          // The ratings list is rebuilt only when the flag actually changes; assigning the current
          // value keeps the existing list. The rebuild leaves CTPrimary as it is, so a rating
          // chosen earlier is not checked against the new list.
          set
          {
            if(IsNewFirmware != value)
            {
              // The field must be updated before the rebuild, because AssignAvailableCTPrimary
              // reads the flag through the getter and would otherwise build the list for the old
              // firmware state.
              isNewFirmware = value;
              AssignAvailableCTPrimary();
            }
          }
        }
            
        [DataMember]
        public NetworkType DeviceNetwork { get; set; }
        #endregion

        #region ICfgSectionNetworkValues Members

        [DataMember]
        public IList<EnumValue> AvailableNetworks { get; set; }
        [DataMember]
        public IList<EnumValue> AvailableCTPrimary { get; set; }

        /// <summary>
        /// Replaces AvailableNetworks with a new list of six entries in a fixed order, from OneBL
        /// to FourNBL. Each entry holds the enum's integer and a "NetworkType_" id. The method is
        /// virtual, so a derived section can offer another set.
        /// </summary>
        public virtual void AssignAvailableNetworks()
        {
            AvailableNetworks = new List<EnumValue>();
            AvailableNetworks.Add(new EnumValue() {Value = (int) NetworkType.OneBL, EnumStringId = NWType + NetworkType.OneBL.ToString()});
            AvailableNetworks.Add(new EnumValue() {Value = (int) NetworkType.TwoBL, EnumStringId = NWType + NetworkType.TwoBL.ToString()});
            AvailableNetworks.Add(new EnumValue() {Value = (int) NetworkType.ThreeBL, EnumStringId = NWType + NetworkType.ThreeBL.ToString()});
            AvailableNetworks.Add(new EnumValue() {Value = (int) NetworkType.ThreeNBL, EnumStringId = NWType + NetworkType.ThreeNBL.ToString()});
            AvailableNetworks.Add(new EnumValue() { Value = (int)NetworkType.FourBL, EnumStringId = NWType + NetworkType.FourBL.ToString() });
            AvailableNetworks.Add(new EnumValue() { Value = (int)NetworkType.FourNBL, EnumStringId = NWType + NetworkType.FourNBL.ToString() });
          }
    
        /// <summary>
        /// Replaces AvailableCTPrimary with a new list in ascending order of rating. With
        /// IsNewFirmware false it holds the 27 entries CT50 to CT6000. With it true, CT10, CT25,
        /// CT30 and CT40 come first, making 31 entries.
        /// </summary>
        public virtual void AssignAvailableCTPrimary()
        {
            AvailableCTPrimary = new List<EnumValue>();
            if (IsNewFirmware)
            {
              AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CT10, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT10.ToString() });
              AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CT25, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT25.ToString() });
              AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CT30, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT30.ToString() });
              AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CT40, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT40.ToString() });

            }
            // The ratings from here on are added whatever the firmware flag is.
            AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CT50, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT50.ToString() });
            AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CT60, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT60.ToString() });
            AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CT75, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT75.ToString() });
            AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CT100, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT100.ToString() });
            AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CT125, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT125.ToString() });
            AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CT150, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT150.ToString() });
            AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CT160, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT160.ToString() });
            AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CT200, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT200.ToString() });
            AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CT250, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT250.ToString() });
            AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CT300, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT300.ToString() });
            AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CT400, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT400.ToString() });
            AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CT500, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT500.ToString() });
            AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CT600, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT600.ToString() });
            AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CT700, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT700.ToString() });
            AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CT750, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT750.ToString() });
            AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CT800, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT800.ToString() });
            AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CT1000, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT1000.ToString() });
            AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CT1200, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT1200.ToString() });
            AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CT1250, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT1250.ToString() });
            AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CT1500, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT1500.ToString() });
            AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CT1600, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT1600.ToString() });
            AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CT2000, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT2000.ToString() });
            AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CT2500, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT2500.ToString() });
            AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CT3000, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT3000.ToString() });
            AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CT4000, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT4000.ToString() });
            AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CT5000, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT5000.ToString() });
            AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CT6000, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CT6000.ToString() });
          }
        #endregion
        #region ICfgSectionContent


        /// <summary>
        /// Always empty: the local string is String.Empty, and String.ToString with a format
        /// provider returns the same string.
        /// </summary>
        public override string Value
        {
            get
            {
                String l_value =  String.Empty;

                return l_value.ToString(CultureInfo.InvariantCulture);
            }
           
        }
        /// <summary>
        /// Ignores both the format and the provider and returns Value, so the result is always an
        /// empty string.
        /// </summary>
        public override string ToFormattedString(String format, IFormatProvider provider)
        {
            return Value;
        }

        /// <summary>
        /// Reports an empty string as the unit.
        /// </summary>
        public override string DefaultUnit
        {
            get {return string.Empty; }
        }
        #endregion

    }
}
