/*
 * Contracts for scheduled data publication: a trigger given by a cron expression, and a job naming
 * its publication and aggregation types.
 */
using Ixvetia.EnergyServer.Model;
using System;
using System.Runtime.Serialization;

namespace Ixvetia.DataLogger.ServiceMQTT.Model
{
    [DataContract]
    public class CronTrigger : Trigger
    {
        [DataMember]
        public string Expression { get; set; }
    }

    [DataContract]
    public class DataPublicationJob : Job
    {
        /// <summary>
        /// For example DataPublicationJob_ followed by the DataPublication value's name.
        /// </summary>
        public override string Name
        {
            get
            {
                return String.Format("{0}_{1}", GetType().Name, this.DataPublication.ToString());
            }
        }

        [DataMember]
        public DataPublicationType DataPublication { get; set; }

        [DataMember]
        public DataAggregationType DataAggregation { get; set; }
    }
}
