namespace Rennetix.Services
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Marks an event by its date and duration only. It has no measured value.
    /// </summary>
    [DataContract]
    public class CEventValue : CValue
    {
        public CEventValue()
        {
        }

        #region IValue Members
        /// <summary>
        /// Gets the default unit used by this value, if any.
        /// </summary>
        /// <value>The default unit.</value>
        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Unformatted value of EventValue
        /// </summary>
        public override string Value
        {
            get
            {
                // Always returns the fixed text "Event", whatever the date or duration.
                return "Event";
            }
        }

        /// <summary>
        /// Format the string
        /// </summary>
        /// <param name="format"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
        #endregion
        /// <summary>
        /// Date of event
        /// </summary>
        [DataMember]
        public DateTime Date { get; set; }

        /// <summary>
        /// Duration of event
        /// </summary>
        [DataMember]
        public TimeSpan Duration { get; set; }
    }
}
