/*
 * Holds one inrush event's current threshold, current hysteresis and load number for data-contract
 * serialization. Range rules for the two current values are attached only when
 * InitializeValidation runs.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CInrushEvent
    {
        public CInrushEvent()
        {
            var validationManager = new ValidationManager();
        }

        #region Serialization
        [DataMember]
        public int CurrentThreshold { get; set; }

        [DataMember]
        public int CurrentHystersis { get; set; }

        [DataMember]
        public int LoadNumber { get; set; }

        /// <summary>
        /// This is not a data member, so it is not serialized. It holds nothing until
        /// InitializeValidation or a caller assigns it.
        /// </summary>
        public ValidationManager ValidationManager { get; set; }

        /// <summary>
        /// Each call replaces the manager, so rules never pile up across repeated calls. LoadNumber
        /// gets no rule.
        /// </summary>
        public void InitializeValidation()
        {
            ValidationManager = new ValidationManager();

            this.ValidationManager.SetRuleFor(() => this.CurrentThreshold, new RangeValidator<int>(50, 2000), "DirisDeviceCurrentThresholdRangeValidation", new List<string> { 50.ToString(), 2000.ToString() });
            this.ValidationManager.SetRuleFor(() => this.CurrentHystersis, new RangeValidator<int>(0, 20), "DirisDeviceCurrentHysteresisRangeValidation", new List<string> { 0.ToString(), 20.ToString() });
        }

        #endregion
    }
}
