/*
 * Reads and writes the settings of two pulse outputs over Modbus, three registers each:
 * allocation, pulse value and pulse duration. Reading requires a pulse module (option 0x01) or a
 * pulse-and-harmonic module (0x03) to be reported present. The product software version then picks
 * between the newer encoding (version 2 and above) and the older allocation encoding. The write
 * makes the same choice, so codes round-trip.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Rennetix.DCSDataAccessLayer;
using Rennetix.Services;
using Rennetix.Manager;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
  public class DirisValuePulseOutputsConfigurationA60 : DirisValueDirisMeterA60Configuration
  {
        /// <summary>
        /// Option codes accepted as a pulse-capable module; either one makes the service available.
        /// </summary>
        public const int PULSE_MODULE_OPTION = 0x01;
        public const int PULSE_HARMONIC_MODULE_OPTION = 0x03;
    #region CONSTRUCTOR

    public DirisValuePulseOutputsConfigurationA60(XElement xml_node_param)
      : base(xml_node_param)
    {
      m_protoValue = new ModBusValueList();
      m_serviceValue = new CSectionContentPulseOutputsA60();
    }
    #endregion

    protected override void UpdateServiceValue(object cacheParam = null)
    {
      base.UpdateServiceValue(cacheParam);
    }

    /// <summary>
    /// Rebuilds PulseOutputs on each call. The loop runs only for i = 0 and i = 3, so exactly two
    /// outputs are decoded, and the read must return at least six registers.
    /// </summary>
    public override ICmdResult ReadServiceForced(string s_dev_name, object param)
    {
      ICmdResult cmd_result;
      var modbus_protocol = Protocol as ProtocolModBus.ProtocolModBus;
      CSectionContentPulseOutputsA60 serviceValue = m_serviceValue as CSectionContentPulseOutputsA60;
            double port_ver;

            serviceValue.PulseOutputs = new List<CfgPulseOutput>();
            port_ver = DirisValueCommonUtilityFunctions.GetProductSoftwareVesrion(Cfg, Protocol);
            bool bModuleExists = CheckTheAvailablityOfThisService( Cfg, Protocol);
            if (bModuleExists)
            {
                var registers = modbus_protocol.ReadOperation(m_Address, m_Length);
                if (registers != null)
                {
                    for (int i = 0; i <= 5; i = i + 3)
                    {
                        CfgPulseOutputA4060 output = new CfgPulseOutputA4060();
                        if (port_ver >= 2)
                        {
                            output.PulseAllocation = CommonConfigEnum.GetPulseOutputAllocationFromValueA40A60NewSoftware(registers[0 + i]);
                        }
                        else
                        {
                            output.PulseAllocation = CommonConfigEnum.GetPulseOutputAllocationFromValueA40A60(registers[0 + i]);
                            
                        }
                        output.PulseValue = CommonConfigEnum.GetPulseOutputValueFromValue(registers[1 + i]);
                        output.PulseDuration = CommonConfigEnum.GetPulseOutputDurationFromValue(registers[2 + i]);

                        serviceValue.PulseOutputs.Add(output);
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
            {
                // A missing module gives result code -1 together with a message, not a protocol
                // failure.
                cmd_result = new CmdResult(s_dev_name,
                                           Cfg.ServiceName,
                                           -1,
                                           string.Format($"Device is not in good configuration, respective module not present"));
            }
            return cmd_result;
    }

        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            List<int>  ValidModuleAvailble = new List<int>();
            ValidModuleAvailble.Add(PULSE_MODULE_OPTION);
            ValidModuleAvailble.Add(PULSE_HARMONIC_MODULE_OPTION);
            return CheckAvailableModuleExists(Cfg, protocol, ValidModuleAvailble);
        }
        /// <summary>
        /// Packs each output's three registers at offset i*3 into a six-register array, then writes
        /// it at the base address. No module check is made before writing. More than two outputs in
        /// PulseOutputs would overrun the array, and fewer leave trailing zeros. Every item must be
        /// a CfgPulseOutputA4060, because the foreach casts each one.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name,
                                                      ServiceCfg  service,
                                                      CValue      value,
                                                      Protocol.Protocol protocol)
    {
      ICmdResult cmd_result = null;
      var modbus_protocol = protocol as ProtocolModBus.ProtocolModBus;
      var modbus_service = service as ServiceModBusCfg;
      var serviceValue = value as CSectionContentPulseOutputsA60;
      // The version is read through the Cfg and Protocol fields rather than the passed protocol,
      // and it picks the same encoding the read uses.
      double port_ver = DirisValueCommonUtilityFunctions.GetProductSoftwareVesrion(Cfg, Protocol);


            if (serviceValue != null)
      {
        ushort[] regValues = new ushort[6];
        int i = 0;
                foreach (CfgPulseOutputA4060 output in serviceValue.PulseOutputs)
                {
                    if (port_ver >= 2)
                    {
                        regValues[0 + i * 3] = CommonConfigEnum.GetValueFromPulseOutputAllocationA40A60NewSoftware(output.PulseAllocation);
                    }
                    else
                    {
                        regValues[0 + i * 3] = CommonConfigEnum.GetValueFromPulseOutputAllocationA40A60(output.PulseAllocation);
                    }
                    regValues[1 + i * 3] = CommonConfigEnum.GetValueFromPulseOutputValue(output.PulseValue);
                    regValues[2 + i * 3] = CommonConfigEnum.GetValueFromPulseOutputDuration(output.PulseDuration);

                    i++;
                }

                cmd_result = modbus_protocol.Write(s_dev_name, modbus_service, m_Address, regValues);
            }
            else
                cmd_result = new CmdResult(s_dev_name, service.ServiceName, CmdResult.WRITE_FAIL);

            return cmd_result;
    }
  }
}
