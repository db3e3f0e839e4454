using System;
using uPLibrary.Networking.M2Mqtt.Messages;

namespace Ixvetia.Framework.MQTT
{
    /// <summary>
    /// The publish message event args 
    /// </summary>
    public class PublishEventArgs
    {
        /// <summary>
        /// Properties are set only here, so an instance stays fixed once built.
        /// </summary>
        public PublishEventArgs(String topic,
                                Byte[] message,
                                Boolean dupFlag,
                                Byte qosLevel,
                                Boolean retain)
        {
            Topic = topic;
            // The payload is decoded as UTF-8 once. A null array throws ArgumentNullException, and
            // invalid byte sequences become replacement characters, so MessageAs only ever sees
            // text.
            Message = System.Text.Encoding.UTF8.GetString(message);
            DupFlag = dupFlag;
            QosLevel = qosLevel;
            Retain = retain;
        }

        /// <summary>
        /// QoS is kept as the raw byte from M2Mqtt rather than as a QoSLevel value.
        /// </summary>
        public PublishEventArgs(MqttMsgPublishEventArgs mqttEvent) : this(mqttEvent.Topic,
                                                                         mqttEvent.Message,
                                                                         mqttEvent.DupFlag,
                                                                         mqttEvent.QosLevel,
                                                                         mqttEvent.Retain) { }


        /// <summary>
        /// Indicates whether the message is a duplicate
        /// </summary>
        public Boolean DupFlag { get; private set; }

        /// <summary>
        /// The publish message
        /// </summary>
        public String Message { get; private set; }

        /// <summary>
        /// Quality Of Service level
        /// </summary>
        public Byte QosLevel { get; private set; }

        /// <summary>
        /// Indicates whether the message has to be retained
        /// </summary>
        public Boolean Retain { get; private set; }

        /// <summary>
        /// The topic 
        /// </summary>
        public String Topic { get; private set; }

        /// <summary>
        /// Interpret the Message as T
        /// </summary>
        public T MessageAs<T>() => JsonSerializer.DeserializeObject<T>(Message);
    }
}
