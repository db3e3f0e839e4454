using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models {
    /// <summary>
    /// Defines the formula.
    /// </summary>
    [DataContract]
    public class Formula {
        /// <summary>
        /// Target formula.
        /// </summary>
        public enum FormulaTarget {
            /// <summary>
            /// Delta
            /// </summary>
            Delta,
            /// <summary>
            /// Last
            /// </summary>
            Last
        }

        /// <summary>
        /// Target
        /// </summary>
        [DataMember]
        public string Target { get; set; }
        /// <summary>
        /// Value
        /// </summary>
        [DataMember]
        public string Value { get; set; }
        /// <summary>
        /// Source
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string Source { get; set; }

        /// <summary>
        /// Builds a new instance of the class <see cref="Formula"/>.
        /// </summary>
        public Formula() {
        }

        /// <summary>
        /// Builds a new instance of the class <see cref="Formula"/>.
        /// </summary>
        /// <param name="model">Model to copy from</param>
        public Formula(Formula model) {
            // All three fields are immutable strings, so sharing the references keeps the copy
            // independent.
            Target = model.Target;
            Source = model.Source;
            Value = model.Value;
        }
    }
}
