namespace Rennetix.Services
{
    using System.Runtime.Serialization;

    /// <summary>
    /// History Identifier Object Class
    /// </summary>
    [DataContract]
    public class CHistoryParamIdentifier : CHistoryParam
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CHistoryParamIdentifier"/> class.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        public CHistoryParamIdentifier(string identifier)
        {
            // Identifier is only assigned here, because its setter is private.
            this.Identifier = identifier;       
        }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        [DataMember]
        public string Identifier { get; private set; }
    }
}
