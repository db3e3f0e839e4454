/*
 * Holds a single double K factor and exposes it through the CValue text members, with no unit. It
 * can be built empty (0), from a double, or from text parsed with the invariant culture. Value
 * always uses invariant formatting, so 1.5 becomes "1.5". ToFormattedString applies the caller's
 * format and provider instead, so "F2" with a German culture gives "1,50".
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// DataContract Implementation of container of KFactor.
    /// </summary>
    [DataContract]
    public class CKFactor : CValue, IKFactor
    {
        /// <summary>
        /// Backing store for KFactor; it is protected so that derived types can set it directly.
        /// </summary>
        protected double m_kFactor;

        #region Constructors

        public CKFactor()
        {
        }

        public CKFactor(string kFactor)
        {
            // Parsed with the invariant culture, and text that is not a number throws.
            m_kFactor = Convert.ToDouble(kFactor, System.Globalization.CultureInfo.InvariantCulture);
        }

        public CKFactor(double kFactor)
        {
            m_kFactor = kFactor;
        }

        #endregion        

        #region IValue Members

        public override string Value
        {
            get { return this.KFactor.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return KFactor.ToString(format, provider);
        }

        #endregion

        #region IKFactor Members
        /// <summary>
        /// KFactor Accessor
        /// </summary>
        [DataMember]        
        public double KFactor
        {
            get
            {
                return m_kFactor;
            }
            set
            {
                m_kFactor = value;
            }
        }

        #endregion
    }
}
