// Device stand-in: an SNMP v1/v2c agent on 127.0.0.1 answering get and set for the object
// identifiers in Values, which a test or the command line fills. Gets take the read or the write
// community, sets only the write community; any other community gets no reply. An unknown
// identifier gives noSuchName in v1, noSuchObject (get) or notWritable (set) in v2c. Send hands a
// v1 trap, v2c trap or inform to a trap receiver.
// Run: mono SnmpAgent.exe <port> [<read community> [<write community>]] [<oid>=<type>:<value>]...
// with type s (string), i (integer), u (gauge), c (counter), C (counter64), t (time ticks),
// o (object identifier), a (IP address).
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Dart.Snmp;
using Dart.Snmp.SimpleType;

namespace Stubs
{
    public class SnmpAgent : IDisposable
    {
        private readonly Socket _socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

        public SnmpAgent(int port = 0)
        {
            _socket.Bind(new System.Net.IPEndPoint(IPAddress.Loopback, port));
        }

        public ConcurrentDictionary<string, TypeBase> Values { get; } = new ConcurrentDictionary<string, TypeBase>();
        public string ReadCommunity { get; set; } = "public";
        public string WriteCommunity { get; set; } = "private";
        public int Port => ((System.Net.IPEndPoint)_socket.LocalEndPoint).Port;

        public SnmpAgent Start()
        {
            new Thread(Listen) { IsBackground = true }.Start();
            return this;
        }

        public void Send(MessageBase trap, System.Net.IPEndPoint receiver) => _socket.SendTo(trap.Encode(), receiver);

        public void Dispose() => _socket.Close();

        public static void Main(string[] args)
        {
            var agent = new SnmpAgent(int.Parse(args[0]));
            string[] communities = args.Skip(1).Where(a => !a.Contains('=')).ToArray();
            agent.ReadCommunity = communities.ElementAtOrDefault(0) ?? agent.ReadCommunity;
            agent.WriteCommunity = communities.ElementAtOrDefault(1) ?? agent.WriteCommunity;
            foreach (string arg in args.Skip(1).Where(a => a.Contains('=')))
            {
                int eq = arg.IndexOf('=');
                agent.Values[arg.Substring(0, eq).Trim('.')] = Parse(arg[eq + 1], arg.Substring(eq + 3));
            }
            agent.Start();
            Console.WriteLine($"SNMP agent on 127.0.0.1:{agent.Port}, communities {agent.ReadCommunity}/{agent.WriteCommunity}");
            Thread.Sleep(Timeout.Infinite);
        }

        private static TypeBase Parse(char type, string text)
        {
            switch (type)
            {
                case 's': return new OctetString(text);
                case 'i': return new Integer(int.Parse(text));
                case 'u': return new Gauge32(uint.Parse(text));
                case 'c': return new Counter32(uint.Parse(text));
                case 'C': return new Counter64(ulong.Parse(text));
                case 't': return new TimeTicks(uint.Parse(text));
                case 'o': return new ObjectIdentifier(text);
                case 'a': return new Dart.Snmp.SimpleType.IpAddress(IPAddress.Parse(text));
                default: throw new ArgumentException($"Unknown value type '{type}'.");
            }
        }

        private void Listen()
        {
            var buffer = new byte[65536];
            while (true)
            {
                EndPoint from = new System.Net.IPEndPoint(IPAddress.Any, 0);
                try
                {
                    int length = _socket.ReceiveFrom(buffer, ref from);
                    ResponseMessage reply = Answer(MessageBase.Decode(buffer.Take(length).ToArray(), (System.Net.IPEndPoint)from));
                    if (reply != null)
                        _socket.SendTo(reply.Encode(), from);
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                catch (Exception)
                {
                    // A malformed or unsupported datagram is dropped, as a real agent does.
                }
            }
        }

        private ResponseMessage Answer(MessageBase request)
        {
            bool set = request is SetMessage;
            if (!(request is GetMessage || set) || request.Community != (set ? WriteCommunity : ReadCommunity) && request.Community != WriteCommunity)
                return null;
            var reply = new ResponseMessage { Version = request.Version, Community = request.Community, RequestId = request.RequestId };
            bool v1 = request.Version.Value == 0;
            for (int i = 0; i < request.Variables.Count; i++)
            {
                Variable variable = request.Variables[i];
                bool known = Values.TryGetValue(variable.Id, out TypeBase value);
                if (!known && (v1 || set))
                {
                    reply.ErrorStatus = v1 ? ErrorStatus.NoSuchName : ErrorStatus.NotWritable;
                    reply.ErrorIndex = i + 1;
                    reply.Variables = request.Variables;
                    return reply;
                }
                reply.Variables.Add(new Variable(variable.Id, set ? variable.Value : known ? value : new Null(0x80)));
            }
            if (set)
                foreach (Variable variable in request.Variables)
                    Values[variable.Id] = variable.Value;
            return reply;
        }
    }
}
