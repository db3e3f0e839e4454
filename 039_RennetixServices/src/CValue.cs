using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// Abstract class representing a value
    /// </summary>
    [DataContract]
    public abstract class CValue : IValue
    {
        #region Private fields
        /// <summary>
        /// Stores datetime
        /// </summary>
        private DateTime m_lastUpdateDate;
        private string m_serviceTypeFullName;
        #endregion

        /// <summary>
        /// Value and DefaultUnit are combined by ToString as "Value Unit", so an empty unit leaves
        /// a trailing space.
        /// </summary>
        public abstract string Value { get; }
        public abstract string DefaultUnit { get; }
        public abstract string ToFormattedString(string format, IFormatProvider provider);

        public override string ToString()
        {
            // Invariant culture fixes only the composite format; Value itself is produced by the
            // subclass.
            return String.Format(CultureInfo.InvariantCulture, "{0} {1}", Value, DefaultUnit);   
        }
 
        /// <summary>
        /// Last update date of the value
        /// </summary>
        [DataMember]
        public virtual DateTime LastUpdateDate
        {
            get
            {
                return m_lastUpdateDate;
            }

            set
            {
                m_lastUpdateDate = value;
            }
        }

        /// <summary>
        /// Service that handled this new value
        /// </summary>
        [DataMember]
        public string ServiceTypeFullName
        {
            get
            {
                return m_serviceTypeFullName;
            }

            set
            {
                m_serviceTypeFullName = value;
            }
        }

        /// <summary>
        /// This method return a Value string with the default formatiing
        /// </summary>
        public virtual string ToFormattedString()
        {
            // All overloads funnel into the abstract ToFormattedString(format, provider), with "G"
            // and the current culture as defaults.
            return ToFormattedString("G");
        }

        /// <summary>
        /// This method return a Value string with the format provided by <c>format</c> parameter
        /// </summary>
        public virtual string ToFormattedString(String format)
        {
            // Uses the current thread culture, so output differs between clients unless a provider
            // is passed.
            return ToFormattedString(format, NumberFormatInfo.CurrentInfo);
        }

        /// <summary>
        /// This method return a Value string with the provider setting provided by <c>provider</c> parameter
        /// </summary>
        public virtual string ToFormattedString(IFormatProvider provider)
        {
            return ToFormattedString("G", provider);
        }
    }
}
