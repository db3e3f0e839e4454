namespace Ixvetia.FenvovioStudio.Models
{
    using global::System.Runtime.Serialization;

    /// <summary>
    /// class License
    /// </summary>
    [DataContract]
    public class License
    {
        /// <summary>
        /// The application context.
        /// </summary>
        private ContextApplication _context;
        /// <summary>
        /// The number of metering points.
        /// </summary>
        private int _meteringPoints;
        /// <summary>
        /// Initializes a new instance of the <see cref="License" /> class.
        /// </summary>
        public License()
        {
        }

        /// <summary>
        /// Gets or sets the application context.
        /// </summary>
        /// <value>The application context.</value>
        [DataMember]
        public ContextApplication Context
        {
            // Plain accessors with no validation. Any context value is accepted.
            get
            {
                return this._context;
            }

            set
            {
                this._context = value;
            }
        }
        /// <summary>
        /// Gets or sets the number of metering points.
        /// </summary>
        /// <value>The number of metering points.</value>
        [DataMember]
        public int MeteringPoints
        {
            get
            {
                return this._meteringPoints;
            }

            // Negative counts are not rejected here.
            set
            {
                this._meteringPoints = value;
            }
        }


        #region surChargement

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
        public override string ToString()
        {
            // Produces text such as "Context=X::Metering Points =10" for display or logging.
            return string.Format("Context={0}::Metering Points ={1}", this.Context, this.MeteringPoints);
        }
            #endregion
        }
}
