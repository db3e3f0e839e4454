/*
 * Reads and writes the voltage sag and swell settings as four consecutive Modbus registers at the
 * configured address. Reading first checks that the memory option module is present and reports an
 * error otherwise. Writing packs the same four values in the same order without that check.
 */
using log4net;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueQualityEventsConfigurationA40v2 : DirisValueDirisMeterA40v2Configuration
    {
        /// <summary>
        /// Option register value of the memory module that this service depends on.
        /// </summary>
        public const int MEMORY_MODULE_OPTION = 64;
        public DirisValueQualityEventsConfigurationA40v2(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentQualityEventsA40v2();
        }
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            ushort[] regs;
            bool isAvailable = false;
            ProtocolModBus.ProtocolModBus modBusProtocol = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentQualityEventsA40v2 serviceValue = m_serviceValue as CSectionContentQualityEventsA40v2;
            // Without the module no registers are read, and the error result carries a message
            // instead of a timeout.
            isAvailable = CheckTheAvailablityOfThisService(Cfg, Protocol);
            if (isAvailable)
            {
                regs = modBusProtocol.ReadOperation(m_Address, m_Length);
                if (regs != null)
                {
                    // Register order is sag threshold, sag hysteresis, swell threshold, swell
                    // hysteresis; WriteServiceForced uses the same order.
                    serviceValue.VoltageSagThreshold = regs[0];
                    serviceValue.VoltageSagHysteresis = regs[1];
                    serviceValue.VoltageSwellThreshold = regs[2];
                    serviceValue.VoltageSwellHysteresis = regs[3];
                    result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                }
                else
                {
                    result = new CmdResult(s_dev_name, Cfg.ServiceName, CmdVal.CMD_ERROR_TIMEOUT, String.Format("Unable to read the data"));
                }                
            }
            else
            {
                result = new CmdResult(s_dev_name, Cfg.ServiceName, CmdVal.CMD_ERROR_OTHER, String.Format("Device is not in good configuration, respective module not present"));
            }
            return result;
        }
        /// <summary>
        /// Delegates to the shared module check with MEMORY_MODULE_OPTION; unlike the output alarm
        /// service, it keeps no module count.
        /// </summary>
        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            return CheckAvailableModuleExists(Cfg, protocol, MEMORY_MODULE_OPTION);
        }
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] writeValueRegs;
            ProtocolModBus.ProtocolModBus modBusProtocol = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModBusCfg = service as ServiceModBusCfg;
            CSectionContentQualityEventsA40v2 readValue = value as CSectionContentQualityEventsA40v2;
            // A value of another type, or null, gives a bad-parameter result, and nothing is
            // written.
            if (readValue != null)
            {
                // Each value is cast to a 16-bit register; the four registers start at m_Address,
                // the same place ReadServiceForced reads.
                writeValueRegs = new ushort[4];
                writeValueRegs[0] = (ushort)readValue.VoltageSagThreshold;
                writeValueRegs[1] = (ushort)readValue.VoltageSagHysteresis;
                writeValueRegs[2] = (ushort)readValue.VoltageSwellThreshold;
                writeValueRegs[3] = (ushort)readValue.VoltageSwellHysteresis;
                // The protocol's write result is returned as is.
                result = modBusProtocol.Write(s_dev_name, serviceModBusCfg, m_Address, writeValueRegs);
            }
            else
            {
                result = new CmdResult(s_dev_name, serviceModBusCfg.ServiceName, CmdVal.CMD_ERROR_BAD_PARAMETER);
            }
            return result;
        }
    }
}
