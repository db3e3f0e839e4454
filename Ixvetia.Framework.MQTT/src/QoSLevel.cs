using uPLibrary.Networking.M2Mqtt.Messages;

namespace Ixvetia.Framework.MQTT
{
    /// <summary>
    /// Members reuse M2Mqtt's constants, so a value casts directly to the library's QoS byte.
    /// </summary>
    public enum QoSLevel
    {  //
        //     At most once (0) Quality Of Service level
        AtMostOnce = MqttMsgBase.QOS_LEVEL_AT_MOST_ONCE,  // 0x00,
        //
        //     At least once (1) Quality Of Service level
        AtLeastOnce = MqttMsgBase.QOS_LEVEL_AT_LEAST_ONCE, // 0x01,
        //
        //     Exactly once (2) Quality Of Service level
        ExactlyOnce = MqttMsgBase.QOS_LEVEL_EXACTLY_ONCE, // 0x02
    }
}
