// Stand-in for the M2Mqtt library (not served): an MQTT 3.1.1 client over TCP port 1883 with the
// members Ixvetia.Framework.MQTT calls. Connect waits for the CONNACK and returns its code;
// Subscribe and Unsubscribe wait for their acknowledgement; PUBLISH of QoS 0, 1 and 2 is sent and
// received (acknowledged as the protocol asks, without resending). Received messages are raised in
// order on one dispatch thread. While not connected, Publish, Subscribe and Unsubscribe send
// nothing and return 0. ConnectionClosed is raised when the broker drops the connection, not
// after Disconnect.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using uPLibrary.Networking.M2Mqtt.Messages;

namespace uPLibrary.Networking.M2Mqtt
{
    public class MqttClient
    {
        private const int BrokerPort = 1883;
        private const ushort KeepAliveSeconds = 60;
        private static readonly TimeSpan ReplyTimeout = TimeSpan.FromSeconds(10);

        private readonly string _host;
        private readonly object _writeLock = new object();
        private readonly ConcurrentDictionary<ushort, ManualResetEventSlim> _pending = new ConcurrentDictionary<ushort, ManualResetEventSlim>();
        private TcpClient _tcp;
        private Stream _stream;
        private Timer _pingTimer;
        private int _lastId;

        public event EventHandler<MqttMsgPublishEventArgs> MqttMsgPublishReceived;
        public event EventHandler ConnectionClosed;

        public MqttClient(string brokerHostName)
        {
            _host = brokerHostName;
        }

        public bool IsConnected { get; private set; }

        public byte Connect(string clientId, string username, string password)
        {
            var tcp = new TcpClient();
            // Connection errors come out as the socket's own exception, whereas M2Mqtt wraps them
            // in MqttConnectionException.
            tcp.Connect(_host, BrokerPort);
            var stream = tcp.GetStream();

            var body = new List<byte>();
            body.AddRange(EncodeString("MQTT"));
            body.Add(4); // protocol level 3.1.1
            body.Add((byte)(0x02 | (username != null ? 0x80 : 0) | (password != null ? 0x40 : 0))); // clean session
            body.Add(KeepAliveSeconds >> 8);
            body.Add(KeepAliveSeconds & 0xFF);
            body.AddRange(EncodeString(clientId));
            if (username != null) body.AddRange(EncodeString(username));
            if (password != null) body.AddRange(EncodeString(password));
            var packet = Packet(0x10, body.ToArray());
            stream.Write(packet, 0, packet.Length);

            stream.ReadTimeout = (int)ReplyTimeout.TotalMilliseconds;
            byte type;
            byte[] connack;
            try
            {
                connack = ReadPacket(stream, out type);
            }
            catch (Exception)
            {
                tcp.Close();
                throw;
            }
            stream.ReadTimeout = Timeout.Infinite;
            byte code = (type >> 4 == 2 && connack.Length >= 2) ? connack[1] : (byte)0xFF;
            if (code != 0)
            {
                tcp.Close();
                return code;
            }

            lock (_writeLock)
            {
                _tcp = tcp;
                _stream = stream;
                IsConnected = true;
            }
            var inbox = new BlockingCollection<MqttMsgPublishEventArgs>();
            new Thread(() => Dispatch(inbox)) { IsBackground = true, Name = "MQTT dispatch " + clientId }.Start();
            new Thread(() => Receive(tcp, stream, inbox)) { IsBackground = true, Name = "MQTT receive " + clientId }.Start();
            // A PINGREQ goes out every 30 s (60 × 500 ms), and PINGRESP is never checked. M2Mqtt
            // closes the connection when a ping gets no reply, but here a silent broker is only
            // noticed when a read or write fails.
            _pingTimer = new Timer(_ => Send(new byte[] { 0xC0, 0x00 }), null, KeepAliveSeconds * 500, KeepAliveSeconds * 500);
            return code;
        }

        public ushort Publish(string topic, byte[] message)
        {
            return Publish(topic, message, MqttMsgBase.QOS_LEVEL_AT_MOST_ONCE, false);
        }

        public ushort Publish(string topic, byte[] message, byte qosLevel, bool retain)
        {
            if (!IsConnected) return 0;
            ushort id = NextId();
            var body = new List<byte>(EncodeString(topic));
            if (qosLevel > 0)
            {
                body.Add((byte)(id >> 8));
                body.Add((byte)id);
            }
            body.AddRange(message);
            return Send(Packet((byte)(0x30 | (qosLevel << 1) | (retain ? 1 : 0)), body.ToArray())) ? id : (ushort)0;
        }

        public ushort Subscribe(string[] topics, byte[] qosLevels)
        {
            var body = new List<byte>();
            for (int i = 0; i < topics.Length; i++)
            {
                body.AddRange(EncodeString(topics[i]));
                body.Add(qosLevels[i]);
            }
            // Unlike M2Mqtt, no MqttMsgSubscribed event follows the SUBACK, and the granted QoS
            // levels are not read. The id is returned even when no SUBACK arrives within ten
            // seconds.
            return SendAndWait(0x82, body);
        }

