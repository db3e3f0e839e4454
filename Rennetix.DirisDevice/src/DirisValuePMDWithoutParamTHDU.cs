/*
 * Stores a one-word Modbus value divided by 100 as the Percent of a fixed CTHD, keeping the
 * fraction: a raw 250 gives 2.5 percent.
 */
using System;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMDWithoutParamTHDU : DeviceValue
    {
        public DirisValuePMDWithoutParamTHDU()
            : base()
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CTHD();
        }

        protected override void UpdateServiceValue(Object cacheParam = null)
        {
           (m_serviceValue as CTHD).Percent = (m_protoValue as OneWordModBusValue).SingleValue / 100d;
        }

    }
}
