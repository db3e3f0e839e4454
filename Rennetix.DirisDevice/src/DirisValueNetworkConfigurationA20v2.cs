using System;
using System.Linq;
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Class for handling the network configuration service
    /// </summary>
    public class DirisValueNetworkConfigurationA20v2 : DirisValueDirisMeterA20v2Configuration
    {
        public DirisValueNetworkConfigurationA20v2(System.Xml.Linq.XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            // No hour-meter block exists for this model, so only the three network words are read
            // and written.
            m_serviceValue = new CSectionContentNetworkA20v2();
        }

        /// <summary>
        /// Reads the network configuration from the device
        /// </summary>
        /// <returns>ICmdResult</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, Object param)
        {
            ICmdResult result;
            ProtocolModBus.ProtocolModBus proto = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentNetworkA20v2 servValue = m_serviceValue as CSectionContentNetworkA20v2;

            // Only words [0] to [2] are used, so m_Length must be at least 3.
            ushort[] intValues = proto.ReadOperation(m_Address, m_Length);


            if (null != intValues)
            {
                servValue.DeviceNetwork = (NetworkType)intValues[0];
                servValue.CTSecondary = (CTSecondary)intValues[1];

                servValue.CTPrimary = intValues[2];

                result = new CmdResultOK(s_dev_name, this.Cfg.ServiceName, this.ServiceValue);
            }
            else
            {
                // Error code -4 marks a failed read; the format call has no arguments and returns
                // the text unchanged.
                result = new CmdResult(s_dev_name, this.Cfg.ServiceName, -4, string.Format("Unable to read the data", new object[0]));
            }
            return result;
        }

        /// <summary>
        /// Updates service value for A20 Diris meter
        /// </summary>
        /// <param name="cacheParam">cache param</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        /// <summary>
        /// Method for writing value service
        /// Converts the CValue into register values
        /// And executes the write operation with the device
        /// </summary>
        /// <param name="s_dev_name">Device identifier</param>
        /// <param name="service">Service to write</param>
        /// <param name="value">Value of the service</param>
        /// <param name="protocol">Protocol to use</param>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ProtocolModBus.ProtocolModBus proto = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg s_cfg = service as ServiceModBusCfg;
            ushort[] intValues;

            CSectionContentNetworkA20v2 servValue = value as CSectionContentNetworkA20v2;
            if (null != servValue)
            {
                intValues = new ushort[3];

                intValues[0] = (ushort)servValue.DeviceNetwork;
                intValues[1] = (ushort)servValue.CTSecondary;

                intValues[2] = (ushort)servValue.CTPrimary;

                // Same three-word order as the read: network, CT secondary, CT primary.
                result = proto.Write(s_dev_name, s_cfg, m_Address, intValues);
            }
            else
            {
                // Error code -2 marks a value of the wrong type; s_cfg is null here if the service
                // is not a ServiceModBusCfg.
                result = new CmdResult(s_dev_name, s_cfg.ServiceName, -2);
            }

            return result;
        }
    }
}
