using System;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.ZallanexDevices
{
    /// <summary>
    /// Service value readed for PowerMeter 800
    /// To get Active Energy value for the acitve Energy regitser
    /// </summary>
    public class ServiceValueEaPM800 : DeviceValue 
    {
        private const UInt64 MAXIMUM_WH_VALUE = 9999999999999999;

        /// <summary>
        /// UpdateServiceValue
        /// </summary>
        /// <param name="cacheParam"></param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // Each register is a base-10000 group, least significant first. Example: {5, 0, 1, 0}
            // gives 5 + 100000000 = 100000005 Wh.
            UInt64 val;
            // The protocol value is created as TwoWordsModBusValue, yet four registers are indexed
            // here.
            ModBusValue modBusValue = m_protoValue as ModBusValue;

            val = modBusValue.ValueAsRegisters[0];
            val += modBusValue.ValueAsRegisters[1] * 10000UL;
            val += modBusValue.ValueAsRegisters[2] * 100000000UL;
            // The top group is weighted by 10^12, which gives the limit of 16 nines.
            val += modBusValue.ValueAsRegisters[3] * 1000000000000UL;

            ((CEa)m_serviceValue).Wh = val;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ServiceValueEaPM800()
        {
            // MaxWhValue is set once here, not on every update.
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CEa();
            ((CEa)m_serviceValue).MaxWhValue = MAXIMUM_WH_VALUE;
        }
    }
}
