/*
 * Output alarm variant with the base's full allocation list. InitializeValidation adds a 0 to 99
 * range rule on Hysteresis.
 */
using Ixvetia.Validation;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CfgOutputAlarmA60 : CfgOutputAlarm
    {
        public CfgOutputAlarmA60() :
            base()
        {
        }

        #region Initialize
        public override void AssignAvailableOutputAllocationTypes()
        {
            // Only calls the base, so this class offers the same 26 allocations.
            base.AssignAvailableOutputAllocationTypes();
        }

        public override void InitializeValidation()
        {
            base.InitializeValidation();
            ValidationManager.SetRuleFor(() => this.Hysteresis, new RangeValidator<int>(0, 99), "DirisDeviceAlarmHysteresisRangeValidation", new List<string>() { 0.ToString(), 99.ToString() });
        }
        #endregion
    }
}
