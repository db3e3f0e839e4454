/*
 * Contract for an MQTT client that publishes typed payloads, subscribes and unsubscribes topics,
 * and exposes incoming messages as an observable stream.
 */
using System;

namespace Ixvetia.Framework.MQTT
{
    public interface IMQTTClient
    {
        String ClientId { get; }

        IObservable<PublishEventArgs> OnMessage { get; }

        UInt16 Publish<T>(String topic, T message);

        UInt16 Publish<T>(String topic, T payload, QoSLevel qosLevel, Boolean retain);

        UInt16 Subscribe(String topics, QoSLevel qosLevels);

        UInt16 Unsubscribe(String topic);
    }
}
