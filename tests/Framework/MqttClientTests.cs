/*
 * Exercises MQTTClient against a live broker in two cases: a request answered on its reply topic,
 * and a reconnection after the broker drops a connection. Every topic sits under a base made
 * unique with a GUID, so repeated or parallel runs never see each other's messages. Results cross
 * from the clients' message streams to the test thread through TaskCompletionSource objects that
 * are waited on with a timeout. Each test disconnects its clients in a finally block.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using Ixvetia.Framework.MQTT;
using Xunit;

namespace Rennetix.Tests.Framework
{
    /// <summary>MQTTClient against the broker on 127.0.0.1:1883.</summary>
    public class MqttClientTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own base topic.
        /// </summary>
        private readonly string _base = "test/" + Guid.NewGuid().ToString("N");

        [Fact]
        public void ARequestIsAnsweredOnItsReplyTopic()
        {
            var responder = new MQTTClient();
            var requester = new MQTTClient();
            Assert.True(responder.Connect("test-responder-" + Guid.NewGuid()));
            Assert.True(requester.Connect("test-requester-" + Guid.NewGuid()));
            try
            {
                string request = _base + "/device/add";
                // The filter takes topics under the request path but leaves out reply topics,
                // which begin with the same path and would otherwise be answered again.
                responder.OnMessage.Where(m => m.Topic.StartsWith(request) && !m.Topic.Contains("/reply")).Subscribe(m =>
                {
                    var asked = m.MessageAs<RequestMessageMQTT>();
                    // The reply echoes the request key so the requester can match it. The prefixed
                    // payload shows that the responder did the work.
                    var response = new ResponseMessageMQTT(responder.ClientId, asked.Key) { Payload = "added " + asked.Payload };
                    // The reply topic is derived from the incoming topic, which carries the
                    // correlation segment, so the reply reaches only the requester that is
                    // listening under it.
                    responder.Publish(Topic.InsertReply(m.Topic), response);
                });
                responder.Subscribe(Topic.AddSingleLevel(request), QoSLevel.AtLeastOnce);

                // TrySetResult ignores a second delivery, which AtLeastOnce allows, instead of
                // throwing.
                var reply = new TaskCompletionSource<ResponseMessageMQTT>();
                requester.OnMessage.Where(m => m.Topic.StartsWith(request + "/reply/"))
                         .Subscribe(m => reply.TrySetResult(m.MessageAs<ResponseMessageMQTT>()));
                // The requester subscribes before it publishes, so the reply cannot arrive before
                // the subscription exists.
                requester.Subscribe(Topic.AddRetryAndSingleLevel(request), QoSLevel.AtLeastOnce);

                // The key k-42 is the value the reply must carry back.
                requester.Publish(Topic.AddCorrelationId(request), new RequestMessageMQTT { Key = "k-42", Sender = requester.ClientId, Payload = "meter-1" }, QoSLevel.AtLeastOnce, false);

                Assert.True(reply.Task.Wait(Wait), "no reply");
                Assert.Equal("k-42", reply.Task.Result.Key);
                Assert.Equal(responder.ClientId, reply.Task.Result.Sender);
                Assert.True(reply.Task.Result.Result.Success);
                Assert.Equal("added meter-1", reply.Task.Result.Payload);
            }
            finally
            {
                responder.Disconnect();
                requester.Disconnect();
            }
        }

        [Fact]
        public void AClientThatLostItsConnectionReconnectsAndKeepsItsSubscriptions()
        {
            // The fixed client id is shared on purpose with the intruder below.
            string clientId = "test-takeover-" + Guid.NewGuid();
            string topic = _base + "/state";
            var listener = new MQTTClient();
            var publisher = new MQTTClient();
            Assert.True(listener.Connect(clientId));
            Assert.True(publisher.Connect("test-publisher-" + Guid.NewGuid()));
            try
            {
                var received = new TaskCompletionSource<string>();
                listener.OnMessage.Where(m => m.Topic == topic).Subscribe(m => received.TrySetResult(m.MessageAs<string>()));
                listener.Subscribe(topic, QoSLevel.AtMostOnce);
                // SkipWhile waits for a Close and FirstAsync then takes the next Connect, so a
                // Connect seen before the drop does not count. The task is created before the
                // intruder connects so that neither event is missed.
                var reconnected = listener.OnBrokerEvent.SkipWhile(e => e != BrokerConnectionEvent.Close)
                                          .FirstAsync(e => e == BrokerConnectionEvent.Connect).ToTask();

                // A second client with the same id makes the broker drop the first connection.
                var intruder = new MQTTClient();
                Assert.True(intruder.Connect(clientId));
                // The intruder leaves at once so the listener can take the id back.
                intruder.Disconnect();

                // Thirty seconds allow for the client's reconnection delay.
                Assert.True(reconnected.Wait(TimeSpan.FromSeconds(30)), "no reconnection");
                // Publishing only after the reconnection proves that the subscription was
                // restored, not merely kept from before the drop.
                publisher.Publish(topic, "on");
                Assert.True(received.Task.Wait(Wait), "subscription lost on reconnection");
                Assert.Equal("on", received.Task.Result);
            }
            finally
            {
                listener.Disconnect();
                publisher.Disconnect();
            }
        }
    }
}
