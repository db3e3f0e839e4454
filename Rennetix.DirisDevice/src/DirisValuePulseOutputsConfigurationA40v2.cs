/*
 * Reads and writes the settings of two pulse outputs over Modbus, each stored as three consecutive
 * registers: allocation, pulse value and pulse duration. Before reading,
 * CheckTheAvailablityOfThisService asks CheckAvailableModuleExists about module codes 1 and 3, and
 * the read reports the service as unavailable when that check fails. CommonConfigEnum converts
 * between register codes and pulse settings in both directions. The write path packs outputs into
 * the same six-register layout that the read path unpacks.
 */
using System.Xml.Linq;
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Services;
using System.Collections.Generic;
using Rennetix.DCSDataAccessLayer;

namespace Rennetix.DirisDevice
{
    public class DirisValuePulseOutputsConfigurationA40v2 : DirisValueDirisMeterA40v2Configuration 
    {
        /// <summary>
        /// Module codes passed to CheckAvailableModuleExists as the identifiers of a pulse module.
        /// </summary>
        public const int PULSE_MODULE_OPTION = 1;
        public const int PULSE_HARMONIC_MODULE_OPTION = 3;

        public DirisValuePulseOutputsConfigurationA40v2(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentPulseOutputsA40v2();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult rslt;
            ushort[] values;
            bool isAvailable = false;

            ProtocolModBus.ProtocolModBus protoMdbs = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentPulseOutputsA40v2 valuesect = (m_serviceValue as CSectionContentPulseOutputsA40v2);
            // The list is reset before the availability check, so after any failure PulseOutputs
            // is empty rather than holding old entries.
            valuesect.PulseOutputs = new List<CfgPulseOutput>();

            isAvailable = CheckTheAvailablityOfThisService(Cfg, Protocol);
            if (isAvailable)
            {
                values = protoMdbs.ReadOperation(m_Address, m_Length);

                if (values != null)
                {
                    CfgPulseOutputA4060 cfgOutput;
                    // ind takes the values 0 and 3, giving two outputs; the second output reads
                    // values[3] to values[5], so the read must return at least six registers.
                    for (int ind = 0; ind < (3 * 2);ind += 3)
                    {
                        cfgOutput = new CfgPulseOutputA4060();
                        cfgOutput.PulseAllocation = CommonConfigEnum.GetPulseOutputAllocationFromValueA40A60(values[0 + ind]);
                        cfgOutput.PulseValue = CommonConfigEnum.GetPulseOutputValueFromValue(values[1 + ind]);
                        cfgOutput.PulseDuration = CommonConfigEnum.GetPulseOutputDurationFromValue(values[2 + ind]);

                        valuesect.PulseOutputs.Add(cfgOutput);
                    }

                    rslt = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                }
                else
                {
                    rslt = new CmdResult(s_dev_name, Cfg.ServiceName, CmdResult.ECommandResult.CR_EXEC_FAILED, string.Format("Unable to read the data"));
                }
            }
            else
            {
                // Returned when the module check fails; no register read is attempted.
                rslt = new CmdResult(s_dev_name, Cfg.ServiceName, CmdResult.ECommandResult.CR_COMMAND_UNAVAILABLE, string.Format("Device is not in good configuration, respective module not present"));
            }

            return rslt;
        }

        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            List<int> ModuleIdentifiers = new List<int>();
            ModuleIdentifiers.Add(PULSE_MODULE_OPTION);
            ModuleIdentifiers.Add(PULSE_HARMONIC_MODULE_OPTION);

            return CheckAvailableModuleExists(Cfg, protocol, ModuleIdentifiers);
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, 
                                                      CValue value, Protocol.Protocol protocol)
        {
            ICmdResult rslt = null;
            ProtocolModBus.ProtocolModBus protoMdbs = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg protoService = service as ServiceModBusCfg;
            CSectionContentPulseOutputsA40v2 sectioncontent = value as CSectionContentPulseOutputsA40v2;

            if (sectioncontent != null)
            {
                // The array always has six registers; with fewer than two outputs, the unused
                // slots stay 0 and are written as 0.
                ushort[] values = new ushort[6];
                int index = 0;
                foreach (CfgPulseOutputA4060 setPulseOutput in sectioncontent.PulseOutputs)
                {
                    // Output index n occupies registers 3n to 3n+2 counted from m_Address; for n =
                    // 1 that is values[3], values[4] and values[5].
                    values[0 + (index * 3)] = CommonConfigEnum.GetValueFromPulseOutputAllocationA40A60(setPulseOutput.PulseAllocation);
                    values[1 + (index * 3)] = CommonConfigEnum.GetValueFromPulseOutputValue(setPulseOutput.PulseValue);
                    values[2 + (index * 3)] = CommonConfigEnum.GetValueFromPulseOutputDuration(setPulseOutput.PulseDuration);

                    index++;
                }

                rslt = protoMdbs.Write(s_dev_name, protoService, m_Address, values);
            }
            else
            {
                // Returned when the value is not this section's content type; nothing is written.
                rslt = new CmdResult(s_dev_name, service.ServiceName, CmdResult.ECommandResult.CR_COMMAND_INCOMPATIBLE);
            }

            return rslt;
        }
    }
}
