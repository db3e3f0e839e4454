/*
 * Extends the ATyS timer section with two timers and adds range rules for them when validation is
 * initialized.
 */
using Ixvetia.Validation;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentTimersATySpM : CSectionContentTimersATyS
    {
        public CSectionContentTimersATySpM()
        {
        }

        [DataMember]
        public int Source1ORTimer { get; set; }

        [DataMember]
        public int Source2ORTimer { get; set; }

        public override void InitializeValidation()
        {
            base.InitializeValidation();

            // Each timer accepts 0 to 10, and the bounds are also passed as text for the message
            // key.
            ValidationManager.SetRuleFor(() => Source1ORTimer, new RangeValidator<int>(0, 10),
                                          "Source1ORTimerRangeValidation", new List<string> { 0.ToString(), 10.ToString() });

            ValidationManager.SetRuleFor(() => Source2ORTimer, new RangeValidator<int>(0, 10),
                                          "Source2ORTimerRangeValidation", new List<string> { 0.ToString(), 10.ToString() });
        }
    }
}
