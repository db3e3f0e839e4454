using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class Alarm : Variable
    {
        /// <summary>
        /// Alarms start synchronous, with no aggregate, and trigger on all events.
        /// </summary>
        public Alarm()
        {
            Asynchronous = false;
            Aggregate = null;
            EventTrigger = EventTriggerType.All;
        }

        public Alarm(Alarm model) : base(model)
        {
            if (model != null)
            {
                Priority = model.Priority;
                TriggerEdge = model.TriggerEdge;
                ActiveLabel = model.ActiveLabel;
                InactiveLabel = model.InactiveLabel;
                // The trigger is copied through its own Copy, so the copy does not share it with
                // the source.
                if (model.AlarmConfigurationTrigger != null)
                {
                    AlarmConfigurationTrigger = model.AlarmConfigurationTrigger.Copy() as AlarmConfigurationTrigger;
                }
                EventTrigger = model.EventTrigger;
            }
        }

        /// <summary>
        /// Each setter raises a change notification only when the value actually changes.
        /// </summary>
        private int _priority;
        [DataMember]
        public int Priority
        {
            get
            {
                return _priority;
            }
            set
            {
                if (value != _priority)
                {
                    _priority = value;
                    RaisePropertyChanged(() => Priority);
                }
            }
        }

        private bool _triggerEdge;
        [DataMember]
        public bool TriggerEdge
        {
            get
            {
                return _triggerEdge;
            }
            set
            {
                if (value != _triggerEdge)
                {
                    _triggerEdge = value;
                    RaisePropertyChanged(() => TriggerEdge);
                }
            }
        }

        private string _activeLabel;
        [DataMember]
        public string ActiveLabel
        {
            get
            {
                return _activeLabel;
            }
            set
            {
                if (value !=  _activeLabel)
                {
                    _activeLabel = value;
                    RaisePropertyChanged(() => ActiveLabel);
                }
            }
        }
        private string _inactiveLabel;
        [DataMember]
        public string InactiveLabel
        {
            get
            {
                return _inactiveLabel;
            }
            set
            {
                if(value != _inactiveLabel)
                {
                    _inactiveLabel = value; 
                    RaisePropertyChanged(() => InactiveLabel);
                }
            }
        }
        /// <summary>
        /// Alarm's trigger condition.
        /// An alarm can be trigered in two different ways:
        /// - alarm is triggered when a variable value exceed a threshold.
        /// - COM command trigger: a command can be sent and alarm is triggered if the command status is set to 
        ///                        an error status (not successfull)
        /// </summary>
        [DataMember]
        public AlarmConfigurationTrigger AlarmConfigurationTrigger { get; set; }

        private EventTriggerType _eventTrigger;
        /// <summary>
        /// How events are triggered
        /// </summary>
        [DataMember]
        public EventTriggerType EventTrigger
        {
            get { return _eventTrigger; }
            set { if (value != _eventTrigger) { _eventTrigger= value; RaisePropertyChanged(() => EventTrigger); } }
        }

        public override object Copy()
        {
            return new Alarm(this);
        }

        /// <summary>
        /// Defaults EventTrigger to All before reading, so data without it still triggers on all events.
        /// </summary>
        [OnDeserializing()]
        private void OnDeserializingAlarm(StreamingContext context)
        {
            _eventTrigger = EventTriggerType.All;
        }

        /// <summary>
        /// Runs the base fix-ups.
        /// </summary>
        [OnDeserialized()]
        internal new void OnDeserialized(StreamingContext context)
        {
            base.OnDeserialized(context);
        }
    }
}
