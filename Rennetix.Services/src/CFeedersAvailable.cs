namespace Rennetix.Services
{
    using System.Runtime.Serialization;
    using System.Collections.Generic;

    using Rennetix.Services.Metrology;

    /// <summary>
    ///  Feeders Available Object Class
    /// </summary>
    [DataContract]
    public class CFeedersAvailable : CValue, IIsomFeedersAvailable
    {
        /// <summary>
        /// Feeders Available
        /// </summary>
        private List<IFeederAvailable> feedersAvailable;

        /// <summary>
        /// Initializes a new instance of the <see cref="CFeedersAvailable"/> class.
        /// </summary>
        public CFeedersAvailable()
        {
            // The list starts empty rather than null. The public setter can still replace it with
            // null.
            this.feedersAvailable = new List<IFeederAvailable>();
        }


        /// <summary>
        /// Gets the Value Serialization of parameter as string.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public override string Value
        {
            get { return this.FeedersAvailable.ToString(); }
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
        /// A string representation of feeders available.
        /// </returns>
        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            // The format and provider are ignored, so the display text is the same as Value.
            return this.Value;
        }

        /// <summary>
        /// Gets or sets the feeders available.
        /// </summary>
        /// <value>
        /// The feeders available.
        /// </value>
        [DataMember]
        public List<IFeederAvailable> FeedersAvailable
        {
            get { return this.feedersAvailable; }
            // The caller's list is stored by reference, so later changes to it show through here.
            set { this.feedersAvailable = value; }
        }
    }
}
