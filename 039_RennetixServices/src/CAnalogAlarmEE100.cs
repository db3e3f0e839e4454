/*
 * Analog alarm variant that offers two acknowledgement choices instead of three.
 */
namespace Rennetix.Services
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class CAnalogAlarmEE100 : Rennetix.Services.CAnalogAlarmB30
    {
        /// <summary>
        /// Hides the base constant with the same text, so the string ids built here match those of
        /// CAlarmB30.
        /// </summary>
        protected new const string AcknowledgementMethodString = "Acknowledgment_";

        public CAnalogAlarmEE100()
        {
        }

        /// <summary>
        /// Runs from the CAlarmB30 constructor and leaves out LogicalInput, so the list holds None
        /// (0) and ModbusOnly (1).
        /// </summary>
        protected override void AssignAvailableAcknowledgementMethod()
        {
            this.AvailableAcknowledgementMethod = new List<EnumValue>();
            this.AvailableAcknowledgementMethod.Add(new EnumValue() { Value = 0, EnumStringId = CAnalogAlarmEE100.AcknowledgementMethodString + Acknowledgment.None.ToString() });
            this.AvailableAcknowledgementMethod.Add(new EnumValue() { Value = 1, EnumStringId = CAnalogAlarmEE100.AcknowledgementMethodString + Acknowledgment.ModbusOnly.ToString() });
        }
    }
}
