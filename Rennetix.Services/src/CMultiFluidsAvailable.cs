namespace Rennetix.Services
{
    using System.Runtime.Serialization;
    using System.Collections.Generic;

    using Rennetix.Services.Metrology;

    /// <summary>
    ///  MultiFluids Available Object Class
    /// </summary>
    [DataContract]
    public class CMultiFluidsAvailable : CValue, IMultiFluidsAvailable
    {
        /// <summary>
        /// MultiFluid Available
        /// </summary>
        private List<IMultiFluidAvailable> multiFluidsAvailable;

        /// <summary>
        /// Initializes a new instance of the <see cref="CMultiFluidsAvailable"/> class.
        /// </summary>
        public CMultiFluidsAvailable()
        {
            // The list starts empty rather than null. The public setter can still replace it with
            // null.
            this.multiFluidsAvailable = new List<IMultiFluidAvailable>();
        }


        /// <summary>
        /// Gets the Value Serialization of parameter as string.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public override string Value
        {
            get { return string.Join(", ", this.MultiFluidsAvailable.ConvertAll(f => f.Value)); }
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
        /// A string representation of MultiFluid available.
        /// </returns>
        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            // The format and provider are ignored, so the display text is the same as Value.
            return this.Value;
        }

        /// <summary>
        /// Gets or sets the MultiFluid available.
        /// </summary>
        /// <value>
        /// The MultiFluid available.
        /// </value>
        [DataMember]
        public List<IMultiFluidAvailable> MultiFluidsAvailable
        {
            get { return this.multiFluidsAvailable; }
            // The caller's list is stored by reference, so later changes to it show through here.
            set { this.multiFluidsAvailable = value; }
        }
    }
}
