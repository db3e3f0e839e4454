/*
 * Holds the serialized settings of one load and keeps AvailableLoadTypes, the load types offered
 * for the current network, in step with NetworkType. The constructor and every NetworkType
 * assignment call the virtual UpdateLoadTypeForNetwork. That method rebuilds the list as EnumValue
 * entries, each pairing an enum number with a "LoadType_" string key. CLoadDefinitionB30 overrides
 * that method with a table that adds FourNBL4CT and has no DC case. ValidationManager stays unset
 * until InitializeValidation is called, which then checks LoadName length and NominalCurrent.
 * LoadType itself is never changed when the list is rebuilt.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CLoadDefinition
    {
        public CLoadDefinition()
        {
            // This is a virtual call made from the constructor. For a CLoadDefinitionB30 it
            // already runs the override, before any derived constructor body, so an override must
            // not rely on state set there. networkType still holds the enum default at this point.
            UpdateLoadTypeForNetwork(networkType);
           
        }

        /// <summary>
        /// Protected so the override builds identical keys: OneBL1CT gives "LoadType_OneBL1CT".
        /// </summary>
        protected const string LoadTypeStr = "LoadType_";


        /// <summary>
        /// Not virtual and not called by the constructor; each call replaces the manager and all
        /// its rules.
        /// </summary>
        public void InitializeValidation()
        {
              ValidationManager = new Ixvetia.Validation.ValidationManager();
             // The length bounds 1 and 32 go to the validator and, as "1" and "32", to the message
             // arguments.
             ValidationManager.SetRuleFor(() => LoadName, new Ixvetia.Validation.LengthOfStringValidator (1, 32), "DirisB30LoadNameErrorMessage", new List<string>() { (1).ToString(), (32).ToString() });
             // NominalCurrent uses the same 5 and 10000 bounds and the same argument pattern as
             // CurrentRating in CCTDefinition.
             ValidationManager.SetRuleFor(() => NominalCurrent, new Ixvetia.Validation.RangeValidator<int>(5, 10000), "DirisB30NominalCurrentErrorMessage", new List<string>() { (5).ToString(), (10000).ToString() });
        }

        /// <summary>
        /// Protected virtual so a subclass can supply its own table. It always assigns a new list
        /// first, so a network with no case yields an empty list rather than the previous entries.
        /// </summary>
        protected virtual void UpdateLoadTypeForNetwork(NetworkB30Type network)
        {
            AvailableLoadTypes = new List<EnumValue>();
            switch (network)
            {
                // OnePN and TwoP each offer exactly one load type.
                case NetworkB30Type.OnePN:

                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.OneBL1CT, EnumStringId = LoadTypeStr + (LoadType.OneBL1CT).ToString() });
                    break;

                case NetworkB30Type.TwoP:
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.TwoBL1CT, EnumStringId = LoadTypeStr + (LoadType.TwoBL1CT).ToString() });
                    break;

                // TwoPN combines the OnePN and TwoP choices and adds TwoNBL2CT, giving three
                // entries.
                case NetworkB30Type.TwoPN:
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.OneBL1CT, EnumStringId = LoadTypeStr + (LoadType.OneBL1CT).ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.TwoBL1CT, EnumStringId = LoadTypeStr + (LoadType.TwoBL1CT).ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.TwoNBL2CT, EnumStringId = LoadTypeStr + (LoadType.TwoNBL2CT).ToString() });
                    break;

                // ThreeP offers only the three Three types: ThreeBL1CT, ThreeNBL2CT and
                // ThreeNBL3CT.
                case NetworkB30Type.ThreeP:
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.ThreeBL1CT, EnumStringId = LoadTypeStr + (LoadType.ThreeBL1CT).ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.ThreeNBL2CT, EnumStringId = LoadTypeStr + (LoadType.ThreeNBL2CT).ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.ThreeNBL3CT, EnumStringId = LoadTypeStr + (LoadType.ThreeNBL3CT).ToString() });
                    break;

                // ThreePN gives six entries: OneBL1CT, the three Three types, FourBL1CT and
                // FourNBL3CT.
                case NetworkB30Type.ThreePN:
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.OneBL1CT, EnumStringId = LoadTypeStr + (LoadType.OneBL1CT).ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.ThreeBL1CT, EnumStringId = LoadTypeStr + (LoadType.ThreeBL1CT).ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.ThreeNBL2CT, EnumStringId = LoadTypeStr + (LoadType.ThreeNBL2CT).ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.ThreeNBL3CT, EnumStringId = LoadTypeStr + (LoadType.ThreeNBL3CT).ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.FourBL1CT, EnumStringId = LoadTypeStr + (LoadType.FourBL1CT).ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.FourNBL3CT, EnumStringId = LoadTypeStr + (LoadType.FourNBL3CT).ToString() });
                    break;

                // NotDefined offers the union of every case above, eight entries in One, Two,
                // Three, Four order; DC is not included.
                case NetworkB30Type.NotDefined:

                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.OneBL1CT, EnumStringId = LoadTypeStr + (LoadType.OneBL1CT).ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.TwoBL1CT, EnumStringId = LoadTypeStr + (LoadType.TwoBL1CT).ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.TwoNBL2CT, EnumStringId = LoadTypeStr + (LoadType.TwoNBL2CT).ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.ThreeBL1CT, EnumStringId = LoadTypeStr + (LoadType.ThreeBL1CT).ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.ThreeNBL2CT, EnumStringId = LoadTypeStr + (LoadType.ThreeNBL2CT).ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.ThreeNBL3CT, EnumStringId = LoadTypeStr + (LoadType.ThreeNBL3CT).ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.FourBL1CT, EnumStringId = LoadTypeStr + (LoadType.FourBL1CT).ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.FourNBL3CT, EnumStringId = LoadTypeStr + (LoadType.FourNBL3CT).ToString() });
                    break;

                // DC offers only LoadType.DC, which appears in no other case.
                case NetworkB30Type.DC:
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.DC, EnumStringId = LoadTypeStr + LoadType.DC.ToString() });

                    break;
            }
        }

 

        /// <summary>
        /// Null until InitializeValidation runs.
        /// </summary>
        public Ixvetia.Validation.ValidationManager ValidationManager { get; set; }


        /// <summary>
        /// Gets or sets the ModbusParameter
        /// </summary>
        [DataMember]
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Gets or sets the ModbusParameter
        /// </summary>
        [DataMember]
        public LoadType LoadType { get; set; }

        /// <summary>
        /// Serialized, but overwritten by every NetworkType assignment, so its contents follow the
        /// last network set.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableLoadTypes { get; set; }

        /// <summary>
        /// Gets or sets the ModbusParameter
        /// </summary>
        [DataMember]
        public int NominalCurrent { get; set; }

        /// <summary>
        /// Gets or sets the ModbusParameter
        /// </summary>
        [DataMember]
        public string LoadName { get; set; }

        /// <summary>
        /// Gets or sets the ModbusParameter
        /// </summary>
        [DataMember]
        public PowerSign PowerSign { get; set; }

        /// <summary>
        /// Gets or sets the ModbusParameter
        /// </summary>
        [DataMember]
        public string Localization { get; set; }

        /// <summary>
        /// Gets or sets the ModbusParameter
        /// </summary>
        [DataMember]
        public string CustomUsage { get; set; }

        /// <summary>
        /// Gets or sets the ModbusParameter
        /// </summary>
        [DataMember]
        public int Nature { get; set; }

        /// <summary>
        /// Gets or sets the ModbusParameter
        /// </summary>
        [DataMember]
        public int Usage { get; set; }

        /// <summary>
        /// Gets or sets the ModbusParameter
        /// </summary>
        [DataMember]
        public CTUsed CT1 { get; set; }

        /// <summary>
        /// Gets or sets the ModbusParameter
        /// </summary>
        [DataMember]
        public CTUsed CT2 { get; set; }

        /// <summary>
        /// Gets or sets the ModbusParameter
        /// </summary>
        [DataMember]
        public CTUsed CT3 { get; set; }

        /// <summary>
        /// Gets or sets the ModbusParameter
        /// </summary>
        [DataMember]
        public CTUsed CT4 { get; set; }

        /// <summary>
        /// Gets or sets the ModbusParameter
        /// </summary>
        [DataMember]
        public CTUsed CTIdn { get; set; }

        /// <summary>
        /// Gets or sets the ModbusParameter
        /// </summary>
        [DataMember]
        public CTUsed CTIpn { get; set; }

        /// <summary>
        /// Backing field for NetworkType; the constructor reads it while it still holds the enum
        /// default.
        /// </summary>
        NetworkB30Type networkType;
        [DataMember]
        public NetworkB30Type NetworkType
        {
            get
            {
                return networkType;
            }
            set
            {
                networkType = value;
                // Rebuilds on every assignment, even of the same value. LoadType is not checked
                // against the new list and keeps its value.
                UpdateLoadTypeForNetwork(value);
            }
        }
    }


    /// <summary>
    /// Same data contract as the base with a wider load-type table; only UpdateLoadTypeForNetwork
    /// differs.
    /// </summary>
    [DataContract]
    public class CLoadDefinitionB30 : CLoadDefinition
    {

        /// <summary>
        /// Differs from the base in three ways: ThreePN and NotDefined also offer FourNBL4CT, and
        /// there is no DC case, so a DC network leaves the list empty here.
        /// </summary>
        protected override void UpdateLoadTypeForNetwork(NetworkB30Type network)
        {
            AvailableLoadTypes = new List<EnumValue>();
            switch (network)
            {
                case NetworkB30Type.OnePN:

                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.OneBL1CT, EnumStringId = LoadTypeStr + (LoadType.OneBL1CT).ToString() });
                    break;

                case NetworkB30Type.TwoP:
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.TwoBL1CT, EnumStringId = LoadTypeStr + (LoadType.TwoBL1CT).ToString() });
                    break;

                case NetworkB30Type.TwoPN:
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.OneBL1CT, EnumStringId = LoadTypeStr + (LoadType.OneBL1CT).ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.TwoBL1CT, EnumStringId = LoadTypeStr + (LoadType.TwoBL1CT).ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.TwoNBL2CT, EnumStringId = LoadTypeStr + (LoadType.TwoNBL2CT).ToString() });
                    break;

                case NetworkB30Type.ThreeP:
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.ThreeBL1CT, EnumStringId = LoadTypeStr + (LoadType.ThreeBL1CT).ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.ThreeNBL2CT, EnumStringId = LoadTypeStr + (LoadType.ThreeNBL2CT).ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.ThreeNBL3CT, EnumStringId = LoadTypeStr + (LoadType.ThreeNBL3CT).ToString() });
                    break;

                // Seven entries: the six from the base ThreePN plus FourNBL4CT last.
                case NetworkB30Type.ThreePN:
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.OneBL1CT, EnumStringId = LoadTypeStr + (LoadType.OneBL1CT).ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.ThreeBL1CT, EnumStringId = LoadTypeStr + (LoadType.ThreeBL1CT).ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.ThreeNBL2CT, EnumStringId = LoadTypeStr + (LoadType.ThreeNBL2CT).ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.ThreeNBL3CT, EnumStringId = LoadTypeStr + (LoadType.ThreeNBL3CT).ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.FourBL1CT, EnumStringId = LoadTypeStr + (LoadType.FourBL1CT).ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.FourNBL3CT, EnumStringId = LoadTypeStr + (LoadType.FourNBL3CT).ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.FourNBL4CT, EnumStringId = LoadTypeStr + (LoadType.FourNBL4CT).ToString() });

                    break;

                // Nine entries: the base eight plus FourNBL4CT, again the union of the cases
                // above.
                case NetworkB30Type.NotDefined:

                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.OneBL1CT, EnumStringId = LoadTypeStr + (LoadType.OneBL1CT).ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.TwoBL1CT, EnumStringId = LoadTypeStr + (LoadType.TwoBL1CT).ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.TwoNBL2CT, EnumStringId = LoadTypeStr + (LoadType.TwoNBL2CT).ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.ThreeBL1CT, EnumStringId = LoadTypeStr + (LoadType.ThreeBL1CT).ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.ThreeNBL2CT, EnumStringId = LoadTypeStr + (LoadType.ThreeNBL2CT).ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.ThreeNBL3CT, EnumStringId = LoadTypeStr + (LoadType.ThreeNBL3CT).ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.FourBL1CT, EnumStringId = LoadTypeStr + (LoadType.FourBL1CT).ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.FourNBL3CT, EnumStringId = LoadTypeStr + (LoadType.FourNBL3CT).ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = (int)LoadType.FourNBL4CT, EnumStringId = LoadTypeStr + (LoadType.FourNBL4CT).ToString() });

                    break;
            }
        }

    }
}
