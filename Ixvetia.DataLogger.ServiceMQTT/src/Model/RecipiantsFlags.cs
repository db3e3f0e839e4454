using System.Runtime.Serialization;

namespace Ixvetia.DataLogger.ServiceMQTT.Model
{
    /// <summary>
    /// Les destinateur de l'acquittement.
    /// </summary>
    [DataContract]
    public enum RecipiantsFlags
    {
        /// <summary>
        /// Flag values are powers of two so they can be combined, for example 0b11 for both
        /// recipients.
        /// </summary>
        None = 0,
        /// <summary>
        /// Les enregistreurs. Défaut.
        /// </summary>
        DataLogger = 0b1,
        DataServer = 0b10
    }
}
