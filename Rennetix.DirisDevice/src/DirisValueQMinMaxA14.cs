/*
 * Reads a two-word unsigned value and stores it in a CQ divided by 1000. Example: 12345 gives
 * 12.345.
 */
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueQMinMaxA14 : DeviceValue
    {
        public DirisValueQMinMaxA14()
        {
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CQ();
        }

        /// <summary>
        /// Updates the service value from the proto value
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // If either value has been replaced by another type, nothing is updated and the
            // previous CQ value stays.
            if (this.m_protoValue is TwoWordsModBusValue && this.m_serviceValue is CQ)
            {
                (this.m_serviceValue as CQ).var = (this.m_protoValue as TwoWordsModBusValue).UIntValue / 1000.0;
            }
        }
    }
}
