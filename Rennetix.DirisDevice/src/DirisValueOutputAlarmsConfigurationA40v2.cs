/*
 * Reads and writes the output alarm settings of the meter's input/output option modules over
 * Modbus. Each alarm occupies 8 registers. The first block, at the configured address, holds the
 * first module's outputs, and an optional second block, located by the Address2 and Length2 XML
 * attributes, holds the outputs of further modules. CheckTheAvailablityOfThisService both tests
 * for a module and refreshes AvailableOutputs, so read and write call it before sizing the second
 * block. Threshold registers are scaled by per-allocation multipliers: divided on read, multiplied
 * and rounded on write.
 */
using log4net;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueOutputAlarmsConfigurationA40v2 : DirisValueDirisMeterA40v2Configuration
    {
        /// <summary>
        /// Option register value that identifies an input/output module; it is counted among the
        /// option registers and also sizes the initial second write buffer.
        /// </summary>
        public const int INPUT_OUTPUT_MODULE_OPTION = 32;
        /// <summary>
        /// Number of option registers equal to INPUT_OUTPUT_MODULE_OPTION, set on each availability
        /// check; a value above 1 enables the second register block.
        /// </summary>
        public ushort AvailableOutputs = 0;
        public const string XML_START_ADDRESS = "Address2";
        public const string XML_ALARM_LENGTH = "Length2";
        ushort m_Address2 = 0;
        ushort m_Length2 = 0;
        IDictionary<OutputAllocationType, double> Multipliers = new Dictionary<OutputAllocationType, double>();
        public DirisValueOutputAlarmsConfigurationA40v2(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentOutputAlarmsA40v2();

            // Both attributes must exist on the node; a value that does not parse leaves 0, which
            // keeps the second block switched off.
            XAttribute chunk = xml_node_param.Attribute(XML_START_ADDRESS);
            ushort.TryParse(chunk.Value, out m_Address2);
            chunk = xml_node_param.Attribute(XML_ALARM_LENGTH);
            ushort.TryParse(chunk.Value, out m_Length2);
            AddParametersForMultiplier();
        }

        /// <summary>
        /// Frequency registers hold ten times the threshold, and THD and unbalance registers a
        /// hundred times; for example, a frequency register of 500 reads as 50, and other
        /// allocations use 1.
        /// </summary>
        private void AddParametersForMultiplier()
        {
            Multipliers.Add(OutputAllocationType.Frequency, 10);
            Multipliers.Add(OutputAllocationType.THD, 100);
            Multipliers.Add(OutputAllocationType.Unbalance, 100);
        }

        private double GetMultiplier(OutputAllocationType allocation)
        {
            return  Multipliers.Keys.Contains(allocation) ? Multipliers[allocation] : 1;
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result = null;
            ushort[] regs;
            ProtocolModBus.ProtocolModBus modBusProtocol = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentOutputAlarmsA40v2 serviceValue = m_serviceValue as CSectionContentOutputAlarmsA40v2;
            // The list is replaced on each read, so alarms from an earlier read do not accumulate.
            serviceValue.OutputAlarms = new List<CfgOutputAlarm>();
            bool isAvailable = CheckTheAvailablityOfThisService(Cfg, Protocol);
            if (isAvailable)
            {
                regs = modBusProtocol.ReadOperation(m_Address, m_Length);
                var regivx = 0;
                CfgOutputAlarmA40v2 cfg;
                if (regs != null)
                {
                    // Each step decodes regs[idx] to regs[idx+7], so m_Length is expected to be a
                    // multiple of 8; a length of 16 yields two alarms.
                    for (regivx = 0; regivx < m_Length; regivx += 8)
                    {
                        cfg = GetOutputAlarm(regs, regivx);
                        serviceValue.OutputAlarms.Add(cfg);
                    }
                    result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                }
                else
                {
                    result = new CmdResult(s_dev_name, Cfg.ServiceName, CmdVal.CMD_ERROR_TIMEOUT, String.Format("Unable to read the data"));
                }
            }
            else
                result = new CmdResult(s_dev_name, Cfg.ServiceName, CmdVal.CMD_ERROR_BAD_PARAMETER);
            // Each module after the first adds 16 registers, which is two outputs. For example, 3
            // modules give 32 registers and 4 more alarms. A failure of the first read is kept.
            if (isAvailable && AvailableOutputs > 1 && m_Length2 > 0 && m_Address2 > 0)
            {
                regs = modBusProtocol.ReadOperation(m_Address2, (ushort)((AvailableOutputs - 1) * 16));
                var regivx = 0;
                CfgOutputAlarmA40v2 cfg;
                if (regs != null)
                {
                    for (regivx = 0; regivx < (AvailableOutputs - 1) * 16; regivx += 8)
                    {
                        cfg = GetOutputAlarm(regs, regivx);
                        serviceValue.OutputAlarms.Add(cfg);
                    }
                    if (result is CmdResultOK)
                        result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                }
                else
                {
                    // A failed second read replaces an OK result with a timeout, although alarms
                    // from the first block stay in the list.
                    result = new CmdResult(s_dev_name, Cfg.ServiceName, CmdVal.CMD_ERROR_TIMEOUT, String.Format("Unable to read the data"));
                }
            }
            return result;
        }


        /// <summary>
        /// The instance Cfg is passed on, and AvailableOutputs is updated as a side effect before
        /// the module check.
        /// </summary>
        public override bool CheckTheAvailablityOfThisService(ServiceCfg serviceCfg, Protocol.Protocol protocol)
        {
            AvailableOutputs = GetNumberofOutputModulesExists(Cfg, protocol, INPUT_OUTPUT_MODULE_OPTION);
            return CheckAvailableModuleExists(Cfg, protocol, INPUT_OUTPUT_MODULE_OPTION);
        }
        /// <summary>
        /// Reads four option registers at OPTIONS_START_ADDRESS and counts those equal to
        /// optionModule; a failed read counts as 0. For example, options 32, 64, 32, 0 give 2.
        /// </summary>
        private ushort GetNumberofOutputModulesExists(ServiceCfg Cfg, Protocol.Protocol protocol, int optionModule)
        {
            var count = 0;
            ushort[] regsOptions = null;
            ProtocolModBus.ProtocolModBus modBusProtocol = protocol as ProtocolModBus.ProtocolModBus;
            regsOptions = modBusProtocol.ReadOperation(OPTIONS_START_ADDRESS, 4);
            if (regsOptions != null)
            {
                count = regsOptions.Count(c => c == optionModule);
            }
            return (ushort)count;
        }
        /// <summary>
        /// Decodes one alarm from regs[idx..idx+7] in the order allocation, lower threshold, lower
        /// unit, upper threshold, upper unit, hysteresis, time, relay status. The allocation is
        /// decoded first because it selects the divisor, so a THD register of 29 becomes 0.29.
        /// </summary>
        CfgOutputAlarmA40v2 GetOutputAlarm(ushort[] regs, int idx)
        {
            CfgOutputAlarmA40v2 cfg = new CfgOutputAlarmA40v2();
            cfg.OutputAllocation = CommonConfigEnum.GetSuitableOutputAllocationType(regs[0 + idx]);
            cfg.LowerThresholdValue = (regs[1 + idx] / GetMultiplier(cfg.OutputAllocation));
            cfg.LowerThresholdUnit = CommonConfigEnum.GetSuitableUnitThresholdOutputAlarm(regs[2 + idx]);
            cfg.UpperThresholdValue = (regs[3 + idx] / GetMultiplier(cfg.OutputAllocation));
            cfg.UpperThresholdUnit = CommonConfigEnum.GetSuitableUnitThresholdOutputAlarm(regs[4 + idx]);
            cfg.Hysteresis = regs[5 + idx];
            cfg.SpecifiedTime = regs[6 + idx];
            cfg.RelayStatus = CommonConfigEnum.GetSuitableRelayStateOutputAlarm(regs[7 + idx]);
            return cfg;
        }
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ProtocolModBus.ProtocolModBus modBusProtocol = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModBusCfg = service as ServiceModBusCfg;
            CSectionContentOutputAlarmsA40v2 readValue = value as CSectionContentOutputAlarmsA40v2;
            // The first block always receives two outputs of 8 registers each, so the value must
            // hold at least two alarms when a module is present.
            ushort[] writeValueRegs = new ushort[2 * 8]; // Only two Output 
            ushort[] writeValueRegs1 = new ushort[INPUT_OUTPUT_MODULE_OPTION];
            int idx;
            bool isAvailable = CheckTheAvailablityOfThisService(serviceModBusCfg, modBusProtocol);
            if (readValue != null)
            {
                CfgOutputAlarmA40v2 outcfg;
                if (isAvailable)
                {
                    for (idx = 0; idx <2; idx++)
                    {
                        outcfg = readValue.OutputAlarms[idx] as CfgOutputAlarmA40v2;
                        AddWriteRegistersOneOutput(outcfg, idx, ref writeValueRegs);
                    }
                }
                if (isAvailable && AvailableOutputs > 1 && m_Length2 > 0 && m_Address2 > 0)
                {
                    // Sized for two outputs per extra module; with 3 modules the buffer has 32
                    // registers and takes alarms 2 to 5, so the list must not hold more alarms
                    // than that.
                    writeValueRegs1 = new ushort[(AvailableOutputs - 1) * 16];
                    for (idx = 2; idx < readValue.OutputAlarms.Count; idx++)
                    {
                        CfgOutputAlarmA40v2 outcfga = readValue.OutputAlarms[idx] as CfgOutputAlarmA40v2;
                        // Alarms are shifted down by two, so the third alarm lands at offset 0 of
                        // the second block.
                        AddWriteRegistersOneOutput(outcfga, idx-2, ref writeValueRegs1);
                    }
                }
                if (isAvailable)
                {
                    // When the second write runs, its result replaces the first one, so only the
                    // last write's outcome is returned.
                    result = modBusProtocol.Write(s_dev_name, serviceModBusCfg, m_Address, writeValueRegs);
                    if (AvailableOutputs > 1 && m_Length2 > 0 && m_Address2 > 0)
                        result = modBusProtocol.Write(s_dev_name, serviceModBusCfg, m_Address2, writeValueRegs1);
                }   
                else
                    result = new CmdResult(s_dev_name, service.ServiceName, CmdVal.CMD_ERROR_BAD_PARAMETER);
            }
            else
            {
                result = new CmdResult(s_dev_name, service.ServiceName, CmdVal.CMD_ERROR_BAD_PARAMETER);
            }
            return result;
        }
        /// <summary>
        /// Writes one alarm at regidx * 8 in the same register order that GetOutputAlarm reads, so
        /// a read followed by a write keeps the layout.
        /// </summary>
        private void AddWriteRegistersOneOutput(CfgOutputAlarmA40v2 outcfg, int regidx, ref ushort[] writeValueRegs)
        {
            writeValueRegs[(regidx * 8) + 0] = CommonConfigEnum.GetOutputAllocationSuitableValue(outcfg.OutputAllocation);
            // The scaled value is rounded before the cast, so a THD of 0.29, which scales to
            // 28.999..., is written as 29.
            writeValueRegs[(regidx * 8) + 1] = (ushort)Math.Round(outcfg.LowerThresholdValue * GetMultiplier(outcfg.OutputAllocation));
            writeValueRegs[(regidx * 8) + 2] = CommonConfigEnum.GetSuitableUnitValueOutputAlarm(outcfg.LowerThresholdUnit);
            writeValueRegs[(regidx * 8) + 3] = (ushort)Math.Round(outcfg.UpperThresholdValue * GetMultiplier(outcfg.OutputAllocation));
            writeValueRegs[(regidx * 8) + 4] = CommonConfigEnum.GetSuitableUnitValueOutputAlarm(outcfg.UpperThresholdUnit);
            writeValueRegs[(regidx * 8) + 5] = (ushort)outcfg.Hysteresis;
            writeValueRegs[(regidx * 8) + 6] = (ushort)outcfg.SpecifiedTime;
            writeValueRegs[(regidx * 8) + 7] = CommonConfigEnum.GetSuitableRelayStatusValueOutputAlarm(outcfg.RelayStatus);
        }
    }
}
