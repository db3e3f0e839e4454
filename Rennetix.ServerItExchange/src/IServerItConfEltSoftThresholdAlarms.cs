using System;
using System.Linq;
using System.Xml.Serialization;


namespace Rennetix.ServerItExchange
{
    /// <summary>
    /// Alarms element base class
    /// </summary>
    [Serializable()]
    public abstract class IServerItConfEltSoftThresholdAlarms : IServerItConfEltAlarms
    {
        /// <summary>
        /// Use to compute hysteresis. Value is a percentage. (between 0 and 100)
        /// Example: Threshold = 100. Hysteresis = 10%. Alarm is computed from 100 to 110, and reset from 90 to 100.
        /// </summary>
        public abstract Double Hysteresis { get; set; }
        
        /// <summary>
        /// Reference value. An alarm is set past it plus the hysteresis band and reset below it
        /// minus the band.
        /// </summary>
        public abstract Double ThresholdValue { get; set; }

        public abstract ThresholdComparatorMode ActivationMode { get; set; }

    }
}
