/*
 * Turns one Modbus word holding a device identifier into a RAS device type. The constructor pairs
 * a one-word protocol value with a CRASDeviceType, and UpdateServiceValue passes the word's
 * integer value to GetRASDeviceTypeFromDeviceId.
 */
using Rennetix.Device;
using Rennetix.Driver;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Dynamic;

namespace Rennetix.DirisDevice
{
    public class DirisValueRASDeviceType : DeviceValue
    {
        public DirisValueRASDeviceType() : base()
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CRASDeviceType();
        }

        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            OneWordModBusValue protoValue = m_protoValue as OneWordModBusValue;            
            CRASDeviceType serviceValue = m_serviceValue as CRASDeviceType;

            // Without a protocol value, the previous device type is kept.
            if (protoValue != null)
            {                
                serviceValue.RASDeviceType = DirisValueCommonUtilityFunctions.GetRASDeviceTypeFromDeviceId(protoValue.IntValue);
            }
        }
    }
}
