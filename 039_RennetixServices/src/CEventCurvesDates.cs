namespace Rennetix.Services
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Carries the list of dates at which event curves are available.
    /// </summary>
    [DataContract]
    public class CEventCurvesDates : CValue, IEventCurvesDates
    {
        public CEventCurvesDates()
        {
            // Starts empty so callers can add dates directly. Value still guards against null
            // after deserialization.
            CurvesDates = new List<DateTime>();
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
        /// Unformatted value of date
        /// </summary>
        public override string Value
        {
            get
            {
                string val = string.Empty;
                if (CurvesDates != null && CurvesDates.Count > 0)
                {
                    // Only the first date is shown, formatted with the current culture. An empty
                    // or null list gives an empty string.
                    val = CurvesDates[0].ToString();
                }
                return val;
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
        #region IEventCurvesDates Members
        /// <summary>
        /// List of curve dates
        /// </summary>
        [DataMember]
        public List<DateTime> CurvesDates { get; set; }
        #endregion
    }
}
