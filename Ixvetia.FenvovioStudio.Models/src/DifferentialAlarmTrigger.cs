using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models {
    /// <summary>
    /// Defines the alarm from detection of deviation from the nominal value (Voltage: Nominal Threshold +/- X%)
    /// </summary>
    [DataContract]
    public class DifferentialAlarmTrigger : AlarmConfigurationTrigger {
        /// <summary>
        /// Overflow of the threshold
        /// </summary>
        [DataMember]
        public ThresholdExceedType ThresholdExceed { get; set; }
        /// <summary>
        /// Threshold value
        /// </summary>
        [DataMember]
        public double ThresholdValue { get; set; }
        /// <summary>
        /// Activation mode
        /// </summary>
        [DataMember]
        public ActivationModeType ActivationMode { get; set; }

        /// <summary>
        /// Construct a new object <see cref="DifferentialAlarmTrigger"/>.
        /// </summary>
        public DifferentialAlarmTrigger() {
            // Without arguments the trigger fires on an exceed in both directions and activates
            // when the threshold is crossed. ThresholdValue keeps the double default of 0.
            ThresholdExceed = ThresholdExceedType.Both;
            ActivationMode = ActivationModeType.ActivateOnThresholdExceed;
        }

        /// <summary>
        /// Construct a new object <see cref="DifferentialAlarmTrigger"/>.
        /// </summary>
        public DifferentialAlarmTrigger(DifferentialAlarmTrigger model) {
            // The three copied fields are value types, so the new trigger shares no state with the
            // model. A null model throws NullReferenceException.
            ThresholdExceed = model.ThresholdExceed;
            ActivationMode = model.ActivationMode;
            ThresholdValue = model.ThresholdValue;
        }

        /// <summary>
        /// Visitor accesses method relative to type <see cref="DifferentialAlarmTrigger"/>.
        /// </summary>
        /// <param name="visitor">Visitor</param>
        /// <param name="param">Optional parameters</param>
        public override object Accept(IAlarmConfigurationTriggerVisitor visitor, object param = null) {
            // Double dispatch: the visitor receives this instance as its concrete type, and
            // whatever it returns is passed back unchanged.
            return visitor.VisitDifferentialAlarmTrigger(this, param);
        }

        /// <summary>
        /// Copy the current object.
        /// </summary>
        /// <returns>A copy of current object</returns>
        public override object Copy() {
            // Copy returns object, so callers must cast back to DifferentialAlarmTrigger.
            return new DifferentialAlarmTrigger(this);
        }
    }
}
