/*
 * Serves as the shared base for retrofit device network settings. It holds the CT primary and
 * secondary, the selected network type and the two choice lists offered for them, all as
 * data-contract members. Its constructor calls two virtual list builders, so subclasses change the
 * offered choices by overriding them, and those overrides run before the subclass constructors. It
 * reports an empty value and unit.
 */
using Rennetix.Services.Setup;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentNetworkRetrofit : CCfgSectionContentBase, ICfgSectionContentNetwork
    {
        /// <summary>
        /// Joined with a NetworkType member name to form ids such as NetworkType_FourNBL;
        /// subclasses reuse it in their overrides.
        /// </summary>
        protected const string NWType = "NetworkType_";
        protected const string DIRIS_CT_PRIMARY = "CountisE43CTPrimary_";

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

        /// <summary>
        /// Serialized with the settings; DataContractSerializer skips the constructor on read, so
        /// after deserialization with it the list comes from the serialized data.
        /// </summary>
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

        [DataMember]
        public NetworkType DeviceNetwork
        {
            get;
            set;
        }

        /// <summary>
        /// The virtual calls dispatch to the most derived override, and that override must not rely
        /// on anything a subclass constructor sets, because that constructor has not run yet.
        /// </summary>
        public CSectionContentNetworkRetrofit()
        {
            AssignAvailableNetworks();
            AssignAvailableCTPrimary();
        }

        public override string Value
        {
            get
            {
                return string.Empty.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Format and provider are ignored; the result is always Value.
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

        /// <summary>
        /// Six network choices in fixed order, each replacing the previous list entirely.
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
        /// Four CT primary options; CT250, for example, yields id CountisE43CTPrimary_CT250.
        /// </summary>
        public virtual void AssignAvailableCTPrimary()
        {
            AvailableCTPrimary = new List<EnumValue>()
            {
                new EnumValue() { Value = (int)RetrofitCTPrimary.CT100, EnumStringId = DIRIS_CT_PRIMARY + RetrofitCTPrimary.CT100.ToString() },
                new EnumValue() { Value = (int)RetrofitCTPrimary.CT250, EnumStringId = DIRIS_CT_PRIMARY + RetrofitCTPrimary.CT250.ToString() },
                new EnumValue() { Value = (int)RetrofitCTPrimary.CT400, EnumStringId = DIRIS_CT_PRIMARY + RetrofitCTPrimary.CT400.ToString() },
                new EnumValue() { Value = (int)RetrofitCTPrimary.CT600, EnumStringId = DIRIS_CT_PRIMARY + RetrofitCTPrimary.CT600.ToString() }
            };
        }
    }
}
