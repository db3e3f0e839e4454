namespace Rennetix.Services
{
    using Ixvetia.Validation;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// BCMS Config File Object Class
    /// </summary>
    [DataContract]
    public class CBCMSAlarm
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CBCMSAlarm"/> class.
        /// </summary>
        public CBCMSAlarm()
        {
        }

        /// <summary>
        /// Gets or sets the warning threshold.
        /// </summary>
        /// <value>
        /// The warning threshold.
        /// </value>
        [DataMember]
        public int WarningThreshold { get; set; }

        /// <summary>
        /// Gets or sets the warning delay time.
        /// </summary>
        /// <value>
        /// The warning delay time.
        /// </value>
        [DataMember]
        public int WarningDelayTime { get; set; }

        /// <summary>
        /// Gets or sets the alarm threshold.
        /// </summary>
        /// <value>
        /// The alarm threshold.
        /// </value>
        [DataMember]
        public int AlarmThreshold { get; set; }

        /// <summary>
        /// Gets or sets the alarm delay time.
        /// </summary>
         /// <value>
        /// The alarm delay time.
        /// </value>
        [DataMember]
        public int AlarmDelayTime { get; set; }

        /// <summary>
        /// Gets or sets the voltage overload threshold.
        /// </summary>
        /// <value>
        /// The voltage overload threshold.
        /// </value>
        [DataMember]
        public double VoltageOverloadThreshold { get; set; }

        /// <summary>
        /// Gets or sets the voltage underload threshold.
        /// </summary>
        /// <value>
        /// The voltage underload threshold.
        /// </value>
        [DataMember]
        public double VoltageUnderloadThreshold { get; set; }

        /// <summary>
        /// Gets or sets the alt voltage overload threshold.
        /// </summary>
        /// <value>
        /// The alt voltage overload threshold.
        /// </value>
        [DataMember]
        public double AltVoltageOverloadThreshold { get; set; }

        /// <summary>
        /// Gets or sets the alt voltage underload threshold.
        /// </summary>
        /// <value>
        /// The alt voltage underload threshold.
        /// </value>
        [DataMember]
        public double AltVoltageUnderloadThreshold { get; set; }

        /// <summary>
        /// Gets or sets the current overload threshold.
        /// </summary>
        /// <value>
        /// The current overload threshold.
        /// </value>
        [DataMember]
        public double CurrentOverloadThreshold { get; set; }

        /// <summary>
        /// Gets or sets the current underload threshold.
        /// </summary>
        /// <value>
        /// The current underload threshold.
        /// </value>
        [DataMember]
        public double CurrentUnderloadThreshold { get; set; }

        /// <summary>
        /// Gets or sets the validation manager.
        /// </summary>
        /// <value>
        /// The validation manager.
        /// </value>
        public ValidationManager ValidationManager { get; set; }

        /// <summary>
        /// Initializes the validation services.
        /// </summary>
        public virtual void InitializeValidation()
        {
            // A fresh manager is created on each call, so rules from any earlier call are dropped.
            this.ValidationManager = new ValidationManager();
            // The warning threshold must be 40 to 99, and the warning delay 0 to 10.
            this.ValidationManager.SetRuleFor(() => this.WarningThreshold, new RangeValidator<int>(40, 99), "BCMSWarningThresholdRangeValidation", new List<string> { 40.ToString(), 99.ToString() });
            this.ValidationManager.SetRuleFor(() => this.WarningDelayTime, new RangeValidator<int>(0, 10), "BCMSWarningDelayRangeValidation", new List<string> { 0.ToString(), 10.ToString() });
            // The alarm threshold must be 50 to 100, and the alarm delay 0 to 10. The voltage and
            // current thresholds get no rule here.
            this.ValidationManager.SetRuleFor(() => this.AlarmThreshold, new RangeValidator<int>(50, 100), "BCMSAlarmThresholdRangeValidation", new List<string> { 50.ToString(), 100.ToString() });
            this.ValidationManager.SetRuleFor(() => this.AlarmDelayTime, new RangeValidator<int>(0, 10), "BCMSAlarmDelayRangeValidation", new List<string> { 0.ToString(), 10.ToString() });
        }
    }
}
