/*
 * Adapts the inherited D30 communication configuration for D70 devices. Baud rates are converted
 * in both directions through the plain CommonConfigEnum mappings rather than the Dxx ones, and no
 * slave address is required.
 */
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.ProtocolModBus;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Represents the DirisValueCommunicationConfiguration for D70 devices . 
    /// </summary>
    public class DirisValueCommunicationConfigurationD70 : DirisValueCommunicationConfigurationD30
    {
        public DirisValueCommunicationConfigurationD70(XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        /// <summary>
        /// Keep this paired with SetBaudRate, which uses the same mapping family, so that a value
        /// written and then read back gives the same rate.
        /// </summary>
        protected override BaudRate GetBaudRate(ushort regVal)
        {
            return CommonConfigEnum.GetBaudRate(regVal);
        }

        protected override ushort SetBaudRate(BaudRate baudrate)
        {
            return CommonConfigEnum.GetSuitableBaudRateValueforEnum(baudrate);
        }

        protected override bool IsSlaveAddressRequired()
        {
            return false;
        }
    }
}
