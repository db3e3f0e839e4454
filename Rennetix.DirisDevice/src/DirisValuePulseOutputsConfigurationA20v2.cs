/*
 * Reads and writes the pulse output settings for the A20v2 configuration as a three-register
 * Modbus block. The block holds allocation, pulse value and duration, converted through
 * CommonConfigEnum. Whether the service is available is decided by scanning the four option slot
 * registers at 0x102 for the pulse module code. Reads rebuild the PulseOutputs list with a single
 * entry, and writes use the first entry of the supplied list. ReadServiceForced does not scan the
 * option slots itself; the scan runs through CheckTheAvailablityOfThisService.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValuePulseOutputsConfigurationA20v2 : DirisValueDirisMeterA20v2Configuration
    {
        public const int OPTIONS_START_ADDRESS = 0x102;
        public const int OPTIONS_REGISTERS_LENGTH = 4;
        /// <summary>
        /// The pulse module code is 0, so any slot register reading 0 marks the service available.
        /// </summary>
        public const int PULSE_MODULE_OPTION = 0;

        public DirisValuePulseOutputsConfigurationA20v2(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentPulseOutputsA20v2();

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
            var cPulseOutputs = m_serviceValue as CSectionContentPulseOutputsA20v2;

            // Replaced before the read, so a failed read leaves an empty list on the service
            // value.
            cPulseOutputs.PulseOutputs = new List<CfgPulseOutput>();

            data = protoModBus.ReadOperation(this.m_Address, this.m_Length);

            if (data != null)
            {
                // Only data[0] to data[2] are decoded, so the configured length must cover three
                // registers.
                var pulseOutputCfg = new CfgPulseOutputA20v2();

                pulseOutputCfg.PulseAllocation = CommonConfigEnum.GetPulseOutputAllocationFromValueA10A20(data[0]);
                pulseOutputCfg.PulseValue = CommonConfigEnum.GetPulseOutputValueFromValue(data[1]);
                pulseOutputCfg.PulseDuration = CommonConfigEnum.GetPulseOutputDurationFromValue(data[2]);

                cPulseOutputs.PulseOutputs.Add(pulseOutputCfg);

                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                result = new CmdResult(s_dev_name, Cfg.ServiceName, GenericServiceError.SERVICE_ERROR_READING_DEVICE, String.Format(GenericServiceError.UNABLE_TO_READ_THE_DATA));
            }

            return result;
        }

        public override bool CheckTheAvailablityOfThisService(ServiceCfg serviceCfg, Protocol.Protocol protocol)
        {
            return CheckPulseModuleExists(serviceCfg, protocol);
        }

        /// <summary>
        /// Check if one of the option slots holds a pulse module
        /// </summary>
        private bool CheckPulseModuleExists(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            ushort[] data = null;
            bool available = false;
            var protoModBus = protocol as ProtocolModBus.ProtocolModBus;

            // If this read returns null, the method returns false without checking any slot.
            data = protoModBus.ReadOperation(OPTIONS_START_ADDRESS,
                                         OPTIONS_REGISTERS_LENGTH);

            if (data != null)
            {
                for (int iLoop = 0; iLoop < 4; iLoop++)
                {
                    // The scan stops at the first slot holding the pulse code. For example, slot
                    // values 5, 0, 7, 9 return true at the second slot.
                    if (data[iLoop] == PULSE_MODULE_OPTION)
                    {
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
            ushort[] data;

            var protoModBus = protocol as ProtocolModBus.ProtocolModBus;
            var CfgModbus = service as ServiceModBusCfg;
            var configValue = value as CSectionContentPulseOutputsA20v2;

            if (configValue != null)
            {
                // The buffer length matches the three registers decoded on read, and the order of
                // the three values is the same.
                data = new ushort[3];

                // Only the first entry is used; an empty list returns an invalid parameter result.
                CfgPulseOutputA20v2 pulseOutputCfg = configValue.PulseOutputs.Count > 0 ? configValue.PulseOutputs[0] as CfgPulseOutputA20v2 : null;

                if (pulseOutputCfg != null)
                {
                    data[0] = CommonConfigEnum.GetValueFromPulseOutputAllocationA10A20(pulseOutputCfg.PulseAllocation);
                    data[1] = CommonConfigEnum.GetValueFromPulseOutputValue(pulseOutputCfg.PulseValue);
                    data[2] = CommonConfigEnum.GetValueFromPulseOutputDuration(pulseOutputCfg.PulseDuration);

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
