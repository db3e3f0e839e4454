/*
 * Holds a task's activation flag, occurrence counters and wait times in a serializable form,
 * together with a text label for the task.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Dto
{
    [DataContract]
    public class TaskStatisticDto : BaseDto
    {
        public TaskStatisticDto()
        {
        }

        [DataMember]
        public bool IsActivated { get; set; }

        [DataMember]
        public int TaskAgainInTreatmentOccurency { get; set; }
        [DataMember]
        public int NbOccurency { get; set; }
        /// <summary>
        /// TimeSpan values print in the constant format, so one and a half seconds shows as
        /// 00:00:01.5000000.
        /// </summary>
        [DataMember]
        public TimeSpan LastTimeWaitedForCompleteExecution { get; set; }
        [DataMember]
        public TimeSpan MaxTimeWaitedForCompleteExecution { get; set; }
        [DataMember]
        public TimeSpan MinTimeWaitedForCompleteExecution { get; set; }
        [DataMember]
        public TimeSpan AvgTimeWaitedForCompleteExecution { get; set; }
        [DataMember]
        public string TaskInfo { get; set; }


        public override string ToString()
        {
            // The flag is followed by no separator, so the text runs on as
            // StatistiqueIsActivated::TrueTaskInfo=... The \n moves the figures onto a second
            // line. The average is printed before the maximum and minimum, and
            // TaskAgainInTreatmentOccurency is not printed.
            return string.Format(
                "StatistiqueIsActivated::{0}" +
                "TaskInfo={1} " +
                "\nStatisticInfo => " +
                "NbOccurency={2}" +
                "::LastTimeWaitedForCompleteExecution={3}" +
                "::AvgTimeWaitedForCompleteExecution={4}" +
                "::MaxTimeWaitedForCompleteExecution={5}" +
                "::MinTimeWaitedForCompleteExecution={6}"
                , this.IsActivated, this.TaskInfo, this.NbOccurency, this.LastTimeWaitedForCompleteExecution, this.AvgTimeWaitedForCompleteExecution, this.MaxTimeWaitedForCompleteExecution, this.MinTimeWaitedForCompleteExecution);
        }
    }
}
