using System;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// Version text carried as a value with no unit, so ToString yields the version followed by a
    /// space.
    /// </summary>
    [DataContract]
    public class CVersion : CValue, IVersion
    {
        #region  IVersion Members


        /// <summary>
        /// default private version number value
        /// </summary>
        protected string m_version;

        /// <summary>
        /// Give a CVersion instance
        /// </summary>
        public CVersion() { }

        /// <summary>
        /// CVersion initialization with level defined in version 
        /// </summary>
        /// <param name="version"></param>
        public CVersion(System.String version)
        {
            m_version = version;
        }

        /// <summary>
		/// Return the default unit which is empty
		/// </summary>
		public override string DefaultUnit
		{
			// Empty unit makes ToString print the version plus one trailing space.
			get { return ""; }
		}

		/// <summary>
		/// Return the value
		/// </summary>
		public override string Value
		{
			get { return Version; }
		}

        /// <summary>
        /// A version string has no numeric form, so format and provider are ignored.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        /// <summary>
        /// get or set version
        /// </summary>
        [DataMember]
        public string Version
        {
            get
            {
                return m_version;
            }
            set
            {
                m_version = value;
            }
        }

        #endregion
    }
}
