/*
 * Holds network and current-transformer settings for a meter model. It has the same members, id
 * prefixes and choice lists as CSectionContentNetworkRetrofit but derives directly from
 * CCfgSectionContentBase, so it is not a subclass of that base. The constructor fills both choice
 * lists through virtual methods. The class adds no validation rules and reports an empty value and
 * unit.
 */
using Rennetix.Services.Setup;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentNetworkCountisE53R : CCfgSectionContentBase, ICfgSectionContentNetwork
    {
        /// <summary>
        /// Same text the retrofit base uses for its CT prefix, so CT100 yields
        /// CountisE43CTPrimary_CT100 here as well.
        /// </summary>
        protected const string COUNTIS_CT_PRIMARY = "CountisE43CTPrimary_";
        protected const string NWType = "NetworkType_";

        /// <summary>
        /// Both builders are virtual; a subclass override would run here, before the subclass's own
        /// constructor body.
        /// </summary>
        public CSectionContentNetworkCountisE53R()
        {
            AssignAvailableNetworks();
            AssignAvailableCTPrimary();
        }

        [DataMember]
        public RetrofitCTPrimary CTPrimary
        {
            get;
            set;
        }

        [DataMember]
        public CTSecondary CTSecondary
        {
            get;
            set;
        }

        [DataMember]
        public NetworkType DeviceNetwork
        {
            get;
            set;
        }

        [DataMember]
        public IList<EnumValue> AvailableNetworks
        {
            get;
            set;
        }

        [DataMember]
        public IList<EnumValue> AvailableCTPrimary
        {
            get;
            set;
        }

        /// <summary>
        /// Six network choices; TwoNBL is left out, unlike the A40R and A60R overrides.
        /// </summary>
        public virtual void AssignAvailableNetworks()
        {
            AvailableNetworks = new List<EnumValue>()
            {
                new EnumValue() { Value = (int)NetworkType.OneBL, EnumStringId = NWType + NetworkType.OneBL.ToString() },
                new EnumValue() { Value = (int)NetworkType.TwoBL, EnumStringId = NWType + NetworkType.TwoBL.ToString() },
                new EnumValue() { Value = (int)NetworkType.ThreeBL, EnumStringId = NWType + NetworkType.ThreeBL.ToString() },
                new EnumValue() { Value = (int)NetworkType.ThreeNBL, EnumStringId = NWType + NetworkType.ThreeNBL.ToString() },
                new EnumValue() { Value = (int)NetworkType.FourBL, EnumStringId = NWType + NetworkType.FourBL.ToString() },
                new EnumValue() { Value = (int)NetworkType.FourNBL, EnumStringId = NWType + NetworkType.FourNBL.ToString() }
            };
        }

        /// <summary>
        /// Four entries in the order CT100, CT250, CT400, CT600, each Value being the enum's
        /// integer.
        /// </summary>
        public virtual void AssignAvailableCTPrimary()
        {
            AvailableCTPrimary = new List<EnumValue>()
            {
                new EnumValue() { Value = (int)RetrofitCTPrimary.CT100, EnumStringId = COUNTIS_CT_PRIMARY + RetrofitCTPrimary.CT100.ToString() },
                new EnumValue() { Value = (int)RetrofitCTPrimary.CT250, EnumStringId = COUNTIS_CT_PRIMARY + RetrofitCTPrimary.CT250.ToString() },
                new EnumValue() { Value = (int)RetrofitCTPrimary.CT400, EnumStringId = COUNTIS_CT_PRIMARY + RetrofitCTPrimary.CT400.ToString() },
                new EnumValue() { Value = (int)RetrofitCTPrimary.CT600, EnumStringId = COUNTIS_CT_PRIMARY + RetrofitCTPrimary.CT600.ToString() }
            };
        }

        /// <summary>
        /// Always an empty string; the format provider has no effect on a string.
        /// </summary>
        public override string Value
        {
            get
            {
                return string.Empty.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Returns Value whatever format or provider is passed.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }
    }
}
