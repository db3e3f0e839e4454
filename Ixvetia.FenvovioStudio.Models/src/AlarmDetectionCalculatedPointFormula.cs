using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models {
    /// <summary>
    /// Define the model of value provider for alarm detection calculated point.
    /// </summary>
    [DataContract]
    public class AlarmDetectionCalculatedPointFormula : CalculatedPointFormula {
        /// <summary>
        /// Builds a new instance of the class <see cref="AlarmDetectionCalculatedPointFormula"/>.
        /// </summary>
        public AlarmDetectionCalculatedPointFormula() {
        }

        /// <summary>
        /// Builds a new instance of the class <see cref="AlarmDetectionCalculatedPointFormula"/>.
        /// </summary>
        /// <param name="model">Model to copy from</param>
        public AlarmDetectionCalculatedPointFormula(AlarmDetectionCalculatedPointFormula model) : base(model) {
        }

        /// <summary>
        /// Visitor accesses method relative to type AlarmDetectionCalculatedPointFormula.
        /// </summary>
        /// <param name="visitor">Visitor</param>
        /// <param name="parameters">Optional parameters</param>
        public override object Accept(IValueProviderVisitor visitor, object parameters = null) {
            // This override is required. Without it, the base Accept would dispatch as a plain
            // CalculatedPointFormula.
            return visitor.VisitAlarmDetectionCalculatedPointFormula(this, parameters);
        }

        /// <summary>
        /// Copy the current object.
        /// </summary>
        /// <returns>A copy of current object.</returns>
        public override object Copy() {
            // This override keeps the subclass type in the copy. Series is copied by the base
            // constructor.
            return new AlarmDetectionCalculatedPointFormula(this);
        }
    }
}
