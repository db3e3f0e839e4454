namespace Rennetix.Services
{
    using System;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using System.Globalization;

    /// <summary>
    /// MultiFluid Available Object Class
    /// </summary>
    [DataContract]
    public class CMultiFluidAvailable : CValue, IMultiFluidAvailable
    {
        /// <summary>
        /// MultiFluid Number
        /// </summary>
        private int m_mffNumber;

        /// <summary>
        /// If MultiFluid is available
        /// </summary>
        private bool m_isAvailable;

        /// <summary>
        /// Initializes a new instance of the <see cref="CMultiFluidAvailable"/> class.
        /// </summary>
        public CMultiFluidAvailable()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CMultiFluidAvailable"/> class.
        /// </summary>
        /// <param name="temp">The temp.</param>
        public CMultiFluidAvailable(string temp)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CMultiFluidAvailable"/> class.
        /// </summary>
        /// <param name="mffNumber">The MultiFluid number.</param>
        /// <param name="isAvailable">If MultiFluid is available.</param>
        public CMultiFluidAvailable(int mffNumber, bool isAvailable)
        {
            // The string constructor above ignores its argument and leaves number 0 and not
            // available.
            this.m_isAvailable = isAvailable;
            this.m_mffNumber = mffNumber;
        }

        /// <summary>
        /// Gets the Value Serialization of parameter as string.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public override string Value
        {
            // Only the flag is serialized, as "True" or "False". The MultiFluid number is not part
            // of Value.
            get { return (this.IsAvailable).ToString(CultureInfo.InvariantCulture); }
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
        /// A string representation of value.
        /// </returns>
        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            // bool text is "True" or "False" whatever the provider, and the format argument is
            // ignored.
            return (this.IsAvailable).ToString(provider);
        }

        /// <summary>
        /// Gets or sets the MultiFluid number.
        /// </summary>
        /// <value>
        /// The MultiFluid number.
        /// </value>
        [DataMember]
        public int MultiFluidNumber
        {
            get { return this.m_mffNumber; }
            set { this.m_mffNumber = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether MultiFluid is available.
        /// </summary>
        /// <value>
        /// <c>true</c> if the MultiFluid is available; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsAvailable
        {
            get { return this.m_isAvailable; }
            set { this.m_isAvailable = value; }
        }
    }
}
