/*
 * Names one consumer of a data point and how often it polls.
 */
using System.Runtime.Serialization;

namespace Ixvetia.DataLogger.ServiceMQTT.Model
{
    [DataContract]
    public class RecipiantConfiguration
    {
        public RecipiantConfiguration()
        {
        }

        [DataMember]
        public RecipiantsFlags Recipiant { get; set; }
        /// <summary>
        /// Seconds, as DataMapper reads it with TimeSpan.FromSeconds.
        /// </summary>
        [DataMember]
        public int Polling { get; set; }
    }
}
