/*
 * Converts one Modbus register in thousandths into a power factor.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.Services;


namespace Rennetix.DirisDevice
{
    public class DirisValuepFMinMaxA14 : DeviceValue
    {
        #region Constructor

        /// <summary>
        /// Constructor for Power factors A14 type
        /// </summary>
        public DirisValuepFMinMaxA14()
            : base()
        {
            m_protoValue = new Rennetix.ProtocolModBus.OneWordModBusValue();
            m_serviceValue = new CpF();
        }

        #endregion Constructor

        #region IDeviceValue Members
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // Updates only when both values have the expected types; otherwise CosPhi keeps its
            // previous value.
            if ((m_protoValue is Rennetix.ProtocolModBus.OneWordModBusValue) && (m_serviceValue is CpF))
            {
                // The division is done in float, so the result carries float precision before it
                // is stored; 875 gives about 0.875.
                var valuepf = (m_protoValue as Rennetix.ProtocolModBus.OneWordModBusValue).SingleValue/1000f;
                (m_serviceValue as CpF).CosPhi = valuepf;
            }
        }
        #endregion IDeviceValue Members
    }
}
