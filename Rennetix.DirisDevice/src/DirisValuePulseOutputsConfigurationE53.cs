/*
 * Reads and writes the settings of one pulse output: allocation, pulse value and pulse duration,
 * held in three consecutive registers at m_Address. Before reading, it checks that the pulse
 * option module is fitted by scanning two option registers at a fixed address. When neither
 * register holds the pulse module code, the read returns code -1 without touching the output
 * registers. Writing takes the first entry of PulseOutputs, writes its three registers in one
 * operation, then saves.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    public class DirisValuePulseOutputsConfigurationE53 : DirisValueCountisConfiguration
    {
        #region Constructors
        public DirisValuePulseOutputsConfigurationE53(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentPulseOutputsE53();
        }
        #endregion

        #region Modbus Register Address
        /// <summary>
        /// These are the two option-slot registers read by CheckAvailableModuleExists. Its loop
        /// bound uses the same length constant, so changing this value changes both the read and
        /// the scan.
        /// </summary>
        private const int OPTIONS_START_ADDRESS = 40194;
        private const int OPTIONS_REGISTERS_LENGTH = 2;

        //Option module values
        public const int PULSE_MODULE_OPTION = 0;

        #endregion

        /// <summary>
        /// Left empty, because the section is filled only by ReadServiceForced.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            
        }
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            ushort[] read_values;
            bool isAvailable = false;

            var protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;
            var sectionContentPulseOutputE53 = m_serviceValue as CSectionContentPulseOutputsE53;

            // The output list is reset before the availability check, so a failed check or read
            // leaves it empty rather than holding the previous output.
            sectionContentPulseOutputE53.PulseOutputs = new List<CfgPulseOutput>();
            // This costs an extra Modbus read of the option registers on every read of the
            // service.
            isAvailable = CheckTheAvailablityOfThisService(this.Cfg, this.Protocol);
            if (isAvailable == true)
            {
                read_values = protocolModBus.ReadOperation(m_Address, m_Length);
                if (read_values != null)
                {
                    // Only one output is built, from offsets 0 to 2 of the block.
                    CfgPulseOutputE53 pulseOut = new CfgPulseOutputE53();
                    // Address: 40010 Pulse output 1 function(A10)
                    // Address: 40020 Pulse output 2 function (A20)
                    pulseOut.PulseAllocation = CommonConfigEnum.GetPulseOutputAllocationFromValueA10A20(read_values[0]);

                    // Address: 40011 Pulse output 1 energy:
                    // Address: 40021 Pulse output 2 energy:
                    pulseOut.PulseValue = CommonConfigEnum.GetPulseOutputValueFromValue(read_values[1]);

                    // Address: 40012 Pulse output 1 duration;
                    // Address: 40022 Pulse output 2 duration;
                    pulseOut.PulseDuration = CommonConfigEnum.GetPulseOutputDurationFromValue(read_values[2]);

                    sectionContentPulseOutputE53.PulseOutputs.Add(pulseOut);

                    result = new CmdResultOK(s_dev_name, Cfg.ServiceName, this.ServiceValue);
                }
                else
                {
                    // A read failure gives -4, which differs from the -1 used when the module is
                    // missing.
                    result = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
                }
            }
            else
            {
                result = new CmdResult(s_dev_name, Cfg.ServiceName, -1, string.Format("Device is not in good configuration, respective module not present"));
            }
            return result;
        }

        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            // Succeeds when either option register equals PULSE_MODULE_OPTION.
            return CheckAvailableModuleExists(Cfg, protocol, PULSE_MODULE_OPTION);
            
        }   

        /// <summary>
        /// Reads both option registers and returns true as soon as one equals optionModule.
        /// Registers [3, 0] with optionModule 0 give true at index 1, while [3, 5] give false. A
        /// failed read also gives false, so it looks the same as a missing module.
        /// </summary>
        protected bool CheckAvailableModuleExists(ServiceCfg Cfg, Protocol.Protocol protocol, int optionModule)
        {
            ushort[] modBusValue = null;
            bool isExists = false;

            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;

            modBusValue = protocolModBus.ReadOperation((ushort)OPTIONS_START_ADDRESS, (ushort)OPTIONS_REGISTERS_LENGTH);
            if (modBusValue != null)
            {
                for (int index = 0; index < OPTIONS_REGISTERS_LENGTH; index++)
                {
                    if (modBusValue[index] == optionModule)
                    {
                        isExists = true;
                        break;
                    }
                }
            }

            return isExists;
        }
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] write_value = null;

            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg modBusServiceConfig = service as ServiceModBusCfg;
            CSectionContentPulseOutputsE53 csectionContentPulseOutputE53 = value as CSectionContentPulseOutputsE53;

            if (csectionContentPulseOutputE53 != null)
            {
                // The three slots mirror the read layout: allocation, value, duration.
                write_value = new ushort[] { 0, 0, 0 };
                // An empty PulseOutputs or an entry that is not CfgPulseOutputE53 gives result -2.
                CfgPulseOutputE53 pulseOut = csectionContentPulseOutputE53.PulseOutputs.Count > 0 ? csectionContentPulseOutputE53.PulseOutputs[0] as CfgPulseOutputE53 : null;
                
                if (pulseOut != null)
                {
                    // Only the first output in PulseOutputs is written; any further entries are
                    // ignored.
                    write_value[0] = CommonConfigEnum.GetValueFromPulseOutputAllocationA10A20(pulseOut.PulseAllocation);

                    write_value[1] = CommonConfigEnum.GetValueFromPulseOutputValue(pulseOut.PulseValue);

                    write_value[2] = CommonConfigEnum.GetValueFromPulseOutputDuration(pulseOut.PulseDuration);

                    // One three-register write at m_Address. SaveRegister runs only when it
                    // succeeds; otherwise the failed write result is returned.
                    result = protocolModBus.Write(s_dev_name, modBusServiceConfig, m_Address, write_value);

                    if (result != null && result.Success)
                    {
                        result = this.SaveRegister(s_dev_name, service, value, protocol);
                    }
                }
                else
                {
                    result = new CmdResult(s_dev_name, service.ServiceName, -2);
                }
            }
            else
            {
                // A value of another section type gives -2, and nothing is written.
                result = new CmdResult(s_dev_name, service.ServiceName, -2);
            }
            return result;
        }

     }
}
