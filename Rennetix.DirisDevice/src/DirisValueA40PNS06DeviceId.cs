/*
 * Reports the device identifier as the decimal text of one Modbus register.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.Services;
using System.Globalization;


namespace Rennetix.DirisDevice
{
    public class DirisValueA40PNS06DeviceId : DeviceValue
    {
        #region Constructor

        /// <summary>
        /// Constructor for get_device_id
        /// </summary>
        public DirisValueA40PNS06DeviceId()
            : base()
        {

            m_protoValue = new Rennetix.ProtocolModBus.OneWordModBusValue();
            m_serviceValue = new CDeviceId();
        }

        #endregion Constructor

        #region IDeviceValue Members
        /// <summary>
        /// The register's IntValue is formatted with the invariant culture, so the text does not
        /// depend on the machine's regional settings; a register of 1234 gives "1234".
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as CDeviceId).DeviceId = (m_protoValue as Rennetix.ProtocolModBus.OneWordModBusValue).IntValue.ToString(CultureInfo.InvariantCulture);
        }
        #endregion
    }
}
