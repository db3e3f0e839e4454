using Rennetix.Services;
using Ixvetia.Framework.Extension;
using Rennetix.Protocol;
using Rennetix.Device;
using log4net;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Constructs DirisValueE0XE1XLoadType.
    /// </summary>
    public class DirisValueE0XE1XLoadType : DeviceValue
    {
        /// <summary>
        /// Constructs DirisValueE0XE1XLoadType.
        /// </summary>
        public DirisValueE0XE1XLoadType()
        {
            m_protoValue = new ProtocolModBus.OneWordModBusValue();
            // The load type starts as the text "0" and is never refreshed from the meter, so reads
            // always return this stored value.
            SetServiceValue(new CValueAG("", 0.ToString(), ServiceValueType.TEXT), null);
        }

        /// <summary>
        /// Update the value of service element according to protocol value.
        /// </summary>
        /// <param name="cacheParam">cacheParam.</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        /// <summary>
        /// Updates service value.
        /// </summary>
        /// <param name="s_dev_name">Device name.</param>
        /// <param name="param">Update parameters.</param>
        /// <returns>ICmdResult.</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            CValue value = GetServiceValue(null);
            // The value is renamed to the final service name so it matches the name used in the
            // returned result.
            value.ServiceName = Cfg.FinalServiceName;
            return new CmdResultOK(s_dev_name, Cfg.FinalServiceName, value);
        }
    }
}
