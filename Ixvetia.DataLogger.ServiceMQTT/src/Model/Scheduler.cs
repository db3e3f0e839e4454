/*
 * Pairs a job with the trigger that runs it; the base Trigger only carries an active flag, which
 * CronTrigger extends with an expression.
 */
using System.Runtime.Serialization;

namespace Ixvetia.DataLogger.ServiceMQTT.Model
{
    [DataContract]
    public class Scheduler
    {
        public Scheduler()
        {
        }
        
        [DataMember]
        public Job Job { get; set; }

        [DataMember]
        public Trigger Trigger { get; set; }
    }

    [DataContract]
    public class Trigger
    {        
        [DataMember]
        public bool IsActive { get; set; }
    }
}
