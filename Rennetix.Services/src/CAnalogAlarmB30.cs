namespace Rennetix.Services
{
    using System.Runtime.Serialization;
    using System.Collections.Generic;

    using Ixvetia.Validation;
    
    /// <summary>
    /// Analog Alarm B30 Config File Object Class
    /// </summary>
    [DataContract]
    public class CAnalogAlarmB30 : CAlarmB30
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CAnalogAlarmB30"/> class.
        /// </summary>
        public CAnalogAlarmB30()
        {
            ValidationManager validationManager = new ValidationManager();
        }

        /// <summary>
        /// Gets or sets the service identifier.
        /// </summary>
        /// <value>
        /// The service identifier.
        /// </value>
        [DataMember]
        public string ServiceID { get; set; }

        /// <summary>
        /// Gets or sets the index (for the jbus Meters Fluid alarm : 1 to 6)
        /// </summary>
        /// <value>
        /// The index.
        /// </value>
        [DataMember]
        public int InstanceIndex { get; set; }

        /// <summary>
        /// Gets or sets the value of the link type (for the jbus  Meters Fluid alarm: None or Specific) 
        /// </summary>
        /// <value>
        /// The type of the instance.
        /// </value>
        [DataMember]
        public int InstanceType { get; set; }

        /// <summary>
        /// Gets or sets the start address of the variable to be monitored
        /// </summary>
        /// <value>
        /// The variable data access.
        /// </value>
        [DataMember]
        public VariableDataAccess VariableDataAccess { get; set; }
        
        /// <summary>
        /// Gets or sets the high threshold value of the alarm. If the alarm supports real number (refer to AlarmIsRealNumber), 
        /// high threshold has two decimal numbers.
        /// </summary>
        /// <value>
        /// The high threshold.
        /// </value>
        [DataMember]
        public long HighThreshold { get; set; }

        /// <summary>
        /// Gets or sets the low threshold value of the alarm. If the alarm supports real number (refer to AlarmIsRealNumber), 
        /// low threshold has two decimal numbers.
        /// </summary>
        /// <value>
        /// The low threshold.
        /// </value>
        [DataMember]
        public long LowThreshold { get; set; }

        /// <summary>
        /// Gets or sets the hysteresis value of the alarm (in percent)
        /// </summary>
        /// <value>
        /// The hysteresis.
        /// </value>
        [DataMember]
        public double Hysteresis { get; set; }

        /// <summary>
        /// Gets or sets the startup delay value of the alarm (in seconds)
        /// </summary>
        /// <value>
        /// The startup delay.
        /// </value>
        [DataMember]
        public double StartupDelay { get; set; }
        
        /// <summary>
        /// Gets or sets the dropout delay value of the alarm (in seconds)
        /// </summary>
        /// <value>
        /// The dropout delay.
        /// </value>
        [DataMember]
        public double DropoutDelay { get; set; }

        /// <summary>
        /// Gets or sets the option module services.
        /// </summary>
        /// <value>
        /// The option module services.
        /// </value>
        [DataMember]
        public IList<string> OptionModuleServices { get; set; }
        /// <summary>
        /// Initializes the validation manager.
        /// </summary>
        public override void InitializeValidation()
        {
            // Base rules, including the Name length rule, stay in force for analog alarms.
            base.InitializeValidation();
            // Hysteresis is a percentage and must lie between 0 and 100.
            this.ValidationManager.SetRuleFor(() => this.Hysteresis, new RangeValidator<double>(0, 100), "DirisDeviceAlarmHysteresisRangeValidation", new List<string> { 0.ToString(), 100.ToString() });
            // The startup delay is validated against the range passed to RangeValidator, in
            // seconds.
            this.ValidationManager.SetRuleFor(() => this.StartupDelay, new RangeValidator<double>(0, 20000), "DirisDeviceAlarmStartupDelayRangeValidation", new List<string> { 0.ToString(), 20000.ToString() });
            // The dropout delay is validated against the range passed to RangeValidator, in
            // seconds.
            this.ValidationManager.SetRuleFor(() => this.DropoutDelay, new RangeValidator<double>(0, 20000), "DirisDeviceAlarmDropoutDelayRangeValidation", new List<string> { 0.ToString(), 20000.ToString() });
        }
    }
}
