/*
 * Holds the network settings of a Countis E53R configuration section and the option lists offered
 * for them. It has the same shape as the E43 section, but with no firmware flag. The constructor
 * fills AvailableNetworks with the same six network types and AvailableCTPrimary with four fixed
 * RetrofitCTPrimary ratings. Each option pairs the enum's integer with an id made of a prefix and
 * the member name. The section reports an empty Value and unit.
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
  [DataContract]
  public class CSectionContentNetworkCountisE53R : CCfgSectionContentBase, Setup.ICfgSectionContentNetwork, ICfgSectionNetwork, ICfgSectionGeneralSettings, ICfgSection, IValue
  {
    /// <summary>
    /// CT ids built from RetrofitCTPrimary use this prefix; CT100 gives
    /// "CountisE43CTPrimary_CT100".
    /// </summary>
    protected const string COUNTIS_CT_PRIMARY = "CountisE43CTPrimary_";
    protected const string NWType = "NetworkType_";

    /// <summary>
    /// Both option lists are built here, and nothing else in this class rebuilds them.
    /// </summary>
    public CSectionContentNetworkCountisE53R()
    {

      AssignAvailableNetworks();
      AssignAvailableCTPrimary();
    }


    #region ICfgSectionNetwork Members

    [DataMember]
    public RetrofitCTPrimary CTPrimary { get; set; }
    [DataMember]
    public CTSecondary CTSecondary { get; set; }

    [DataMember]
    public NetworkType DeviceNetwork { get; set; }
    #endregion

    #region ICfgSectionNetworkValues Members

    [DataMember]
    public IList<EnumValue> AvailableNetworks { get; set; }
    [DataMember]
    public IList<EnumValue> AvailableCTPrimary { get; set; }

    public virtual void AssignAvailableNetworks()
    {
      AvailableNetworks = new List<EnumValue>();
      AvailableNetworks.Add(new EnumValue() { Value = (int)NetworkType.OneBL, EnumStringId = NWType + NetworkType.OneBL.ToString() });
      AvailableNetworks.Add(new EnumValue() { Value = (int)NetworkType.TwoBL, EnumStringId = NWType + NetworkType.TwoBL.ToString() });
      AvailableNetworks.Add(new EnumValue() { Value = (int)NetworkType.ThreeBL, EnumStringId = NWType + NetworkType.ThreeBL.ToString() });
      AvailableNetworks.Add(new EnumValue() { Value = (int)NetworkType.ThreeNBL, EnumStringId = NWType + NetworkType.ThreeNBL.ToString() });
      AvailableNetworks.Add(new EnumValue() { Value = (int)NetworkType.FourBL, EnumStringId = NWType + NetworkType.FourBL.ToString() });
      AvailableNetworks.Add(new EnumValue() { Value = (int)NetworkType.FourNBL, EnumStringId = NWType + NetworkType.FourNBL.ToString() });
    }

    /// <summary>
    /// Replaces AvailableCTPrimary with exactly four entries: CT100, CT250, CT400 and CT600, in
    /// that order. Unlike the E43 section, no flag changes this set.
    /// </summary>
    public virtual void AssignAvailableCTPrimary()
    {
      AvailableCTPrimary = new List<EnumValue>();
      AvailableCTPrimary.Add(new EnumValue() { Value = (int)RetrofitCTPrimary.CT100, EnumStringId = COUNTIS_CT_PRIMARY + RetrofitCTPrimary.CT100.ToString() });
      AvailableCTPrimary.Add(new EnumValue() { Value = (int)RetrofitCTPrimary.CT250, EnumStringId = COUNTIS_CT_PRIMARY + RetrofitCTPrimary.CT250.ToString() });
      AvailableCTPrimary.Add(new EnumValue() { Value = (int)RetrofitCTPrimary.CT400, EnumStringId = COUNTIS_CT_PRIMARY + RetrofitCTPrimary.CT400.ToString() });
      AvailableCTPrimary.Add(new EnumValue() { Value = (int)RetrofitCTPrimary.CT600, EnumStringId = COUNTIS_CT_PRIMARY + RetrofitCTPrimary.CT600.ToString() });
    }

    #endregion
    #region ICfgSectionContent


    /// <summary>
    /// Always empty, since String.ToString with a provider returns the string itself.
    /// </summary>
    public override string Value
    {
      get
      {
        String l_value = String.Empty;

        return l_value.ToString(CultureInfo.InvariantCulture);
      }

    }
    /// <summary>
    /// The format and the provider are ignored; the result is Value, an empty string.
    /// </summary>
    public override string ToFormattedString(String format, IFormatProvider provider)
    {
      return Value;
    }

    public override string DefaultUnit
    {
      get { return string.Empty; }
    }
    #endregion

  }
}
