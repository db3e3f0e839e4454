/*
 * Reads and writes the output alarm settings of an A40 meter over Modbus, one alarm per block of
 * eight registers. Before each read or write, CheckTheAvailablityOfThisService counts the option
 * slots that hold code 32 into AvailableOutputs and decides whether the service runs at all. The
 * block at m_Address is handled whenever the service is available. A second block at m_Address2 is
 * handled only when more than one such module is present and Address2 and Length2 came from the
 * XML as non-zero; it gets 16 registers for each further module. The JBUS version picks the
 * allocation code table, and Multipliers scales the thresholds of three power allocations between
 * register units and values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rennetix.Protocol;
using Rennetix.Services;
using System.Xml.Linq;
using Rennetix.ProtocolModBus;
using Ixvetia.Framework.Extension;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Section value whose service object is a CSectionContentOutputAlarmsA40v3 holding a list of
    /// CfgOutputAlarmA40v3 entries; ReadServiceForced rebuilds that list and WriteServiceForced
    /// encodes a list supplied by the caller.
    /// </summary>
    public class DirisValueOutputAlarmsConfigurationA40v3 : DirisValueDirisMeterA40v3Configuration
    {
        /// <summary>
        /// Number of option slots reporting code 32, refreshed as a side effect of
        /// CheckTheAvailablityOfThisService; read and write use it right after that call to size
        /// the second register block, and it stays 0 until the first check.
        /// </summary>
        public ushort AvailableOutputs = 0;
        /// <summary>
        /// Option code searched for in the four option registers; WriteServiceForced also uses it
        /// as the length of its placeholder array regVals2.
        /// </summary>
        public const int INPUT_OUTPUT_MODULE_OPTION = 32;
        /// <summary>
        /// Names of the XML attributes holding the second block's start address and length, both
        /// read in the constructor.
        /// </summary>
        public const string XML_START_ADDRESS = "Address2";
        public const string XML_ALARM_LENGTH = "Length2";
        /// <summary>
        /// Start of the second alarm block; a value of 0, which is also what an unparsable
        /// attribute leaves, turns the second block off in both read and write.
        /// </summary>
        private ushort m_Address2 = 0;
        /// <summary>
        /// From the XML this only gates the second block by being non-zero; ReadServiceForced
        /// overwrites it with (AvailableOutputs-1)*16 before reading.
        /// </summary>
        private ushort m_Length2 = 0;
        /// <summary>
        /// Prefix of EnumStringId for the sub-alarm allocation choices, giving for example
        /// OutputAllocationType_SubAlarmsStates.
        /// </summary>
        private const string OutputAllocationTypeStr = "OutputAllocationType_";

        /// <summary>
        /// Maps an allocation type to the factor between a threshold value and its register; types
        /// not listed use 1.0 through GetMultiplier.
        /// </summary>
        private IDictionary<OutputAllocationType, double> Multipliers = new Dictionary<OutputAllocationType, double>();

        public DirisValueOutputAlarmsConfigurationA40v3(XElement xml_node_param)
            : base(xml_node_param)
        {
            // Each instance gets its own service object, whose OutputAlarms list ReadServiceForced
            // fills.
            this.m_protoValue = new ModBusValueList();
            this.m_serviceValue = new CSectionContentOutputAlarmsA40v3();

            XAttribute att = xml_node_param.Attribute(XML_START_ADDRESS);
            // TryParse leaves m_Address2 at 0 when the text isn't a number, which keeps the second
            // block disabled.
            UInt16.TryParse(att.Value, out m_Address2);

            att = xml_node_param.Attribute(XML_ALARM_LENGTH);
            UInt16.TryParse(att.Value, out m_Length2);

            // The table is filled once per instance; adding the same key twice would make
            // Dictionary.Add throw.
            AddParametersForMultiplier();
        }

        private void AddParametersForMultiplier()
        {
            // Read divides and write multiplies by these factors: register 1234 for
            // TotalActivePower reads as 123.4, and 123.4 writes back as 1234.
            Multipliers.Add(OutputAllocationType.TotalActivePower, 10.0);
            Multipliers.Add(OutputAllocationType.TotalApparentPower, 100.0);
            Multipliers.Add(OutputAllocationType.TotalApparentComponentAC, 100.0);
        }

        private double GetMultiplier(OutputAllocationType allocation)
        {
            // Falling back to 1.0 lets unscaled allocations pass the register value through
            // unchanged.
            return Multipliers.Keys.Contains(allocation) ? Multipliers[allocation] : 1.0;
        }
        #region Extension methods

        /// <summary>
        /// update services value from protocol value
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            //no need to do implement this function for current device
        }

        /// <summary>
        /// Read Service Force
        /// </summary>
        public override ICmdResult ReadServiceForced(String s_dev_name, object param)
        {
            ICmdResult res = null;

            ProtocolModBus.ProtocolModBus protocol = this.Protocol as ProtocolModBus.ProtocolModBus;

            CSectionContentOutputAlarmsA40v3 outputAlarms = this.m_serviceValue as CSectionContentOutputAlarmsA40v3;

            //we should first clear the existing outputs in the section value
            outputAlarms.OutputAlarms = new List<CfgOutputAlarm>();

            ushort[] newRegs;

            // This call also refreshes AvailableOutputs, which the second-block condition below
            // depends on, so it must come before that check.
            bool availablity = CheckTheAvailablityOfThisService(Cfg, base.Protocol);

            /* check the new software version for implementing new solution */
            Double jbus_Val = DirisValueCommonUtilityFunctions.GetJBUSVesrion(Cfg, base.Protocol);

            // When the service is unavailable the list stays empty and -1 is returned without
            // reading any alarm registers, since the second block also requires availability.
            if (availablity)
            {
                //each output alarm takes 8 registers
                newRegs = protocol.ReadOperation(m_Address, m_Length);

                if (newRegs != null)
                {
                    // Steps through the block eight registers at a time, so a length of 16 yields
                    // two alarms; GetOutputAlarm reads eight registers from each offset.
                    for (int i = 0; i < m_Length; i += 8)
                    {
                        CfgOutputAlarmA40v3 cfgOutAlarm = this.GetOutputAlarm(newRegs, i, jbus_Val);
                        outputAlarms.OutputAlarms.Add(cfgOutAlarm);
                    }

                    res = new CmdResultOK(s_dev_name, Cfg.ServiceName, this.ServiceValue);
                }
                else 
                    res = new CmdResult(s_dev_name, Cfg.ServiceName, -4, "Unable to read the data");
            }
            else
                res = new CmdResult(s_dev_name, Cfg.ServiceName, -1);

            // This block runs even when the first read failed, so alarms of the second block can
            // be appended while res already holds -4.
            if (availablity && AvailableOutputs > 1 && m_Length2 > 0 && m_Address2 > 0)
            {
                // The length comes from the module count, not from the XML: with three modules,
                // (3-1)*16 = 32 registers are read as four more alarms. The field keeps this value
                // afterwards, so later checks still see it as non-zero.
                m_Length2 = (ushort)((AvailableOutputs-1) * 16);
                newRegs = protocol.ReadOperation(m_Address2, m_Length2);
                if (newRegs != null)
                {
                    for (int i = 0; i < m_Length2; i += 8)
                    {
                        // Offsets restart at 0 within the second buffer, and these alarms are
                        // appended after the first block's, matching the split at list index 2
                        // that WriteServiceForced uses.
                        CfgOutputAlarmA40v3 cfgOutAlarm = this.GetOutputAlarm(newRegs, i, jbus_Val);
                        outputAlarms.OutputAlarms.Add(cfgOutAlarm);
                    }

                    // Keeps a failure of the first block; otherwise a failure in the second block
                    // is what gets reported.
                    if (res is CmdResultOK)
                        res = new CmdResultOK(s_dev_name, Cfg.ServiceName, this.ServiceValue);
                }
                else
                    res = new CmdResult(s_dev_name, Cfg.ServiceName, -4, "Unable to read the data");
                
            }
            return res;
        }

        /// <summary>
        /// AvailableOutputs is refreshed first, then availability of option 32 is decided by
        /// CheckAvailableModuleExists; callers rely on both results.
        /// </summary>
        public override bool CheckTheAvailablityOfThisService(ServiceCfg serviceCfg, Protocol.Protocol protocol)
        {
            AvailableOutputs = GetNumberofOutputModulesExists(Cfg, protocol, INPUT_OUTPUT_MODULE_OPTION);
            return CheckAvailableModuleExists(Cfg, protocol, INPUT_OUTPUT_MODULE_OPTION);
        }

        private ushort GetNumberofOutputModulesExists(ServiceCfg Cfg, Rennetix.Protocol.Protocol protocol, Int32 optionModule)
        {
            // Check present module regarding optionModule ( INPUT_OUTPUT_MODULE_OPTION)
            Int32 countoptioinModule = 0;
            UInt16[] regs = null;

            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            // Reads four option registers starting at OPTIONS_START_ADDRESS; a failed read leaves
            // the count at 0, which disables the second block.
            regs = protocolModBus.ReadOperation((UInt16)OPTIONS_START_ADDRESS, (UInt16)4);
            if (regs != null)
            {
                // Counts slots equal to the option code: {32, 1, 32, 0} gives 2, meaning one extra
                // block of 16 registers, or two alarms.
                countoptioinModule = regs.Count(c => c == optionModule);
            }
            return (ushort)countoptioinModule;
        }

        /// <summary>
        /// Decodes one alarm from regs[idx] to regs[idx+7] in this order: allocation, lower
        /// threshold, lower unit, upper threshold, upper unit, hysteresis, specified time, relay
        /// state.
        /// </summary>
        private CfgOutputAlarmA40v3 GetOutputAlarm(UInt16[] regs, Int32 idx,Double jbus)
        {
            CfgOutputAlarmA40v3 cfgOutput = new CfgOutputAlarmA40v3();

            // From JBUS 2.00 on, allocation codes go through this class's own table and the six
            // sub-alarm choices are offered; earlier versions use the shared CommonConfigEnum
            // table and add no extra choices.
            if (jbus >= 2.00)
            {
                cfgOutput.OutputAllocation = this.GetSuitableOutputAllocationTypeAccordingToNewJbus(regs[0 + idx]);
                cfgOutput.AvailableOutputAllocationTypes.Add(new EnumValue() { Value = (int)OutputAllocationType.SubAlarmsStates, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.SubAlarmsStates.ToString() });
                cfgOutput.AvailableOutputAllocationTypes.Add(new EnumValue() { Value = (int)OutputAllocationType.SubPowerQualityAlarmsStates, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.SubPowerQualityAlarmsStates.ToString() });
                cfgOutput.AvailableOutputAllocationTypes.Add(new EnumValue() { Value = (int)OutputAllocationType.SubMinimumAlarmsStates, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.SubMinimumAlarmsStates.ToString() });
                cfgOutput.AvailableOutputAllocationTypes.Add(new EnumValue() { Value = (int)OutputAllocationType.SubMaximumAlarmsStates, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.SubMaximumAlarmsStates.ToString() });
                cfgOutput.AvailableOutputAllocationTypes.Add(new EnumValue() { Value = (int)OutputAllocationType.SubScheduledAlarmsStates, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.SubScheduledAlarmsStates.ToString() });
                cfgOutput.AvailableOutputAllocationTypes.Add(new EnumValue() { Value = (int)OutputAllocationType.SubInputAlarmsStates, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.SubInputAlarmsStates.ToString() });
            }
            else
            {
                cfgOutput.OutputAllocation = CommonConfigEnum.GetSuitableOutputAllocationType(regs[0 + idx]);
            
            }

            // Depends on OutputAllocation having been set above, because the divisor is picked by
            // allocation; for example register 500 for TotalApparentPower gives 5.0.
            cfgOutput.LowerThresholdValue = regs[1 + idx] / this.GetMultiplier(cfgOutput.OutputAllocation);
            cfgOutput.LowerThresholdUnit = CommonConfigEnum.GetSuitableUnitThresholdOutputAlarm(regs[2 + idx]);
            cfgOutput.UpperThresholdValue =  regs[3 + idx] / this.GetMultiplier(cfgOutput.OutputAllocation);
            cfgOutput.UpperThresholdUnit = CommonConfigEnum.GetSuitableUnitThresholdOutputAlarm(regs[4 + idx]);
            // Hysteresis and specified time are taken raw, with no scaling.
            cfgOutput.Hysteresis = (int)regs[5 + idx];
            cfgOutput.SpecifiedTime = (int)regs[6 + idx];
            
            cfgOutput.RelayStatus = CommonConfigEnum.GetSuitableRelayStateOutputAlarm(regs[7 + idx]);

            return cfgOutput;
        }

        /// <summary>
        /// Maps codes 0 to 31 to allocation types as the exact inverse of
        /// GetOutputAllocationSuitableValueAccordingToNewJbus, so reading and then writing keeps
        /// the code; any code above 31 decodes as Null.
        /// </summary>
        private OutputAllocationType GetSuitableOutputAllocationTypeAccordingToNewJbus(ushort regVal)
        {
            OutputAllocationType amp = OutputAllocationType.Null;

            switch (regVal)
            {
                case 0:
                    amp = OutputAllocationType.Null;
                    break;
                case 1:
                    amp = OutputAllocationType.ConstantVoltageOutput50Hz;
                    break;
                case 2:
                    amp = OutputAllocationType.ConstantCurrentOutput50Hz;
                    break;
                case 3:
                    amp = OutputAllocationType.ConstantFrequencyOutput50Hz;
                    break;
                case 4:
                    amp = OutputAllocationType.ConstantActivePowerOutput50Hz;
                    break;
                case 5:
                    amp = OutputAllocationType.ConstantPowerFactorOutput50Hz;
                    break;
                case 6:
                    amp = OutputAllocationType.TotalActivePower;
                    break;
                case 7:
                    amp = OutputAllocationType.TotalApparentPower;
                    break;
                case 8:
                    amp = OutputAllocationType.ConstantDigitalOutputState;
                    break;
                case 9:
                    amp = OutputAllocationType.ConstantVoltageOutput60Hz;
                    break;
                case 10:
                    amp = OutputAllocationType.TotalReactivePower;
                    break;
                case 11:
                    amp = OutputAllocationType.ConstantCurrentOutput60Hz;
                    break;
                case 12:
                    amp = OutputAllocationType.ConstantFrequencyOutput60Hz;
                    break;
                case 13:
                    amp = OutputAllocationType.ConstantActivePowerOutput60Hz;
                    break;
                case 14:
                    amp = OutputAllocationType.ConstantPowerFactorOutput60Hz;
                    break;
                case 15:
                    amp = OutputAllocationType.TotalReactiveComponentAC;
                    break;
                case 16:
                    amp = OutputAllocationType.TotalActiveComponentAC;
                    break;
                case 17:
                    amp = OutputAllocationType.TotalApparentComponentAC;
                    break;
                case 18:
                    amp = OutputAllocationType.VoltageUnbalance;
                    break;
                case 19:
                    amp = OutputAllocationType.CurrentUnbalance;
                    break;
                case 20:
                    amp = OutputAllocationType.NeutralCurrent;
                    break;
                case 21:
                    amp = OutputAllocationType.VoltageThd;
                    break;
                case 22:
                    amp = OutputAllocationType.CurrentThd;
                    break;
                case 23:
                    amp = OutputAllocationType.Temperature;
                    break;
                case 24:
                    amp = OutputAllocationType.TimerState;
                    break;
                case 25:
                    amp = OutputAllocationType.InputState;
                    break;
                case 26:
                    amp = OutputAllocationType.SubAlarmsStates;
                    break;
                case 27:
                    amp = OutputAllocationType.SubPowerQualityAlarmsStates;
                    break;
                case 28:
                    amp = OutputAllocationType.SubMinimumAlarmsStates;
                    break;
                case 29:
                    amp = OutputAllocationType.SubMaximumAlarmsStates;
                    break;
                case 30:
                    amp = OutputAllocationType.SubScheduledAlarmsStates;
                    break;
                case 31:
                    amp = OutputAllocationType.SubInputAlarmsStates;
                    break;
                default:
                    break;

            }
            return amp;
        }

        /// <summary>
        /// Encodes the given alarm list into two buffers and writes them: list entries 0 and 1 go
        /// to m_Address, and later entries go to m_Address2 when the second-block condition holds.
        /// </summary>
        public override ICmdResult WriteServiceForced(String s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult res = null;

            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModBusCfg = service as ServiceModBusCfg;

            CSectionContentOutputAlarmsA40v3 outputAlarms = value as CSectionContentOutputAlarmsA40v3;

            // Room for two alarms of eight registers each in the first block.
            UInt16[] regVals = new UInt16[16];
            // Only read when the second-block condition holds, and in that case it is replaced
            // first by a buffer sized from AvailableOutputs.
            UInt16[] regVals2 = new UInt16[INPUT_OUTPUT_MODULE_OPTION];

            // Refreshes AvailableOutputs before the size checks below.
            bool availablity = CheckTheAvailablityOfThisService(serviceModBusCfg, protocolModBus);

            /* check the new software version for implementing new solution */
            Double jbus_Val = DirisValueCommonUtilityFunctions.GetJBUSVesrion(this.Cfg, this.Protocol);

            // A value of any other type yields -2 without any register write.
            if (outputAlarms != null)
            {
                if (availablity)
                {
                    // Reads list entries 0 and 1, so the list must hold at least two alarms.
                    for (Int32 i = 0; i < 2; i++)
                    {
                        CfgOutputAlarmA40v3 alarmOut = outputAlarms.OutputAlarms[i] as CfgOutputAlarmA40v3;
                        this.AddWriteRegistersOneOutput(alarmOut, i, ref regVals, jbus_Val);
                    }
                }

                if (availablity && AvailableOutputs > 1 && m_Length2 > 0 && m_Address2 > 0)
                {
                    // With three modules, (3-1)*16 = 32 registers give room for list entries 2 to
                    // 5 in slots 0 to 3; slots left unfilled stay 0, which decodes as a Null
                    // allocation.
                    regVals2 = new UInt16[((AvailableOutputs - 1) * 16)];

                    for (Int32 i = 2; i < outputAlarms.OutputAlarms.Count; i++)
                    {
                        CfgOutputAlarmA40v3 alarmOut = outputAlarms.OutputAlarms[i] as CfgOutputAlarmA40v3;
                        // Shifting the index down by 2 puts the third alarm at the start of the
                        // second buffer.
                        this.AddWriteRegistersOneOutput(alarmOut, i - 2, ref regVals2, jbus_Val);
                    }
                }
                

                if (availablity)
                {
                    res = protocolModBus.Write(s_dev_name, serviceModBusCfg, m_Address, regVals);
                    // Uses the extra module's Address2 and Length2 check used above, and replaces
                    // the result of the first write.
                    if (AvailableOutputs > 1 && m_Length2 > 0 && m_Address2 > 0) res = protocolModBus.Write(s_dev_name, serviceModBusCfg, m_Address2, regVals2);
                }
                else
                    res = new CmdResult(s_dev_name, service.ServiceName, -2);
            }
            else
            {
                res = new CmdResult(s_dev_name, service.ServiceName, -2);
            }

            return res;
        }

        /// <summary>
        /// Fills the eight registers starting at regidx*8 in the same order that GetOutputAlarm
        /// decodes them.
        /// </summary>
        private void AddWriteRegistersOneOutput(CfgOutputAlarmA40v3 outcfg, int regidx, ref UInt16[] writeValueRegs, Double jbus)
        {
            // Uses the same JBUS 2.0 split as GetOutputAlarm, so allocation codes are written with
            // the table they are read with.
            if (jbus >= 2.0)
            {
                writeValueRegs[(regidx * 8) + 0] = this.GetOutputAllocationSuitableValueAccordingToNewJbus(outcfg.OutputAllocation);
            }
            else
            {
                writeValueRegs[(regidx * 8) + 0] = CommonConfigEnum.GetOutputAllocationSuitableValue(outcfg.OutputAllocation);
            }

            // The scaled value is rounded before the cast, which wraps outside 0..65535, so a
            // scaled threshold has to stay within one register.
            writeValueRegs[(regidx * 8) + 1] = (UInt16)Math.Round(outcfg.LowerThresholdValue * this.GetMultiplier(outcfg.OutputAllocation));
            writeValueRegs[(regidx * 8) + 2] = CommonConfigEnum.GetSuitableUnitValueOutputAlarm(outcfg.LowerThresholdUnit);
            writeValueRegs[(regidx * 8) + 3] = (UInt16)Math.Round(outcfg.UpperThresholdValue * this.GetMultiplier(outcfg.OutputAllocation));
            writeValueRegs[(regidx * 8) + 4] = CommonConfigEnum.GetSuitableUnitValueOutputAlarm(outcfg.UpperThresholdUnit);
            // Hysteresis and specified time are cast directly, without the multiplier.
            writeValueRegs[(regidx * 8) + 5] = (UInt16)outcfg.Hysteresis;
            writeValueRegs[(regidx * 8) + 6] = (UInt16)outcfg.SpecifiedTime;
            writeValueRegs[(regidx * 8) + 7] = CommonConfigEnum.GetSuitableRelayStatusValueOutputAlarm(outcfg.RelayStatus);
        }

        /// <summary>
        /// Inverse of GetSuitableOutputAllocationTypeAccordingToNewJbus; a type outside these 32
        /// cases encodes as 0, the same code as Null.
        /// </summary>
        private UInt16 GetOutputAllocationSuitableValueAccordingToNewJbus(OutputAllocationType outputAllocation)
        {
            UInt16 bk = 0;
            switch (outputAllocation)
            {
                case OutputAllocationType.Null:
                    bk = 0;
                    break;
                case OutputAllocationType.ConstantVoltageOutput50Hz:
                    bk = 1;
                    break;
                case OutputAllocationType.ConstantCurrentOutput50Hz:
                    bk = 2;
                    break;
                case OutputAllocationType.ConstantFrequencyOutput50Hz:
                    bk = 3;
                    break;
                case OutputAllocationType.ConstantActivePowerOutput50Hz:
                    bk = 4;
                    break;
                case OutputAllocationType.ConstantPowerFactorOutput50Hz:
                    bk = 5;
                    break;
                case OutputAllocationType.TotalActivePower:
                    bk = 6;
                    break;
                case OutputAllocationType.TotalApparentPower:
                    bk = 7;
                    break;
                case OutputAllocationType.ConstantDigitalOutputState:
                    bk = 8; 
                    break;
                case OutputAllocationType.ConstantVoltageOutput60Hz:
                    bk = 9;
                    break;
                case OutputAllocationType.TotalReactivePower:
                    bk = 10;
                    break;
                case OutputAllocationType.ConstantCurrentOutput60Hz:
                    bk = 11;
                    break;
                case OutputAllocationType.ConstantFrequencyOutput60Hz:
                    bk = 12;
                    break;
                case OutputAllocationType.ConstantActivePowerOutput60Hz:
                    bk = 13;
                    break;
                case OutputAllocationType.ConstantPowerFactorOutput60Hz:
                    bk = 14;
                    break;
                case OutputAllocationType.TotalReactiveComponentAC:
                    bk = 15;
                    break;
                case OutputAllocationType.TotalActiveComponentAC:
                    bk = 16;
                    break;
                case OutputAllocationType.TotalApparentComponentAC:
                    bk = 17;
                    break;
                case OutputAllocationType.VoltageUnbalance:
                    bk = 18;
                    break;
                case OutputAllocationType.CurrentUnbalance:
                    bk = 19;
                    break;
                case OutputAllocationType.NeutralCurrent:
                    bk = 20;
                    break;
                case OutputAllocationType.VoltageThd:
                    bk = 21;
                    break;
                case OutputAllocationType.CurrentThd:
                    bk = 22;
                    break;
                case OutputAllocationType.Temperature:
                    bk = 23;
                    break;
                case OutputAllocationType.TimerState:
                    bk = 24;
                    break;
                case OutputAllocationType.InputState:
                    bk = 25;
                    break;
                case OutputAllocationType.SubAlarmsStates:
                    bk = 26;
                    break;
                case OutputAllocationType.SubPowerQualityAlarmsStates:
                    bk = 27;
                    break;
                case OutputAllocationType.SubMinimumAlarmsStates:
                    bk = 28;
                    break;
                case OutputAllocationType.SubMaximumAlarmsStates:
                    bk = 29;
                    break;
                case OutputAllocationType.SubScheduledAlarmsStates:
                    bk = 30;
                    break;
                case OutputAllocationType.SubInputAlarmsStates:
                    bk = 31;
                    break;
                default:
                    break;
            }
            return bk; 
        }
    
     #endregion
    }
}
