/*
 * Extends the base two allocation choices with KVah, KWhNegative and KvarhNegative, giving five.
 * Values, durations and validation stay as in CfgPulseOutput.
 */
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CfgPulseOutputA4060 : CfgPulseOutput
    {
        public CfgPulseOutputA4060()
        {
        }

        public override void InitializeValidation()
        {
            base.InitializeValidation();
        }

        /// <summary>
        /// Runs from the base constructor. Calling base first keeps KWhPositive and KvarhPositive
        /// at the head of the list.
        /// </summary>
        public override void AssignAvailablePulseOutputAllocation()
        {
            base.AssignAvailablePulseOutputAllocation();
            AvailablePulseOutputAllocation.Add(new EnumValue { Value = (int)PulseOutputAllocation.KVah, EnumStringId = CfgPulseOutput.PulseAllocationStr + PulseOutputAllocation.KVah.ToString() });
            AvailablePulseOutputAllocation.Add(new EnumValue { Value = (int)PulseOutputAllocation.KWhNegative, EnumStringId = CfgPulseOutput.PulseAllocationStr + PulseOutputAllocation.KWhNegative.ToString() });
            AvailablePulseOutputAllocation.Add(new EnumValue { Value = (int)PulseOutputAllocation.KvarhNegative, EnumStringId = CfgPulseOutput.PulseAllocationStr + PulseOutputAllocation.KvarhNegative.ToString() });
        }
    }
}
