/*
 * Extends the timer section with two more integer timers, serialized alongside the inherited ones.
 * Its InitializeValidation first runs the base setup, which creates the ValidationManager and the
 * inherited rules. It then adds range rules with bounds 0 and 10 for the two new timers.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentTimersATySpM : CSectionContentTimersATyS
    {
        public CSectionContentTimersATySpM()
        {
        }

        #region ATyS timers

        /// <summary>
        /// Validated against bounds 0 and 10, as is Source2ORTimer.
        /// </summary>
        [DataMember()]
        public int Source1ORTimer { get; set; }
        [DataMember()]
        public int Source2ORTimer { get; set; }

        
        #endregion ATyS timers

        /// <summary>
        /// Initialize Validation Rules
        /// </summary>
        public override void InitializeValidation()
        {
            // Must come first, because the base call replaces ValidationManager with a new
            // instance. Any rules added before this call would be discarded.
            base.InitializeValidation();

            //Source1 out of range validation
            ValidationManager.SetRuleFor<int>(() => Source1ORTimer,
                new RangeValidator<int>(0, 10), "Source1ORTimerRangeValidation",
                                        new List<string>
                                            {
                                                (0).ToString(),
                                                (10).ToString()
                                            });

            //Source2 out of range validation
            ValidationManager.SetRuleFor<int>(() => Source2ORTimer,
                new RangeValidator<int>(0, 10), "Source2ORTimerRangeValidation",
                                        new List<string>
                                            {
                                                (0).ToString(),
                                                (10).ToString()
                                            });
        }
    }
}
