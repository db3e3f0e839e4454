/*
 * Reads and writes a pulse output's configuration over Modbus, but only when one of the four
 * option-module registers starting at OPTIONS_START_ADDRESS reports a pulse module or a
 * three-input one-output module. A read takes one block at m_Address and puts a single
 * CfgPulseOutputNewA10A20 into the CSectionContentPulseOutputsA20v3 held in m_serviceValue. A
 * write sends the pulse words to m_Address and then the alarm words to m_Address_AlarmType as two
 * separate writes. For active and reactive energy outputs, thresholds are scaled by the factor in
 * Multipliers: divided on read and multiplied on write.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValuePulseOutputsConfigurationNewA20 : DirisValueDirisMeterA20v3Configuration
    {
        public const int OPTIONS_START_ADDRESS = 0x102;
        public const int OPTIONS_REGISTERS_LENGTH = 0x4;
        public const int PULSE_MODULE_OPTION = 0x0;
        public const int THREE_INPUT_ONE_OUTPUT_MODULE_OPTION = 0x2;

        /// <summary>
        /// Start register for the six alarm words, which are written apart from the three pulse
        /// words. On read, the same fields come from words 5 to 10 of the m_Address block.
        /// </summary>
        private const UInt16 m_Address_AlarmType = 0x8e0b;       
        //Multipliers required for Multiplying Upper/lower thres holds
        private System.Collections.Generic.IDictionary<PulseAlarmType, double> Multipliers = new System.Collections.Generic.Dictionary<PulseAlarmType, double>();

        /// <summary>
        /// Fills Multipliers once per instance. A second call to AddParametersForMultiplier would
        /// throw on the duplicate keys.
        /// </summary>
        public DirisValuePulseOutputsConfigurationNewA20(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentPulseOutputsA20v3();
            AddParametersForMultiplier();
        }

        private void AddParametersForMultiplier()
        {
            Multipliers.Add(PulseAlarmType.ActiveEnergyOutput, 1000.0);
            Multipliers.Add(PulseAlarmType.ReactiveEnergyOutput, 1000.0);
        }  
        

        /// <summary>
        /// Types without an entry use 1.0, so their thresholds pass through unchanged.
        /// </summary>
        private double GetMultiplier(PulseAlarmType alarmType)
        {
            return Multipliers.Keys.Contains(alarmType) ? Multipliers[alarmType] : 1.0;
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {

        }

        /// <summary>
        /// The option registers are checked on every call before the data block is read. The list
        /// is emptied first, so a missing module or a failed read leaves it empty.
        /// </summary>
        override public ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            ushort[] wordArray;
            ProtocolModBus.ProtocolModBus protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentPulseOutputsA20v3 sectionCotentPulse = m_serviceValue as CSectionContentPulseOutputsA20v3;            
            sectionCotentPulse.PulseOutputs = new List<CfgPulseOutput>();
            if (CheckPulseModuleExists(Cfg, Protocol))
            {
                wordArray = protocolModBus.ReadOperation(m_Address, m_Length);
                if (wordArray != null)
                {
                    CfgPulseOutputNewA10A20 pulseOutputAlarmCfg = new CfgPulseOutputNewA10A20();                    
                    // Words 0 to 2 hold the pulse settings and words 5 to 10 the alarm settings;
                    // words 3 and 4 are not decoded.
                    pulseOutputAlarmCfg.PulseAllocation = CommonConfigEnum.GetPulseOutputAllocationFromValueNewA10A20(wordArray[0]);
                    pulseOutputAlarmCfg.PulseValue = CommonConfigEnum.GetPulseOutputValueFromValue(wordArray[1]);
                    pulseOutputAlarmCfg.PulseDuration = CommonConfigEnum.GetPulseOutputDurationFromValue(wordArray[2]);
                    pulseOutputAlarmCfg.AlarmType = CommonConfigEnum.GetPulseAlarmTypeFromValueA10A20(wordArray[5]);
                    pulseOutputAlarmCfg.AlarmSpecifiedTime = wordArray[6];
                    //Divided by the multiplier
                    pulseOutputAlarmCfg.AlarmUpperThreshold = wordArray[7] / GetMultiplier(pulseOutputAlarmCfg.AlarmType);
                    // Like the upper threshold, this is divided by the multiplier, so a raw 2500
                    // for ActiveEnergyOutput reads as 2.5.
                    pulseOutputAlarmCfg.AlarmLowerThreshold = wordArray[8] / GetMultiplier(pulseOutputAlarmCfg.AlarmType);
                    pulseOutputAlarmCfg.AlarmHysteresis = wordArray[9];
                    pulseOutputAlarmCfg.RelayState = CommonConfigEnum.GetRelayStateFromValue(wordArray[10]);
                    sectionCotentPulse.PulseOutputs.Add(pulseOutputAlarmCfg);

                    result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                }
                else
                {
                    result = new CmdResult(s_dev_name, Cfg.ServiceName, CmdResult.ECmdError.UNABLE_READ_DEVICE, string.Format("Unable to read the data"));
                }
            }
            else
            {
                result = new CmdResult(s_dev_name, Cfg.ServiceName, CmdResult.ECmdError.EXCEPTION, string.Format("pulse module not available"));
            }          

            return result;

        }

        /// <summary>
        /// Availability uses the same option-module scan that runs before each read.
        /// </summary>
        public override bool CheckTheAvailablityOfThisService(ServiceCfg serviceCfg, Protocol.Protocol protocol)
        {
            return CheckPulseModuleExists(serviceCfg, protocol);
        }

        /// <summary>
        /// Returns true at the first of the four registers that equals PULSE_MODULE_OPTION or
        /// THREE_INPUT_ONE_OUTPUT_MODULE_OPTION, and false when the read returns null. Because
        /// PULSE_MODULE_OPTION is 0, a register holding 0 also counts.
        /// </summary>
        private bool CheckPulseModuleExists(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            ushort[] readArray = null;
            bool result = false;
            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            //0x102 is start address for option modules
            readArray = protocolModBus.ReadOperation((ushort)OPTIONS_START_ADDRESS, (ushort)OPTIONS_REGISTERS_LENGTH);
            if (readArray != null)
            {
                for (int moduleIndex = 0; moduleIndex < OPTIONS_REGISTERS_LENGTH; moduleIndex++)
                {
                    if (readArray[moduleIndex] == PULSE_MODULE_OPTION || readArray[moduleIndex] == THREE_INPUT_ONE_OUTPUT_MODULE_OPTION)
                    {
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }
      
        /// <summary>
        /// Only the first pulse output in the section is written. An empty list, a first item of
        /// another type or a value of another type gives INVALID_PARAMETER.
        /// </summary>
        override public ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] valuesToWrite = new ushort[3];
            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg  modbusService = service as ServiceModBusCfg;
            CSectionContentPulseOutputsA20v3 pulseSection = value as CSectionContentPulseOutputsA20v3;
            if (pulseSection != null)
            {
                //As of now ignoring multi instances
                CfgPulseOutputNewA10A20 outputConfiguration = pulseSection.PulseOutputs.Count > 0 ? pulseSection.PulseOutputs[0] as CfgPulseOutputNewA10A20 : null;
                if (outputConfiguration != null)
	            {                    
                    valuesToWrite[0] = CommonConfigEnum.GetValueFromPulseOutputAllocationNewA10A20(outputConfiguration.PulseAllocation);
                    valuesToWrite[1] = CommonConfigEnum.GetValueFromPulseOutputValue(outputConfiguration.PulseValue);
                    valuesToWrite[2] = CommonConfigEnum.GetValueFromPulseOutputDuration(outputConfiguration.PulseDuration);
                    result = protocolModBus.Write(s_dev_name, modbusService,
                    m_Address, valuesToWrite);
                    // The alarm words are written only after the pulse words succeed. If the first
                    // write reports failure, its result is replaced with INVALID_PARAMETER.
                    if (result.Success)
                    {
                        valuesToWrite = new ushort[6];
                        valuesToWrite[0] = CommonConfigEnum.GetValueFromPulseAlarmTypeA10A20(outputConfiguration.AlarmType);
                        valuesToWrite[1] = (ushort)outputConfiguration.AlarmSpecifiedTime;
                        //Multiplying with the multiplier
                        valuesToWrite[2] = (ushort)Math.Round(outputConfiguration.AlarmUpperThreshold * GetMultiplier(outputConfiguration.AlarmType));
                        // Both thresholds are multiplied back and rounded to whole device units,
                        // so 2.5 for ActiveEnergyOutput is written as 2500, then cast to 16 bits.
                        valuesToWrite[3] = (ushort)Math.Round(outputConfiguration.AlarmLowerThreshold * GetMultiplier(outputConfiguration.AlarmType));
                        valuesToWrite[4] = (ushort)outputConfiguration.AlarmHysteresis;
                        valuesToWrite[5] = CommonConfigEnum.GetValueFromRelayState(outputConfiguration.RelayState);
                        result = protocolModBus.Write(s_dev_name, modbusService, m_Address_AlarmType, valuesToWrite);
                    }
                    else
                    {
                        result = new CmdResult(s_dev_name, service.ServiceName, CmdResult.ECmdError.INVALID_PARAMETER);
                    }
	            }
                else
                {
                    result = new CmdResult(s_dev_name, service.ServiceName, CmdResult.ECmdError.INVALID_PARAMETER);
                }
            }
            else
            {
                result = new CmdResult(s_dev_name, service.ServiceName, CmdResult.ECmdError.INVALID_PARAMETER);
            }

            return result;

        }

    }
}
