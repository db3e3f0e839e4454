using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models {
    /// <summary>
    /// Define the digital variable.
    /// </summary>
    [DataContract]
    public class Digital : Variable {
        /// <summary>
        /// Active label
        /// </summary>
        [DataMember]
        public string ActiveLabel { get; set; }
        /// <summary>
        /// Inactive label
        /// </summary>
        [DataMember]
        public string InactiveLabel { get; set; }
        /// <summary>
        /// Alarm configuration
        /// </summary>
        [DataMember]
        public AlarmConfigurationTrigger AlarmConfiguration { get; set; }
        /// <summary>
        /// Event trigger
        /// </summary>
        [DataMember]
        public EventTriggerType EventTrigger { get; set; }

        /// <summary>
        /// Construct a new object <see cref="Digital"/>.
        /// </summary>
        public Digital() {
            // Digital variables default to synchronous, which differs from Measure, which defaults
            // to asynchronous.
            Asynchronous = false;
            ActiveLabel = string.Empty;
            InactiveLabel = string.Empty;
            // EventTrigger defaults to All, the same value that OnDeserializing sets before reading.
            EventTrigger = EventTriggerType.All;
        }

        /// <summary>
        /// Construct a new object <see cref="Digital"/>
        /// </summary>
        /// <param name="model">model</param>
        public Digital(Digital model)
            : base(model) {
            // Base members are copied first by base(model), before these lines run.
            ActiveLabel = model.ActiveLabel;
            InactiveLabel = model.InactiveLabel;
            EventTrigger = model.EventTrigger;
            // The alarm trigger is deep-copied through its virtual Copy, so the copy keeps the
            // concrete trigger type. A null trigger stays null.
            if (model.AlarmConfiguration != null) {
                AlarmConfiguration = model.AlarmConfiguration.Copy() as AlarmConfigurationTrigger;
            }
        }

        /// <summary>
        /// Copy the current object.
        /// </summary>
        /// <returns>A copy of current object</returns>
        public override object Copy() {
            return new Digital(this);
        }

        /// <summary>
        ///  OnDeserializing
        /// </summary>
        [OnDeserializing]
        private void OnDeserializingDigital(StreamingContext context) {
            // Data without EventTrigger still triggers on all events; a value read replaces it.
            EventTrigger = EventTriggerType.All;
        }

        /// <summary>
        ///  OnDeserialized
        /// </summary>
        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context) {
            // Calls the base handler explicitly.
            base.OnDeserialized(context);
        }
    }
}
