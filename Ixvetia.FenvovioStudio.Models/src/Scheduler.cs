namespace Ixvetia.FenvovioStudio.Models
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    ///     Represents a scheduler action.
    /// </summary>
    /// <remarks>
    ///     For the moment the scheduler is used for:
    ///     - Create a new data file from a Remote Server.
    ///     - Create a new data file from a Log file.
    /// </remarks>
    [DataContract]
    public class Scheduler : BaseModel
    {
        /// <summary>
        ///     The tasks collection process by the scheduler
        /// </summary>
        private List<Task> tasks;

        /// <summary>
        ///     The trigger of all tasks.
        /// </summary>
        private Trigger trigger;

        /// <summary>
        ///     Initializes a new instance of the <see cref="Scheduler" /> class.
        /// </summary>
        public Scheduler()
        {
            // A new scheduler has no tasks and a cron trigger with no expression.
            this.Tasks = new List<Task>();
            this.Trigger = new TriggerCron();
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="Scheduler" /> class.
        /// </summary>
        /// <param name="model">
        ///     The model that provides all properties' value.
        /// </param>
        public Scheduler(Scheduler model) : base(model)
        {
            // Cast throws if any Task.Copy returns an object that is not a Task.
            this.Tasks = model.Tasks.Select(item => item.Copy()).Cast<Task>().ToList();
            // The source Trigger must not be null here, or this line throws.
            this.Trigger = model.Trigger.Copy() as Trigger;
        }

        #region PROPERTIES

        /// <summary>
        ///     Gets or sets the tasks collection process by the scheduler.
        /// </summary>
        [DataMember]
        public List<Task> Tasks
        {
            get
            {
                return this.tasks;
            }

            set
            {
                this.tasks = value;
            }
        }

        /// <summary>
        ///     Gets or sets a value of the trigger at the root.
        /// </summary>
        [DataMember]
        public Trigger Trigger
        {
            get
            {
                return this.trigger;
            }

            set
            {
                this.trigger = value;
            }
        }

        /// <summary>
        ///     The copy of the instance
        /// </summary>
        /// <returns>
        ///     The copy of the instance
        /// </returns>
        public override object Copy()
        {
            return new Scheduler(this);
        }

        #endregion

        #region "CheckForNull separation of model and ATI" 
        /// <summary>
        ///     The callback execute after deserializing of the object.
        /// </summary>
        /// <param name="context">
        ///     The context of the serialization.
        /// </param>
        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            // Data that lacks Tasks or Trigger deserializes them as null; here they are replaced
            // by an empty list and a default cron trigger.
            if (Tasks == null)
            {
                Tasks = new List<Task>();
            }

            if (this.Trigger == null)
            {
                this.Trigger = new TriggerCron();
            }
        }

        /// <summary>
        /// Runs the same null repair after serializing, so the object is again in a usable state
        /// once it has been written.
        /// </summary>
        [OnSerialized]
        internal void OnSerialized(StreamingContext context)
        {
            this.OnDeserialized(context);
        }
    }

    #endregion
}
