/*
 * Narrows the B30 load definition to a fixed set of eight load types.
 */
using Ixvetia.Validation;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CLoadDefinitionNewA40 : CLoadDefinitionB30
    {
        /// <summary>
        /// Ignores the network argument, so every network type gets the same list. Each call builds
        /// a new list numbered 1 to 8, with no value 0. Each text key is LoadTypeStr followed by
        /// the enum name; for example, value 1 gets the key for OneBL1CT.
        /// </summary>
        protected override void UpdateLoadTypeForNetwork(NetworkB30Type network)
        {
            AvailableLoadTypes = new List<EnumValue>();
            AvailableLoadTypes.Add(new EnumValue { Value = 1, EnumStringId = LoadTypeStr + LoadType.OneBL1CT.ToString() });
            AvailableLoadTypes.Add(new EnumValue { Value = 2, EnumStringId = LoadTypeStr + LoadType.TwoBL1CT.ToString() });
            AvailableLoadTypes.Add(new EnumValue { Value = 3, EnumStringId = LoadTypeStr + LoadType.TwoNBL2CT.ToString() });
            AvailableLoadTypes.Add(new EnumValue { Value = 4, EnumStringId = LoadTypeStr + LoadType.ThreeBL1CT.ToString() });
            AvailableLoadTypes.Add(new EnumValue { Value = 5, EnumStringId = LoadTypeStr + LoadType.ThreeNBL2CT.ToString() });
            AvailableLoadTypes.Add(new EnumValue { Value = 6, EnumStringId = LoadTypeStr + LoadType.ThreeNBL3CT.ToString() });
            AvailableLoadTypes.Add(new EnumValue { Value = 7, EnumStringId = LoadTypeStr + LoadType.FourBL1CT.ToString() });
            AvailableLoadTypes.Add(new EnumValue { Value = 8, EnumStringId = LoadTypeStr + LoadType.FourNBL3CT.ToString() });
        }
    }
}