        public ushort Unsubscribe(string[] topics)
        {
            var body = new List<byte>();
            foreach (var topic in topics)
            {
                body.AddRange(EncodeString(topic));
            }
            // Unlike M2Mqtt, no MqttMsgUnsubscribed event is raised. A missing UNSUBACK still
            // returns the id after the ten second wait.
            return SendAndWait(0xA2, body);
        }

        public void Disconnect()
        {
            Send(new byte[] { 0xE0, 0x00 });
            Close(_tcp);
        }

        private ushort SendAndWait(byte header, List<byte> payload)
        {
            if (!IsConnected) return 0;
            ushort id = NextId();
            payload.InsertRange(0, new[] { (byte)(id >> 8), (byte)id });
            using (var acknowledged = new ManualResetEventSlim())
            {
                _pending[id] = acknowledged;
                bool sent = Send(Packet(header, payload.ToArray()));
                if (sent) acknowledged.Wait(ReplyTimeout);
                _pending.TryRemove(id, out _);
                return sent ? id : (ushort)0;
            }
        }

        private void Receive(TcpClient tcp, Stream stream, BlockingCollection<MqttMsgPublishEventArgs> inbox)
        {
            try
            {
                while (true)
                {
                    byte header;
                    byte[] body = ReadPacket(stream, out header);
                    switch (header >> 4)
                    {
                        case 3: // PUBLISH
                            int topicLength = (body[0] << 8) | body[1];
                            string topic = Encoding.UTF8.GetString(body, 2, topicLength);
                            int offset = 2 + topicLength;
                            byte qos = (byte)((header >> 1) & 0x03);
                            if (qos > 0)
                            {
                                // PUBACK for QoS 1, PUBREC for QoS 2
                                Send(new byte[] { (byte)(qos == 1 ? 0x40 : 0x50), 0x02, body[offset], body[offset + 1] });
                                offset += 2;
                            }
                            var message = new byte[body.Length - offset];
                            Array.Copy(body, offset, message, 0, message.Length);
                            // A QoS 2 message is raised as soon as the PUBREC is sent, not after
                            // the broker's PUBREL as in M2Mqtt. A resent duplicate is therefore
                            // raised again.
                            inbox.Add(new MqttMsgPublishEventArgs(topic, message, (header & 0x08) != 0, qos, (header & 0x01) != 0));
                            break;
                        case 5: // PUBREC -> PUBREL
                            Send(new byte[] { 0x62, 0x02, body[0], body[1] });
                            break;
                        case 6: // PUBREL -> PUBCOMP
                            Send(new byte[] { 0x70, 0x02, body[0], body[1] });
                            break;
                        case 9: // SUBACK
                        case 11: // UNSUBACK
                            ManualResetEventSlim waiting;
                            if (_pending.TryGetValue((ushort)((body[0] << 8) | body[1]), out waiting)) waiting.Set();
                            break;
                    }
                }
            }
            catch (Exception)
            {
                inbox.CompleteAdding();
                if (Close(tcp)) ConnectionClosed?.Invoke(this, EventArgs.Empty);
            }
        }

        private void Dispatch(BlockingCollection<MqttMsgPublishEventArgs> inbox)
        {
            foreach (var message in inbox.GetConsumingEnumerable())
            {
                try
                {
                    MqttMsgPublishReceived?.Invoke(this, message);
                }
                catch (Exception ex)
                {
                    Trace.TraceError("MQTT message handler failed on '{0}': {1}", message.Topic, ex);
                }
            }
        }

        private bool Send(byte[] packet)
        {
            lock (_writeLock)
            {
                if (!IsConnected) return false;
                try
                {
                    _stream.Write(packet, 0, packet.Length);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>Closes the given connection if it is the current one; true when it was.</summary>
        private bool Close(TcpClient tcp)
        {
            lock (_writeLock)
            {
                if (tcp == null || tcp != _tcp || !IsConnected) return false;
                IsConnected = false;
                _pingTimer?.Dispose();
                tcp.Close();
                return true;
            }
        }

        private ushort NextId()
        {
            int id = Interlocked.Increment(ref _lastId) % 65535;
            return (ushort)(id + 1);
        }

        private static byte[] Packet(byte header, byte[] body)
        {
            var packet = new List<byte> { header };
            int length = body.Length;
            do
            {
                byte digit = (byte)(length % 128);
                length /= 128;
                packet.Add(length > 0 ? (byte)(digit | 0x80) : digit);
            } while (length > 0);
            packet.AddRange(body);
            return packet.ToArray();
        }

        private static byte[] EncodeString(string value)
        {
            byte[] text = Encoding.UTF8.GetBytes(value);
            var encoded = new byte[text.Length + 2];
            encoded[0] = (byte)(text.Length >> 8);
            encoded[1] = (byte)text.Length;
            Array.Copy(text, 0, encoded, 2, text.Length);
            return encoded;
        }

        private static byte[] ReadPacket(Stream stream, out byte header)
        {
            header = ReadExactly(stream, 1)[0];
            int length = 0, multiplier = 1;
            byte digit;
            do
            {
                digit = ReadExactly(stream, 1)[0];
                length += (digit & 0x7F) * multiplier;
                multiplier *= 128;
            } while ((digit & 0x80) != 0);
            return ReadExactly(stream, length);
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            var buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0) throw new EndOfStreamException("The broker closed the connection.");
                read += n;
            }
            return buffer;
        }
    }
}
