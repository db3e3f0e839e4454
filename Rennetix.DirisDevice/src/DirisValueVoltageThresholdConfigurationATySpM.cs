/*
 * Reuses the inherited ATyS SP voltage threshold handling, but gives it its own
 * CSectionContentVoltageThresholdAtys content object and overrides GetMultiplier to return a fixed
 * 0.1.
 */
namespace Rennetix.DirisDevice
{
    using Rennetix.Device;
    using Rennetix.ProtocolModBus;
    using Rennetix.Protocol;
    using Rennetix.Services;
    using System.Xml.Linq;

    public class DirisValueVoltageThresholdConfigurationATySpM : DirisValueVoltageThresholdConfigurationATySP
    {
        public DirisValueVoltageThresholdConfigurationATySpM(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentVoltageThresholdAtys();
        }

        protected override double GetMultiplier()
        {
            return 0.1;
        }
    }
}
