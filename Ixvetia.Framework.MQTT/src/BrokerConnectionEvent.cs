/*
 * Names the connection states that MQTTClient pushes through its OnBrokerEvent stream.
 */
using System;

namespace Ixvetia.Framework.MQTT
{
    public enum BrokerConnectionEvent : System.Int32
    {
        Initialize,
        Connect,
        Close,
        Offline,
        Error,
        Reconnect
    }
}
