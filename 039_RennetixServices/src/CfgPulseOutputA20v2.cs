/*
 * Adds no members, and its overrides only call base. It therefore offers the base two allocations,
 * six values and nine durations, and sets no validation rules.
 */
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CfgPulseOutputA20v2 : CfgPulseOutput
    {
        public CfgPulseOutputA20v2()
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
