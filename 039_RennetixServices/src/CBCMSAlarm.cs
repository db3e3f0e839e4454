/*
 * Holds one battery-monitoring alarm configuration: integer warning and alarm thresholds with
 * their delay times, plus double overload and underload limits for voltage, alternate voltage and
 * current. Only the [DataMember] properties travel with the data contract; the private fields and
 * the ValidationManager do not. The constructor sets nothing, so ValidationManager stays null
 * until InitializeValidation runs or a caller assigns one. InitializeValidation registers range
 * rules for the four integer properties only; the six double limits accept any value.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    /// <summary>
    /// With [DataContract], only members marked [DataMember] are serialized, so ValidationManager
    /// is left out of the contract.
    /// </summary>
    [DataContract]
    public class CBCMSAlarm
    {
        #region members
        private int m_warningThreshold;
        private int m_warningDelayTime;
        private int m_alarmThreshold;
        private int m_alarmDelayTime;
        private double m_voltageOverloadThreshold;
        private double m_voltageUnderloadThreshold;
        private double m_altVoltageOverloadThreshold;
        private double m_altVoltageUnderloadThreshold;
        private double m_currentOverloadThreshold;
        private double m_currentUnderloadThreshold;
        /// <summary>
        /// Null after construction; created by InitializeValidation or assigned through the
        /// ValidationManager property.
        /// </summary>
        private ValidationManager m_validationManager;

        #endregion

        #region ctor
        /// <summary>
        /// Leaves every number at 0, which lies outside the 40–99 warning and 50–100 alarm
        /// threshold ranges registered later, so thresholds must be set before validation passes.
        /// </summary>
        public CBCMSAlarm()
        {
        }
        #endregion


        #region public properties

        /// <summary>
        /// Checked against the range 40 to 99 once InitializeValidation has run.
        /// </summary>
        [DataMember]
        public int WarningThreshold
        {
            get
            {
                return m_warningThreshold;
            }
            set
            {
                m_warningThreshold = value;
            }
        }

        /// <summary>
        /// Checked against the range 0 to 10 once InitializeValidation has run.
        /// </summary>
        [DataMember]
        public int WarningDelayTime
        {
            get
            {
                return m_warningDelayTime;
            }
            set
            {
                m_warningDelayTime = value;
            }
        }

        /// <summary>
        /// Checked against the range 50 to 100, so the alarm range starts above the warning range's
        /// lower bound.
        /// </summary>
        [DataMember]
        public int AlarmThreshold
        {
            get
            {
                return m_alarmThreshold;
            }
            set
            {
                m_alarmThreshold = value;
            }
        }

        /// <summary>
        /// Checked against the range 0 to 10, the same as the warning delay.
        /// </summary>
        [DataMember]
        public int AlarmDelayTime
        {
            get
            {
                return m_alarmDelayTime;
            }
            set
            {
                m_alarmDelayTime = value;
            }
        }

        /// <summary>
        /// No validation rule covers this or any other double limit, so any value, including a
        /// negative one, is stored as given.
        /// </summary>
        [DataMember]
        public double VoltageOverloadThreshold
        {
            get
            {
                return m_voltageOverloadThreshold;
            }
            set
            {
                m_voltageOverloadThreshold = value;
            }
        }

        [DataMember]
        public double VoltageUnderloadThreshold
        {
            get
            {
                return m_voltageUnderloadThreshold;
            }
            set
            {
                m_voltageUnderloadThreshold = value;
            }
        }

        [DataMember]
        public double AltVoltageOverloadThreshold
        {
            get
            {
                return m_altVoltageOverloadThreshold;
            }
            set
            {
                m_altVoltageOverloadThreshold = value;
            }
        }
        [DataMember]
        public double AltVoltageUnderloadThreshold
        {
            get
            {
                return m_altVoltageUnderloadThreshold;
            }
            set
            {
                m_altVoltageUnderloadThreshold = value;
            }
        }
        [DataMember]
        public double CurrentOverloadThreshold
        {
            get
            {
                return m_currentOverloadThreshold;
            }
            set
            {
                m_currentOverloadThreshold = value;
            }
        }
        [DataMember]
        public double CurrentUnderloadThreshold
        {
            get
            {
                return m_currentUnderloadThreshold;
            }
            set
            {
                m_currentUnderloadThreshold = value;
            }
        }

        /// <summary>
        /// Not a [DataMember], so a deserialized copy has no rules until InitializeValidation is
        /// called on it.
        /// </summary>
        public ValidationManager ValidationManager
        {
            get { return m_validationManager; }
            set { m_validationManager = value; }
        }
        #endregion


        /// <summary>
        /// Replaces any existing manager with a new one, which drops rules added earlier, then
        /// registers four range rules. Each rule pairs a message key with its bounds as strings for
        /// the message text; for example WarningThreshold gets 40–99 with the arguments "40" and
        /// "99". The method is virtual so a subclass can call it and then add rules of its own.
        /// </summary>
        public virtual void InitializeValidation()
        {
            ValidationManager = new ValidationManager();
            // The bounds appear twice, once in the validator and once in the message arguments, so
            // changing a range means editing both.
            ValidationManager.SetRuleFor(() => this.WarningThreshold,
               new RangeValidator<int>(40, 99), "BCMSWarningThresholdRangeValidation", new List<string>() { 40.ToString(), 99.ToString() });
            ValidationManager.SetRuleFor(() => this.WarningDelayTime,
                new RangeValidator<int>(0, 10), "BCMSWarningDelayRangeValidation", new List<string>() { 0.ToString(), 10.ToString() });
            ValidationManager.SetRuleFor(() => this.AlarmThreshold,
                new RangeValidator<int>(50, 100), "BCMSAlarmThresholdRangeValidation", new List<string>() { 50.ToString(), 100.ToString() });
            ValidationManager.SetRuleFor(() => this.AlarmDelayTime,
                new RangeValidator<int>(0, 10), "BCMSAlarmDelayRangeValidation", new List<string>() { 0.ToString(), 10.ToString() });
        }
    }
}
