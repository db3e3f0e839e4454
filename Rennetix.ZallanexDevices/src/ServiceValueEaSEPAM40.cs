using System;
using log4net;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.ZallanexDevices
{
    /// <summary>
    /// Service value readed for Sepam 40 metrology evaluation device
    /// To get ActiveEnergy value 
    /// </summary>
    public class ServiceValueEaSEPAM40 : ServiceValueSEPAM
    {
        /// <summary>
        /// Logger
        /// </summary>
        private static ILog m_Log = LogManager.GetLogger(typeof(ServiceValueEaSEPAM40));

        /// <summary>
        /// Rollover limit for the Wh total, equal to the largest 32-bit unsigned value (2^32 - 1).
        /// </summary>
        private const UInt64 MAXIMUM_WH_VALUE = 4294967295;

        /// <summary>
        /// UpdateServiceValue
        /// </summary>
        /// <param name="cacheParam"></param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // Logs the value left from the previous update, before it is overwritten below.
            m_Log.Debug(string.Format(" <- ServiceValueEaSEPAM40 : Energie Active value  : {0} in Wh", ((CEa)m_serviceValue).Wh));

            // To get the same value with ckeckDevice 
            // CheckDevice is the Tool from Zallanex to test SEPAM devices 
            ((CEa)m_serviceValue).Wh = ((TwoWordsModBusValue)m_protoValue).UIntValue * 1000UL * 100UL;

            // Logs the scaled result, so both values appear together in the debug output.
            m_Log.Debug(string.Format(" <- ServiceValueEaSEPAM40 : Energie Active value  : {0} in Wh", ((CEa)m_serviceValue).Wh));
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ServiceValueEaSEPAM40()
        {
            // The raw value is read as two registers, exposed through UIntValue.
            m_protoValue = new TwoWordsModBusValue();
            // MaxWhValue is set once here, not on every update.
            m_serviceValue = new CEa();
            ((CEa)m_serviceValue).MaxWhValue = MAXIMUM_WH_VALUE;
        }
    }
}
