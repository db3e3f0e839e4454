// Stand-in for the Dart.Snmp library: SNMP v1/v2c messages (version, community, PDU) and their BER
// form: get, set, response, v1 trap, v2c trap (notification) and inform.
using System;
using System.Linq;
using System.Net;
using System.Text;
using Dart.Snmp.SimpleType;

namespace Dart.Snmp
{
    public enum ErrorStatus
    {
        NoError, TooBig, NoSuchName, BadValue, ReadOnly, GenErr, NoAccess, WrongType, WrongLength, WrongEncoding,
        WrongValue, NoCreation, InconsistentValue, ResourceUnavailable, CommitFailed, UndoFailed, AuthorizationError,
        NotWritable, InconsistentName
    }

    public abstract class MessageBase
    {
        internal int Status, Index;

        public SnmpVersion Version { get; set; }
        public string Community { get; set; } = "public";
        public int RequestId { get; set; }
        public VariableCollection Variables { get; set; } = new VariableCollection();

        /// <summary>Where a received message came from.</summary>
        public System.Net.IPEndPoint Origin { get; internal set; }

        internal abstract byte PduTag { get; }

        internal byte[] Encode()
        {
            // A message of any kind, responses and traps included, throws here when its version is
            // 3, whereas Dart.Snmp also sends SNMPv3 messages with user security.
            if (Version.Value != 0 && Version.Value != 1)
                throw new NotSupportedException("Only SNMP v1 and v2c are supported.");
            return Ber.Encode(0x30, Ber.Encode(0x02, Ber.Signed(Version.Value)), Ber.Encode(0x04, Encoding.UTF8.GetBytes(Community ?? string.Empty)),
                Ber.Encode(PduTag, EncodePdu()));
        }

        internal virtual byte[] EncodePdu() =>
            Ber.Encode(0x02, Ber.Signed(RequestId)).Concat(Ber.Encode(0x02, Ber.Signed(Status))).Concat(Ber.Encode(0x02, Ber.Signed(Index)))
                .Concat(EncodeVariables(Variables.ToArray())).ToArray();

        internal virtual void DecodePdu(Tlv[] fields)
        {
            RequestId = (int)Ber.ToSigned(fields[0].Content);
            Status = (int)Ber.ToSigned(fields[1].Content);
            Index = (int)Ber.ToSigned(fields[2].Content);
            Variables = DecodeVariables(fields[3]);
        }

        internal static byte[] EncodeVariables(Variable[] variables) =>
            Ber.Encode(0x30, variables.Select(v => Ber.Encode(0x30, Ber.Encode(0x06, Ber.Oid(v.Id)), (v.Value ?? new Null()).Encode())).ToArray());

        internal static VariableCollection DecodeVariables(Tlv list)
        {
            var variables = new VariableCollection();
            foreach (Tlv binding in list.Children)
            {
                var parts = binding.Children;
                variables.Add(new Variable(Ber.ToOid(parts[0].Content), TypeBase.Decode(parts[1])));
            }
            return variables;
        }

        internal static MessageBase Decode(byte[] data, System.Net.IPEndPoint origin)
        {
            var fields = Tlv.Parse(data)[0].Children;
            Tlv pdu = fields[2];
            MessageBase message;
            switch (pdu.Tag)
            {
                case 0xA0: message = new GetMessage(); break;
                case 0xA2: message = new ResponseMessage(); break;
                case 0xA3: message = new SetMessage(); break;
                case 0xA4: message = new TrapMessage(); break;
                case 0xA6: message = new InformMessage(); break;
                case 0xA7: message = new NotificationMessage(); break;
                // GetNext (0xA1) and GetBulk (0xA5) requests also throw here, whereas Dart.Snmp
                // handles those requests.
                default: throw new NotSupportedException($"SNMP PDU type 0x{pdu.Tag:X2} is not supported.");
            }
            message.Version = new SnmpVersion((int)Ber.ToSigned(fields[0].Content));
            message.Community = Encoding.UTF8.GetString(fields[1].Content);
            message.Origin = origin;
            message.DecodePdu(pdu.Children.ToArray());
            return message;
        }
    }

