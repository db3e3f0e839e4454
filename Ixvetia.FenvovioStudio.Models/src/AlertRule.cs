using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models {
    /// <summary>
    /// Defines the configuration event rule.
    /// </summary>
    [DataContract]
    public class AlertRule : BaseModel {
        /// <summary>
        /// Active is set from this constant, so a new rule is active unless a caller turns it off.
        /// </summary>
        public const bool DefaultIsActive = true;

        /// <summary>
        /// Define the alert channel.
        /// </summary>
        [DataMember]
        public Channel Channel { get; set; }
        /// <summary>
        /// Define the rule event.
        /// </summary>
        [DataMember]
        public EventType Event { get; set; }
        /// <summary>
        /// Define if the event with descendant.
        /// </summary>
        [DataMember]
        public bool WithDescendant { get; set; }
        /// <summary>
        /// Define if the event is sent immediatly.
        /// </summary>
        [DataMember]
        public bool Immediate { get; set; }
        /// <summary>
        /// Determines whether the alert rule activated or not..
        /// </summary>
        [DataMember]
        public bool Active { get; set; }
        /// <summary>
        /// Define the list of recipient.
        /// </summary>
        [DataMember]
        public List<Recipient> Recipients { get; set; }
        /// <summary>
        /// Define the template used by default.
        /// </summary>
        [DataMember]
        public Template OverrideDefaultTemplate { get; set; }

        /// <summary>
        /// Construct a new object <see cref="AlertRule"/>.
        /// </summary>
        public AlertRule() {
            // By default a rule sends email immediately on alarm state changes, without
            // descendants, to an empty recipient list.
            Channel = Channel.Email;
            WithDescendant = false;
            Event = EventType.AlarmStateChange;
            Recipients = new List<Recipient>();
            // Null here means no override template is set for this rule.
            OverrideDefaultTemplate = null;
            Immediate = true;
            Active = DefaultIsActive;
        }

        /// <summary>
        /// Construct a new object <see cref="AlertRule"/>.
        /// </summary>
        /// <param name="model">model</param>
        public AlertRule(AlertRule model) : base(model) {
            Channel = model.Channel;
            WithDescendant = model.WithDescendant;
            Event = model.Event;
            Immediate = model.Immediate;
            Active = model.Active;
            // Each recipient is copied, so editing the new list or its items does not change the
            // model. A null Recipients list on the model throws ArgumentNullException from Select.
            Recipients = model.Recipients.Select(item => item.Copy() as Recipient).ToList();
            // The template is copied only when present, so a null on the model stays null on the
            // copy.
            if (model.OverrideDefaultTemplate != null) {
                OverrideDefaultTemplate = model.OverrideDefaultTemplate.Copy() as Template;
            }
        }

        /// <summary>
        /// Copy the current object.
        /// </summary>
        /// <returns>A copy of current object.</returns>
        public override object Copy() {
            // Copy returns object, so callers cast the result back to AlertRule.
            return new AlertRule(this);
        }

        /// <summary>
        /// Gets an instance of the class <see cref="AlertRule"/> 
        /// with default values to comprate to the current model.
        /// </summary>
        public static AlertRule EmptyObject = new AlertRule() {
            Name = "None"
        };
    }
}
