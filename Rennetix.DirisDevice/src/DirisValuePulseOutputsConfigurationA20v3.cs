/*
 * Reads and writes the pulse output and its alarm settings on an A20v3 meter. Reads decode every
 * field from one block at the base address. Writes use two blocks: the pulse block at the base
 * address, then, only if that write succeeded, the alarm block at the fixed address 0x8E0B. Both
 * reading and the availability check scan the four option slots at 0x102 for a pulse module or a
 * three-input/one-output module. Threshold registers for unbalance alarm types are scaled by 1000.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValuePulseOutputsConfigurationA20v3 : DirisValueDirisMeterA20v3Configuration
    {
        public const int OPTIONS_START_ADDRESS = 0x102;
        public const int OPTIONS_REGISTERS_LENGTH = 4;
        /// <summary>
        /// Slot code 0 or 2 marks the service available, so any slot register reading 0 counts.
        /// </summary>
        public const int PULSE_MODULE_OPTION = 0;
        public const int THREE_INPUT_ONE_OUTPUT_MODULE_OPTION = 2;
        /// <summary>
        /// Write target for the six alarm registers. Reads instead take the alarm fields from
        /// data[5] onward of the base block.
        /// </summary>
        private const ushort m_Address_AlarmType = 0x8E0B;
        /// <summary>
        /// Filled once by the constructor. A second AddParametersForMultiplier call would throw,
        /// because Dictionary.Add rejects duplicate keys.
        /// </summary>
        private IDictionary<PulseAlarmType, double> Multipliers = new Dictionary<PulseAlarmType, double>();

        public DirisValuePulseOutputsConfigurationA20v3(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentPulseOutputsA20v3();

            AddParametersForMultiplier();
        }

        private void AddParametersForMultiplier()
        {
            Multipliers.Add(PulseAlarmType.UnbalancedVoltage, 1000);
            Multipliers.Add(PulseAlarmType.UnbalancedCurrent, 1000);
        }

        /// <summary>
        /// Returns 1000 for the two unbalance types and 1 otherwise, so dividing or multiplying by
        /// it leaves other thresholds unchanged.
        /// </summary>
        private double GetMultiplier(PulseAlarmType alarmType)
        {
            if (Multipliers.Keys.Contains(alarmType))
                return Multipliers[alarmType];
            else
                return 1;
        }

        /// <summary>
        /// Overridden to do nothing; ReadServiceForced fills the service value directly from the
        /// registers.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            return;
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            ushort[] data;

            var protoModBus = Protocol as ProtocolModBus.ProtocolModBus;
            var cPulseOutputs = m_serviceValue as CSectionContentPulseOutputsA20v3;

            // Replaced before any checks, so both a missing module and a failed read leave an
            // empty list.
            cPulseOutputs.PulseOutputs = new List<CfgPulseOutput>();

            // The option slots are read on every forced read. Without a matching module, the
            // result carries error code -1 and no configuration registers are read.
            if (CheckPulseModuleExists(Cfg, Protocol))
            {
                data = protoModBus.ReadOperation(this.m_Address, this.m_Length);

                if (data != null)
                {
                    // Indices 0 to 10 are decoded with data[3] and data[4] skipped, so the
                    // configured length must cover eleven registers.
                    var pulseOutputCfg = new CfgPulseOutputA20v3();

                    pulseOutputCfg.PulseAllocation = CommonConfigEnum.GetPulseOutputAllocationFromValueA10A20(data[0]);
                    pulseOutputCfg.PulseValue = CommonConfigEnum.GetPulseOutputValueFromValue(data[1]);
                    pulseOutputCfg.PulseDuration = CommonConfigEnum.GetPulseOutputDurationFromValue(data[2]);
                    // The alarm type is decoded before the thresholds because it chooses their
                    // divisor. For example, 1500 reads as 1.5 for an unbalance type.
                    pulseOutputCfg.AlarmType = CommonConfigEnum.GetPulseAlarmTypeFromValueA10A20(data[5]);
                    // The specified time is taken as the raw register value, with no tenths
                    // scaling.
                    pulseOutputCfg.AlarmSpecifiedTime = data[6];
                    pulseOutputCfg.AlarmUpperThreshold = data[7] / GetMultiplier(pulseOutputCfg.AlarmType);
                    pulseOutputCfg.AlarmLowerThreshold = data[8] / GetMultiplier(pulseOutputCfg.AlarmType);
                    pulseOutputCfg.AlarmHysteresis = data[9];
                    pulseOutputCfg.RelayState = CommonConfigEnum.GetRelayStateFromValue(data[10]);

                    cPulseOutputs.PulseOutputs.Add(pulseOutputCfg);

                    result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                }
                else
                {
                    result = new CmdResult(s_dev_name, Cfg.ServiceName, GenericServiceError.SERVICE_ERROR_READING_DEVICE, String.Format(GenericServiceError.UNABLE_TO_READ_THE_DATA));
                }
            }
            else
            {
                result = new CmdResult(s_dev_name, Cfg.ServiceName, -1, String.Format("pulse module not available"));
            }

            return result;
        }

        public override bool CheckTheAvailablityOfThisService(ServiceCfg serviceCfg, Protocol.Protocol protocol)
        {
            return CheckPulseModuleExists(serviceCfg, protocol);
        }

        /// <summary>
        /// Check if one of the option slots holds a pulse module or a three inputs / one output module
        /// </summary>
        private bool CheckPulseModuleExists(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            ushort[] data = null;
            bool available = false;
            var protoModBus = protocol as ProtocolModBus.ProtocolModBus;

            data = protoModBus.ReadOperation(OPTIONS_START_ADDRESS,
                                         OPTIONS_REGISTERS_LENGTH);

            if (data != null)
            {
                // The break only leaves the switch, so all four slots are checked; the result is
                // the same as stopping at the first match.
                for (int iLoop = 0; iLoop < OPTIONS_REGISTERS_LENGTH; iLoop++)
                {
                    switch (data[iLoop])
                    {
                        case PULSE_MODULE_OPTION:
                        case THREE_INPUT_ONE_OUTPUT_MODULE_OPTION:
                            available = true;
                            break;
                    }
                }
            }
            return available;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            // Sized for the pulse block; it is replaced by a six-register buffer for the alarm
            // block.
            ushort[] data = new ushort[3];

            var protoModBus = protocol as ProtocolModBus.ProtocolModBus;
            var CfgModbus = service as ServiceModBusCfg;
            var configValue = value as CSectionContentPulseOutputsA20v3;

            if (configValue != null)
            {
                CfgPulseOutputA20v3 pulseOutputCfg = configValue.PulseOutputs.Count > 0 ? configValue.PulseOutputs[0] as CfgPulseOutputA20v3 : null;

                if (pulseOutputCfg != null)
                {
                    data[0] = CommonConfigEnum.GetValueFromPulseOutputAllocationA10A20(pulseOutputCfg.PulseAllocation);
                    data[1] = CommonConfigEnum.GetValueFromPulseOutputValue(pulseOutputCfg.PulseValue);
                    data[2] = CommonConfigEnum.GetValueFromPulseOutputDuration(pulseOutputCfg.PulseDuration);

                    result = protoModBus.Write(s_dev_name, CfgModbus, this.m_Address, data);

                    // If the pulse block write does not succeed, the alarm block is not written,
                    // and an invalid-parameter result is returned in place of the write result.
                    if (result.Success)
                    {
                        data = new ushort[6];

                        data[0] = CommonConfigEnum.GetValueFromPulseAlarmTypeA10A20(pulseOutputCfg.AlarmType);
                        // Specified time is cast straight to ushort, mirroring the unscaled read
                        // of data[6].
                        data[1] = (ushort)pulseOutputCfg.AlarmSpecifiedTime;
                        // The product is rounded after scaling, and values outside the ushort range
                        // wrap.
                        data[2] = (ushort)Math.Round(pulseOutputCfg.AlarmUpperThreshold * GetMultiplier(pulseOutputCfg.AlarmType));
                        data[3] = (ushort)Math.Round(pulseOutputCfg.AlarmLowerThreshold * GetMultiplier(pulseOutputCfg.AlarmType));
                        // Hysteresis and relay state fill the last two of the six alarm registers,
                        // matching data[9] and data[10] on read.
                        data[4] = (ushort)pulseOutputCfg.AlarmHysteresis;
                        data[5] = CommonConfigEnum.GetValueFromRelayState(pulseOutputCfg.RelayState);

                        result = protoModBus.Write(s_dev_name, CfgModbus, m_Address_AlarmType, data);
                    }
                    else
                    {
                        result = new CmdResult(s_dev_name, service.ServiceName, GenericServiceError.SERVICE_ERROR_INVALID_PARAM);
                    }
                }
                else
                {
                    result = new CmdResult(s_dev_name, service.ServiceName, GenericServiceError.SERVICE_ERROR_INVALID_PARAM);
                }
            }
            else
            {
                result = new CmdResult(s_dev_name, service.ServiceName, GenericServiceError.SERVICE_ERROR_INVALID_PARAM);
            }
            return result;
        }
    }
}
