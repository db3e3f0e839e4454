/*
 * Maps one Modbus word to a single CQ reactive power scaled by 100. Availability is decided from
 * two option registers starting at 424.
 */
using Rennetix.Device;
using Rennetix.Services;
using Rennetix.Services.Metrology;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Provides methods to map proto values of Q(Reactive Power) for BCMS device.
    /// </summary>
    public class BCMSValueQ : BCMSValue
    {
        public BCMSValueQ()
        {
            this.m_protoValue = new OneWordModBusValue();
            this.SetServiceValue(new CQ(), null);
        }

        /// <summary>
        /// The product is computed as float and then widened to double. Example: raw 12 gives 1200.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (this.GetOrCreateServiceValue(cacheParam, typeof(CQ)) as CQ).var = (double)(((this.m_protoValue as OneWordModBusValue).SingleValue) * 100F);
        }

        /// <summary>
        /// Reads registers 424 and 425 in one request. A null read leaves the result false.
        /// </summary>
        public override bool CheckTheAvailablityOfThisService(Rennetix.Protocol.ServiceCfg serviceCfg, Rennetix.Protocol.Protocol protocol)
        {
            ushort[] registerValues = null;
            bool Result = false;

            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;

            ///Get the ChannelReagingOption Registers
            registerValues = protocolModBus.ReadOperation(424, 2, null);

            if (registerValues != null)
            {
                // True only when bit value 1 of register 425 is clear and register 424 has bit
                // value 2048 or 4096 set. Example: {2048, 0} gives true, and {2048, 1} gives
                // false.
                if (((registerValues[1] & 1) != 1) &&
                    (((registerValues[0] & 2048) == 2048) ||
                    ((registerValues[0] & 4096) == 4096)))
                    Result = true;
            }

            return Result;
        }
    }
}
