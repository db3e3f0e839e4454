/*
 * Phase angle value in degrees held as a float. Value prints it with the invariant culture, and
 * ToFormattedString prints it with the caller's format.
 */
using System;
using Ixvetia;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CPhi : CValue
                          , IPhi
    {
        #region constructors

        public CPhi()
        {
        }

        /// <summary>
        /// Parsed with the invariant culture; a malformed or null-like text throws at construction.
        /// </summary>
        public CPhi(string degree)
        {
            m_degree = System.Convert.ToSingle(degree, CultureInfo.InvariantCulture);
        }

        public CPhi(float degree)
        {
            m_degree = degree;
        }
        #endregion

        #region properties

        /// <summary>
        /// Protected so derived types can set the angle directly. Degree reads and writes this same
        /// field with no range check, so 370 or -90 are stored as given.
        /// </summary>
        protected float m_degree;

        public override string DefaultUnit
        {
            get
            {
                return "°";
            }
        }

        public override string Value
        {
            // The invariant culture keeps a point separator, so 12.5 prints as "12.5" under any
            // thread culture.
            get { return Degree.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Degree.ToString(format, provider);
        }

        [DataMember]
        public float Degree
        {
            get { return m_degree; }
            set { m_degree = value; }
        }
        #endregion
    }
}
