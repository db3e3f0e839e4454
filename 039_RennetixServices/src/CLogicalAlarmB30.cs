/*
 * Describes an alarm driven by a logical input, with startup and dropout delays. Once
 * InitializeValidation has run, both delays are limited to 0 through 20000, added after the base
 * rules. The selected input is stored in m_inputs and serialized under the LogicalInput name.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CLogicalAlarmB30 : CAlarmB30
    {
        #region members
       
        /// <summary>
        /// Backing field for LogicalInput; the field name and property name differ, so search for
        /// both when renaming.
        /// </summary>
        private Inputs m_inputs;
        private double m_startupDelay;
        private double m_dropoutDelay;
        #endregion


        #region ctor

        public CLogicalAlarmB30()
            : base()
        {
            ValidationManager validationManager = new ValidationManager();
        }
        #endregion


        #region public properties

        [DataMember]
        public Inputs LogicalInput
        {
            get
            {
                return m_inputs;
            }
            set
            {
                m_inputs = value;
            }
        }

        /// <summary>
        /// Range-checked to 0 through 20000 once InitializeValidation has run, like DropoutDelay.
        /// </summary>
        [DataMember]
        public double StartupDelay
        {
            get
            {
                return m_startupDelay;
            }
            set
            {
                m_startupDelay = value;
            }
        }

        [DataMember]
        public double DropoutDelay
        {
            get
            {
                return m_dropoutDelay;
            }
            set
            {
                m_dropoutDelay = value;
            }
        }
        #endregion


        #region ICfgSectionContent methods


        /// <summary>
        /// Uses whatever ValidationManager the base call leaves in place; this class's constructor
        /// does not assign the property.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();

            // Same message keys and bounds as the other delay-carrying alarms, so a shared message
            // text covers all of them.
            ValidationManager.SetRuleFor(() => this.StartupDelay,
              new RangeValidator<double>(0f, 20000f), "DirisDeviceAlarmStartupDelayRangeValidation", new List<string>() { 0.ToString(), 20000.ToString() });
            ValidationManager.SetRuleFor(() => this.DropoutDelay,
                new RangeValidator<double>(0f, 20000f), "DirisDeviceAlarmDropoutDelayRangeValidation", new List<string>() { 0.ToString(), 20000.ToString() });
        }
        
        
        #endregion
    }
}
