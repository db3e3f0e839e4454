/*
 * Reads the device's product availability from the first register of the block at m_Address into
 * the CSwitchProductAvailability held in m_serviceValue. This class overrides only the read path
 * and the empty UpdateServiceValue, so its writes follow the base class.
 */
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Linq;
using Rennetix.Protocol;
using Rennetix.DirisDevice.Helpers;

namespace Rennetix.DirisDevice
{
    public class DirisValueProductAvailabilityATySP : DirisValueATySPConfiguration
    {
        public DirisValueProductAvailabilityATySP(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSwitchProductAvailability();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result = null;

            // Protocol must be a ProtocolModBus, because the as-cast result is used without a null
            // check.
            ProtocolModBus.ProtocolModBus m = Protocol as ProtocolModBus.ProtocolModBus;
            CSwitchProductAvailability regView = m_serviceValue as CSwitchProductAvailability;

            ushort[] values = m.ReadOperation(
                m_Address,
                m_Length, null);

            if (null != values)
            {
                // Only values[0] is decoded, so m_Length must be at least 1; a null read leaves
                // the previous value in place and reports ERR_DEV_UNABLE_TO_EXECUTE.
                regView.ProductAvailability = GetProductAvailability(values[0]);
                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                result = new CmdResult(s_dev_name, Cfg.ServiceName,
                    DeviceErr.ERR_DEV_UNABLE_TO_EXECUTE,
                    string.Format("Unable to read the data"));
            }

            return result;
        }

        /// <summary>
        /// Codes 0 and 1 are mapped. Any other value returns default(SwitchProductAvailability),
        /// which is the enum member whose numeric value is zero, or an unnamed zero if no member
        /// has that value.
        /// </summary>
        SwitchProductAvailability GetProductAvailability(ushort currentProductAvailability)
        {
            SwitchProductAvailability TempProductAvailability = default(SwitchProductAvailability);

            switch (currentProductAvailability)
            {
                case 0:
                    TempProductAvailability = SwitchProductAvailability.Synchronized;
                    break;
                case 1:
                    TempProductAvailability = SwitchProductAvailability.Asynchronized;
                    break;
            }

            return TempProductAvailability;
        }

    }
}
