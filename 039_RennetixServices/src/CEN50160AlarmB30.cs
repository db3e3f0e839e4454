/*
 * Describes an alarm tied to an EventType, with startup and dropout delays. The constructor
 * creates a ValidationManager so one exists before any rules are added. InitializeValidation runs
 * the base rules first and then limits both delays to 0 through 20000.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Ixvetia.Common.Misc.Extensions;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CEN50160AlarmB30 : CAlarmB30
    {
        #region Member

        private EventType m_eventType;
        private double m_startupDelay;
        private double m_dropoutDelay;

        #endregion


        #region Constructor

        public CEN50160AlarmB30()
        {
            // Created here so that the SetRuleFor calls in InitializeValidation do not depend on a
            // manager being supplied from outside.
            ValidationManager = new ValidationManager();
        }

        #endregion


        #region public properties

        [DataMember]
        public EventType EventType
        {
            get
            {
                return m_eventType;
            }
            set
            {
                m_eventType = value;
            }
        }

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


        /// <summary>
        /// The base call comes first, so the delay rules are added to whatever manager the base
        /// leaves in place rather than being replaced by it.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();

            ValidationManager.SetRuleFor(() => this.StartupDelay,
                new RangeValidator<double>(0f, 20000f), "DirisDeviceAlarmStartupDelayRangeValidation", new List<string>() { 0.ToString(), 20000.ToString() });
            ValidationManager.SetRuleFor(() => this.DropoutDelay,
                new RangeValidator<double>(0f, 20000f), "DirisDeviceAlarmDropoutDelayRangeValidation", new List<string>() { 0.ToString(), 20000.ToString() });
        
        }
    }
}
