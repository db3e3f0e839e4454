using System;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    /// <summary>
    /// LoadType class. Represent svc id 'z'
    /// </summary>
    [DataContract]
    public class CLoadType : CValue, ILoadType
    {
        /// <summary>
        /// Enum value for this service; Value gives its enum name.
        /// </summary>
        private LoadType m_loadType;

        public CLoadType() { }

        public CLoadType(LoadType loadType)
        {
            m_loadType = loadType;
        }

        [DataMember]
        public LoadType LoadType
        {
            get { return m_loadType; }
            set { m_loadType = value; }
        }

        #region IValue members

        /// <summary>
        /// Gets a value representing the current value.
        /// </summary>
        public override string Value
        {
            get { return m_loadType.ToString(); }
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
            // Passes the format to the enum's ToString; "D" gives the number, "G" the name.
            return m_loadType.ToString(format, provider);
        }
        #endregion
    }
}
