using System;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services.Energy;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Integration period in minutes
    /// </summary>
    public class DirisValueIntegrationPeriod : DeviceValue
    {


        /// <Summary>
        /// Constructor of <see cref="DirisValueIntegrationPeriod"/>
        /// </Summary>
        public DirisValueIntegrationPeriod()
        {
            // protocol value
            m_protoValue = new OneWordModBusValue();

            // service value
            m_serviceValue = new Services.CMinutes();
        }

        /// <Summary>
        /// Update Value of <see cref="DirisValueIntegrationPeriod"/>
        /// This method convert <see cref="ProtocolValue"/> to <see cref="ServiceValue"/>
        /// It's mandatory for read or write value because device channel return <see cref="ProtocolValue"/> in raw data
        /// </Summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            var protoInt = m_protoValue as OneWordModBusValue;
            var servMinute = m_serviceValue as Services.CMinutes;

            // The single register is already in minutes. For example, 15 gives a 15-minute period.
            servMinute.Minutes = protoInt.UIntValue;
        }
    }
}
