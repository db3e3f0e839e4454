/*
 * Performs an on-demand SNMP read of one caller-chosen OID and exposes the result as a typed
 * CObject inside a CReadProtocol service value.
 */
using Rennetix.Device;
using Rennetix.DriverEther;
using Rennetix.Protocol;
using Rennetix.ProtocolSNMP;
using Rennetix.ProtocolSNMP.Service;
using Rennetix.Services;
using System.Collections.Generic;

namespace Rennetix.SNMPDevice
{
    public class SNMPValueReadProtocol : DeviceValueWithParam
    {
        public SNMPValueReadProtocol()
            : base()
        {
            m_protoValue = new SNMPValue();
            SetServiceValue(new CReadProtocol(), null);
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object readParams)
        {
            List<string> oids = new List<string>();
            CReadSNMPProtocolParam param = readParams as CReadSNMPProtocolParam;
            ProtocolSNMP.ProtocolSNMP protocolSNMP = Protocol as ProtocolSNMP.ProtocolSNMP;
            
            // Without a CReadSNMPProtocolParam the OID list stays empty and is still passed to
            // CustomReadServiceForced.
            if(param != null)
            {
                oids.Add(param.OID);
            }
            
            return protocolSNMP.CustomReadServiceForced(s_dev_name, Cfg, oids);
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            CObject coValue = null;
            SNMPValue snmpProtoValue = m_protoValue as SNMPValue;
            // The checks run in the order int, long, unsigned long, and the first match decides
            // the type; any other value is kept as its string form.
            if (snmpProtoValue.IsIntValue)
            {
                coValue = new CInt()
                {
                    TypedValue = snmpProtoValue.IntValue
                };
            }
            else if (snmpProtoValue.IsLongValue)
            {
                coValue = new CLong()
                {
                    TypedValue = snmpProtoValue.LongValue
                };
            }
            else if(snmpProtoValue.IsULongValue)
            {
                coValue = new CULong()
                {
                    TypedValue = snmpProtoValue.ULongValue
                };
            }
            else
            {
                coValue = new CString()
                {
                    TypedValue = snmpProtoValue.StringValue
                };
            }
            (GetOrCreateServiceValue(cacheParam, typeof(CReadProtocol)) as CReadProtocol).CObjectValue = coValue;            
        }
    }
}
