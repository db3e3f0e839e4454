/*
 * Reads per-output measurements of an SNMP device: active energy, active power, current and
 * status. Each concrete class first points the first configured OID at the requested plug through
 * GetCorrectOIDForModule, then hands the read to the SNMP protocol. UpdateServiceValue converts
 * the raw SNMP integer into the matching service type. The rewritten OID is stored back into Cfg,
 * so it stays aimed at the last plug read until the next call replaces its last segment again.
 */
using Rennetix.Device;
using Rennetix.DriverEther;
using Rennetix.Protocol;
using Rennetix.ProtocolSNMP;
using Rennetix.ProtocolSNMP.Service;
using Rennetix.Services;
using System;

namespace Rennetix.SNMPDevice
{
    public abstract class SNMPValueOutput : DeviceValueWithParam
    {
        public SNMPValueOutput() : base()
        {           
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {

        }

        protected virtual string GetCorrectOIDForModule(string oid, object readParams)
        {
            int module = 1;
            CPlugNumberParam param = readParams as CPlugNumberParam;
            if(param != null && param.PlugNumber > 0 && param.PlugNumber <= 12)
                module = param.PlugNumber;          
            // For an OID with no dot, LastIndexOf returns -1, so the whole OID is replaced by the
            // module number alone.
            oid = oid.Substring(0, oid.LastIndexOf('.') + 1) + module.ToString();
            return oid;
        }
    }

    public class SNMPValueOutputActiveEnergy : SNMPValueOutput
    {
        public SNMPValueOutputActiveEnergy() : base()
        {
            m_protoValue = new SNMPValue();
            SetServiceValue(new CEa(), null);
        }

        /// <summary>
        /// The raw integer is stored unscaled as the Wh count.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (GetOrCreateServiceValue(cacheParam, typeof(CEa)) as CEa).Wh = (ulong)(ProtoValue as SNMPValue).IntValue;
        }

        /// <summary>
        /// The read receives Cfg after its first OID has been retargeted to the requested plug.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object readParams)
        {            
            ICmdResult result = null;
            ProtocolSNMP.ProtocolSNMP protocolSNMP = Protocol as ProtocolSNMP.ProtocolSNMP;           
            (this.Cfg as ServiceSNMPCfg).OIDList[0] = GetCorrectOIDForModule((this.Cfg as ServiceSNMPCfg).OIDList[0], readParams);
            result = protocolSNMP.ReadServiceForced(s_dev_name, Cfg, null, readParams);
            return result;
        }
    }

    public class SNMPValueOutputActivePower : SNMPValueOutput
    {
        public SNMPValueOutputActivePower() : base()
        {
            m_protoValue = new SNMPValue();
            SetServiceValue(new CP(), null);
        }

        /// <summary>
        /// The raw value is in tenths: 1234 becomes 123.4 Watts.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (GetOrCreateServiceValue(cacheParam, typeof(CP)) as CP).Watts = (ProtoValue as SNMPValue).IntValue * 0.1;
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object readParams)
        {
            ICmdResult result = null;
            ProtocolSNMP.ProtocolSNMP protocolSNMP = Protocol as ProtocolSNMP.ProtocolSNMP;
            (this.Cfg as ServiceSNMPCfg).OIDList[0] = GetCorrectOIDForModule((this.Cfg as ServiceSNMPCfg).OIDList[0], readParams);
            result = protocolSNMP.ReadServiceForced(s_dev_name, Cfg, null, readParams);
            return result;
        }
    }

    public class SNMPValueOutputCurrent : SNMPValueOutput
    {
        public SNMPValueOutputCurrent()
            : base()
        {
            m_protoValue = new SNMPValue();
            SetServiceValue(new CI(), null);
        }

        /// <summary>
        /// The raw integer is stored unchanged as milliamps.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (GetOrCreateServiceValue(cacheParam, typeof(CI)) as CI).MilliAmps = (ProtoValue as SNMPValue).IntValue;
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object readParams)
        {
            ICmdResult result = null;
            ProtocolSNMP.ProtocolSNMP protocolSNMP = Protocol as ProtocolSNMP.ProtocolSNMP;
            (this.Cfg as ServiceSNMPCfg).OIDList[0] = GetCorrectOIDForModule((this.Cfg as ServiceSNMPCfg).OIDList[0], readParams);
            result = protocolSNMP.ReadServiceForced(s_dev_name, Cfg, null, readParams);
            return result;
        }
    }

    public class SNMPValueOutputStatus : SNMPValueOutput
    {
        public SNMPValueOutputStatus()
            : base()
        {
            m_protoValue = new SNMPValue();
            SetServiceValue(new COutputStatus(), null);
        }

        /// <summary>
        /// The raw integer is cast straight to OutputStatusType, so device codes must match the
        /// enum's numeric values.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (GetOrCreateServiceValue(cacheParam, typeof(COutputStatus)) as COutputStatus).Status = (OutputStatusType)(ProtoValue as SNMPValue).IntValue;
        }
        public override ICmdResult ReadServiceForced(string s_dev_name, object readParams)
        {
            ICmdResult result = null;
            ProtocolSNMP.ProtocolSNMP protocolSNMP = Protocol as ProtocolSNMP.ProtocolSNMP;
            (this.Cfg as ServiceSNMPCfg).OIDList[0] = GetCorrectOIDForModule((this.Cfg as ServiceSNMPCfg).OIDList[0], readParams);
            result = protocolSNMP.ReadServiceForced(s_dev_name, Cfg, null, readParams);
            return result;
        }
    }
}
