namespace Rennetix.Services
{
    using System;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using System.Globalization;

    /// <summary>
    /// Load Available Object Class
    /// </summary>
    [DataContract]
    public class CLoadAvailable : CValue, ILoadAvailable
    {
        /// <summary>
        /// Load Number
        /// </summary>
        private int m_loadNumber;

        /// <summary>
        /// If load is present
        /// </summary>
        private bool m_isAvailable;

        /// <summary>
        /// Initializes a new instance of the <see cref="CLoadAvailable"/> class.
        /// </summary>
        public CLoadAvailable()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CLoadAvailable"/> class.
        /// </summary>
        /// <param name="temp">The temp.</param>
        public CLoadAvailable(string temp)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CLoadAvailable"/> class.
        /// </summary>
        /// <param name="loadNumber">The load number.</param>
        /// <param name="isAvailable">If load is available.</param>
        public CLoadAvailable(int loadNumber, bool isAvailable)
        {
            // The string constructor above ignores its argument and leaves load 0 and not
            // available.
            this.m_isAvailable = isAvailable;
            this.m_loadNumber = loadNumber;
        }

        /// <summary>
        /// Gets or sets the load number.
        /// </summary>
        /// <value>
        /// The load number.
        /// </value>
        [DataMember]
        public int LoadNumber
        {
            get { return this.m_loadNumber; }
            set { this.m_loadNumber = value; }
        }

        /// <summary>
        /// Gets or sets the value to determine the load is available or not
        /// </summary>
        /// <value>
        /// <c>true</c> if the load is available; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsAvailable
        {
            get { return this.m_isAvailable; }
            set { this.m_isAvailable = value; }
        }

        /// <summary>
        /// Gets the Value Serialization of parameter as string.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public override string Value
        {
            // Only the flag is serialized, as "True" or "False". The load number is not part of
            // Value.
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
    }
}
