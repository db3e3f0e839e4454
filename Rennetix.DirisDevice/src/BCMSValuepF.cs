/*
 * Exposes one power factor read from a single Modbus register in thousandths, and decides from two
 * configuration registers whether the service exists on the device.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.Services;


namespace Rennetix.DirisDevice
{
    public class BCMSValuepF : BCMSValue
    {
        #region Constructor

        /// <summary>
        /// Constructor for Power factors channels, according to the value type - CpF(not percentage)
        /// </summary>
        public BCMSValuepF()
            : base()
        {
            m_protoValue = new Rennetix.ProtocolModBus.OneWordModBusValue();
            SetServiceValue(new CpF(), null);
        }

        #endregion Constructor

        #region IDeviceValue Members
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // cacheParam selects which cached CpF is fetched or created and then updated.
            var serviceValueX = GetOrCreateServiceValue(cacheParam, typeof(CpF)) as CpF;
            // The register holds thousandths: a raw value of 925 gives a CosPhi of 0.925.
            serviceValueX.CosPhi = (m_protoValue as Rennetix.ProtocolModBus.OneWordModBusValue).SingleValue / 1000.0;
        }

        public override bool CheckTheAvailablityOfThisService(ServiceCfg serviceCfg, Rennetix.Protocol.Protocol protocol)
        {
            ushort[] values = null;
            var isAvailable = false;
            var modbus_protocol = protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            // Reads two words starting at 424, so values[0] is register 424 and values[1] is
            // register 425.
            values = modbus_protocol.ReadOperation(424, 2, null);
            if (values != null)
            {
                // Available only when bit 0 of register 425 is clear and register 424 has bit 11
                // (2048) or bit 12 (4096) set. For example, 424 = 0x0800 with 425 = 0 gives true,
                // and 424 = 0 gives false.
                if (((values[1] & 1) != 1) && (((values[0] & 2048) == 2048) || ((values[0] & 4096) == 4096)))
                    isAvailable = true;
            }

            return isAvailable;
        }
        #endregion
    }
}
