/*
 * An analog output variant with a wider allocation list: besides the sixteen base entries it adds
 * the ISys, USys, VSys, predicted and T entries, 26 in all. The base constructor calls the virtual
 * AssignAvailableAnalogicalAllocation, so this override fills the list during construction. Each
 * entry added here has a case in the base UpdateForAllocationChange, so choosing any of them gives
 * a non-empty multiplier list. Validation is the same as in the base.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Ixvetia.Validation;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CfgAnalogicalOutputA4060 : CfgAnalogicalOutput
    {
        /// <summary>
        /// The body is empty because the base constructor has already built every choice list,
        /// using the override below for allocations.
        /// </summary>
        public CfgAnalogicalOutputA4060()
        {
        }
        public override void InitializeValidation()
        {
            // Adds no rules of its own, so the rules are the same two 0 to 9999 ranges.
            base.InitializeValidation();
        }

        /// <summary>
        /// Runs from the base constructor before this class's constructor body, so it may use only
        /// state the base has set up; at present it touches only base members.
        /// </summary>
        public override void AssignAvailableAnalogicalAllocation()
        {
            // Replaces the base list as a whole. Each group of related entries is followed by its
            // system or predicted counterpart.
            this.AvailableAnalogicalAllocation = new List<EnumValue>();
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.I1, EnumStringId = AnalogicAllocationStr + OutputAllocationType.I1.ToString() });
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.I2, EnumStringId = AnalogicAllocationStr + OutputAllocationType.I2.ToString() });
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.I3, EnumStringId = AnalogicAllocationStr + OutputAllocationType.I3.ToString() });
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.In, EnumStringId = AnalogicAllocationStr + OutputAllocationType.In.ToString() });
            // ISys follows the four current entries; selecting it gives the multipliers Blank and
            // k.
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.ISys, EnumStringId = AnalogicAllocationStr + OutputAllocationType.ISys.ToString() });
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.V1, EnumStringId = AnalogicAllocationStr + OutputAllocationType.V1.ToString() });
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.V2, EnumStringId = AnalogicAllocationStr + OutputAllocationType.V2.ToString() });
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.V3, EnumStringId = AnalogicAllocationStr + OutputAllocationType.V3.ToString() });
            // VSys closes the phase voltage group and, like V1 to V3, allows Blank and k.
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.VSys, EnumStringId = AnalogicAllocationStr + OutputAllocationType.VSys.ToString() });
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.U12, EnumStringId = AnalogicAllocationStr + OutputAllocationType.U12.ToString() });
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.U23, EnumStringId = AnalogicAllocationStr + OutputAllocationType.U23.ToString() });
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.U31, EnumStringId = AnalogicAllocationStr + OutputAllocationType.U31.ToString() });
            // USys closes the line voltage group and, like U12 to U31, allows Blank and k.
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.USys, EnumStringId = AnalogicAllocationStr + OutputAllocationType.USys.ToString() });
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.SumP, EnumStringId = AnalogicAllocationStr + OutputAllocationType.SumP.ToString() });
            // Each predicted entry comes right after its base quantity and allows k and M, the
            // same as SumP, SumQ and SumS.
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.SumPPredicted, EnumStringId = AnalogicAllocationStr + OutputAllocationType.SumPPredicted.ToString() });
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.SumQ, EnumStringId = AnalogicAllocationStr + OutputAllocationType.SumQ.ToString() });
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.SumQPredicted, EnumStringId = AnalogicAllocationStr + OutputAllocationType.SumQPredicted.ToString() });
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.SumS, EnumStringId = AnalogicAllocationStr + OutputAllocationType.SumS.ToString() });
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.SumSPredicted, EnumStringId = AnalogicAllocationStr + OutputAllocationType.SumSPredicted.ToString() });
            // SumPFL, SumPFC and F allow the Blank multiplier only.
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.SumPFL, EnumStringId = AnalogicAllocationStr + OutputAllocationType.SumPFL.ToString() });
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.SumPFC, EnumStringId = AnalogicAllocationStr + OutputAllocationType.SumPFC.ToString() });
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.F, EnumStringId = AnalogicAllocationStr + OutputAllocationType.F.ToString() });
            // The T entries also allow Blank only, and they exist only in this variant's list.
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.T1, EnumStringId = AnalogicAllocationStr + OutputAllocationType.T1.ToString() });
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.T2, EnumStringId = AnalogicAllocationStr + OutputAllocationType.T2.ToString() });
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.T3, EnumStringId = AnalogicAllocationStr + OutputAllocationType.T3.ToString() });
            this.AvailableAnalogicalAllocation.Add(new EnumValue { Value = (int)OutputAllocationType.TInternal, EnumStringId = AnalogicAllocationStr + OutputAllocationType.TInternal.ToString() });
        }
    }
}
