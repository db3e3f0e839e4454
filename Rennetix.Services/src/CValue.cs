using System;
using System.ComponentModel.Design;
using System.Runtime.Serialization;
using System.Globalization;

namespace Rennetix.Services
{
    /// <summary>
    /// Class that represents values
    /// </summary>
    [DataContract]
    public abstract class CValue : IValue
    {
        #region IValue Members or IDateTime

        /// <summary>
        /// Stays DateTime.MinValue until set, which marks a value never updated.
        /// </summary>
        private DateTime m_lastUpdateDate;
        /// <summary>
        /// Default type of value for values
        /// </summary>
        [DataMember]
        public virtual string Value { get; set; }

        /// <summary>
        /// Default unit of the value
        /// </summary>
        [DataMember]
        public virtual string DefaultUnit { get; set; }

        /// <summary>
        /// Return the string representation of the value with unit.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Value and unit are joined with one space, so "230 V"; with an empty unit the result
            // ends in a trailing space.
            return String.Format(System.Globalization.CultureInfo.InvariantCulture,"{0} {1}", Value, DefaultUnit);
        }

        /// <summary>
        /// Get or set the last update date of the value (optional)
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
        /// Not read or written anywhere in this class.
        /// </summary>
        string m_serviceTypeFullName;
        string m_serviceName;
        [DataMember]
        public string ServiceName
        {
            get
            {
                return m_serviceName;
            }
            set { m_serviceName = value; }
        }

        /// <summary>
        /// ToFormattedString()
        /// </summary>
        /// <returns></returns>
        public virtual string ToFormattedString()
        {
            // "G" is the general numeric format, giving the shortest round-trippable-style text
            // for the current culture.
            return ToFormattedString("G");
        }

        /// <summary>
        /// ToFormattedString(format)
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        public virtual string ToFormattedString(string format)
        {
            // Current culture number settings apply, so the output changes with the thread
            // culture.
            return ToFormattedString(format, NumberFormatInfo.CurrentInfo);
        }

        /// <summary>
        /// ToFormattedString(provider)
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        public virtual string ToFormattedString(IFormatProvider provider)
        {
            return ToFormattedString("G", provider);
        }

        /// <summary>
        /// ToFormattedString(format, provider)
        /// </summary>
        /// <param name="format"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public virtual string ToFormattedString(string format, IFormatProvider provider)
        {
            // The base ignores format and provider and returns Value unchanged; numeric subclasses
            // override this to honour them.
            return Value;
        }
        #endregion
    }
}
