using Ixvetia.Framework.Extension;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    /// <summary>
    /// Network settings for the A17 model, restricting the network types on offer and adding
    /// voltage transformer settings.
    /// </summary>
    [DataContract]
    public class CSectionContentNetworkA17 : CSectionContentNetwork
    {
        public CSectionContentNetworkA17()
        {
            // Calls the override, so the restricted list replaces any list the base class set up.
            this.AssignAvailableNetworks();
        }



        /// <summary>
        /// Presence of VTs on the installation. 
        /// If not, the device will calculate the V-n voltages by dividing the input voltages V1n, V2n, V3n by the square root of 3 
        /// </summary>
        [DataMember]
        public VTPresent VoltageTransformerPresent { get; set; }
        /// <summary>
        /// Secondary for mandatory measurement VTs. 
        /// Can have factory voltage selection or a specified custom voltage
        /// </summary>
        [DataMember]
        public VTSecondary VoltageTransformerSecondary { get; set; }
        /// <summary>
        /// Primary for mandatory measurement VTs
        /// </summary>
        [DataMember]
        public int VoltageTransformerPrimary { get; set; }


        #region Assign available enums

        /// <summary>
        /// Overrides the base list so that only these four network types are offered. Each call
        /// builds a new list, so nothing is duplicated.
        /// </summary>
        public override void AssignAvailableNetworks()
        {
            AvailableNetworks = new List<EnumValue>();
            // NWType comes from the base class and is joined with the member name to form the
            // string id.
            AvailableNetworks.Add(new EnumValue() { Value = (int)NetworkType.ThreeBL, EnumStringId = (NWType + NetworkType.ThreeBL.ToString()) });
            AvailableNetworks.Add(new EnumValue() { Value = (int)NetworkType.ThreeNBL, EnumStringId = (NWType + NetworkType.ThreeNBL.ToString()) });
            AvailableNetworks.Add(new EnumValue() { Value = (int)NetworkType.FourBL, EnumStringId = (NWType + NetworkType.FourBL.ToString()) });
            AvailableNetworks.Add(new EnumValue() { Value = (int)NetworkType.FourNBL, EnumStringId = (NWType + NetworkType.FourNBL.ToString()) });
        }
        #endregion

    }


}
