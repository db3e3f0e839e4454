using System.Linq.Expressions;
using System.Runtime.Serialization;
using Ixvetia.Validation;
using System.Collections.Generic;

namespace Rennetix.Services
{
    [DataContract]
    public class CLogicalAlarmB30 : CAlarmB30
    {
        /// <summary>
        /// This local manager is dropped when the constructor returns; the rules are registered on
        /// the ValidationManager property in InitializeValidation.
        /// </summary>
        public CLogicalAlarmB30()
        {
            ValidationManager validationManager = new ValidationManager();
        }

        /// <summary>
        /// Logical input selected for this alarm.
        /// </summary>
        [DataMember]
        public Inputs LogicalInput { get; set; }

        /// <summary>
        /// Startup delay of the alarm.
        /// </summary>
        [DataMember]
        public double StartupDelay { get; set; }

        /// <summary>
        /// Dropout delay of the alarm.
        /// </summary>
        [DataMember]
        public double DropoutDelay { get; set; }

        /// <summary>
        /// The base rules are registered first, then the two delay ranges are added.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();

            // The validator accepts 0 to 20000, and the message arguments show the same bounds.
            ValidationManager.SetRuleFor(
                    () => this.StartupDelay,
                    new RangeValidator<double>(0, 20000),
                    "DirisDeviceAlarmStartupDelayRangeValidation",
                    new List<string>() { 0.ToString(), 20000.ToString() });
    
            ValidationManager.SetRuleFor(
                    () => this.DropoutDelay,
                    new RangeValidator<double>(0, 20000),
                    "DirisDeviceAlarmDropoutDelayRangeValidation",
                    new List<string>() { 0.ToString(), 20000.ToString() });
        }
    }
}
