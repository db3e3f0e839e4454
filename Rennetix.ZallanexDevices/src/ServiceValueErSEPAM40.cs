using System;
using log4net;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.ZallanexDevices
{
    /// <summary>
    /// Service value readed for Sepam 40 metrology evaluation device
    /// To get reactive energy value
    /// </summary>
    public class ServiceValueErSEPAM40 : ServiceValueSEPAM
    {
        /// <summary>
        /// Logger
        /// </summary>
        private static ILog m_Log = LogManager.GetLogger(typeof(ServiceValueErSEPAM40));

        /// <summary>
        /// Rollover limit for varh, equal to the largest 32-bit unsigned value (2^32 - 1).
        /// </summary>
        private const UInt64 MAXIMUM_VARH_VALUE = 4294967295;

        /// <summary>
        /// UpdateServiceValue
        /// </summary>
        /// <param name="cacheParam"></param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // To get the same value with ckeckDevice 
            // CheckDevice is the Tool from Zallanex to test SEPAM devices 
            ((CEr)m_serviceValue).Varh = ((TwoWordsModBusValue)m_protoValue).UIntValue * 1000UL * 100UL;

            // Only the scaled result is logged; the previous value is not logged here.
            m_Log.Debug(string.Format(" <- ServiceValueErSEPAM40 : Energie ReActive value  : {0} in Varh", ((CEr)m_serviceValue).Varh));
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ServiceValueErSEPAM40()
        {
            // Read as two registers; UIntValue is multiplied by 100000 to give varh.
            m_protoValue = new TwoWordsModBusValue();
            // MaxVarhValue is set once here, not on every update.
            m_serviceValue = new CEr();
            ((CEr)m_serviceValue).MaxVarhValue = MAXIMUM_VARH_VALUE;
        }
    }
}
