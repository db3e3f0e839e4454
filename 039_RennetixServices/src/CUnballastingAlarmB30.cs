using System.Collections.Generic;
using Ixvetia.Validation;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// Data contract for a load-shedding alarm: the power type, the activation threshold and the
    /// load number.
    /// </summary>
    [DataContract]
    public class CUnballastingAlarmB30 : CAlarmB30
    {
        private B30EnergyLED powerType;
        private int activationThreshold;
        private int loadNumber;
        public CUnballastingAlarmB30()
        {
            ValidationManager validationManager = new ValidationManager();
        }
        /// <summary>
        /// Gets or sets the power type.
        /// </summary>
        /// <value>The type of the power.</value>
        [DataMember]
        public B30EnergyLED PowerType
        {
            get { return powerType; }
            set { powerType = value; }
        }
        /// <summary>
        /// Gets or sets the activation threshold.
        /// </summary>
        /// <value>The activation threshold.</value>
        [DataMember]
        public int ActivationThreshold
        {
            get { return activationThreshold; }
            set { activationThreshold = value; }
        }
        /// <summary>
        /// Gets or sets the load number.
        /// </summary>
        /// <value>The load number.</value>
        [DataMember]
        public int LoadNumber
        {
            get { return loadNumber; }
            set { loadNumber = value; }
        }
        #region IDiris Members
        /// <summary>
        /// ActivationThreshold is accepted from 0 to 100000000 inclusive. LoadNumber and PowerType
        /// get no rule here beyond whatever the base class sets.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();
            ValidationManager.SetRuleFor(() => ActivationThreshold, new RangeValidator<int>(0, 100000000), "DirisDeviceActivationThresholdRangeValidation", new List<string>() { 0.ToString(), 100000000.ToString() });
        }
        #endregion
    }
}
