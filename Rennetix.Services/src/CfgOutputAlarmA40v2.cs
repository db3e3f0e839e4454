/*
 * Output alarm variant with a narrower allocation list and a hysteresis range rule. Its
 * constructor adds nothing. Because the base constructor calls the virtual
 * AssignAvailableOutputAllocationTypes, this class's shorter list is what a new instance holds.
 * Hysteresis is checked only after a caller runs InitializeValidation, which first gets a new
 * ValidationManager from the base and then registers the rule.
 */
using Ixvetia.Validation;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CfgOutputAlarmA40v2 : CfgOutputAlarm
    {
        /// <summary>
        /// Empty body; all list setup happens in the base constructor through the overridden
        /// method.
        /// </summary>
        public CfgOutputAlarmA40v2() :
            base()
        {
        }

        #region Initialize
        /// <summary>
        /// Offers 19 of the base's 26 allocations, leaving out SumPPredicted, SumQPredicted,
        /// SumSPredicted, T1, T2, T3 and TInternal. UpdateAvailableUnits is inherited unchanged, so
        /// assigning any OutputAllocation still rebuilds the unit and relay lists exactly as in the
        /// base.
        /// </summary>
        public override void AssignAvailableOutputAllocationTypes()
        {
            AvailableOutputAllocationTypes = new List<EnumValue>();
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.Cd_t, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.Cd_t.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.Command, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.Command.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.F, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.F.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.Hour, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.Hour.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.I, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.I.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.In, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.In.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.SumPFC, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.SumPFC.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.SumPFL, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.SumPFL.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.SumPNegative, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.SumPNegative.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.SumPPositive, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.SumPPositive.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.SumQNegative, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.SumQNegative.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.SumQPositive, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.SumQPositive.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.SumS, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.SumS.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.Thd3I, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.Thd3I.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.Thd3U, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.Thd3U.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.Thd3V, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.Thd3V.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.ThdIn, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.ThdIn.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.U, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.U.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.V, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.V.ToString() });
        }

        /// <summary>
        /// The base call must come first: it creates the manager the next line uses, and on first
        /// use SetRuleFor would otherwise run against a null manager.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();
            // The lambda names Hysteresis as the rule's target. The resource key and the bounds 0
            // and 99, as strings, are passed alongside the RangeValidator. Running this method
            // again replaces the manager, so the rule is registered once per manager.
            ValidationManager.SetRuleFor(() => this.Hysteresis, new RangeValidator<int>(0, 99), "DirisDeviceAlarmHysteresisRangeValidation", new List<string>() { 0.ToString(), 99.ToString() });
        }
        #endregion
    }
}
