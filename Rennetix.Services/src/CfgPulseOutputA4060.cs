/*
 * Pulse output type that widens the allocation options to five by adding KVah, KWhNegative and
 * KvarhNegative to the base pair, while the value and duration lists and validation stay as in the
 * base.
 */
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    /// <summary>
    /// Description of CfgPulseOutputA4060
    /// </summary>
    [DataContract]
    public class CfgPulseOutputA4060 : CfgPulseOutput
    {
        #region Fields

        #endregion Fields

        #region Constructors

        public CfgPulseOutputA4060()
        {
        }

        #endregion Constructors

        #region Methods

        public override void InitializeValidation()
        {
            base.InitializeValidation();
        }

        /// <summary>
        /// Extended because we also need to take into account apparent and negative energy.
        /// </summary>
        public override void AssignAvailablePulseOutputAllocation()
        {
            // The base call rebuilds the list with 0 and 1 before the additions; because the base
            // constructor calls this override, a new instance lists numbers 0 to 4 with no gaps.
            base.AssignAvailablePulseOutputAllocation();
            // Number 2 maps to the key PulseOutputAllocation_KVah.
            AvailablePulseOutputAllocation.Add(new EnumValue
            {
                Value = 2,
                EnumStringId = PulseAllocationStr + PulseOutputAllocation.KVah.ToString()
            });
            AvailablePulseOutputAllocation.Add(new EnumValue
            {
                Value = 3,
                EnumStringId = PulseAllocationStr + PulseOutputAllocation.KWhNegative.ToString()
            });
            AvailablePulseOutputAllocation.Add(new EnumValue
            {
                Value = 4,
                EnumStringId = PulseAllocationStr + PulseOutputAllocation.KvarhNegative.ToString()
            });
        }

        #endregion Methods
    }
}
