using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models {

    /// <summary>
    /// Defines the alarm from a variation to one state 
    /// </summary>
    [DataContract]
    public class StateAlarmTrigger : AlarmConfigurationTrigger {
        /// <summary>
        /// Activation on
        /// </summary>
        [DataMember]
        public ActivationOnExceed ActivationOn { get; set; }
        /// <summary>
        /// Id of the state associated
        /// </summary>
        [DataMember]
        public string IdState { get; set; }
        /// <summary>
        /// On the activation of state
        /// </summary>
        [DataMember]
        public bool OnActivation { get; set; }

        /// <summary>
        /// Construct a new object <see cref="StateAlarmTrigger"/>.
        /// </summary>
        public StateAlarmTrigger() {
            // IdState starts as an empty string rather than null, so callers can read it without a
            // null check before a state is chosen.
            ActivationOn = ActivationOnExceed.Downer;
            IdState = string.Empty;
            OnActivation = false;
        }

        /// <summary>
        /// Construct a new object <see cref="StateAlarmTrigger"/>.
        /// </summary>
        /// <param name="model">model</param>
        public StateAlarmTrigger(StateAlarmTrigger model) {
            // IdState is a string, which is immutable, so sharing the reference with the model
            // keeps the copy independent.
            ActivationOn = model.ActivationOn;
            IdState = model.IdState;
            OnActivation = model.OnActivation;
        }

        /// <summary>
        /// Visitor accesses method relative to type StateAlarmTrigger.
        /// </summary>
        /// <param name="visitor">Visitor</param>
        /// <param name="param">Optional parameters</param>
        public override object Accept(IAlarmConfigurationTriggerVisitor visitor, object param = null) {
            // The visitor is picked by this concrete type, so each trigger subclass needs its own
            // Visit method on IAlarmConfigurationTriggerVisitor.
            return visitor.VisitStateAlarmTrigger(this, param);
        }

        /// <summary>
        /// Copy the current object.
        /// </summary>
        /// <returns>A copy of current object.</returns>
        public override object Copy() {
            // Copy returns object, so callers cast the result back to StateAlarmTrigger.
            return new StateAlarmTrigger(this);
        }
    }
}
