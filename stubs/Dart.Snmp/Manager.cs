// Stand-in for the Dart.Snmp library: the SNMP manager. Manager receives traps and informs on UDP
// port 162 (informs are acknowledged); ManagerSlave sends get/set requests to an agent and waits
// for the matching response, a wait past Socket.ReceiveTimeout ending in a SocketException.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Dart.Snmp
{
    public delegate void MessageReceivedHandler(Manager manager, MessageBase message, object state);

    public class Manager
    {
        public const int TrapPort = 162;
        private Socket _socket;

        public Dictionary<System.Net.IPEndPoint, AuthoritativeEngine> AgentEngines { get; } = new Dictionary<System.Net.IPEndPoint, AuthoritativeEngine>();

        public Mib Mib { get; } = new Mib();

        /// <summary>Raised when listening cannot start, a datagram cannot be decoded or the handler throws.</summary>
        public event EventHandler<ErrorEventArgs> Error;

        /// <summary>Listens on every interface, handing each trap, notification and inform to the handler on a background thread.</summary>
        public void Start(MessageReceivedHandler handler, object state)
        {
            try
            {
                _socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                _socket.Bind(new System.Net.IPEndPoint(IPAddress.Any, TrapPort));
            }
            catch (SocketException e)
            {
                Error?.Invoke(this, new ErrorEventArgs(e));
                return;
            }
            new Thread(() => Listen(handler, state)) { IsBackground = true }.Start();
        }

        private void Listen(MessageReceivedHandler handler, object state)
        {
            var buffer = new byte[65536];
            while (true)
            {
                EndPoint from = new System.Net.IPEndPoint(IPAddress.Any, 0);
                int length;
                try
                {
                    length = _socket.ReceiveFrom(buffer, ref from);
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                catch (SocketException e)
                {
                    Error?.Invoke(this, new ErrorEventArgs(e));
                    continue;
                }
                try
                {
                    MessageBase message = MessageBase.Decode(buffer.Take(length).ToArray(), (System.Net.IPEndPoint)from);
                    if (message is InformMessage)
                    {
                        var ack = new ResponseMessage { Version = message.Version, Community = message.Community, RequestId = message.RequestId, Variables = message.Variables };
                        _socket.SendTo(ack.Encode(), from);
                    }
                    handler(this, message, state);
                }
                catch (Exception e)
                {
                    Error?.Invoke(this, new ErrorEventArgs(e));
                }
            }
        }
    }

    public class ManagerSlave
    {
        private static int _requestId = new Random().Next(1, 1 << 30);

        public ManagerSlave(Manager manager)
        {
            Manager = manager;
            Socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp) { ReceiveTimeout = 5000 };
            Socket.Bind(new System.Net.IPEndPoint(IPAddress.Any, 0));
        }

        public Manager Manager { get; }

        public Socket Socket { get; }

        public ResponseMessage GetResponse(RequestMessage request, System.Net.IPEndPoint agent)
        {
            request.RequestId = Interlocked.Increment(ref _requestId);
            byte[] data = request.Encode();
            lock (Socket)
            {
                Socket.SendTo(data, agent);
                var buffer = new byte[65536];
                while (true)
                {
                    EndPoint from = new System.Net.IPEndPoint(IPAddress.Any, 0);
                    int length = Socket.ReceiveFrom(buffer, ref from);
                    // Late replies to earlier requests and anything undecodable are skipped.
                    MessageBase reply;
                    try
                    {
                        reply = MessageBase.Decode(buffer.Take(length).ToArray(), (System.Net.IPEndPoint)from);
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    if (reply is ResponseMessage response && response.RequestId == request.RequestId)
                        return response;
                }
            }
        }
    }

    /// <summary>An agent address given as text (address or host name) and port.</summary>
    public class IPEndPoint : System.Net.IPEndPoint
    {
        public IPEndPoint(string host, int port)
            : base(IPAddress.TryParse(host, out IPAddress address) ? address : Dns.GetHostAddresses(host).First(a => a.AddressFamily == AddressFamily.InterNetwork), port)
        {
        }
    }

    public class ErrorEventArgs : EventArgs
    {
        private readonly Exception _exception;

        public ErrorEventArgs(Exception exception)
        {
            _exception = exception;
        }

        public Exception GetException() => _exception;
    }
}
