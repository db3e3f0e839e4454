/*
 * Extends the ATyS network section with the genset relay state and four yes-or-no options. It
 * replaces the inherited network type choices with its own list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentNetworkATySM : CSectionContentNetworkATyS
    {
        protected const string SwitchPhaseRotationAtysMStr = "SwitchPhaseRotationATySM_";

        public CSectionContentNetworkATySM()
        {
        }

        [DataMember]
        public RelayState GensetState { get; set; }

        [DataMember]
        public YesNoStatus LoadShedding { get; set; }

        [DataMember]
        public YesNoStatus ReturnToZero { get; set; }

        [DataMember]
        public YesNoStatus SecondTrip { get; set; }

        [DataMember]
        public YesNoStatus AutoForced { get; set; }

        /// <summary>
        /// Builds a new list on every call, replacing the previous one. The values skip numbers (0,
        /// 3, 5, 7, 8), so an entry's position differs from its value; for example, the third
        /// entry, FourNBL, has value 5, so map a selection back by value, not by index.
        /// </summary>
        public override void AssignAvailableNetworkType()
        {
            AvailableNetworkType = new List<EnumValue>();
            AvailableNetworkType.Add(new EnumValue { Value = 0, EnumStringId = NetworkTypeStr + NetworkType.OneBL.ToString() });
            AvailableNetworkType.Add(new EnumValue { Value = 3, EnumStringId = NetworkTypeStr + NetworkType.ThreeNBL.ToString() });
            AvailableNetworkType.Add(new EnumValue { Value = 5, EnumStringId = NetworkTypeStr + NetworkType.FourNBL.ToString() });
            AvailableNetworkType.Add(new EnumValue { Value = 7, EnumStringId = NetworkTypeStr + NetworkType.FourOneNBL.ToString() });
            AvailableNetworkType.Add(new EnumValue { Value = 8, EnumStringId = NetworkTypeStr + NetworkType.FourTwoNBL.ToString() });
        }
    }
}
