/*
 * Swaps the analog output's allocation options for a longer list that adds system values,
 * predicted powers and temperatures to the base quantities. The base constructor calls the
 * override, so the list is ready before this class's empty constructor body runs. Each of the 26
 * quantities listed here has its own case in the base UpdateForAllocationChange, so choosing any
 * of them always yields a non-empty multiplier list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    /// <summary>
    /// Output variant with the wider quantity list; only the allocation options differ from the
    /// base.
    /// </summary>
    [DataContract]
    public class CfgAnalogicalOutputA4060 : CfgAnalogicalOutput
    {
        /// <summary>
        /// The base constructor fills all three option lists, and it fills the allocation list
        /// through the override below. Nothing here adds to that work.
        /// </summary>
        public CfgAnalogicalOutputA4060() : base()
        { }

        /// <summary>
        /// Adds no rules; the same 0 to 9999 limits apply as in the base.
        /// </summary>
        public override void InitializeValidation()
        {
            // The base call creates a new ValidationManager, so calling this a second time drops
            // any rules added to the earlier manager.
            base.InitializeValidation();
        }

        /// <summary>
        /// Runs from the base constructor; adds system values, predicted powers and temperatures,
        /// each with its own device code, for example ISys 24 and TInternal 36.
        /// </summary>
        public override void AssignAvailableAnalogicalAllocation()
        {
            // A fresh list is assigned, and the base constructor calls only this override, so the
            // shorter base list is never built for this type and cannot leak into it.
            AvailableAnalogicalAllocation = new List<EnumValue>();
            // The list keeps related entries together, for example ISys after In, so codes stay
            // out of numeric order.
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 1, EnumStringId = AnalogicAllocationStr + OutputAllocationType.I1.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 2, EnumStringId = AnalogicAllocationStr + OutputAllocationType.I2.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 3, EnumStringId = AnalogicAllocationStr + OutputAllocationType.I3.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 4, EnumStringId = AnalogicAllocationStr + OutputAllocationType.In.ToString() });
            // ISys comes between In and V1, so a caller that reads the list by position sees a
            // different order from the base class. Look entries up by Value or EnumStringId
            // instead.
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 24, EnumStringId = AnalogicAllocationStr + OutputAllocationType.ISys.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 20, EnumStringId = AnalogicAllocationStr + OutputAllocationType.V1.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 21, EnumStringId = AnalogicAllocationStr + OutputAllocationType.V2.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 22, EnumStringId = AnalogicAllocationStr + OutputAllocationType.V3.ToString() });
            // The system values use 24 to 26, but by group they appear as ISys 24, VSys 26 and
            // USys 25.
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 26, EnumStringId = AnalogicAllocationStr + OutputAllocationType.VSys.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 6, EnumStringId = AnalogicAllocationStr + OutputAllocationType.U12.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 7, EnumStringId = AnalogicAllocationStr + OutputAllocationType.U23.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 8, EnumStringId = AnalogicAllocationStr + OutputAllocationType.U31.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 25, EnumStringId = AnalogicAllocationStr + OutputAllocationType.USys.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 10, EnumStringId = AnalogicAllocationStr + OutputAllocationType.SumP.ToString() });
            // Each predicted power follows its measured sum, and in this table its code is 27
            // higher. For example, SumP 10 pairs with SumPPredicted 37, and SumS 12 pairs with
            // SumSPredicted 39.
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 37, EnumStringId = AnalogicAllocationStr + OutputAllocationType.SumPPredicted.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 11, EnumStringId = AnalogicAllocationStr + OutputAllocationType.SumQ.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 38, EnumStringId = AnalogicAllocationStr + OutputAllocationType.SumQPredicted.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 12, EnumStringId = AnalogicAllocationStr + OutputAllocationType.SumS.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 39, EnumStringId = AnalogicAllocationStr + OutputAllocationType.SumSPredicted.ToString() });
            // The power-factor and frequency codes below (16, 31 and 15) are the same as in the
            // base list.
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 16, EnumStringId = AnalogicAllocationStr + OutputAllocationType.SumPFL.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 31, EnumStringId = AnalogicAllocationStr + OutputAllocationType.SumPFC.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 15, EnumStringId = AnalogicAllocationStr + OutputAllocationType.F.ToString() });
            // The temperatures use the consecutive codes 33 to 36. Choosing any of them gives only
            // the plain unit as a multiplier.
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 33, EnumStringId = AnalogicAllocationStr + OutputAllocationType.T1.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 34, EnumStringId = AnalogicAllocationStr + OutputAllocationType.T2.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 35, EnumStringId = AnalogicAllocationStr + OutputAllocationType.T3.ToString() });
            AvailableAnalogicalAllocation.Add(new EnumValue() { Value = 36, EnumStringId = AnalogicAllocationStr + OutputAllocationType.TInternal.ToString() });     
        }
    }
}
