using System;

namespace Rennetix.Services
{
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using System.Globalization;

    /// <summary>
    /// K Factor Object Class
    /// </summary>
    [DataContract]
    public class CKFactor : CValue, IKFactor
    {
        /// <summary>
        /// The k Factor
        /// </summary>
        protected double m_kFactor;

        /// <summary>
        /// Initializes a new instance of the <see cref="CKFactor"/> class.
        /// </summary>
        public CKFactor()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CKFactor"/> class.
        /// </summary>
        /// <param name="kFactor">The  k factor.</param>
        public CKFactor(string kFactor)
        {
            this.m_kFactor = Convert.ToDouble(kFactor, CultureInfo.InvariantCulture);
        }

        public CKFactor(double kFactor)
        {
            this.m_kFactor = kFactor;
        }
        /// <summary>
        /// Gets the Value Serialization of parameter as string.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public override string Value
        {
            get
            {
                // Invariant text keeps the dot separator. For example, 1.25 gives "1.25".
                return this.KFactor.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Gets the default measuring unit.
        /// </summary>
        public override string DefaultUnit => string.Empty;

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <param name="format">The format of the returned string.</param>
        /// <param name="provider">The culture-dependent settings when converting this instance to a string.</param>
        /// <returns>
        /// A string representation of the k factor.
        /// </returns>
        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            // Display text follows the caller's format and provider, so a comma culture can show
            // "1,25".
            return this.KFactor.ToString(format, provider);
        }

        /// <summary>
        /// Gets or sets the k factor.
        /// </summary>
        /// <value>
        /// The k factor.
        /// </value>
        [DataMember]
        public double KFactor
        {
            get
            {
                return this.m_kFactor;
            }

            set
            {
                this.m_kFactor = value;
            }
        }
    }
}
