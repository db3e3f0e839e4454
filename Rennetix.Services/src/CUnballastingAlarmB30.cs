using Ixvetia.Framework.Extension;
using Ixvetia.Validation;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// class to managed unballasting alarm (Phased level unbalanced)
    /// </summary>
    [DataContract]
    public class CUnballastingAlarmB30 : CAlarmB30
    {
        #region Ctor

        /// <summary>
        ///  Constructor
        /// </summary>
        public CUnballastingAlarmB30()
        {
            // The manager built here is a local and is discarded when the constructor returns;
            // rules are attached to the inherited ValidationManager only when InitializeValidation
            // runs.
            ValidationManager validationManager = new ValidationManager();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the power type.
        /// </summary>
        /// <value>
        /// The power type.
        /// </value>
        [DataMember]
        public B30EnergyLED PowerType { get; set; }

        /// <summary>
        /// Gets or sets the activation threshold.
        /// </summary>
        /// <value>
        /// The activation threshold.
        /// </value>
        [DataMember]
        public int ActivationThreshold { get; set; }

        /// <summary>
        /// Load Number
        /// </summary>
        [DataMember]
        public int LoadNumber { get; set; }
        #endregion

        #region Validation
        
        /// <summary>
        /// Initialize the event validation manager
        /// </summary>
        public override void InitializeValidation()
        {
            // The base call must come first so the inherited ValidationManager exists before the
            // threshold rule is added to it.
            base.InitializeValidation();
            // Accepts 0 to 100000000 inclusive; the two bounds are also passed as strings so the
            // message can show them.
            ValidationManager.SetRuleFor(() => ActivationThreshold, new RangeValidator<int>(0, 100000000), "DirisDeviceActivationThresholdRangeValidation", new List<string> { 0.ToString(), 100000000.ToString() });
        }

        #endregion


    }
}
