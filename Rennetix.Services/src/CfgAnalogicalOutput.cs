/*
 * Models the settings of one analogue output together with the option lists offered for them. The
 * constructor fills three lists of EnumValue entries, each pairing a numeric code with a string id
 * made from a prefix and an enum member name. Assigning AnalogicalAllocation narrows the
 * unit-threshold list to the units that fit that allocation. InitializeValidation must be called
 * separately before ValidationManager can be used.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CfgAnalogicalOutput
    {
        /// <summary>
        /// Each EnumStringId is one of these prefixes followed by an enum member name. For example,
        /// AnalogicAllocationStr plus OutputAllocationType.I1 gives "OutputAllocationType_I1".
        /// </summary>
        protected const string AnalogicTypeStr = "AnalogicAllocationType_";
        protected const string AnalogicAllocationStr = "OutputAllocationType_";
        protected const string AnalogicWeightStr = "UnitThreshold_";
        #region Constructor

        /// <summary>
        /// The weight list built here holds all three units and keeps them until
        /// AnalogicalAllocation is first assigned, because the constructor never runs that setter.
        /// AssignAvailableAnalogicalAllocation is virtual, so a derived override runs here before
        /// the derived constructor's own body.
        /// </summary>
        public CfgAnalogicalOutput()
        {
            AssignAvailableAnalogicalTypes();
            AssignAvailableAnalogicalAllocation();
            AssignAvailableAnalogicalWeight();
        }

        /// <summary>
        /// The constructor leaves ValidationManager unset. Each call here replaces it with a fresh
        /// manager that holds only these two rules. Both rules bound the value to 0 through 9999
        /// and pass those bounds as strings with a message key. ValueAt4To20mA is paired with the
        /// key "AnalogicalAt20mARangeValidation" and ValueAt0To20mA with
        /// "AnalogicalAt04mARangeValidation", so any lookup by key must follow that pairing.
        /// </summary>
        public virtual void InitializeValidation()
        {
            ValidationManager = new ValidationManager();
            ValidationManager.SetRuleFor<double>(() => ValueAt4To20mA, new RangeValidator<double>(0.0, 9999.0), "AnalogicalAt20mARangeValidation", new List<string>() { 0.ToString(), 9999.ToString() });
            ValidationManager.SetRuleFor<double>(() => ValueAt0To20mA, new RangeValidator<double>(0.0, 9999.0), "AnalogicalAt04mARangeValidation", new List<string>() { 0.ToString(), 9999.ToString() });
        }
        #endregion // Constructor

        #region IValidationInterface
        public ValidationManager ValidationManager { get; set; }
        #endregion

        #region private methods
        /// <summary>
        /// Codes 0, 1 and 2 stand for Zero20mA, Four20mA and PowerSupply, in that order.
        /// AnalogicalType itself is never checked against this list.
        /// </summary>
        void AssignAvailableAnalogicalTypes()
        {
            AvailableAnalogicalType = new List<EnumValue>();
            AvailableAnalogicalType.Add(new EnumValue() { Value = 0, EnumStringId = AnalogicTypeStr + AnalogicalOutputType.Zero20mA.ToString() });
            AvailableAnalogicalType.Add(new EnumValue() { Value = 1, EnumStringId = AnalogicTypeStr + AnalogicalOutputType.Four20mA.ToString() });
            AvailableAnalogicalType.Add(new EnumValue() { Value = 2, EnumStringId = AnalogicTypeStr + AnalogicalOutputType.PowerSupply.ToString() });
        }

        /// <summary>
        /// A derived class can override this to offer a different allocation set; the base list has
        /// 16 entries. The codes are not sequential and the list order is not the code order. V1 to
        /// V3 carry 20 to 22 yet follow In at 4, and F carries 15 but comes last. ISys, T1 and
        /// other members handled in UpdateForAllocationChange are absent from this list.
        /// </summary>
        public virtual void AssignAvailableAnalogicalAllocation()
        {
            AvailableAnalogicalAllocation = new List<EnumValue>();

            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 1, EnumStringId = AnalogicAllocationStr + OutputAllocationType.I1.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 2, EnumStringId = AnalogicAllocationStr + OutputAllocationType.I2.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 3, EnumStringId = AnalogicAllocationStr + OutputAllocationType.I3.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 4, EnumStringId = AnalogicAllocationStr + OutputAllocationType.In.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 20, EnumStringId = AnalogicAllocationStr + OutputAllocationType.V1.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 21, EnumStringId = AnalogicAllocationStr + OutputAllocationType.V2.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 22, EnumStringId = AnalogicAllocationStr + OutputAllocationType.V3.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 6, EnumStringId = AnalogicAllocationStr + OutputAllocationType.U12.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 7, EnumStringId = AnalogicAllocationStr + OutputAllocationType.U23.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 8, EnumStringId = AnalogicAllocationStr + OutputAllocationType.U31.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 10, EnumStringId = AnalogicAllocationStr + OutputAllocationType.SumP.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 11, EnumStringId = AnalogicAllocationStr + OutputAllocationType.SumQ.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 12, EnumStringId = AnalogicAllocationStr + OutputAllocationType.SumS.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 16, EnumStringId = AnalogicAllocationStr + OutputAllocationType.SumPFL.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 31, EnumStringId = AnalogicAllocationStr + OutputAllocationType.SumPFC.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 15, EnumStringId = AnalogicAllocationStr + OutputAllocationType.F.ToString() });
        }

        /// <summary>
        /// Blank, k and M carry codes 0, 1 and 2. The narrowed lists below reuse the same codes, so
        /// a code keeps its meaning after narrowing.
        /// </summary>
        void AssignAvailableAnalogicalWeight()
        {
            AvailableAnalogicalAWeight = new List<EnumValue>();
            AvailableAnalogicalAWeight.Add(new EnumValue() { Value = 0, EnumStringId = AnalogicWeightStr + UnitThreshold.Blank.ToString() });
            AvailableAnalogicalAWeight.Add(new EnumValue() { Value = 1, EnumStringId = AnalogicWeightStr + UnitThreshold.k.ToString() });
            AvailableAnalogicalAWeight.Add(new EnumValue() { Value = 2, EnumStringId = AnalogicWeightStr + UnitThreshold.M.ToString() });
        }

        /// <summary>
        /// Builds a new weight list on each assignment, even when the value has not changed.
        /// UnitAt0To20mA and UnitAt4To20mA are left as they were, even if their unit is not in the
        /// new list. For example, switching from I1 to SumP changes the options from Blank and k to
        /// k and M.
        /// </summary>
        private void UpdateForAllocationChange(OutputAllocationType value)
        { 
            switch(value)
            {
                case OutputAllocationType.I1:
                case OutputAllocationType.I2:
                case OutputAllocationType.I3:
                case OutputAllocationType.In:
                case OutputAllocationType.U12:
                case OutputAllocationType.U23:
                case OutputAllocationType.U31:
                case OutputAllocationType.V1:
                case OutputAllocationType.V2:
                case OutputAllocationType.V3:
                case OutputAllocationType.ISys:
                case OutputAllocationType.USys:
                case OutputAllocationType.VSys:
                    {
                        // These allocations offer Blank or k, codes 0 and 1.
                        AvailableAnalogicalAWeight = GetUnitKBalnk();
                        break;
                    }
                case OutputAllocationType.F:
                case OutputAllocationType.SumPFL:
                case OutputAllocationType.SumPFC:
                case OutputAllocationType.T1:
                case OutputAllocationType.T2:
                case OutputAllocationType.T3: 
                case OutputAllocationType.TInternal:
                    {
                        // These allocations offer Blank only, code 0.
                        AvailableAnalogicalAWeight = GetUnitBlank();
                        break;
                    }
                case OutputAllocationType.SumP:
                case OutputAllocationType.SumQ:
                case OutputAllocationType.SumS:
                case OutputAllocationType.SumPPredicted: 
                case OutputAllocationType.SumQPredicted: 
                case OutputAllocationType.SumSPredicted:
                    {
                        // These allocations offer k or M, codes 1 and 2, with no Blank.
                        AvailableAnalogicalAWeight = GetUnitKM();
                        break;
                    }
                default:
                    {
                        // Any other allocation gets an empty list, so no unit can be chosen.
                        AvailableAnalogicalAWeight = new List<EnumValue>();
                        break;
                    }
            }
        }
        
        /// <summary>
        /// Each of these helpers returns a new list on every call, so no two outputs share a list
        /// instance.
        /// </summary>
        private IList<EnumValue> GetUnitKM()
        {
            IList<EnumValue> list = new List<EnumValue>();
            list.Add(new EnumValue() { Value = 1, EnumStringId = AnalogicWeightStr + UnitThreshold.k.ToString() });
            list.Add(new EnumValue() { Value = 2, EnumStringId = AnalogicWeightStr + UnitThreshold.M.ToString() });
            return list;
        }

        private IList<EnumValue> GetUnitBlank()
        {
            IList<EnumValue> list = new List<EnumValue>();
            list.Add(new EnumValue() { Value = 0, EnumStringId = AnalogicWeightStr + UnitThreshold.Blank.ToString() });
            return list;
        }

        private IList<EnumValue> GetUnitKBalnk()
        {
            IList<EnumValue> list = new List<EnumValue>();
            list.Add(new EnumValue() { Value = 0, EnumStringId = AnalogicWeightStr + UnitThreshold.Blank.ToString() });
            list.Add(new EnumValue() { Value = 1, EnumStringId = AnalogicWeightStr + UnitThreshold.k.ToString() });
            return list;
        }

        
        #endregion // private methods

        #region data members
        [DataMember]
        public AnalogicalOutputType AnalogicalType { get; set; }
        [DataMember]
        public IList<EnumValue> AvailableAnalogicalType { get; set; }

        /// <summary>
        /// Backing field that lets the setter run UpdateForAllocationChange on every assignment.
        /// </summary>
        OutputAllocationType allocation;
        [DataMember]
        public OutputAllocationType AnalogicalAllocation
        {
            get
            {
                return this.allocation;
            }
            // The setter also runs when DataContractSerializer reads this member. With the default
            // alphabetical member order, AvailableAnalogicalAWeight is read later and overwrites
            // the list built here with the stored one.
            set
            {
                this.allocation = value;
                UpdateForAllocationChange(value); 
            }
        }
        [DataMember]
        public IList<EnumValue> AvailableAnalogicalAllocation { get; set; }
        [DataMember]
        public double ValueAt0To20mA { get; set; }                 
        [DataMember]
        public UnitThreshold UnitAt0To20mA { get; set; }
        [DataMember]
        public double ValueAt4To20mA { get; set; }
        [DataMember]
        public UnitThreshold UnitAt4To20mA { get; set; }
        /// <summary>
        /// Holds either the full three-unit list from the constructor or one of the narrowed lists.
        /// It is serialized, so a deserialized copy keeps whatever list was saved.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableAnalogicalAWeight { get; set; }
        #endregion //data members
    }
}
