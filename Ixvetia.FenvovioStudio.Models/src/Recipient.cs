using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models {
    /// <summary>
    /// Defines the recipient.
    /// </summary>
    [DataContract]
    public class Recipient {
        /// <summary>
        /// Destination of the recipient
        /// </summary>
        [DataMember]
        public string Destination { get; set; }

        /// <summary>
        /// Construct a new object <see cref="Recipient"/>.
        /// </summary>
        public Recipient() {
        }

        /// <summary>
        /// Construct a new object <see cref="Recipient"/>.
        /// </summary>
        /// <param name="recipient">recipient</param>
        public Recipient(string recipient) {
            // The destination string is stored as given, with no validation or trimming.
            Destination = recipient;
        }

        /// <summary>
        /// Construct a new object <see cref="Recipient"/>.
        /// </summary>
        /// <param name="model">model</param>
        public Recipient(Recipient model) {
            // Destination is an immutable string, so sharing the reference keeps the copy
            // independent.
            Destination = model.Destination;
        }

        /// <summary>
        /// Copy the current object.
        /// </summary>
        /// <returns>A copy of current object.</returns>
        internal object Copy() {
            // Copy is internal, so only code in this assembly, such as the AlertRule copy
            // constructor, can call it.
            return new Recipient(this);
        }
    }
}
