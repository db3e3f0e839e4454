using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Rennetix.ScheduleWCFSidesItf
{
    /// <summary>
    /// generic Task
    /// It is used to do action if the trigger (time) is matching one action. 
    /// </summary>
    [DataContract]
    public abstract class TaskBase
    {
        private TaskStatistic m_TaskStats;

        public event EventHandler TaskExecuted;

        #region Params

        [DataMember]
        public ActionConfig Action{ get; set; }
        [XmlIgnore]
        public ActionCode ActionCode { get; set; }

        /// <summary>
        /// Next time the task should be execute
        /// </summary>
        [DataMember]
        public Trigger Condition { get; set; }

        /// <summary>
        /// Last time the condition of the task has been checked and the execution was successful 
        /// </summary>
        [DataMember]
        public DateTime LastExecutionOk { get; set; }

        #endregion

        [DataMember] 
        public ulong Id {get;set;}

        [XmlIgnore]
        public TaskStatistic TaskStats
        {
            get { return m_TaskStats; }
            set { m_TaskStats = value; }
        }

        /// <summary>
        ///  Constructor to easy serialize
        /// </summary>
        public TaskBase()
        {
            // Every task gets its own statistics object, bound to this instance.
            m_TaskStats = new TaskStatistic(this);
        }

        protected TaskBase(ulong id, ActionConfig config) : this()
        {            
            this.Action = config;            
            this.Id = id;                     
        }

        #region Methods

        public abstract void Update(Trigger condition);

        /// <summary>
        /// Method trigger when the NextExecutionTimer is expired
        /// </summary>
        /// <param name="param"> not use </param>
        protected virtual void NextExecutionTimerExpired(object param)
        {
            // Timer expiry and Start both open a statistics period. Another open before the period
            // ends counts as overlapping work.
            this.m_TaskStats.StartStatisticPeriod();
        }

        /// <summary>
        /// Can be override if specific behaviors must be added to the event notification
        /// </summary>
        protected virtual void NotifyTaskExecutedEvent()
        {
            // The period is closed before subscribers run, so they see statistics that are already
            // updated.
            this.m_TaskStats.EndStatisticPeriod();

            if (TaskExecuted != null) {
                TaskExecuted(this, null);
            }
        }

        /// <summary>  
        /// Method to Start to calculate when the task must be executed
        /// </summary>
        public virtual void Start()
        {
            this.m_TaskStats.StartStatisticPeriod();
        }

        /// <summary>  
        /// Method to Stop to calculate when the task must be executed
        /// </summary>
        public virtual void Stop()
        {
            this.m_TaskStats.EndStatisticPeriod();
        }

        #endregion Methods
    }
}
