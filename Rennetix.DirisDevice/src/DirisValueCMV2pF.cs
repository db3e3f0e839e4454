/*
 * Converts three Modbus registers into a signed power factor: the first two form a value in
 * thousandths, and the third carries the sign.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.Services;


namespace Rennetix.DirisDevice
{
    public class DirisValueCMV2pF : DeviceValue
    {
        #region Constructor

        /// <summary>
        /// Constructor for the power factor value
        /// </summary>
        public DirisValueCMV2pF()
            : base()
        {
            m_protoValue = new Rennetix.ProtocolModBus.ModBusValue();
            m_serviceValue = new CpF();
        }

        #endregion Constructor

        #region IDeviceValue Members
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            var modbus_value = m_protoValue as Rennetix.ProtocolModBus.ModBusValue;
            // Registers 0 and 1 are joined into one two-word number and divided by 1000, so a
            // combined value of 870 gives 0.87.
            double result = new Rennetix.ProtocolModBus.TwoWordsModBusValue(modbus_value.ValueAsRegisters[0], modbus_value.ValueAsRegisters[1]).DoubleValue / 1000;
            // Only a third register equal to exactly 1 makes the factor negative; any other word
            // leaves it positive.
            if (modbus_value.ValueAsRegisters[2] == 1)
                result *= -1;
            (m_serviceValue as CpF).CosPhi = result;

        }
        #endregion
    }
}
