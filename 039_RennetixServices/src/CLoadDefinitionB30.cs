/*
 * Gives the load definition a larger load-type table by overriding only UpdateLoadTypeForNetwork.
 * It adds a Value 9 entry, FourNBL4CT, for the ThreePN and NotDefined networks, and otherwise
 * matches the base entries. The inherited constructor and NetworkType setter make the virtual
 * call, so instances of this class get this table at construction and on every network change.
 * Validation rules, serialized members and InitializeValidation all come unchanged from
 * CLoadDefinition.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace Rennetix.Services
{
    [DataContract]
    public class CLoadDefinitionB30 : CLoadDefinition
    {
        /// <summary>
        /// Builds the whole table itself instead of calling the base method, so later edits to the
        /// base table are not picked up here. It can run from the base constructor before this
        /// class has initialised anything. For that reason it reads only its argument and the
        /// inherited LoadTypeStr.
        /// </summary>
        protected override void UpdateLoadTypeForNetwork(NetworkB30Type network)
        {
            // A fresh list on each call keeps entries from piling up across repeated NetworkType
            // assignments, and an unmatched network value yields an empty list.
            AvailableLoadTypes = new List<EnumValue>();
            switch (network)
            {
                // The OnePN, TwoP, TwoPN and ThreeP cases match the base table entry for entry.
                case NetworkB30Type.OnePN: 
                    AvailableLoadTypes.Add(new EnumValue() { Value = 1, EnumStringId = LoadTypeStr + LoadType.OneBL1CT.ToString() });
                    break;
                case NetworkB30Type.TwoP:
                    AvailableLoadTypes.Add(new EnumValue() { Value = 2, EnumStringId = LoadTypeStr + LoadType.TwoBL1CT.ToString() });
                    break;
                case NetworkB30Type.TwoPN:
                    AvailableLoadTypes.Add(new EnumValue() { Value = 1, EnumStringId = LoadTypeStr + LoadType.OneBL1CT.ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = 2, EnumStringId = LoadTypeStr + LoadType.TwoBL1CT.ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = 3, EnumStringId = LoadTypeStr + LoadType.TwoNBL2CT.ToString() });
                    break;
                case NetworkB30Type.ThreeP:
                    AvailableLoadTypes.Add(new EnumValue() { Value = 4, EnumStringId = LoadTypeStr + LoadType.ThreeBL1CT.ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = 5, EnumStringId = LoadTypeStr + LoadType.ThreeNBL2CT.ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = 6, EnumStringId = LoadTypeStr + LoadType.ThreeNBL3CT.ToString() });
                    break;
                // ThreePN yields seven entries: Value 1 and Values 4 to 9.
                case NetworkB30Type.ThreePN:
                    AvailableLoadTypes.Add(new EnumValue() { Value = 1, EnumStringId = LoadTypeStr + LoadType.OneBL1CT.ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = 4, EnumStringId = LoadTypeStr + LoadType.ThreeBL1CT.ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = 5, EnumStringId = LoadTypeStr + LoadType.ThreeNBL2CT.ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = 6, EnumStringId = LoadTypeStr + LoadType.ThreeNBL3CT.ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = 7, EnumStringId = LoadTypeStr + LoadType.FourBL1CT.ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = 8, EnumStringId = LoadTypeStr + LoadType.FourNBL3CT.ToString() });
                    // Value 9 is the only entry that the base table lacks.
                    AvailableLoadTypes.Add(new EnumValue() { Value = 9, EnumStringId = LoadTypeStr + LoadType.FourNBL4CT.ToString() });
                    break;
                // NotDefined lists all nine Values, 1 through 9, in ascending order.
                case NetworkB30Type.NotDefined:
                    AvailableLoadTypes.Add(new EnumValue() { Value = 1, EnumStringId = LoadTypeStr + LoadType.OneBL1CT.ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = 2, EnumStringId = LoadTypeStr + LoadType.TwoBL1CT.ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = 3, EnumStringId = LoadTypeStr + LoadType.TwoNBL2CT.ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = 4, EnumStringId = LoadTypeStr + LoadType.ThreeBL1CT.ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = 5, EnumStringId = LoadTypeStr + LoadType.ThreeNBL2CT.ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = 6, EnumStringId = LoadTypeStr + LoadType.ThreeNBL3CT.ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = 7, EnumStringId = LoadTypeStr + LoadType.FourBL1CT.ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = 8, EnumStringId = LoadTypeStr + LoadType.FourNBL3CT.ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = 9, EnumStringId = LoadTypeStr + LoadType.FourNBL4CT.ToString() });
                    break;
            }
        }
    }
}
