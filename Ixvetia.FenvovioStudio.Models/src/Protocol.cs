namespace Ixvetia.FenvovioStudio.Models
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Describes a protocol (abstract class).
    /// </summary>
    [DataContract]
    [KnownType(typeof(ProtocolSNMP))]
    public abstract class Protocol
    {
        #region constructors

        /// <summary>
        /// Setup the model.
        /// </summary>
        protected Protocol()
        {
        }

        #endregion
    }
}
