/*
 * Alarm details for slaves not responding, holding the count of slaves on error as given,
 * including zero or negative values.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSystemSlaveNotRespondingSpecificData : CSpecificDataLogBase
    {
        public CSystemSlaveNotRespondingSpecificData(int numberOfSlaveOnError)
        {
            this.NumberOfSlavesOnError = numberOfSlaveOnError;
        }

        [DataMember]
        public int NumberOfSlavesOnError { get; set; }
    }
}
