/*
 * Abstract alarm configuration element adding the IsStateActive and RaiseAlarmOnStateActivation
 * flags to IServerItConfEltAlarms.
 */
using System;
using System.Xml.Serialization;

namespace Rennetix.ServerItExchange  
{
    [Serializable]
    public abstract class IServerItConfEltSoftStateAlarms : IServerItConfEltAlarms
    {
        public abstract bool IsStateActive { get; set; }

        public abstract bool RaiseAlarmOnStateActivation { get; set; }
    }
}
