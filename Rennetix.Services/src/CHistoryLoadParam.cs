namespace Rennetix.Services
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Load History Parameter Object Class
    /// </summary>
    [DataContract]
    public class CHistoryLoadParam : CHistoryParam, ILoadNumberParam
    {
        /// <summary>
        /// Load number
        /// </summary>
        protected int loadNumber;

        /// <summary>
        /// Gets or sets load number.
        /// </summary>
        /// <value>
        /// The load number.
        /// </value>
        [DataMember]
        public int LoadNumber
        {
            get
            {
                // Plain field access with no range check, so any int, including zero or negative,
                // is kept.
                return this.loadNumber;
            }

            set
            {
                this.loadNumber = value;
            }
        }
    }
}
