/*
 * Alarm details for a product temperature alarm, carrying one temperature value as given, with no
 * conversion or range check.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSystemProductTemperatureSpecificData : CSpecificDataLogBase
    {
        public CSystemProductTemperatureSpecificData(double temperature)
        {
            this.Temperature = temperature;
        }

        [DataMember]
        public double Temperature { get; set; }
    }
}
