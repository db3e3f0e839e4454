/*
 * A job that carries a list of report recipients, starting as an empty list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.DataLogger.ServiceMQTT.Model
{
    [DataContract]
    public class AlarmReportJob : Job
    {
        public AlarmReportJob()
        {
            this.Recipients = new List<string>();
        }

        [DataMember]
        public List<string> Recipients { get; set; }
    }
}
