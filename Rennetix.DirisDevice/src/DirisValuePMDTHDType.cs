/*
 * Maps a one-word Modbus value to a CTHDType: a value that truncates to exactly 1 gives THDU, and
 * every other value, including 0, gives THDF.
 */
using System;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Protocol;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMDTHDType : DeviceValue
    {
        public DirisValuePMDTHDType()
            : base()
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CTHDType();
        }


        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            if ((int)(m_protoValue as OneWordModBusValue).SingleValue == 1)
                (m_serviceValue as CTHDType).THDType = THDType.THDU;
            else
                (m_serviceValue as CTHDType).THDType = THDType.THDF;
        }
    }
}
