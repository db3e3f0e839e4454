/*
 * Adds no members, and its overrides only call base. Its choices and validation therefore match
 * CfgPulseOutput: two allocations, six values, nine durations and no rules.
 */
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CfgPulseOutputE53 : CfgPulseOutput
    {
        public CfgPulseOutputE53()
        {
        }

        public override void InitializeValidation()
        {
            base.InitializeValidation();
        }

        public override void AssignAvailablePulseOutputValue()
        {
            base.AssignAvailablePulseOutputValue();
        }

        public override void AssignAvailablePulseOutputDuration()
        {
            base.AssignAvailablePulseOutputDuration();
        }
    }
}
