/*
 * Reads and writes the threshold-alarm settings of the meter's relay outputs over Modbus, eight
 * registers per output. Before either operation, CheckTheAvailablityOfThisService confirms that an
 * input/output module (option code 0x20) is fitted and stores how many are fitted in
 * AvailableOutputs. That count decides whether a second register block at Address2 is handled
 * after the first block at the base address. For each output, the allocation register is decoded
 * with a local table when the JBUS version is 2 or above and with CommonConfigEnum otherwise. The
 * two threshold registers are scaled by a per-allocation multiplier: divided on read, multiplied
 * and rounded on write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using System.Xml.Linq;
using Rennetix.DCSDataAccessLayer;
using Rennetix.Manager;
using Rennetix.Services;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
  public class DirisValueOutputAlarmsConfigurationA60 : DirisValueDirisMeterA60Configuration
  {
    #region PROPERTIES
        /// <summary>
        /// Option code that marks an input/output module in the options registers; each matching
        /// register counts as one module in AvailableOutputs.
        /// </summary>
        public const int INPUT_OUTPUT_MODULE_OPTION = 0x20;
        public const string XML_START_ADDRESS = "Address2";
        public const string XML_ALARM_LENGTH = "Length2";
        /// <summary>
        /// Number of options registers equal to INPUT_OUTPUT_MODULE_OPTION, refreshed by every
        /// availability check. The first module's outputs live in the base block, and each further
        /// module adds 16 registers (two outputs) to the second block.
        /// </summary>
        public ushort AvailableOutputs = 0;
        /// <summary>
        /// Start and length of the second register block, taken from the Address2 and Length2
        /// attributes. Either one left at 0 keeps the second block out of both read and write. The
        /// read overwrites m_Length2 with the size it computes from AvailableOutputs.
        /// </summary>
        private ushort m_Address2 = 0;
        private ushort m_Length2 = 0;
        /// <summary>
        /// Scale factor per allocation type, applied to both threshold registers; allocation types
        /// with no entry use 1.0.
        /// </summary>
        private IDictionary<OutputAllocationType, double> Multipliers = new Dictionary<OutputAllocationType, double>();
        /// <summary>
        /// Prefix of the string ids given to the extra allocation choices offered when the JBUS
        /// version is 2 or above.
        /// </summary>
        const string OutputAllocationTypeStr = "OutputAllocationType_";
    #endregion

    #region CONSTRUCTOR

    /// <summary>
    /// The base constructor takes the first block's address and length, and the second block's
    /// address and length come from the node. TryParse leaves a field at 0 when the text is not a
    /// valid ushort.
    /// </summary>
    public DirisValueOutputAlarmsConfigurationA60(XElement xml_node_param)
      : base(xml_node_param)
    {
      m_protoValue = new ModBusValueList();
      m_serviceValue = new CSectionContentOutputAlarmsA60();
            XAttribute x = xml_node_param.Attribute(XML_START_ADDRESS);
            UInt16.TryParse(x.Value, out m_Address2);

            x = xml_node_param.Attribute(XML_ALARM_LENGTH);
            UInt16.TryParse(x.Value, out m_Length2);
        AddParametersForMultiplier();
    }
    #endregion
    /// <summary>
    /// Registers the allocations whose thresholds are held on the device as value×10 or value×100.
    /// Calling it a second time on the same instance would throw, because Dictionary.Add rejects a
    /// duplicate key.
    /// </summary>
    private void AddParametersForMultiplier()
    {
        Multipliers.Add(OutputAllocationType.EnergySelectionOutputNo15, 10.0);
        Multipliers.Add(OutputAllocationType.EnergySelectionOutputNo16, 100.0);
        Multipliers.Add(OutputAllocationType.EnergySelectionOutputNo31, 100.0);
        Multipliers.Add(OutputAllocationType.RemoteControlOutput47, 10.0);
        Multipliers.Add(OutputAllocationType.RemoteControlOutput48, 10.0);
    }

    /// <summary>
    /// Looks up the scale factor, or returns 1.0 when the allocation has no entry. For example,
    /// EnergySelectionOutputNo16 gives 100, so a raw 2500 reads as 25.0.
    /// </summary>
    private double GetMultiplier(OutputAllocationType allocation)
    {
        return Multipliers.Keys.Contains(allocation) ? Multipliers[allocation] : 1.0;
    }

    /// <summary>
    /// Empty override that does not call the base implementation, so no update happens here.
    /// </summary>
    protected override void UpdateServiceValue(object cacheParam = null)
    {
    }

    /// <summary>
    /// Rebuilds OutputAlarms from scratch on every call, so alarms from an earlier read never carry
    /// over. The availability check must run before the second-block condition, because it
    /// refreshes AvailableOutputs, which that condition tests.
    /// </summary>
    public override ICmdResult ReadServiceForced(string s_dev_name, object param)
    {
      ICmdResult cmd_result = null;
      var modbus_protocol = Protocol as ProtocolModBus.ProtocolModBus;
      CSectionContentOutputAlarmsA60 serviceValue = m_serviceValue as CSectionContentOutputAlarmsA60;
      serviceValue.OutputAlarms = new List<CfgOutputAlarm>();

            bool bModuleExists = CheckTheAvailablityOfThisService(Cfg, Protocol);
            // The JBUS version decides which allocation table GetOutputAlarm uses, for every alarm
            // in both blocks.
            double port_ver = DirisValueCommonUtilityFunctions.GetJBUSVesrion(Cfg, Protocol);
            if (bModuleExists)
            {
              var registers = modbus_protocol.ReadOperation(m_Address, m_Length);
              if (registers != null)
              {
                // Each alarm takes eight registers, so the loop walks the block in steps of 8.
                // With an m_Length of 16, this gives two alarms at offsets 0 and 8.
                for (int i = 0; i < m_Length; i = i + 8)
                {
                  CfgOutputAlarm alarm = GetOutputAlarm(registers, i, port_ver);
                  serviceValue.OutputAlarms.Add(alarm);
                }

                cmd_result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
              }
              else
                cmd_result = new CmdResult(s_dev_name,
                                           Cfg.ServiceName,
                                           CmdResult.S_FAIL_PROTOCOL,
                                           string.Format($"Unable to read the data"));
            }
            else
                cmd_result = new CmdResult(s_dev_name, Cfg.ServiceName, CmdResult.ERROR_CONFIG);
            // The second block is used only when more than one input/output module is fitted and
            // both Address2 and Length2 are non-zero. It runs whether or not the first block's
            // read succeeded.
            if (bModuleExists && AvailableOutputs > 1 && m_Length2 > 0 && m_Address2 > 0)
            {
                // The length is recomputed from the module count, with each extra module
                // contributing 16 registers: 3 modules give (3-1)*16 = 32 registers, or four more
                // alarms. The result is stored in the field and stays non-zero for later calls.
                m_Length2 = (ushort)((AvailableOutputs - 1) * 16);
                var registers = modbus_protocol.ReadOperation(m_Address2, m_Length2);
                if (registers != null)
                {
                    // Alarms from this block are appended after those of the first block. List
                    // positions 0 and 1 therefore belong to the first module and positions 2
                    // onward to later modules, which is the order WriteServiceForced relies on.
                    for (int i = 0; i < m_Length2; i = i + 8)
                    {
                        // no need of module checks for subsequent outputs of alarms
                        CfgOutputAlarm alarm = GetOutputAlarm(registers, i, port_ver);
                        serviceValue.OutputAlarms.Add(alarm);
                    }

                    // Keeps a failure of the first block; otherwise a failure in the second block
                    // is what gets reported.
                    if (cmd_result is CmdResultOK)
                        cmd_result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                }
                else
                    cmd_result = new CmdResult(s_dev_name,
                                               Cfg.ServiceName,
                                               CmdResult.S_FAIL_PROTOCOL,
                                               string.Format($"Unable to read the data"));
            }
            return cmd_result;
    }

        /// <summary>
        /// Besides returning a value, this reads the options registers to refresh AvailableOutputs
        /// before the base helper decides whether any input/output module is present. Both calls
        /// pass the Cfg field.
        /// </summary>
        public override bool CheckTheAvailablityOfThisService(ServiceCfg serviceCfg, Protocol.Protocol protocol)
        {
            AvailableOutputs = GetNumberofOutputModulesExists(Cfg, protocol, INPUT_OUTPUT_MODULE_OPTION);
            
            return CheckAvailableModuleExists(Cfg, protocol, INPUT_OUTPUT_MODULE_OPTION);

        }
        /// <summary>
        /// Reads four options registers starting at OPTIONS_START_ADDRESS and counts those equal to
        /// optionModule. For example, {0x20, 0x01, 0x20, 0} with 0x20 gives 2. A failed read (null)
        /// yields 0, which keeps the second block out of reads and writes.
        /// </summary>
        private ushort GetNumberofOutputModulesExists(ServiceCfg Cfg, Protocol.Protocol protocol, int optionModule)
        {
            int numbAllwdOutputsAvailable = 0; //To return number of outputs allocated
            // this function will check number of module which user wants to read //logic is same as available registers
            ushort[]  hasModRegisters = null;
            var modbus_protocol = protocol as ProtocolModBus.ProtocolModBus;

            hasModRegisters = modbus_protocol.ReadOperation((ushort)OPTIONS_START_ADDRESS, 4);

            if (hasModRegisters != null)
            {
                //Check the number of input output modules fitted
                numbAllwdOutputsAvailable = hasModRegisters.Count(c => c == optionModule);
            }
            
            return (ushort)numbAllwdOutputsAvailable;
        }

        /// <summary>
        /// Decodes one alarm from the eight registers starting at idx, in this order: allocation,
        /// lower threshold, lower threshold unit, upper threshold, upper threshold unit,
        /// hysteresis, specified time and relay status. This layout must match the one
        /// AddWriteRegistersOneOutput writes.
        /// </summary>
        private CfgOutputAlarmA60 GetOutputAlarm(ushort[] regs, int idx, double jbus)
        {
            CfgOutputAlarmA60 alarm = new CfgOutputAlarmA60();
            // From JBUS version 2, the allocation code comes from the local table, and the three
            // remote-control allocations 46, 47 and 48 are added to the choices offered for this
            // alarm.
            if (jbus >= 2)
            {
              alarm.OutputAllocation = GetSuitableOutputAllocationTypeAccordingToNewJbus(regs[0 + idx]);
                alarm.AvailableOutputAllocationTypes.Add(new EnumValue() { Value = 46, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.RemoteControlOutput46.ToString() });
                alarm.AvailableOutputAllocationTypes.Add(new EnumValue() { Value = 47, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.RemoteControlOutput47.ToString() });
                alarm.AvailableOutputAllocationTypes.Add(new EnumValue() { Value = 48, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.RemoteControlOutput48.ToString() });
            }
            else
            {
              alarm.OutputAllocation = CommonConfigEnum.GetSuitableOutputAllocationType(regs[0 + idx]);
            }
            // Thresholds are divided by the allocation's multiplier, so the allocation must be
            // decoded first. For example, a raw 345 under EnergySelectionOutputNo15 becomes 34.5.
            alarm.LowerThresholdValue = regs[1 + idx]/GetMultiplier(alarm.OutputAllocation);
            alarm.LowerThresholdUnit = CommonConfigEnum.GetSuitableUnitThresholdOutputAlarm(regs[2 + idx]);
            alarm.UpperThresholdValue = regs[3 + idx]/GetMultiplier(alarm.OutputAllocation);
            alarm.UpperThresholdUnit = CommonConfigEnum.GetSuitableUnitThresholdOutputAlarm(regs[4 + idx]);
            // Hysteresis and specified time are copied without scaling.
            alarm.Hysteresis = regs[5 + idx];
            alarm.SpecifiedTime = regs[6 + idx];
            alarm.RelayStatus = CommonConfigEnum.GetSuitableRelayStateOutputAlarm(regs[7 + idx]);

            return alarm;
        }
        /// <summary>
        /// Maps register codes 0 to 28 to allocation types for JBUS version 2 and above; any other
        /// code returns the enum's default (zero) value. It is the exact inverse of
        /// GetOutputAllocationSuitableValueAccordingToNewJbus, so a mapped allocation read and
        /// written back keeps its code.
        /// </summary>
        private OutputAllocationType GetSuitableOutputAllocationTypeAccordingToNewJbus(ushort regVal)
        {
            OutputAllocationType outputAllocationType = new OutputAllocationType();
            switch (regVal)
            {
                case 0:
                    {
                        outputAllocationType = OutputAllocationType.RemoteControlOutput0;
                    }
                    break;

                case 1:
                    {
                        outputAllocationType = OutputAllocationType.EnergySelectionOutputNo5;
                    }
                    break;
                case 2:
                    {
                        outputAllocationType = OutputAllocationType.EnergySelectionOutputNo9;
                    }
                    break;
                case 3:
                    {
                        outputAllocationType = OutputAllocationType.EnergySelectionOutputNo13;
                    }
                    break;
                case 4:
                    {
                        outputAllocationType = OutputAllocationType.EnergySelectionOutputNo14;
                    }
                    break;
                case 5:
                    {
                        outputAllocationType = OutputAllocationType.EnergySelectionOutputNo12;
                    }
                    break;
                case 6:
                    {
                        outputAllocationType = OutputAllocationType.EnergySelectionOutputNo15;
                    }
                    break;
                case 7:
                    {
                        outputAllocationType = OutputAllocationType.EnergySelectionOutputNo16;
                    }
                    break;
                case 8:
                    {
                        outputAllocationType = OutputAllocationType.EnergySelectionOutputNo17;
                    }
                    break;
                case 9:
                    {
                        outputAllocationType = OutputAllocationType.EnergySelectionOutputNo18;
                    }
                    break;
                case 10:
                    {
                        outputAllocationType = OutputAllocationType.EnergySelectionOutputNo4;
                    }
                    break;
                case 11:
                    {
                        outputAllocationType = OutputAllocationType.PulseOutputNo19;
                    }
                    break;
                case 12:
                    {
                        outputAllocationType = OutputAllocationType.StateInputOutputNo23;
                    }
                    break;
                case 13:
                    {
                        outputAllocationType = OutputAllocationType.StateInputOutputNo27;
                    }
                    break;
                case 14:
                    {
                        outputAllocationType = OutputAllocationType.StateInputOutputNo28;
                    }
                    break;
                case 15:
                    {
                        outputAllocationType = OutputAllocationType.OutputNo29;
                    }
                    break;
                case 16:
                    {
                        outputAllocationType = OutputAllocationType.OutputNo30;
                    }
                    break;
                case 17:
                    {
                        outputAllocationType = OutputAllocationType.EnergySelectionOutputNo31;
                    }
                    break;
                case 18:
                    {
                        outputAllocationType = OutputAllocationType.RemoteControlOutput32;
                    }
                    break;
                case 19:
                    {
                        outputAllocationType = OutputAllocationType.AlarmOutputNo33;
                    }
                    break;
                case 20:
                    {
                        outputAllocationType = OutputAllocationType.AlarmOutputNo34;
                    }
                    break;
                case 21:
                    {
                        outputAllocationType = OutputAllocationType.AlarmOutputNo35;
                    }
                    break;
                case 22:
                    {
                        outputAllocationType = OutputAllocationType.AlarmOutputNo36;
                    }
                    break;
                case 23:
                    {
                        outputAllocationType = OutputAllocationType.AlarmOutputNo37;
                    }
                    break;
                case 24:
                    {
                        outputAllocationType = OutputAllocationType.AlarmOutputNo38;
                    }
                    break;
                case 25:
                    {
                        outputAllocationType = OutputAllocationType.AlarmOutputNo39;
                    }
                    break;
                case 26:
                    {
                        outputAllocationType = OutputAllocationType.RemoteControlOutput46;
                    }
                    break;
                case 27:
                    {
                        outputAllocationType = OutputAllocationType.RemoteControlOutput47;
                    }
                    break;
                case 28:
                    {
                        outputAllocationType = OutputAllocationType.RemoteControlOutput48;
                    }
                    break;
            }
            return outputAllocationType;
        }
        
        /// <summary>
        /// Writes the first two alarms to the base block. When more than one input/output module is
        /// fitted and the second block is configured, it also writes the remaining alarms to
        /// Address2. OutputAlarms must hold at least two items, all of type CfgOutputAlarmA60, and
        /// no more than 2 + (AvailableOutputs-1)*2, or indexing fails. Slots with no alarm to fill
        /// are written as zeros.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name,
                                                      ServiceCfg  service,
                                                      CValue      value,
                                                      Protocol.Protocol protocol)
    {
      ICmdResult cmd_result = null;
            double port_ver;

            var modbus_protocol = protocol as ProtocolModBus.ProtocolModBus;
            var modbus_service = service as ServiceModBusCfg;
      var serviceValue = value as CSectionContentOutputAlarmsA60;
      // Sixteen registers, for two alarms of eight registers each.
      ushort[] regValues = new ushort[16];

            ushort[] regValues2 = new ushort[32]; //To store values for subsequent modules
            
            // The availability check uses the passed service and protocol and refreshes
            // AvailableOutputs, which sizes regValues2 below. The JBUS version, however, is read
            // through the Cfg and Protocol fields.
            bool bModuleExists = CheckTheAvailablityOfThisService(modbus_service, modbus_protocol);
            port_ver = DirisValueCommonUtilityFunctions.GetJBUSVesrion(Cfg, Protocol);

            if (serviceValue != null)
            {
                if (bModuleExists)
                {
                    for (int idx = 0; idx < 2; ++idx)
                    {
                        var alarmCfg = serviceValue.OutputAlarms[idx] as CfgOutputAlarmA60;
                        AddWriteRegistersOneOutput(alarmCfg, idx, ref regValues, port_ver);
                    }
                }
                if(bModuleExists && AvailableOutputs > 1 && m_Length2 > 0 && m_Address2 > 0)
                {
                    // Sized at 16 registers per extra module, matching the length the read
                    // computes. For example, 2 modules give 16 registers, which hold alarms 2 and
                    // 3.
                    regValues2 = new ushort[(AvailableOutputs-1) * 16];
                    for (int idx = 2; idx < serviceValue.OutputAlarms.Count; ++idx)
                    {
                        var alarmCfg = serviceValue.OutputAlarms[idx] as CfgOutputAlarmA60;
                        // Subtracting 2 restarts the offset at 0, so alarm 2 fills registers 0 to
                        // 7 of the second block and alarm 3 fills registers 8 to 15.
                        AddWriteRegistersOneOutput(alarmCfg, (idx-2), ref regValues2, port_ver);
                    }
                }
                if (bModuleExists)
                {
                    cmd_result = modbus_protocol.Write(s_dev_name, modbus_service, m_Address, regValues);
                    // The second write runs only if the first one succeeded, so a failure of the
                    // first write is the result returned. It is gated on Address2 and Length2 like
                    // the read.
                    if(cmd_result != null && cmd_result.Success && AvailableOutputs > 1 && m_Length2 > 0 && m_Address2 > 0)cmd_result = modbus_protocol.Write(s_dev_name, modbus_service, m_Address2, regValues2);
                }
                else
                    cmd_result = new CmdResult(s_dev_name, service.ServiceName, CmdResult.WRITE_FAIL);
            }
            else
            {
                cmd_result = new CmdResult(s_dev_name, service.ServiceName, CmdResult.WRITE_FAIL);
            }

      return cmd_result;
    }

        /// <summary>
        /// Encodes one alarm into the eight slots starting at regidx*8 of writeValueRegs, the
        /// reverse of GetOutputAlarm; regidx 1 fills slots 8 to 15. Thresholds are multiplied by
        /// the allocation's factor, so 12.34 under EnergySelectionOutputNo16 is written as 1234.
        /// </summary>
        private void AddWriteRegistersOneOutput(CfgOutputAlarmA60 outcfg, int regidx, ref ushort[] writeValueRegs, double jbus)
        {
            // The allocation code table used here must match the one the read uses for the same
            // JBUS version, so that codes round-trip.
            if (jbus >= 2)
            {
                writeValueRegs[regidx * 8 + 0] = GetOutputAllocationSuitableValueAccordingToNewJbus(outcfg.OutputAllocation);
            }
            else
            {
                writeValueRegs[regidx * 8 + 0] = CommonConfigEnum.GetOutputAllocationSuitableValue(outcfg.OutputAllocation);
            }
            // The scaled value is rounded before the cast. A scaled value outside the ushort range
            // does not survive the cast.
            writeValueRegs[regidx * 8 + 1] = (ushort)Math.Round(outcfg.LowerThresholdValue * GetMultiplier(outcfg.OutputAllocation));
            writeValueRegs[regidx * 8 + 2] = CommonConfigEnum.GetSuitableUnitValueOutputAlarm(outcfg.LowerThresholdUnit);
            writeValueRegs[regidx * 8 + 3] = (ushort)Math.Round(outcfg.UpperThresholdValue * GetMultiplier(outcfg.OutputAllocation));
            writeValueRegs[regidx * 8 + 4] = CommonConfigEnum.GetSuitableUnitValueOutputAlarm(outcfg.UpperThresholdUnit);
            // Hysteresis and specified time are cast without scaling, so any fractional part is
            // dropped.
            writeValueRegs[regidx * 8 + 5] = (ushort)outcfg.Hysteresis;
            writeValueRegs[regidx * 8 + 6] = (ushort)outcfg.SpecifiedTime;
            writeValueRegs[regidx * 8 + 7] = CommonConfigEnum.GetSuitableRelayStatusValueOutputAlarm(outcfg.RelayStatus);
        }

        /// <summary>
        /// Inverse of GetSuitableOutputAllocationTypeAccordingToNewJbus. Any allocation type
        /// without a case here is written as 0, the same code as RemoteControlOutput0.
        /// </summary>
        private ushort GetOutputAllocationSuitableValueAccordingToNewJbus(OutputAllocationType outputAllocation)
        {
            ushort valueRegister = 0;
            switch (outputAllocation)
            {
                case OutputAllocationType.RemoteControlOutput0:
                    {
                        valueRegister = 0;
                    }
                    break;
                case OutputAllocationType.EnergySelectionOutputNo5:
                    {
                        valueRegister = 1;
                    }
                    break;
                case OutputAllocationType.EnergySelectionOutputNo9:
                    {
                        valueRegister = 2;
                    }
                    break;
                case OutputAllocationType.EnergySelectionOutputNo13:
                    {
                        valueRegister = 3;
                    }
                    break;
                case OutputAllocationType.EnergySelectionOutputNo14:
                    {
                        valueRegister = 4;
                    }
                    break;
                case OutputAllocationType.EnergySelectionOutputNo12:
                    {
                        valueRegister = 5;
                    }
                    break;
                case OutputAllocationType.EnergySelectionOutputNo15:
                    {
                        valueRegister = 6;
                    }
                    break;
                case OutputAllocationType.EnergySelectionOutputNo16:
                    {
                        valueRegister = 7;
                    }
                    break;
                case OutputAllocationType.EnergySelectionOutputNo17:
                    {
                        valueRegister = 8;
                    }
                    break;
                case OutputAllocationType.EnergySelectionOutputNo18:
                    {
                        valueRegister = 9;
                    }
                    break;
                case OutputAllocationType.EnergySelectionOutputNo4:
                    {
                        valueRegister = 10;
                    }
                    break;
                case OutputAllocationType.PulseOutputNo19:
                    {
                        valueRegister = 11;
                    }
                    break;
                case OutputAllocationType.StateInputOutputNo23:
                    {
                        valueRegister = 12;
                    }
                    break;
                case OutputAllocationType.StateInputOutputNo27:
                    {
                        valueRegister = 13;
                    }
                    break;

                case OutputAllocationType.StateInputOutputNo28:
                    {
                        valueRegister = 14;
                    }
                    break;
                case OutputAllocationType.OutputNo29:
                    {
                        valueRegister = 15;
                    }
                    break;
                case OutputAllocationType.OutputNo30:
                    {
                        valueRegister = 16;
                    }
                    break;
                case OutputAllocationType.EnergySelectionOutputNo31:
                    {
                        valueRegister = 17;
                    }
                    break;
                case OutputAllocationType.RemoteControlOutput32:
                    {
                        valueRegister = 18;
                    }
                    break;
                case OutputAllocationType.AlarmOutputNo33:
                    {
                        valueRegister = 19;
                    }
                    break;
                case OutputAllocationType.AlarmOutputNo34:
                    {
                        valueRegister = 20;
                    }
                    break;
                case OutputAllocationType.AlarmOutputNo35:
                    {
                        valueRegister = 21;
                    }
                    break;
                case OutputAllocationType.AlarmOutputNo36:
                    {
                        valueRegister = 22;
                    }
                    break;
                case OutputAllocationType.AlarmOutputNo37:
                    {
                        valueRegister = 23;
                    }
                    break;
                case OutputAllocationType.AlarmOutputNo38:
                    {
                        valueRegister = 24;
                    }
                    break;
                case OutputAllocationType.AlarmOutputNo39:
                    {
                        valueRegister = 25;
                    }
                    break;
                case OutputAllocationType.RemoteControlOutput46:
                    {
                        valueRegister = 26;
                    }
                    break;
                case OutputAllocationType.RemoteControlOutput47:
                    {
                        valueRegister = 27;
                    }
                    break;
                case OutputAllocationType.RemoteControlOutput48:
                    {
                        valueRegister = 28;
                    }
                    break;
            }
            return valueRegister;
        }
  }
}
