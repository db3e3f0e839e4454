/*
 * Describes one analog output: its signal type, the measured quantity it is allocated to, and a
 * value with a unit multiplier for each current range, all serialized as data members. The
 * constructor builds the choice lists for type, allocation and multiplier. Setting
 * AnalogicalAllocation also rebuilds the multiplier list to suit the chosen quantity. Validation
 * rules exist only after InitializeValidation is called. Subclasses can offer a different
 * allocation list by overriding AssignAvailableAnalogicalAllocation.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Ixvetia.Validation;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CfgAnalogicalOutput
    {
        /// <summary>
        /// Prefixes for the choice string ids; each id is a prefix joined to an enum member name,
        /// for example OutputAllocationType_SumP or UnitThreshold_k.
        /// </summary>
        protected const string AnalogicTypeStr = "AnalogicAllocationType_";
        protected const string AnalogicAllocationStr = "OutputAllocationType_";
        protected const string AnalogicWeightStr = "UnitThreshold_";

        /// <summary>
        /// Backing field for AnalogicalAllocation; inside this class it is written only by that
        /// property's setter, so the multiplier list stays in step with it.
        /// </summary>
        private OutputAllocationType allocation;

        public CfgAnalogicalOutput()
        {
            // The allocation builder is virtual and is called here, so a subclass override runs
            // before that subclass's own constructor body.
            AssignAvailableAnalogicalTypes();
            AssignAvailableAnalogicalAllocation();
            // Until AnalogicalAllocation is set, the multiplier list holds all three choices,
            // whatever the default allocation is.
            AssignAvailableAnalogicalWeight();
        }
        private ValidationManager validationManager;
        private AnalogicalOutputType analogicalType;
        private IList<EnumValue> availableAnalogicalType;
        private IList<EnumValue> availableAnalogicalAllocation;
        private double valueAt0To20mA;
        private UnitThreshold unitAt0To20mA;
        private double valueAt4To20mA;
        private UnitThreshold unitAt4To20mA;
        private IList<EnumValue> availableAnalogicalAWeight;

        public virtual void InitializeValidation()
        {
            // Each call replaces the manager, which discards any rules registered earlier.
            this.ValidationManager = new ValidationManager();
            // Both values are limited to 0 to 9999, and the bounds are also passed as strings next
            // to each message key; the setters themselves accept any double.
            ValidationManager.SetRuleFor(() => ValueAt4To20mA, new RangeValidator<double>(0.0, 9999.0), "AnalogicalAt20mARangeValidation", new List<string>() { 0.ToString(), 9999.ToString() });
            ValidationManager.SetRuleFor(() => ValueAt0To20mA, new RangeValidator<double>(0.0, 9999.0), "AnalogicalAt04mARangeValidation", new List<string>() { 0.ToString(), 9999.ToString() });
        }

        #region analogic

        /// <summary>
        /// Three signal types, in this order: Zero20mA, Four20mA, PowerSupply.
        /// </summary>
        private void AssignAvailableAnalogicalTypes()
        {
            this.AvailableAnalogicalType = new List<EnumValue>();
            this.AvailableAnalogicalType.Add(new EnumValue { Value = (int)AnalogicalOutputType.Zero20mA, EnumStringId = AnalogicTypeStr + AnalogicalOutputType.Zero20mA.ToString() });
            this.AvailableAnalogicalType.Add(new EnumValue { Value = (int)AnalogicalOutputType.Four20mA, EnumStringId = AnalogicTypeStr + AnalogicalOutputType.Four20mA.ToString() });
            this.AvailableAnalogicalType.Add(new EnumValue { Value = (int)AnalogicalOutputType.PowerSupply, EnumStringId = AnalogicTypeStr + AnalogicalOutputType.PowerSupply.ToString() });
        }

        /// <summary>
        /// Virtual so that variants can offer a different set. The base offers sixteen entries and
        /// leaves out the ISys, USys, VSys, predicted and T entries, which
        /// UpdateForAllocationChange still handles.
        /// </summary>
        public virtual void AssignAvailableAnalogicalAllocation()
        {
            this.AvailableAnalogicalAllocation = new List<EnumValue>();
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.I1, EnumStringId = AnalogicAllocationStr + OutputAllocationType.I1.ToString() });
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.I2, EnumStringId = AnalogicAllocationStr + OutputAllocationType.I2.ToString() });
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.I3, EnumStringId = AnalogicAllocationStr + OutputAllocationType.I3.ToString() });
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.In, EnumStringId = AnalogicAllocationStr + OutputAllocationType.In.ToString() });
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.V1, EnumStringId = AnalogicAllocationStr + OutputAllocationType.V1.ToString() });
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.V2, EnumStringId = AnalogicAllocationStr + OutputAllocationType.V2.ToString() });
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.V3, EnumStringId = AnalogicAllocationStr + OutputAllocationType.V3.ToString() });
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.U12, EnumStringId = AnalogicAllocationStr + OutputAllocationType.U12.ToString() });
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.U23, EnumStringId = AnalogicAllocationStr + OutputAllocationType.U23.ToString() });
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.U31, EnumStringId = AnalogicAllocationStr + OutputAllocationType.U31.ToString() });
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.SumP, EnumStringId = AnalogicAllocationStr + OutputAllocationType.SumP.ToString() });
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.SumQ, EnumStringId = AnalogicAllocationStr + OutputAllocationType.SumQ.ToString() });
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.SumS, EnumStringId = AnalogicAllocationStr + OutputAllocationType.SumS.ToString() });
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.SumPFL, EnumStringId = AnalogicAllocationStr + OutputAllocationType.SumPFL.ToString() });
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.SumPFC, EnumStringId = AnalogicAllocationStr + OutputAllocationType.SumPFC.ToString() });
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.F, EnumStringId = AnalogicAllocationStr + OutputAllocationType.F.ToString() });
        }

        
        /// <summary>
        /// The first list holds all three multipliers in this order: Blank, k, M.
        /// </summary>
        private void AssignAvailableAnalogicalWeight()
        {
            this.AvailableAnalogicalAWeight = new List<EnumValue>();
            this.AvailableAnalogicalAWeight.Add(new EnumValue { Value = (int)UnitThreshold.Blank, EnumStringId = AnalogicWeightStr + UnitThreshold.Blank.ToString() });
            this.AvailableAnalogicalAWeight.Add(new EnumValue { Value = (int)UnitThreshold.k, EnumStringId = AnalogicWeightStr + UnitThreshold.k.ToString() });
            this.AvailableAnalogicalAWeight.Add(new EnumValue { Value = (int)UnitThreshold.M, EnumStringId = AnalogicWeightStr + UnitThreshold.M.ToString() });
        }

        /// <summary>
        /// Maps an allocation to the multipliers it allows. Examples: SumP gives k and M, I1 gives
        /// Blank and k, and F gives Blank only; any value not listed gets an empty list.
        /// UnitAt0To20mA and UnitAt4To20mA are left as they are, so a unit chosen earlier may no
        /// longer be in the new list.
        /// </summary>
        private void UpdateForAllocationChange(OutputAllocationType value)
        {
            switch (value)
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
                    AvailableAnalogicalAWeight = GetUnitKBalnk();
                    break;
                case OutputAllocationType.F:
                case OutputAllocationType.SumPFL:
                case OutputAllocationType.SumPFC:
                case OutputAllocationType.T1:
                case OutputAllocationType.T2:
                case OutputAllocationType.T3:
                case OutputAllocationType.TInternal:
                    AvailableAnalogicalAWeight = GetUnitBlank();
                    break;
                case OutputAllocationType.SumP:
                case OutputAllocationType.SumQ:
                case OutputAllocationType.SumS:
                case OutputAllocationType.SumPPredicted:
                case OutputAllocationType.SumQPredicted:
                case OutputAllocationType.SumSPredicted:
                    AvailableAnalogicalAWeight = GetUnitKM();
                    break;
                default:
                    // An empty list rather than null, so consumers can enumerate it without a null
                    // check.
                    AvailableAnalogicalAWeight = new List<EnumValue>();
                    break;
            }
        }

        /// <summary>
        /// This helper and the two below build a new list on each call, so no two instances or
        /// calls share a multiplier list.
        /// </summary>
        private IList<EnumValue> GetUnitKM()
        {
            IList<EnumValue> availableAnalogicalAWeight = new List<EnumValue>();
            availableAnalogicalAWeight.Add(new EnumValue { Value = (int)UnitThreshold.k, EnumStringId = AnalogicWeightStr + UnitThreshold.k.ToString() });
            availableAnalogicalAWeight.Add(new EnumValue { Value = (int)UnitThreshold.M, EnumStringId = AnalogicWeightStr + UnitThreshold.M.ToString() });
            return availableAnalogicalAWeight;
        }
        private IList<EnumValue> GetUnitBlank()
        {
            IList<EnumValue> availableAnalogicalAWeight = new List<EnumValue>();
            availableAnalogicalAWeight.Add(new EnumValue { Value = (int)UnitThreshold.Blank, EnumStringId = AnalogicWeightStr + UnitThreshold.Blank.ToString() });
            return availableAnalogicalAWeight;
        }
        /// <summary>
        /// Blank comes before k, the same order as in the full list.
        /// </summary>
        private IList<EnumValue> GetUnitKBalnk()
        {
            IList<EnumValue> availableAnalogicalAWeight = new List<EnumValue>();
            availableAnalogicalAWeight.Add(new EnumValue { Value = (int)UnitThreshold.Blank, EnumStringId = AnalogicWeightStr + UnitThreshold.Blank.ToString() });
            availableAnalogicalAWeight.Add(new EnumValue { Value = (int)UnitThreshold.k, EnumStringId = AnalogicWeightStr + UnitThreshold.k.ToString() });
            return availableAnalogicalAWeight;
        }
        #endregion

        /// <summary>
        /// Gets or sets the validation manager.
        /// </summary>
        /// <value>The validation manager.</value>
        public ValidationManager ValidationManager
        {
            // Not a data member, so it is never serialized; it stays null from construction until
            // InitializeValidation assigns it.
            get { return validationManager; }
            set { validationManager = value; }
        }
        /// <summary>
        /// Gets or sets the type of the analogical.
        /// </summary>
        /// <value>The type of the analogical.</value>
        [DataMember]
        public AnalogicalOutputType AnalogicalType
        {
            get { return analogicalType; }
            set { analogicalType = value; }
        }
        /// <summary>
        /// Gets or sets the available analogical type.
        /// </summary>
        /// <value>The available analogical type.</value>
        [DataMember]
        public IList<EnumValue> AvailableAnalogicalType
        {
            get { return availableAnalogicalType; }
            set { availableAnalogicalType = value; }
        }
        /// <summary>
        /// Gets or sets the analogical allocation.
        /// </summary>
        /// <value>The analogical allocation.</value>
        [DataMember]
        public OutputAllocationType AnalogicalAllocation
        {
            get { return allocation; }
            // With default data contract ordering (alphabetical), AvailableAnalogicalAWeight is
            // read after this property, so a serialized multiplier list overwrites the one rebuilt
            // here.
            set 
            {
                // Stored before the rebuild, so the field already holds the new allocation when
                // UpdateForAllocationChange runs.
                allocation = value;
                UpdateForAllocationChange(value);
            }
        }
        /// <summary>
        /// Gets or sets the available analogical allocation.
        /// </summary>
        /// <value>The available analogical allocation.</value>
        [DataMember]
        public IList<EnumValue> AvailableAnalogicalAllocation
        {
            get { return availableAnalogicalAllocation; }
            set { availableAnalogicalAllocation = value; }
        }
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        [DataMember]
        public double ValueAt0To20mA
        {
            // The 0 to 9999 range is checked only through ValidationManager; this setter accepts
            // any double.
            get { return valueAt0To20mA; }
            set { valueAt0To20mA = value; }
        }
        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        /// <value>The unit.</value>
        [DataMember]
        public UnitThreshold UnitAt0To20mA
        {
            // Not checked against AvailableAnalogicalAWeight; a unit outside the current list can
            // be set.
            get { return unitAt0To20mA; }
            set { unitAt0To20mA = value; }
        }
        [DataMember]
        public double ValueAt4To20mA
        {
            get { return valueAt4To20mA; }
            set { valueAt4To20mA = value; }
        }

        [DataMember]
        public UnitThreshold UnitAt4To20mA
        {
            get { return unitAt4To20mA; }
            set { unitAt4To20mA = value; }
        }
        /// <summary>
        /// Gets or sets the available analogical A weight.
        /// </summary>
        /// <value>The available analogical A weight.</value>
        [DataMember]
        public IList<EnumValue> AvailableAnalogicalAWeight
        {
            // Replaced as a whole by the AnalogicalAllocation setter, so a list assigned here is
            // overwritten the next time the allocation changes.
            get { return availableAnalogicalAWeight; }
            set { availableAnalogicalAWeight = value; }
        }
    }
}
