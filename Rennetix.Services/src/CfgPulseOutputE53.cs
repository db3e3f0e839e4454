/*
 * E53 pulse output type: every override defers to the base, keeping two allocations, six values,
 * nine durations and no added validation rules.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// Description of CfgPulseOutputE53
    /// </summary>
    [DataContract]
    public class CfgPulseOutputE53 : CfgPulseOutput
    {
        #region Fields

        #endregion Fields

        #region Constructors

        public CfgPulseOutputE53()
        {
        }

        #endregion Constructors

        #region Methods

        public override void InitializeValidation()
        {
            // Dropping this call would leave ValidationManager uncreated for this type.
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
