using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    /// <summary>
    /// /// TrendConfig class. Represent svc id '<'
    /// </summary>
    [DataContract]
    public class CTrendsConfig : CValue, ITrendsConfig
    {
        /// <summary>
        /// Created empty by the default constructor; the setter can still set it to null.
        /// </summary>
        private List<ITrendConfig> m_trendConfig;

        public CTrendsConfig() { m_trendConfig = new List<ITrendConfig>(); }

        [DataMember]
        public List<ITrendConfig> TrendsConfig
        {
            get { return m_trendConfig; }
            set { m_trendConfig = value; }
        }

        #region IValue members

        /// <summary>
        /// Gets a value representing the current value.
        /// </summary>
        public override string Value
        {
            // Gives the list's type name, not its items, so this text identifies the type rather
            // than the content.
            get { return m_trendConfig.ToString(); }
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
            // The format is ignored; the text is always the same as Value.
            return this.Value;
        }

        #endregion
    }
}
