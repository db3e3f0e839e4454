/*
 * Reads and writes the analogue output settings of a meter over Modbus. Each fitted analogue
 * module has two outputs, and each output takes six registers. Both the read and the write first
 * call CheckTheAvailablityOfThisService. That call re-reads the option slots and resets
 * AvailableAnalogModuleCount, and the read and write loops are sized from that field. Reading
 * decodes the block at m_Address into a new CfgAnalogicalOutput list on the service value. Writing
 * encodes such a list into a buffer and sends it to the same address. THD and Unbalance values are
 * scaled by 1000 in both directions.
 */
using log4net;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Each analogue module has two outputs of 6 registers each: type, allocation, value and unit
    /// at 0-20 mA, and value and unit at 4-20 mA.
    /// </summary>
    public class DirisValueAnalogicalOutputsConfigurationA40v2 : DirisValueDirisMeterA40v2Configuration
    {
        /// <summary>
        /// Option slot code that marks an analogue output module. GetNumberofAnalogModulesExists
        /// looks for it among the four option slot registers.
        /// </summary>
        public const int ANALOG_OUTPUT_MODULE_OPTION = 48;
        /// <summary>
        /// Set on each availability check and then read by both ReadServiceForced and
        /// WriteServiceForced. It counts matches in four registers, so it stays between 0 and 4.
        /// </summary>
        public ushort AvailableAnalogModuleCount = 0;
        public DirisValueAnalogicalOutputsConfigurationA40v2(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            // ReadServiceForced and WriteServiceForced cast to this type with as, so a different
            // type here would give them null.
            m_serviceValue = new CSectionContentAnalogicalOutputsA40v2();
        }

        /// <summary>
        /// Left empty because ReadServiceForced fills the service value directly.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            ushort[] regs;
            bool isAvailable = false;
            int nextRegIdx = 0;
            // The as-cast gives null unless Protocol is the Modbus protocol, and the later
            // ReadOperation call depends on it.
            ProtocolModBus.ProtocolModBus modBusProtocol = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentAnalogicalOutputsA40v2 serviceValue = m_serviceValue as CSectionContentAnalogicalOutputsA40v2;
            // The list is replaced before the availability check, so a failed or unavailable read
            // leaves an empty list rather than stale outputs.
            serviceValue.AnalogicalOutputs = new List<CfgAnalogicalOutput>();
            isAvailable = CheckTheAvailablityOfThisService(Cfg, Protocol);
            // The module is needed, and the count must also be non-zero, to size the loop.
            if (isAvailable && AvailableAnalogModuleCount > 0)
            {
                // m_Address and m_Length are the block address and length taken from the base
                // configuration.
                regs = modBusProtocol.ReadOperation(m_Address, m_Length);
                if (regs != null)
                {
                    CfgAnalogicalOutput cfg;
                    var regidx = 0;
                    // Two outputs per module, so 2 modules give 4 outputs across 24 registers.
                    // m_Length must cover that, or indexing throws.
                    for (regidx = 0; regidx < AvailableAnalogModuleCount * 2; regidx++)
                    {
                        cfg = new CfgAnalogicalOutput();
                        // Each output's six registers, counted from nextRegIdx, are: 0 type, 1
                        // allocation, 2 value at 0-20 mA, 3 unit at 0-20 mA, 4 value at 4-20 mA, 5
                        // unit at 4-20 mA. The allocation is decoded before the value switch
                        // because the switch depends on it.
                        cfg.AnalogicalType = CommonConfigEnum.GetAnalogicalTypeFromValue(regs[0 + nextRegIdx]);
                        cfg.AnalogicalAllocation = CommonConfigEnum.GetAnalogicOutputAllocationFromValue(regs[1 + nextRegIdx]);
                        cfg.UnitAt0To20mA = CommonConfigEnum.GetAnalogicalWeightFormValue(regs[3 + nextRegIdx]);
                        cfg.UnitAt4To20mA = CommonConfigEnum.GetAnalogicalWeightFormValue(regs[5 + nextRegIdx]);
                        // THD and Unbalance are stored in thousandths. For example, 2500 reads as
                        // 2.5. All other allocations are taken as raw integers.
                        switch(cfg.AnalogicalAllocation)
                        {
                            case OutputAllocationType.THD:
                            case OutputAllocationType.Unbalance:
                                cfg.ValueAt0To20mA = (regs[2 + nextRegIdx] / 1000.0);
                                cfg.ValueAt4To20mA = (regs[4 + nextRegIdx] / 1000.0);
                                break;
                            default:
                                cfg.ValueAt0To20mA = (regs[2 + nextRegIdx]);
                                cfg.ValueAt4To20mA = (regs[4 + nextRegIdx]);
                                break;
                        }
                        // Advances to the next output's six registers. For example, the third
                        // output starts at register 12.
                        nextRegIdx += 6;
                        serviceValue.AnalogicalOutputs.Add(cfg);
                    }
                    // ServiceValue is returned, and it now holds the list that was just built.
                    result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                }
                else
                {
                    // A null register array is reported as a timeout.
                    result = new CmdResult(s_dev_name, Cfg.ServiceName, CmdVal.CMD_ERROR_TIMEOUT, String.Format("Unable to read the data"));
                }               
            }
            else
            {
                result = new CmdResult(s_dev_name, Cfg.ServiceName, CmdVal.CMD_ERROR_OTHER, String.Format("Device is not in good configuration, respective module not present"));
            }
            return result;
        }
        public override bool CheckTheAvailablityOfThisService(ServiceCfg serviceCfg, Protocol.Protocol protocol)
        {
            // Reads the option slots again each time, so the count follows whichever modules are
            // fitted now.
            AvailableAnalogModuleCount = GetNumberofAnalogModulesExists(Cfg, protocol, ANALOG_OUTPUT_MODULE_OPTION);
            // The flag and the count come from separate reads of the option registers.
            return CheckAvailableModuleExists(Cfg, protocol, ANALOG_OUTPUT_MODULE_OPTION);
        }
        private ushort GetNumberofAnalogModulesExists(ServiceCfg Cfg, Protocol.Protocol protocol, int optionModule)
        {
            var count = 0;
            ushort[] regsOptions = null;
            ProtocolModBus.ProtocolModBus modBusProtocol = protocol as ProtocolModBus.ProtocolModBus;
            // The four registers are the four option slots. For example, slots holding 48, 0, 48,
            // 32 give a count of 2.
            regsOptions = modBusProtocol.ReadOperation(OPTIONS_START_ADDRESS, 4);
            if (regsOptions != null)
            {
                count = regsOptions.Count(c => c == optionModule);
            }
            // The count is at most 4, so the narrowing cast keeps its value.
            return (ushort)count;
        }
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            int idx = 0;
            bool isAvailable = false;
            ProtocolModBus.ProtocolModBus modBusProtocol = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModBusCfg = service as ServiceModBusCfg;
            // The as-cast yields null for any other CValue type, which skips the write.
            CSectionContentAnalogicalOutputsA40v2 readValue = value as CSectionContentAnalogicalOutputsA40v2;
            isAvailable = CheckTheAvailablityOfThisService(serviceModBusCfg, modBusProtocol);
             if (isAvailable && AvailableAnalogModuleCount > 0)
            {
                if (readValue != null)
                {
                    // The buffer is sized from the number of fitted modules, not from the list.
                    // Extra list items are ignored by the idx check.
                    ushort[] writeValueRegs = new ushort[(AvailableAnalogModuleCount * 12)];
                    foreach (CfgAnalogicalOutput item in readValue.AnalogicalOutputs)
                    {
                        if (idx < AvailableAnalogModuleCount * 2)
                        {
                            // The write uses the same six-register layout as the read. For
                            // example, idx 1 fills registers 6 to 11.
                            writeValueRegs[0 + (idx * 6)] = CommonConfigEnum.GetAnalogicalTypefromEnum(item.AnalogicalType);
                            writeValueRegs[1 + (idx * 6)] = CommonConfigEnum.GetValueFromAnalogicOutputAllocation(item.AnalogicalAllocation);
                            writeValueRegs[3 + (idx * 6)] = CommonConfigEnum.GetUnitFromEnum(item.UnitAt0To20mA);
                            writeValueRegs[5 + (idx * 6)] = CommonConfigEnum.GetUnitFromEnum(item.UnitAt4To20mA);
                            switch (item.AnalogicalAllocation)
                            {
                                case OutputAllocationType.THD:
                                case OutputAllocationType.Unbalance:
                                    // The product is rounded before the cast, so a value read back
                                    // keeps its register value.
                                    writeValueRegs[2 + (idx * 6)] = (ushort)Math.Round(item.ValueAt0To20mA * 1000);
                                    writeValueRegs[4 + (idx * 6)] = (ushort)Math.Round(item.ValueAt4To20mA * 1000);
                                    break;
                                default:
                                    // The cast drops any fraction, so 12.7 is written as 12.
                                    writeValueRegs[2 + (idx * 6)] = (ushort)(item.ValueAt0To20mA);
                                    writeValueRegs[4 + (idx * 6)] = (ushort)(item.ValueAt4To20mA);
                                    break;
                            }
                            idx++;
                        }
                    }
                    // With a null value, nothing is written and result stays null.
                    result = modBusProtocol.Write(s_dev_name, serviceModBusCfg, m_Address, writeValueRegs);
                }
            }
            else
            {
                // When the service is unavailable, the write reports a wrong-mode error, while the
                // read reports CMD_ERROR_OTHER.
                result = new CmdResult(s_dev_name, service.ServiceName, CmdVal.CMD_ERROR_WRONG_MODE);
            }
            return result;
        }   
    }
}
