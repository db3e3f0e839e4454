using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Rennetix.ScheduleWCFSidesItf
{
    /// <summary>
    /// object to memorize statistics (globals and instants) from the task execution
    /// </summary>
    [DataContract]
    public class TaskStatistic
    {
        [DataMember]
        public bool IsActivated
        {
            get { return m_IsActivated; }
            // Setting true resets all counters, even when the value was already true.
            set { if (true == value) { ResetStats(); } m_IsActivated = value; }
        }

        /// <summary>
        /// number of task instances launched new but in treatment with an old one
        /// </summary>
        [DataMember]
        public int TaskAgainInTreatmentOccurency { get; set; }

        /// <summary>
        /// number of loop execution of a task
        /// </summary>
        [DataMember] 
        public int NbOccurency { get; set; }

        /// <summary>
        /// timespan in milliseconds between the time the timer said to launch the task and the time the task
        /// was really executed(sadly, clock is no perfect, so for each instance of this suite (launch/true execution)
        /// we have a delta
        /// </summary>
        [DataMember] 
        public TimeSpan LastTimeWaitedForCompleteExecution { get; set; }

        /// <summary>
        /// max delta
        /// </summary>
        [DataMember] 
        public TimeSpan MaxTimeWaitedForCompleteExecution { get; set; }

        /// <summary>
        /// min delta
        /// </summary>
        [DataMember] 
        public TimeSpan MinTimeWaitedForCompleteExecution { get; set; }

        /// <summary>
        /// avg delta (read after IsActivated, whose setting to true resets it)
        /// </summary>
        [DataMember(Order = 1)] 
        public TimeSpan AvgTimeWaitedForCompleteExecution { get; set; }

        /// <summary>
        /// static information about this task
        /// </summary>
        [DataMember]
        public string TaskInfo
        {
            get { return m_TaskInfo; }
            set { m_TaskInfo = value; }
        }

        #region ATTRIBUTES

        private TaskBase m_Task;
        private DateTime m_StartOfLaunch = DateTime.MinValue;
        private DateTime m_StartOfExecution = DateTime.MinValue;
        private DateTime m_StartOfEnd = DateTime.MinValue;
        private string m_TaskInfo;

        private bool m_IsActivated;
        private bool m_IsInitialized;

        #endregion ATTRIBUTES

        public TaskStatistic(TaskBase t)
        {
            this.m_Task = t;
            this.IsActivated = false;
        }

        public void ResetStats()
        {
            this.NbOccurency = 0;
            this.TaskAgainInTreatmentOccurency = 0;

            // MinValue and MaxValue are sentinels, so the first measurement replaces both Max and
            // Min.
            this.LastTimeWaitedForCompleteExecution = TimeSpan.MinValue;
            this.MaxTimeWaitedForCompleteExecution = TimeSpan.MinValue;
            this.MinTimeWaitedForCompleteExecution = TimeSpan.MaxValue;
            this.AvgTimeWaitedForCompleteExecution = TimeSpan.FromSeconds(0);

            m_IsInitialized = false;
        }


        public void StartStatisticPeriod()
        {
            // Opens a period only when none is open. A second open while one is running increments
            // TaskAgainInTreatmentOccurency, and when statistics are inactive the state is just
            // cleared.
            if(IsActivated && !m_IsInitialized)
            {
                m_IsInitialized = true;
                m_StartOfLaunch = DateTime.Now;
                m_StartOfExecution = DateTime.MinValue;
                m_StartOfEnd = DateTime.MinValue;

                if (null == m_TaskInfo) 
                {
                    InitTaskInfo();
                }
            }
            else
            {
                if (IsActivated && m_IsInitialized)
                {
                    this.TaskAgainInTreatmentOccurency++;
                }
                else
                {
                    m_IsInitialized = false;
                }
            }
        }

        public void EndStatisticPeriod()
        {
            if (m_IsInitialized)
            {
                m_StartOfEnd = DateTime.Now;
                // The recorded value runs from the period start to completion.
                this.LastTimeWaitedForCompleteExecution = m_StartOfEnd - m_StartOfLaunch;

                if (this.MaxTimeWaitedForCompleteExecution < this.LastTimeWaitedForCompleteExecution)
                {
                    this.MaxTimeWaitedForCompleteExecution = this.LastTimeWaitedForCompleteExecution;
                }

                if (this.MinTimeWaitedForCompleteExecution > this.LastTimeWaitedForCompleteExecution)
                {
                    this.MinTimeWaitedForCompleteExecution = this.LastTimeWaitedForCompleteExecution;
                }

                if (0 == this.NbOccurency)
                {
                    this.AvgTimeWaitedForCompleteExecution = this.LastTimeWaitedForCompleteExecution;
                    this.NbOccurency++;
                }
                else
                {
                    // Running average in whole milliseconds, truncated by the int cast. Example:
                    // avg 100 ms over 3 runs plus a new 200 ms run gives (300+200)/4 = 125 ms.
                    this.AvgTimeWaitedForCompleteExecution = new TimeSpan(0, 0, 0, 0,
                                                     (int)(this.AvgTimeWaitedForCompleteExecution.TotalMilliseconds * this.NbOccurency
                                                    + this.LastTimeWaitedForCompleteExecution.TotalMilliseconds)
                                                     / ++this.NbOccurency);
                }

                m_IsInitialized = false;
            }
        }

        private void InitTaskInfo()
        {
            // This needs Action and Condition to be set on the task; it runs on the first period,
            // not in the constructor.
            IList<string> subActions = this.m_Task.Action.GetListOfSubActions();
            this.m_TaskInfo = "List of tasks:\n";

            if (null != subActions)
            {
                foreach (string subActionTask in subActions)
                {
                    this.m_TaskInfo += subActionTask + "\n";
                }
            }

            this.m_TaskInfo += "Trigger info:\n" + this.m_Task.Condition.ToString();
        }
    }
}
