using System;
using System.Linq;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.ZallanexDevices
{
    /// <summary>
    /// Service value readed for Sepam 2000 Protection and control device
    /// To get ActiveEnergy value 
    /// </summary>
    public class ServiceValueEaSEPAM2000 : ServiceValueSEPAM
    {
        /// <summary>
        /// Rollover limit of 11 nines, the largest value written in 11 decimal digits.
        /// </summary>
        private const UInt64 MAXIMUM_WH_VALUE = 99999999999;

        /// <summary>
        /// UpdateServiceValue
        /// </summary>
        /// <param name="cacheParam"></param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            ((CEa)m_serviceValue).Wh = DecodingBCDToDecimal(((ModBusValue)m_protoValue).ValueAsRegisters.Take(4));
            ((CEa)m_serviceValue).MaxWhValue = MAXIMUM_WH_VALUE;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ServiceValueEaSEPAM2000()
        {
            // The value is decoded from the raw register list as packed BCD, four digits per
            // register.
            m_protoValue = new ModBusValue();
            // The limit is set on each update, not in this constructor.
            m_serviceValue = new CEa();
        }
    }
}
