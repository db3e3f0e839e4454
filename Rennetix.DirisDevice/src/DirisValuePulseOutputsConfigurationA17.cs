/*
 * Reads and writes the single pulse output of a Diris A17 as one Modbus block of nine registers.
 * The registers hold allocation, pulse value, duration, alarm type, specified time, upper and
 * lower thresholds, hysteresis and relay state. Enum-like registers go through CommonConfigEnum
 * converters in both directions. Thresholds for unbalanced voltage and current are scaled by 1000
 * through the Multipliers table, and the specified time is held in tenths. Reads rebuild the
 * PulseOutputs list with one entry.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValuePulseOutputsConfigurationA17 : DirisValueDirisMeterA17Configuration
    {
        /// <summary>
        /// Filled once by the constructor; alarm types missing from it use a multiplier of 1.
        /// </summary>
        protected IDictionary<PulseAlarmType, double> Multipliers = new Dictionary<PulseAlarmType, double>(); 

        public DirisValuePulseOutputsConfigurationA17(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentPulseOutputsA17();

            AddParametersForMultiplier();
        }

        /// <summary>
        /// Dictionary.Add rejects duplicate keys, so calling this a second time on the same
        /// instance throws.
        /// </summary>
        protected void AddParametersForMultiplier()
        {
            Multipliers.Add(PulseAlarmType.UnbalancedVoltage, 1000);
            Multipliers.Add(PulseAlarmType.UnbalancedCurrent, 1000);
        }

        protected double GetMultiplier(PulseAlarmType alarmType)
        {
            if (Multipliers.Keys.Contains(alarmType))
                return Multipliers[alarmType];
            else
                return 1;
        }

        /// <summary>
        /// Overridden to do nothing; ReadServiceForced fills the service value straight from the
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
            var cPulseOutputs = m_serviceValue as CSectionContentPulseOutputsA17;

            // The list is replaced before the read, so a failed read leaves the service value with
            // an empty list.
            cPulseOutputs.PulseOutputs = new List<CfgPulseOutput>();

            data = protoModBus.ReadOperation(this.m_Address, this.m_Length);

            if (data != null)
            {
                // Indices 0 to 8 are decoded, so the configured length must cover nine registers.
                var pulseOutputCfg = new CfgPulseOutputA17();

                pulseOutputCfg.PulseAllocation = CommonConfigEnum.GetPulseOutputAllocationFromValueA10A20(data[0]);
                pulseOutputCfg.PulseValue = CommonConfigEnum.GetPulseOutputValueFromValue(data[1]);
                pulseOutputCfg.PulseDuration = CommonConfigEnum.GetPulseOutputDurationFromValue(data[2]);
                pulseOutputCfg.AlarmType = CommonConfigEnum.GetPulseAlarmTypeFromValueA17(data[3]);
                // The register is in tenths: a value of 25 reads as 2.5.
                pulseOutputCfg.SpecifiedTime = data[4] / 10.0d;
                // The alarm type is decoded first because it selects the divisor. A register of 26
                // reads as 0.026 for an unbalance type and as 26 for any other type.
                pulseOutputCfg.AlarmUpperThreshold = data[5] / GetMultiplier(pulseOutputCfg.AlarmType);
                pulseOutputCfg.AlarmLowerThreshold = data[6] / GetMultiplier(pulseOutputCfg.AlarmType);
                pulseOutputCfg.AlarmHysteresis = data[7];
                pulseOutputCfg.RelayState = CommonConfigEnum.GetRelayStateFromValue(data[8]);

                cPulseOutputs.PulseOutputs.Add(pulseOutputCfg);

                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                result = new CmdResult(s_dev_name, Cfg.ServiceName, GenericServiceError.SERVICE_ERROR_READING_DEVICE, String.Format(GenericServiceError.UNABLE_TO_READ_THE_DATA));
            }

            return result;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] data;
            var protoModBus = protocol as ProtocolModBus.ProtocolModBus;
            var CfgModbus = service as ServiceModBusCfg;
            var configValue = value as CSectionContentPulseOutputsA17;

            if (configValue != null)
            {
                data = new ushort[9];

                // Only the first pulse output is written. An empty list returns an invalid
                // parameter result.
                CfgPulseOutputA17 pulseOutputCfg = configValue.PulseOutputs.Count > 0 ? configValue.PulseOutputs[0] as CfgPulseOutputA17 : null;

                if (pulseOutputCfg != null)
                {
                    data[0] = CommonConfigEnum.GetValueFromPulseOutputAllocationA10A20(pulseOutputCfg.PulseAllocation);
                    data[1] = CommonConfigEnum.GetValueFromPulseOutputValue(pulseOutputCfg.PulseValue);
                    data[2] = CommonConfigEnum.GetValueFromPulseOutputDuration(pulseOutputCfg.PulseDuration);
                    data[3] = CommonConfigEnum.GetValueFromPulseAlarmTypeA17(pulseOutputCfg.AlarmType);
                    // The cast truncates instead of rounding: 2.5 becomes 25, but 0.25 gives 2.5,
                    // which becomes 2.
                    data[4] = (ushort)(pulseOutputCfg.SpecifiedTime * 10);
                    // The product is rounded after scaling, so 0.0259 becomes 26 for unbalance types.
                    data[5] = (ushort)Math.Round(pulseOutputCfg.AlarmUpperThreshold * GetMultiplier(pulseOutputCfg.AlarmType));
                    data[6] = (ushort)Math.Round(pulseOutputCfg.AlarmLowerThreshold * GetMultiplier(pulseOutputCfg.AlarmType));
                    // Hysteresis is written unscaled, matching how the read takes data[7] as is.
                    data[7] = (ushort)pulseOutputCfg.AlarmHysteresis;
                    data[8] = CommonConfigEnum.GetValueFromRelayState(pulseOutputCfg.RelayState);

                    result = protoModBus.Write(s_dev_name, CfgModbus, this.m_Address, data);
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
