/*
 * Carries the measuring points configured on a device over MQTT. It is a Payload naming the
 * device, plus the list of CMeasuringPoint entries, which stays null until it is assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.RemoteReading.MQTT.Message;
using Rennetix.Services.Service.Cfg;

namespace Ixvetia.RemoteReading.ServiceMQTT.Model
{
    /// <summary>
    /// The measuring points configured on a device.
    /// </summary>
    [DataContract]
    public class PayloadMeasuringPointConfiguration : Payload
    {
        public PayloadMeasuringPointConfiguration()
        {
        }

        public PayloadMeasuringPointConfiguration(string deviceId)
            : base(deviceId)
        {
        }

        [DataMember]
        public List<CMeasuringPoint> MeasuringPoints { get; set; }
    }
}
