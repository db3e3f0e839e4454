/*
 * Copies a raw Modbus register Value unchanged into a CVersion on each update, and the constructor
 * sets the service object through the ServiceValue property rather than the field.
 */
using System;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    public class DirisValueVersion : Rennetix.Device.DeviceValue
    {

        public DirisValueVersion()
        {
            m_protoValue = new ModBusValue();
            ServiceValue = new Rennetix.Services.CVersion();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as Rennetix.Services.CVersion).Version = (m_protoValue as ModBusValue).Value;
        }
    }
}
