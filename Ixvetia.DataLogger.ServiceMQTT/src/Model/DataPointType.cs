using System;
using System.Runtime.Serialization;

namespace Ixvetia.DataLogger.ServiceMQTT.Model
{
    /// <summary>
    /// Type de donnée provenant de l'appareil.
    /// </summary>
    [DataContract]
    public enum DataPointType
    {
        /// <summary>
        /// Numeric values are fixed explicitly; they must stay in step with DataPublicationType.
        /// </summary>
        None = 0, Measure = 1, Index = 2, State = 3, Alarm = 4, LoadCurve = 5
    }
}
