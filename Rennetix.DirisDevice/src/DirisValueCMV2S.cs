/*
 * Copies the DoubleValue of a two-register Modbus value straight into a CS service value, with no
 * scaling.
 */
using System;
using System.Linq;

using Rennetix.Protocol;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueCMV2S : DeviceValue
    {
        /// <summary>
        /// Class Constructor.
        /// </summary>
        public DirisValueCMV2S()
        {
            // UpdateServiceValue casts this to TwoWordsModBusValue, so the two types must stay in
            // step.
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CS();
        }

        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            // Convert value from 2nd protocol value
            (m_serviceValue as CS).va = (m_protoValue as TwoWordsModBusValue).DoubleValue;
        }
    }
}
