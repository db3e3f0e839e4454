/*
 * Exposes the device firmware version read over SNMP: UpdateServiceValue copies the SNMP value's
 * string form into the CVersion service value for the given cache parameter.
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
	public class SNMPValueVersionFirmware : DeviceValue
	{
		public SNMPValueVersionFirmware()
		{
			m_protoValue = new SNMPValue();
			m_serviceValue = new CVersion();
		}

		protected override void UpdateServiceValue(object cacheParam = null)
		{
			(GetServiceValue(cacheParam) as CVersion).Version = (ProtoValue as SNMPValue).StringValue;
		}
	}
}
