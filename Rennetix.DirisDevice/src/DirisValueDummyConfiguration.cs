using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using log4net;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// This class is used to read the Dummy Configuration.
    /// </summary>
    /// <seealso cref="Rennetix.Device.DeviceValue" />
    public class DirisValueDummyConfiguration : DeviceValue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DirisValueDummyConfiguration"/> class.
        /// </summary>
        public DirisValueDummyConfiguration()
        {
            // Placeholder value with nothing to read from the device. A read just returns the
            // current service value as a success.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentDummy();
        }


        /// <summary>
        /// Updates the service value.
        /// </summary>
        /// <param name="cacheParam">The cache parameter</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        /// <summary>
        /// Read the Dummy Value
        /// </summary>
        /// <param name="param">The parameter.</param>
        /// <returns></returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            return new CmdResultOK(s_dev_name, Cfg.ServiceName, this.ServiceValue);
        }

    }
}