    public abstract class RequestMessage : MessageBase
    {
        /// <summary>SNMPv3 user security; requests in v3 are refused by this replacement.</summary>
        public Security Security { get; set; }
    }

    public class GetMessage : RequestMessage
    {
        internal override byte PduTag => 0xA0;
    }

    public class SetMessage : RequestMessage
    {
        internal override byte PduTag => 0xA3;
    }

    public class ResponseMessage : MessageBase
    {
        internal override byte PduTag => 0xA2;

        public ErrorStatus ErrorStatus { get => (ErrorStatus)Status; set => Status = (int)value; }

        /// <summary>1-based position of the variable the error is about, 0 when none.</summary>
        public int ErrorIndex { get => Index; set => Index = value; }
    }

    /// <summary>SNMPv1 trap: enterprise, agent address, generic and specific trap numbers, time stamp.</summary>
    public class TrapMessage : MessageBase
    {
        internal override byte PduTag => 0xA4;

        public string Enterprise { get; set; } = "0.0";
        public IPAddress AgentAddress { get; set; } = IPAddress.Any;
        public int GenericTrap { get; set; }
        public int SpecificTrap { get; set; }
        public uint SysUpTime { get; set; }

        internal override byte[] EncodePdu() =>
            Ber.Encode(0x06, Ber.Oid(Enterprise)).Concat(Ber.Encode(0x40, AgentAddress.GetAddressBytes())).Concat(Ber.Encode(0x02, Ber.Signed(GenericTrap)))
                .Concat(Ber.Encode(0x02, Ber.Signed(SpecificTrap))).Concat(Ber.Encode(0x43, Ber.Unsigned(SysUpTime))).Concat(EncodeVariables(Variables.ToArray())).ToArray();

        internal override void DecodePdu(Tlv[] fields)
        {
            Enterprise = Ber.ToOid(fields[0].Content);
            AgentAddress = new IPAddress(fields[1].Content);
            GenericTrap = (int)Ber.ToSigned(fields[2].Content);
            SpecificTrap = (int)Ber.ToSigned(fields[3].Content);
            SysUpTime = (uint)Ber.ToUnsigned(fields[4].Content);
            Variables = DecodeVariables(fields[5]);
        }
    }

    /// <summary>SNMPv2c trap: its first two variables are sysUpTime.0 and snmpTrapOID.0, read into SysUpTime and Oid.</summary>
    public class NotificationMessage : MessageBase
    {
        internal const string SysUpTimeId = "1.3.6.1.2.1.1.3.0", TrapOidId = "1.3.6.1.6.3.1.1.4.1.0";

        internal override byte PduTag => 0xA7;

        public string Oid { get; set; }
        public uint SysUpTime { get; set; }

        internal override byte[] EncodePdu()
        {
            var all = new[] { new Variable(SysUpTimeId, new TimeTicks(SysUpTime)), new Variable(TrapOidId, new ObjectIdentifier(Oid)) }
                .Concat(Variables.Where(v => v.Id != SysUpTimeId && v.Id != TrapOidId)).ToArray();
            return Ber.Encode(0x02, Ber.Signed(RequestId)).Concat(Ber.Encode(0x02, Ber.Signed(0))).Concat(Ber.Encode(0x02, Ber.Signed(0)))
                .Concat(EncodeVariables(all)).ToArray();
        }

        internal override void DecodePdu(Tlv[] fields)
        {
            base.DecodePdu(fields);
            Oid = Variables.FirstOrDefault(v => v.Id == TrapOidId)?.Value?.ToString();
            SysUpTime = Convert.ToUInt32(Variables.FirstOrDefault(v => v.Id == SysUpTimeId)?.Value?.Value ?? 0u);
        }
    }

    /// <summary>A notification that the receiver acknowledges with a response.</summary>
    public class InformMessage : NotificationMessage
    {
        internal override byte PduTag => 0xA6;
    }
}
