namespace Rennetix.Services
{
    using System;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using System.Globalization;

    /// <summary>
    /// Feeder Available Object Class
    /// </summary>
    [DataContract]
    public class CFeederAvailable : CValue, IFeederAvailable
    {
        /// <summary>
        /// Feeder Number
        /// </summary>
        private int _feederNumber;

        /// <summary>
        /// If feeder is available
        /// </summary>
        private bool _isAvailable;

        /// <summary>
        /// Initializes a new instance of the <see cref="CFeederAvailable"/> class.
        /// </summary>
        public CFeederAvailable()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CFeederAvailable"/> class.
        /// </summary>
        /// <param name="temp">The temp.</param>
        public CFeederAvailable(string temp)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CFeederAvailable"/> class.
        /// </summary>
        /// <param name="feederNumber">The feeder number.</param>
        /// <param name="isAvailable">If feeder is available.</param>
        public CFeederAvailable(int feederNumber, bool isAvailable)
        {
            // The string constructor above ignores its argument and leaves feeder 0 and not
            // available.
            this._isAvailable = isAvailable;
            this._feederNumber = feederNumber;
        }

        /// <summary>
        /// Gets or sets the feeder number.
        /// </summary>
        /// <value>
        /// The feeder number.
        /// </value>
        [DataMember]
        public int FeederNumber
        {
            get { return this._feederNumber; }
            set { this._feederNumber = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether feeder is available.
        /// </summary>
        /// <value>
        /// <c>true</c> if the feeder is available; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsAvailable
        {
            get { return this._isAvailable; }
            set { this._isAvailable = value; }
        }

        /// <summary>
        /// Gets the Value Serialization of parameter as string.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public override string Value
        {
            // Only the flag is serialized, as "True" or "False". The feeder number is not part of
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
