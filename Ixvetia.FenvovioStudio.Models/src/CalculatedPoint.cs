using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models {
    /// <summary>
    /// Define the model of value provider for calculated point.
    /// </summary>
    [DataContract]
    public class CalculatedPoint : ValueProvider {
        /// <summary>
        /// The constructor assigns this constant to Constant, so a new point has a constant of 0
        /// rather than null.
        /// </summary>
        const double DEFAULT_CONSTANT_VALUE = 0;

        /// <summary>
        /// Constant.
        /// </summary>
        [DataMember]
        public double? Constant { get; set; }

        /// <summary>
        /// Operands.
        /// </summary>
        [DataMember]
        public Dictionary<string, double> Operands { get; set; }

        /// <summary>
        /// Builds a new instance of the class <see cref="CalculatedPoint"/>.
        /// </summary>
        public CalculatedPoint() {
            // Constant is nullable, so null can be stored and is distinct from this default of 0.
            Constant = DEFAULT_CONSTANT_VALUE;
            Operands = new Dictionary<string, double>();
        }

        /// <summary>
        /// Builds a new instance of the class <see cref="CalculatedPoint"/>.
        /// </summary>
        /// <param name="model">Model to copy from</param>
        public CalculatedPoint(CalculatedPoint model) {
            // A null model throws here.
            Constant = model.Constant;
            // The dictionary constructor makes a new dictionary with the same keys and values, so
            // editing one point's operands does not affect the other. A null Operands throws.
            Operands = new Dictionary<string, double>(model.Operands);
        }

        /// <summary>
        /// Copy the current object.
        /// </summary>
        /// <returns>A copy of current object.</returns>
        public override object Copy() {
            return new CalculatedPoint(this);
        }
    }
}
