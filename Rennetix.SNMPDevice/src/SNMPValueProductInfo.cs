/*
 * Reads and writes a composite product name over SNMP. Reading joins the string forms of all SNMP
 * values with "-". Writing splits the stored name back into fields and turns them into OctetString
 * variables for two fixed OIDs. SNMPWriteDeviceValue supplies the write path: it first converts
 * the service value into the proto value, then passes that proto value to the protocol.
 */
using System;
using System.Linq;
using Rennetix.Protocol;
using Dart.Snmp;
using Dart.Snmp.SimpleType;
using Rennetix.ProtocolSNMP.Service;
using Rennetix.ProtocolSNMP;
using Rennetix.Services;
using Rennetix.Device;
using Rennetix.DriverEther;

namespace Rennetix.SNMPDevice
{
    public abstract class SNMPWriteDeviceValue : DeviceValue
    {       
        protected abstract void ConvertServiceValueToProtoValue(ServiceCfg serviceCfg);

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg serviceCfg, CValue value, Protocol.Protocol protocol)
        {
            ConvertServiceValueToProtoValue(serviceCfg);
            return protocol.WriteServiceForced(s_dev_name, serviceCfg, ProtoValue, null);
        }
    }

    public class SNMPValueProductInfo : SNMPWriteDeviceValue
    {
        private  string _separator = "-";
 
        public SNMPValueProductInfo()
        {
            m_protoValue = new SNMPValues();
            m_serviceValue = new CProductInfo();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            string productName = string.Empty;
            // Values are joined in list order, so "A", "B", "C" give "A-B-C", and an empty list
            // gives an empty name.
            SNMPValue[] procValues = (ProtoValue as SNMPValues).SnmpValues.ToArray();
            for (int i = 0; i < procValues.Length; i++)
            {
                productName += procValues[i].StringValue;
                if (i < (procValues.Length - 1))
                {
                    productName += _separator;
                }
            }

            (GetServiceValue(cacheParam) as CProductInfo).ProductName = productName;
        }

        protected override void ConvertServiceValueToProtoValue(ServiceCfg serviceCfg)
        {
            SNMPValues value = ProtoValue as SNMPValues;
            ServiceSNMPCfg nmsCfg = serviceCfg as ServiceSNMPCfg;            
            VariableCollection variables = new VariableCollection();
            // Each character of the separator is a split point, and only a name with exactly three
            // fields is converted.
            string[] productNameFields = (GetServiceValue(null) as CProductInfo).ProductName.Split(_separator.ToArray());
            // With any other field count the collection stays empty but is still assigned below,
            // replacing the previous variables.
            if ((productNameFields != null) && (productNameFields.Length == 3))
            {
                // Only the first and third fields are sent; the second field is not written.
                Opaque part1IntegratorName = new OctetString(productNameFields[0]);
                Opaque part3ModelID = new OctetString(productNameFields[2]);

                variables.Add(new Variable("1.3.6.1.4.1.4555.1.1.20.1.1.1", part1IntegratorName));
                variables.Add(new Variable("1.3.6.1.4.1.4555.1.1.20.1.1.4", part3ModelID));
            }
            value.Variables = variables;
        }
    }
}
