using System;
using System.Linq;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.ZallanexDevices
{
    /// <summary>
    /// Service value readed for Sepam series 15 protection and control device
    /// To get ReactiveEnergy value 
    /// </summary>
    public class ServiceValueErSEPAM15 : ServiceValueSEPAM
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
            ((CEr)m_serviceValue).Varh = DecodingBCDToDecimal(((ModBusValue)m_protoValue).ValueAsRegisters.Take(3));
            ((CEr)m_serviceValue).MaxVarhValue = MAXIMUM_VARH_VALUE;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ServiceValueErSEPAM15()
        {
            // Only the first three registers are decoded as BCD.
            m_protoValue = new ModBusValue();
            m_serviceValue = new CEr();
        }
    }
}
