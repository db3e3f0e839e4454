using System;
using System.Linq;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.ZallanexDevices
{
    /// <summary>
    /// Service value readed for Sepam 2000 Protection and control device
    /// To get Reactive Energy value 
    /// </summary>
    public class ServiceValueErSEPAM2000 : ServiceValueSEPAM
    {
        /// <summary>
        /// Rollover limit of 11 nines; it is applied on every update.
        /// </summary>
        private const UInt64 MAXIMUM_VARH_VALUE = 99999999999;

        /// <summary>
        /// UpdateServiceValue
        /// </summary>
        /// <param name="cacheParam"></param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            ((CEr)m_serviceValue).Varh = DecodingBCDToDecimal(((ModBusValue)m_protoValue).ValueAsRegisters.Take(4));
            ((CEr)m_serviceValue).MaxVarhValue = MAXIMUM_VARH_VALUE;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ServiceValueErSEPAM2000()
        {
            // Four BCD registers are decoded, up to 16 digits.
            m_protoValue = new ModBusValue();
            m_serviceValue = new CEr();
        }
    }
}
