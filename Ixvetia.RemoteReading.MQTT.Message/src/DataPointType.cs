/*
 * Kinds of data point a schedule entry describes; None, value 0, is the default.
 */
using System;

namespace Ixvetia.RemoteReading.MQTT.Message
{
    public enum DataPointType
    {
        None,
        Measure,
        Index,
        State,
        Alarm,
        LoadCurve,
    };
}
