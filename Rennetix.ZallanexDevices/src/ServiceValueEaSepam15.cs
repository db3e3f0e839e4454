using System;
using System.Linq;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.ZallanexDevices
{
    /// <summary>
    /// Service value readed for Sepam series 15 protection and control device
    /// To get ActiveEnergy value 
    /// </summary>
    public class ServiceValueEaSEPAM15 : ServiceValueSEPAM
    {
        /// <summary>
        /// Rollover limit of 11 nines; it is applied on every update.
        /// </summary>
        private const UInt64 MAXIMUM_WH_VALUE = 99999999999;

        /// <summary>
        /// UpdateServiceValue
        /// </summary>
        /// <param name="cacheParam"></param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            ((CEa)m_serviceValue).Wh = DecodingBCDToDecimal(((ModBusValue)m_protoValue).ValueAsRegisters.Take(3));
            ((CEa)m_serviceValue).MaxWhValue = MAXIMUM_WH_VALUE;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ServiceValueEaSEPAM15()
        {
            // Only the first three registers are decoded, so at most 12 BCD digits are read.
            m_protoValue = new ModBusValue();
            m_serviceValue = new CEa();
        }
    }
}
