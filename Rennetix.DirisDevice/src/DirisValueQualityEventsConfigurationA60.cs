/*
 * Reads and writes the meter's quality-event settings in two Modbus register blocks. The first, at
 * the base address, holds four voltage sag and swell values; the second, at AddressQualityEvent,
 * holds five current overload, cut-off and pre-trigger values. Reading requires the memory module
 * (option 0x40), while writing makes no module check. In both directions, the second block is
 * handled only after the first one succeeds.
 */
using System;
using log4net;
using System.Xml.Linq;
using Rennetix.DCSDataAccessLayer;
using Rennetix.Manager;
using Rennetix.Services;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    public class DirisValueQualityEventsConfigurationA60 : DirisValueDirisMeterA60Configuration
    {
        #region PROPERTIES
        /// <summary>
        /// xml attr for the quality event m_Address.
        /// </summary>
        protected const string XML_ATTR_QUALITY_EVENT_ADDRESS = "AddressQualityEvent";

        /// <summary>
        /// xml attr for the quality event m_Length.
        /// </summary>
        protected const string XML_ATTR_QUALITY_EVENT_LENGTH = "LengthQualityEvent";
        /// <summary>
        /// Option code of the memory module that must be present before a read.
        /// </summary>
        public const int MEMORY_MODULE_OPTION = 0x40;

        /// <summary>
        /// Modbus m_Address for quality event.
        /// </summary>
        protected ushort m_QualityAddress;

        /// <summary>
        /// Modbus m_Length for quality event.
        /// </summary>
        protected ushort m_QualityLength;

        #endregion

        /// <summary>
        /// A null node, a missing attribute or text that does not parse leaves the second block's
        /// address or length at 0.
        /// </summary>
        public DirisValueQualityEventsConfigurationA60(XElement xml_node_param)
          : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentQualityEventsA60();

            if (xml_node_param != null)
            {
                XAttribute xml_attr_qua = xml_node_param.Attribute(XML_ATTR_QUALITY_EVENT_ADDRESS);
                if (xml_attr_qua != null)
                {
                    ushort.TryParse(xml_attr_qua.Value, out m_QualityAddress);
                }

                xml_attr_qua = xml_node_param.Attribute(XML_ATTR_QUALITY_EVENT_LENGTH);
                if (xml_attr_qua != null)
                {
                    ushort.TryParse(xml_attr_qua.Value, out m_QualityLength);
                }
            }
        }

        /// <summary>
        /// Empty override, so the base update is not run.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmd_result;
            ushort[] registers;

            bool bModuleExists = false;
            var modbus_protocol = Protocol as ProtocolModBus.ProtocolModBus;
            var serviceValue = m_serviceValue as CSectionContentQualityEventsA60;
            bModuleExists = CheckTheAvailablityOfThisService(Cfg, Protocol);
            if (bModuleExists)
            {
                // The first block must return at least four registers, and the second block at
                // least five.
                registers = modbus_protocol.ReadOperation(m_Address, m_Length);
                if (registers != null)
                {
                    serviceValue.VoltageSagThreshold = registers[0];
                    serviceValue.VoltageSagHysteresis = registers[1];
                    serviceValue.VoltageSwellThreshold = registers[2];
                    serviceValue.VoltageSwellHysteresis = registers[3];

                    // A failure of this second read is not reported. The result stays OK, the
                    // first four values are set, and the five second-block fields keep whatever
                    // values they held before.
                    registers = modbus_protocol.ReadOperation(m_QualityAddress, m_QualityLength);
                    if (registers != null)
                    {
                        serviceValue.CurrentOverloadThreshold = registers[0];
                        serviceValue.CurrentOverloadHysteresis = registers[1];
                        serviceValue.CutOffThreshold = registers[2];
                        serviceValue.CutOffHysteresis = registers[3];
                        serviceValue.NodePreTrigger = registers[4];
                    }
                    cmd_result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                }
                else
                    cmd_result = new CmdResult(s_dev_name,
                                               Cfg.ServiceName,
                                               CmdResult.S_FAIL_PROTOCOL,
                                               string.Format($"Unable to read the data for slave " +
                                                                $"{ modbus_protocol.SlaveAddress}"));
            }
            else
            {
                cmd_result = new CmdResult(s_dev_name,
                                         Cfg.ServiceName,
                                         -1,
                                         string.Format($"Device is not in good configuration, respective module not present"));
            }
            return cmd_result;
        }

        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            return CheckAvailableModuleExists(Cfg, protocol, MEMORY_MODULE_OPTION); 
        }
        /// <summary>
        /// Writes four registers at the base address, then five at m_QualityAddress, but only if
        /// the first write reports success; otherwise the first write's result is returned. Each
        /// value is cast straight to ushort.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name,
                                                      ServiceCfg service,
                                                      CValue value,
                                                      Protocol.Protocol protocol)
        {
            ICmdResult cmd_result = null;
            var modbus_protocol = protocol as ProtocolModBus.ProtocolModBus;
            var modbus_service = service as ServiceModBusCfg;
            var serviceValue = value as CSectionContentQualityEventsA60;


            if (serviceValue != null)
            {
                ushort[] regValues = new ushort[4];
                regValues[0] = (ushort)serviceValue.VoltageSagThreshold;
                regValues[1] = (ushort)serviceValue.VoltageSagHysteresis;
                regValues[2] = (ushort)serviceValue.VoltageSwellThreshold;
                regValues[3] = (ushort)serviceValue.VoltageSwellHysteresis;
                cmd_result = modbus_protocol.Write(s_dev_name, modbus_service, m_Address, regValues);

                if (cmd_result != null && cmd_result.Success)
                {
                    var regValues2 = new ushort[5];
                    regValues2[0] = (ushort)serviceValue.CurrentOverloadThreshold;
                    regValues2[1] = (ushort)serviceValue.CurrentOverloadHysteresis;
                    regValues2[2] = (ushort)serviceValue.CutOffThreshold;
                    regValues2[3] = (ushort)serviceValue.CutOffHysteresis;
                    regValues2[4] = (ushort)serviceValue.NodePreTrigger;
                    cmd_result = modbus_protocol.Write(s_dev_name, modbus_service, m_QualityAddress, regValues2);
                }
            }
            else
                cmd_result = new CmdResult(s_dev_name, modbus_service.ServiceName, CmdResult.WRITE_FAIL);

            return cmd_result;
        }
    }
}
