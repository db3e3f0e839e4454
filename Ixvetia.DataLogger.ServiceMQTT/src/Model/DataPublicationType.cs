using System;
using System.Runtime.Serialization;

namespace Ixvetia.DataLogger.ServiceMQTT.Model
{
    /// <summary>
    /// Type de donnée provenant de l'appareil.
    /// </summary>
    [DataContract]
    public enum DataPublicationType
    {
        /// <summary>
        /// Same values as DataPointType, so the two can be cast to each other.
        /// </summary>
        None = 0, Measure = 1, Index = 2, State = 3, Alarm = 4, LoadCurve = 5
    }
}
