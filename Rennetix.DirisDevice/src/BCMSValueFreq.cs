using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Services;
using System;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Frequency from a single register in tenths of Hz. For example, a raw value of 500 gives 50.0
    /// Hz.
    /// </summary>
    public class BCMSValueFreq : BCMSValue
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="BCMSValueFreq"/> class.
        /// </summary>
        public BCMSValueFreq()
            : base()
        {
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CFreq());
        }

        /// <summary>
        /// Updates the value.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            // Storing Service Value
            (this.GetOrCreateServiceValue(cacheParam, typeof(CFreq)) as CFreq).Hz = (m_protoValue as OneWordModBusValue).SingleValue / 10d;
        }

        /// <summary>
        /// Checks the availablity of this service.
        /// </summary>
        /// <param name="serviceCfg">The service CFG.</param>
        /// <param name="protocol">The protocol.</param>
        /// <returns></returns>
        public override bool CheckTheAvailablityOfThisService(ServiceCfg serviceCfg, Rennetix.Protocol.Protocol protocol)
        {
            ushort[] result = null;
            bool isAvail = false;

            // Assumes a Modbus protocol. Any other protocol type yields null here, and the read
            // below then throws.
            ProtocolModBus.ProtocolModBus modBusProtocol = protocol as ProtocolModBus.ProtocolModBus;
            //Read @425
            result = modBusProtocol.ReadOperation(425, 1);
            if (null != result)
            {
                // The service is reported available only when bit 0 of register 425 is clear. A
                // failed read that returns null reports it as unavailable.
                if ((result[0] & 0x0001) != 0x0001)
                    isAvail = true;
            }

            return isAvail;
        }
    }
}
