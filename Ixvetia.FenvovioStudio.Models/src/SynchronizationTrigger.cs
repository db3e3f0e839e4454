/*
 * Serializable synchronization trigger with a type, a date-time, a day string, two lists of flow
 * names and an optional retention delay. The copy constructor builds new flow lists, so a copy
 * does not share them with the model.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    /// <summary>
    /// This is the class describing the synchronization trigger
    /// </summary>
    [DataContract]
    public class SynchronizationTrigger : BaseModel
    {
        #region constant

        /// <summary>
        /// Built from eight hours of ticks counted from year 1, which gives 08:00 on
        /// DateTime.MinValue's date; only the time of day carries meaning.
        /// </summary>
        public static readonly DateTime PeriodicTriggerDefaultValue = new DateTime(TimeSpan.FromHours(8).Ticks);
        #endregion

        #region Constructor

        /// <summary>
        /// DateTime starts at MinValue and both flow lists start empty; TriggerType, Day and
        /// RetentionDelay keep their type defaults.
        /// </summary>
        public SynchronizationTrigger()
        {
            FlowsToMonitor = new List<string>();
            FlowsToTransfer = new List<string>();
            DateTime = DateTime.MinValue;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public SynchronizationTrigger(SynchronizationTrigger model)
            : base(model)
        {
            TriggerType = model.TriggerType;
            DateTime = model.DateTime;
            Day = model.Day;
            // New lists are built over the same strings; strings are immutable, so the copy is
            // still independent. A null source list throws.
            FlowsToMonitor = new List<String>(model.FlowsToMonitor);
            FlowsToTransfer = new List<String>(model.FlowsToTransfer);
            RetentionDelay = model.RetentionDelay;
        }

        #endregion

        #region DataMember

        [DataMember]
        public SynchronizationTriggerType TriggerType { get; set; }

        [DataMember]
        public DateTime DateTime { get; set; }

        [DataMember]
        public String Day { get; set; }

        [DataMember]
        public List<String> FlowsToMonitor { get; internal set; }

        [DataMember]
        public List<string> FlowsToTransfer { get; internal set; }

        /// <summary>
        /// Null means no retention delay has been set.
        /// </summary>
        [DataMember]
        public TimeSpan? RetentionDelay
        {
            get;
            set;
        }
        #endregion

        #region IModel members

        public override object Copy()
        {
            return new SynchronizationTrigger(this);
        }
        #endregion
    }
}
