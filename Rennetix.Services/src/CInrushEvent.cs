using Ixvetia.Framework.Extension;
using Ixvetia.Validation;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    ///  Class to manage event for Inrush current
    /// </summary>
    [DataContract]
    public class CInrushEvent
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public CInrushEvent()
        {
            // for validation manager
            ValidationManager validationManager = new ValidationManager();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Current threshold
        /// </summary>
        [DataMember]
        public int CurrentThreshold { get; set; }

        /// <summary>
        /// Current hystersis
        /// </summary>
        [DataMember]
        public int CurrentHystersis { get; set; }

        /// <summary>
        /// Load Number
        /// </summary>
        [DataMember]
        public int LoadNumber { get; set; }

        /// <summary>
        /// Gets or sets the validation manager.
        /// </summary>
        /// <value>
        /// The validation manager.
        /// </value>
        public ValidationManager ValidationManager { get; set; }

        #endregion

        #region Validation

        /// <summary>
        /// Initialize the event validation manager
        /// </summary>
        public void InitializeValidation()
        {
            // A fresh manager replaces any earlier one, so calling this twice leaves only these
            // two rules and no duplicates.
            ValidationManager = new ValidationManager();
            // Threshold must lie between 100 and 300 inclusive; the bounds go into the message as
            // text.
            ValidationManager.SetRuleFor(() => CurrentThreshold, new RangeValidator<int>(100, 300), "DirisDeviceCurrentThresholdRangeValidation", new List<string> { 100.ToString(), 300.ToString() });
            // Hysteresis must lie between 0 and 20 inclusive, checked on its own and not against
            // the threshold.
            ValidationManager.SetRuleFor(() => CurrentHystersis, new RangeValidator<int>(0, 20), "DirisDeviceCurrentHysteresisRangeValidation", new List<string> { 0.ToString(), 20.ToString() });
        }
        #endregion
    }
}
