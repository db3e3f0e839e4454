/*
 * Pulse output type whose overrides all defer to the base, so it offers the same two allocations,
 * six values and nine durations and sets no extra validation rules.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// Description of CfgPulseOutputA20v2
    /// </summary>
    [DataContract]
    public class CfgPulseOutputA20v2 : CfgPulseOutput
    {
        #region Fields

        #endregion Fields

        #region Constructors

        public CfgPulseOutputA20v2()
        {
        }

        #endregion Constructors

        #region Methods

        public override void InitializeValidation()
        {
            // Keep this call: it is what creates ValidationManager for this type.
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

        #endregion Methods
    }
}
