/*
 * Holds one load's settings as a serializable data contract: name, location, nominal current, CT
 * assignments and the load types allowed for its network type. The network type drives the
 * choices. The constructor and every NetworkType assignment call the virtual
 * UpdateLoadTypeForNetwork, which rebuilds AvailableLoadTypes from a fixed table, and subclasses
 * may override that table. Validation is separate: the LoadName and NominalCurrent rules exist
 * only after InitializeValidation has run.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CLoadDefinition
    {
        /// <summary>
        /// Prefix of each entry's EnumStringId. Appending a LoadType name gives ids such as
        /// "LoadType_OneBL1CT". It is protected so that subclass tables build the same ids.
        /// </summary>
        protected const string LoadTypeStr = "LoadType_";
        /// <summary>
        /// Backing field for NetworkType. It keeps the enum's default value until the property is
        /// set, and that default is what the constructor passes to UpdateLoadTypeForNetwork.
        /// </summary>
        private NetworkB30Type networkType;

        public CLoadDefinition()
        {
            var validationManager = new ValidationManager();

            // This is a virtual call, so in a subclass such as CLoadDefinitionB30 the override
            // runs here, before any constructor body of the subclass.
            UpdateLoadTypeForNetwork(networkType);
        }

        /// <summary>
        /// Replaces ValidationManager with a new instance and registers both rules on it. The
        /// property has no manager from the constructor, so this must run before validation is
        /// used.
        /// </summary>
        public void InitializeValidation()
        {
            this.ValidationManager = new ValidationManager();
            // LoadName gets a length check with bounds 1 and 32. The same bounds are passed as the
            // strings "1" and "32" together with the message key.
            ValidationManager.SetRuleFor((Expression<Func<string>>)(() => this.LoadName), new LengthOfStringValidator(1, 32), "DirisB30LoadNameErrorMessage", new List<string>{1.ToString(),32.ToString()});
            // NominalCurrent gets a range check with bounds 5 and 10000, and "5" and "10000" are
            // passed as the message arguments.
            ValidationManager.SetRuleFor((Expression<Func<int>>)(() => this.NominalCurrent), new RangeValidator<int>(5, 10000), "DirisB30NominalCurrentErrorMessage", new List<string> { 5.ToString(), 10000.ToString()});
        }

        /// <summary>
        /// Always assigns a new list, so a network value that matches no case leaves
        /// AvailableLoadTypes empty rather than keeping the old entries.
        /// </summary>
        protected virtual void UpdateLoadTypeForNetwork(NetworkB30Type network)
        {
            AvailableLoadTypes = new List<EnumValue>();
            switch (network)
            {
                // OnePN offers only Value 1, and TwoP offers only Value 2.
                case NetworkB30Type.OnePN: 
                    AvailableLoadTypes.Add(new EnumValue() { Value = 1, EnumStringId = LoadTypeStr + LoadType.OneBL1CT.ToString() });
                    break;
                case NetworkB30Type.TwoP:
                    AvailableLoadTypes.Add(new EnumValue() { Value = 2, EnumStringId = LoadTypeStr + LoadType.TwoBL1CT.ToString() });
                    break;
                // TwoPN combines the OnePN and TwoP entries and adds Value 3.
                case NetworkB30Type.TwoPN:
                    AvailableLoadTypes.Add(new EnumValue() { Value = 1, EnumStringId = LoadTypeStr + LoadType.OneBL1CT.ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = 2, EnumStringId = LoadTypeStr + LoadType.TwoBL1CT.ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = 3, EnumStringId = LoadTypeStr + LoadType.TwoNBL2CT.ToString() });
                    break;
                // ThreeP offers Values 4 to 6 and nothing else.
                case NetworkB30Type.ThreeP:
                    AvailableLoadTypes.Add(new EnumValue() { Value = 4, EnumStringId = LoadTypeStr + LoadType.ThreeBL1CT.ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = 5, EnumStringId = LoadTypeStr + LoadType.ThreeNBL2CT.ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = 6, EnumStringId = LoadTypeStr + LoadType.ThreeNBL3CT.ToString() });
                    break;
                // ThreePN offers Value 1 plus Values 4 to 8, skipping 2 and 3.
                case NetworkB30Type.ThreePN:
                    AvailableLoadTypes.Add(new EnumValue() { Value = 1, EnumStringId = LoadTypeStr + LoadType.OneBL1CT.ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = 4, EnumStringId = LoadTypeStr + LoadType.ThreeBL1CT.ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = 5, EnumStringId = LoadTypeStr + LoadType.ThreeNBL2CT.ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = 6, EnumStringId = LoadTypeStr + LoadType.ThreeNBL3CT.ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = 7, EnumStringId = LoadTypeStr + LoadType.FourBL1CT.ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = 8, EnumStringId = LoadTypeStr + LoadType.FourNBL3CT.ToString() });
                    break;
                // NotDefined offers the whole table, Values 1 to 8 in order.
                case NetworkB30Type.NotDefined:
                    AvailableLoadTypes.Add(new EnumValue() { Value = 1, EnumStringId = LoadTypeStr + LoadType.OneBL1CT.ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = 2, EnumStringId = LoadTypeStr + LoadType.TwoBL1CT.ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = 3, EnumStringId = LoadTypeStr + LoadType.TwoNBL2CT.ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = 4, EnumStringId = LoadTypeStr + LoadType.ThreeBL1CT.ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = 5, EnumStringId = LoadTypeStr + LoadType.ThreeNBL2CT.ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = 6, EnumStringId = LoadTypeStr + LoadType.ThreeNBL3CT.ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = 7, EnumStringId = LoadTypeStr + LoadType.FourBL1CT.ToString() });
                    AvailableLoadTypes.Add(new EnumValue() { Value = 8, EnumStringId = LoadTypeStr + LoadType.FourNBL3CT.ToString() });
                    break;
            }
        }

        /// <summary>
        /// This property has no DataMember attribute, so it stays out of the serialized contract.
        /// </summary>
        public ValidationManager ValidationManager { get; set; }

        [DataMember]
        public bool IsEnabled { get; set; }

        [DataMember]
        public LoadType LoadType { get; set; }

        /// <summary>
        /// The list is replaced whenever NetworkType is set, so code that holds a reference to the
        /// old list does not see the new entries.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableLoadTypes { get; set; }

        [DataMember]
        public int NominalCurrent { get; set; }

        [DataMember]
        public string LoadName { get; set; }

        [DataMember]
        public string Localization { get; set; }

        [DataMember]
        public int Nature { get; set; }

        [DataMember]
        public int Usage { get; set; }

        [DataMember]
        public CTUsed CT1 { get; set; }

        [DataMember]
        public CTUsed CT2 { get; set; }

        [DataMember]
        public CTUsed CT3 { get; set; }

        [DataMember]
        public CTUsed CT4 { get; set; }

        /// <summary>
        /// Setting this always rebuilds AvailableLoadTypes, even when the value is unchanged.
        /// LoadType is left as it was.
        /// </summary>
        [DataMember]
        public NetworkB30Type NetworkType
        {
            get { return networkType;}
            set
            {
                // The field is stored before the rebuild, so an override that reads NetworkType
                // sees the new value.
                networkType = value;
                UpdateLoadTypeForNetwork(value);
            }
        }
    }
}
