/*
 * Exposes the product name read over SNMP as a CProductInfo service value: UpdateServiceValue
 * copies the SNMP value's string form into ProductName on the service value chosen for the given
 * cache parameter.
 */
using Rennetix.Device;
using Rennetix.DriverEther;
using Rennetix.Protocol;
using Rennetix.ProtocolSNMP;
using Rennetix.ProtocolSNMP.Service;
using Rennetix.Services;

namespace Rennetix.SNMPDevice
{   
    public class SNMPValueGenericProductInfo : DeviceValue
    {
        public SNMPValueGenericProductInfo() : base()
        {
            m_protoValue = new SNMPValue();
            m_serviceValue = new CProductInfo();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            string productName = (ProtoValue as SNMPValue).StringValue;
            (GetServiceValue(cacheParam) as CProductInfo).ProductName = productName;
        }
    }
}
