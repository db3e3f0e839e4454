/*
 * Maps a two-word Modbus value to the MilliVolts of a CU service value by multiplying DoubleValue
 * by 100, so a raw 2305 becomes 230500 millivolts.
 */
using System;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Device;

namespace Rennetix.DirisDevice
{
    public class DirisValueCMV2U : DeviceValue
    {
        public DirisValueCMV2U()
            : base()
        {
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CU();
        }

        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            (m_serviceValue as CU).MilliVolts = (m_protoValue as TwoWordsModBusValue).DoubleValue*100;
        }
    }
}
