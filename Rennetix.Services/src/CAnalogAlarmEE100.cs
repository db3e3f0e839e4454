namespace Rennetix.Services
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// Analog Alarm EE100 Config File Object Class
    /// </summary>
    [DataContract]
    public class CAnalogAlarmEE100 : CAnalogAlarmB30
    { 
        /// <summary>
        /// prefix in string id for acknowledgement method
        /// </summary>
        protected new const string AcknowledgementMethodString = "Acknowledgment_";

        /// <summary>
        /// Initializes a new instance of the <see cref="CAnalogAlarmEE100"/> class.
        /// </summary>
        public CAnalogAlarmEE100()
        {
        }
  
        /// <summary>
        /// Assign(fill) the values of the list of available acknowledgement method (enumeration). Here only None or ModbusOnly can be set. 
        /// </summary>
        protected override void AssignAvailableAcknowledgementMethod()
        {
            // This runs from the base constructor and replaces the three-entry base list. Only
            // None (0) and ModbusOnly (1) are offered, so LogicalInput is not selectable.
            this.AvailableAcknowledgementMethod = new List<EnumValue>();
            this.AvailableAcknowledgementMethod.Add(new EnumValue { Value = 0, EnumStringId = AcknowledgementMethodString + Acknowledgment.None.ToString() });
            this.AvailableAcknowledgementMethod.Add(new EnumValue { Value = 1, EnumStringId = AcknowledgementMethodString + Acknowledgment.ModbusOnly.ToString() });      
        }
    }
}
