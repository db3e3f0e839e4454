using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models {
    /// <summary>
    /// Defines the alarm from the crossing of a threshold value.
    /// </summary>
    [DataContract]
    public class ThresholdAlarmTrigger : AlarmConfigurationTrigger {
        /// <summary>
        /// Activation mode
        /// </summary>
        [DataMember]
        public ActivationMode Activation { get; set; }
        /// <summary>
        /// Threshold value
        /// </summary>
        [DataMember]
        public double ThresholdValue { get; set; }
        /// <summary>
        /// Value of the hysteresis
        /// </summary>
        [DataMember]
        public double Hysteresis { get; set; }

        /// <summary>
        /// Construct a new object <see cref="ThresholdAlarmTrigger"/>.
        /// </summary>
        public ThresholdAlarmTrigger() {
            // These defaults set a Downer crossing at 0 with no hysteresis. Hysteresis is kept as
            // a separate value beside ThresholdValue.
            Activation = ActivationMode.Downer;
            ThresholdValue = 0;
            Hysteresis = 0;
        }

        /// <summary>
        /// Construct a new object <see cref="ThresholdAlarmTrigger"/>.
        /// </summary>
        /// <param name="model">model</param>
        public ThresholdAlarmTrigger(ThresholdAlarmTrigger model) {
            // All three fields are value types, so this is a full independent copy. A null model
            // throws.
            Activation = model.Activation;
            ThresholdValue = model.ThresholdValue;
            Hysteresis = model.Hysteresis;
        }

        /// <summary>
        /// Visitor accesses method relative to type <see cref="ThresholdAlarmTrigger"/>.
        /// </summary>
        /// <param name="visitor">Visitor</param>
        /// <param name="param">Optional parameters</param>
        public override object Accept(IAlarmConfigurationTriggerVisitor visitor, object param = null) {
            // Dispatches to the visitor overload for this type and returns its result as given.
            return visitor.VisitThresholdAlarmTrigger(this, param);
        }

        /// <summary>
        /// Copy the current object.
        /// </summary>
        /// <returns>A copy of current object.</returns>
        public override object Copy() {
            // Copy returns object, so callers cast the result back to ThresholdAlarmTrigger.
            return new ThresholdAlarmTrigger(this);
        }
    }
}
