/*
 * Carries one tripping-curve point, a system current held as a double and a leakage current held
 * as an int, for data-contract serialization. InitializeValidation attaches a range rule to each
 * of the two values.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CRCMTrippingCurvePointA80
    {
        public CRCMTrippingCurvePointA80()
        {
            var validationManager = new ValidationManager();
        }

        #region Serialization
        
        public ValidationManager ValidationManager { get; set; }

        [DataMember]
        public double SystemCurrent { get; set; }

        [DataMember]
        public int LeakageCurrent { get; set; }

        /// <summary>
        /// Every call builds a fresh manager, so rules set by an earlier call are dropped. Each
        /// bound is also passed as a string along with the message key.
        /// </summary>
        public void InitializeValidation()
        {
            ValidationManager = new ValidationManager();

            this.ValidationManager.SetRuleFor(() => this.SystemCurrent, new RangeValidator<double>(0, 4294000000), "RCMTrippingCurvePointIsystemRangeValidation", new List<string> { 0.ToString(), 4294000000.ToString() });
            this.ValidationManager.SetRuleFor(() => this.LeakageCurrent, new RangeValidator<int>(5, 30000), "RCMTrippingCurvePointLeakageRangeValidation", new List<string> { 5.ToString(), 30000.ToString() });
        }

        #endregion
    }
}
