/*
 * Reads and writes the A80 quality event thresholds, which live in two separate ModBus register
 * blocks. Voltage sag and swell settings sit at the base address. Current overload, cut-off and
 * pre-trigger settings sit at a second address and length taken from optional XML attributes.
 * ReadServiceForced fills the section value from both blocks, and WriteServiceForced writes them
 * back in the same order, writing the second block only after the first succeeds.
 */
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Xml.Linq;
using Ixvetia.Framework.Extension;
using Rennetix.Protocol;

namespace Rennetix.DirisDevice
{
    public class DirisValueQualityEventsConfigurationA80 : DirisValueA80Configuration
    {
        protected const string XML_ATTR_QUALITY_EVENT_ADDRESS = "AddressQualityEvent";
        protected const string XML_ATTR_QUALITY_EVENT_LENGTH = "LengthQualityEvent";

        protected ushort m_QualityAddress;
        protected ushort m_QualityLength;

        public DirisValueQualityEventsConfigurationA80(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentQualityEventsA80();

            // With a null node or a missing attribute, the field keeps its default of 0. TryParse
            // also writes 0 when the text does not parse.
            if (xml_node_param != null)
            {
                XAttribute xAttribute = xml_node_param.Attribute(XML_ATTR_QUALITY_EVENT_ADDRESS);
                if (xAttribute != null)
                {
                    ushort.TryParse(xAttribute.Value, out m_QualityAddress);
                }

                xAttribute = xml_node_param.Attribute(XML_ATTR_QUALITY_EVENT_LENGTH);
                if (xAttribute != null)
                {
                    ushort.TryParse(xAttribute.Value, out m_QualityLength);
                }
            }
        }

        #region CValue

        /// <summary>
        /// Left empty, so the section value is refreshed only by ReadServiceForced.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        #endregion

        #region Read

        public override Rennetix.Services.ICmdResult ReadServiceForced(string s_dev_name, Object param)
        {
            ICmdResult result;

            ProtocolModBus.ProtocolModBus protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentQualityEventsA80 serviceValue = m_serviceValue as CSectionContentQualityEventsA80;

            // The first block must hold at least 4 registers. If it reads as null, the whole read
            // fails with DIRIS_E_DATAREAD and the second block is never read.
            ushort[] data = protocolModBus.ReadOperation(m_Address, m_Length);

            if (data != null)
            {
                serviceValue.VoltageSagThreshold = data[0];
                serviceValue.VoltageSagHysteresis = data[1];
                serviceValue.VoltageSwellThreshold = data[2];
                serviceValue.VoltageSwellHysteresis = data[3];

                // Quality Event Configuration
                data = protocolModBus.ReadOperation(m_QualityAddress, m_QualityLength);
                // A null second read does not change the outcome: the result is still OK, and the
                // five fields keep whatever values they held before.
                if (data != null)
                {
                    // This block must hold at least 5 registers.
                    serviceValue.CurrentOverloadThreshold = data[0];
                    serviceValue.CurrentOverloadHysteresis = data[1];
                    serviceValue.CutOffThreshold = data[2];
                    serviceValue.CutOffHysteresis = data[3];
                    serviceValue.NodePreTrigger = data[4];
                }

                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                result = new CmdResult(s_dev_name, Cfg.ServiceName, (int)Error_Code.DIRIS_E_DATAREAD, string.Format("Unable to read the data"));
            }

            return result;
        }

        #endregion

        #region Write

        public override Rennetix.Services.ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;

            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModBusCfg = service as ServiceModBusCfg;
            CSectionContentQualityEventsA80 serviceValue = value as CSectionContentQualityEventsA80;

            // Any value that is not a quality-events section gives GEN_INVALID_PARAM without
            // sending anything to the device.
            if (serviceValue != null)
            {
                // Each field is cast to a 16-bit register value and placed in the same register
                // order the read uses.
                ushort[] data = new ushort[4];
                data[0] = (ushort)serviceValue.VoltageSagThreshold;
                data[1] = (ushort)serviceValue.VoltageSagHysteresis;
                data[2] = (ushort)serviceValue.VoltageSwellThreshold;
                data[3] = (ushort)serviceValue.VoltageSwellHysteresis;

                result = protocolModBus.Write(s_dev_name, serviceModBusCfg, m_Address, data);

                // The second block is written only when the first write returns a successful
                // result. Otherwise the first write's result is returned as is.
                if (result != null && result.Success)
                {
                    ushort[] qualityevntdata = new ushort[5];
                    qualityevntdata[0] = (ushort)serviceValue.CurrentOverloadThreshold;
                    qualityevntdata[1] = (ushort)serviceValue.CurrentOverloadHysteresis;
                    qualityevntdata[2] = (ushort)serviceValue.CutOffThreshold;
                    qualityevntdata[3] = (ushort)serviceValue.CutOffHysteresis;
                    qualityevntdata[4] = (ushort)serviceValue.NodePreTrigger;

                    // On this path, the second write's result becomes the method's result.
                    result = protocolModBus.Write(s_dev_name, serviceModBusCfg, m_QualityAddress, qualityevntdata);
                }
            }
            else
            {
                result = new CmdResult(s_dev_name, service.ServiceName, (int)Error_Code.GEN_INVALID_PARAM);
            }

            return result;
        }

        #endregion

    }
}
