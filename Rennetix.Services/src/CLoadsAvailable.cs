namespace Rennetix.Services
{
    using System.Runtime.Serialization;
    using System.Collections.Generic;

    using Rennetix.Services.Metrology;

    /// <summary>
    ///  Loads Available Object Class
    /// </summary>
    [DataContract]
    public class CLoadsAvailable : CValue, ILoadsAvailable
    {
        /// <summary>
        /// Loads Available
        /// </summary>
        private List<ILoadAvailable> loadsAvailable;

        /// <summary>
        /// Initializes a new instance of the <see cref="CLoadsAvailable"/> class.
        /// </summary>
        public CLoadsAvailable()
        {
            // The list starts empty rather than null. The public setter can still replace it with
            // null.
            this.loadsAvailable = new List<ILoadAvailable>();
        }

        /// <summary>
        /// Gets the Value Serialization of parameter as string.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public override string Value
        {
            get { return this.loadsAvailable.ToString(); }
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
        /// A string representation of loads available.
        /// </returns>
        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            // The format and provider are ignored, so the display text is the same as Value.
            return this.Value;
        }

        /// <summary>
        /// Gets or sets the loads available.
        /// </summary>
        /// <value>
        /// The loads available.
        /// </value>
        [DataMember]
        public List<ILoadAvailable> LoadsAvailable
        {
            get { return this.loadsAvailable; }
            // The caller's list is stored by reference, so later changes to it show through here.
            set { this.loadsAvailable = value; }
        }
    }
}
