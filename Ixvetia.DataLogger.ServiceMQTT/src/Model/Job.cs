/*
 * Base scheduled job contract whose Name defaults to the runtime type name, e.g. AlarmReportJob.
 */
using System.Runtime.Serialization;

namespace Ixvetia.DataLogger.ServiceMQTT.Model
{
    [DataContract]
    public class Job
    {
        public virtual string Name
        {
            get
            {
                return GetType().Name;
            }
        }
    }
}
