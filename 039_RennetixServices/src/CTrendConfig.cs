using System;
using System.Runtime.Serialization;
using System.Globalization;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    /// <summary>
    /// One trend entry: the service it refers to and an occurrence count held in a byte, so 0 to
    /// 255.
    /// </summary>
    [DataContract]
    public class CTrendConfig : CValue, ITrendConfig
    {
        private string m_serviceID;

        private byte m_occurenceItem;

        public CTrendConfig() { }

        [DataMember]
        public string ServiceId
        {
            get { return m_serviceID; }
            set { m_serviceID = value; }
        }

        [DataMember]
        public byte OccurenceItem
        {
            get { return m_occurenceItem; }
            set { m_occurenceItem = value; }
        }

        #region IValue members

        /// <summary>
        /// Gets a value representing the current value.
        /// </summary>
        public override string Value
        {
            // Invariant culture keeps the text the same whatever the client's locale.
            get { return m_occurenceItem.ToString(CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Gets a value representing the default unit for the current value.
        /// </summary>
        public override string DefaultUnit
        {
            get { return string.Empty; }
        }


        /// <summary>
        /// Gets a string representing the formatted value based upon a specified format and a format provider.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Only the byte count is formatted; ServiceId never appears in the text.
            return m_occurenceItem.ToString(format, provider);
        }
        #endregion
    }
}
