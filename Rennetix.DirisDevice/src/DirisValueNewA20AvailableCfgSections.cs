using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
  /// <summary>Represent the Diris A-20 specific available config section of a given device.</summary>
  public class DirisValueNewA20AvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
  {
    /// <summary>The options starting address.</summary>
    public const int OPTIONS_START_ADDRESS = 0x0102;
    /// <summary>The options registers length.</summary>
    public const int OPTIONS_REGISTERS_LENGTH = 0x04;
    /// <summary>Available option ID for the pulse generator module.</summary>
    public const int PULSE_MODULE_OPTION = 00;
    /// <summary>Available option ID for the dry contact digital input module.</summary>
    public const int THREE_INPUT_ONE_OUTPUT_MODULE_OPTION = 0x02;

    /// <summary>Diris A-20 string name constant.</summary>
    private const string DEVICE_TYPE_NAME = "Diris A-20";

    /// <summary>
    /// Constructor of DirisValueNewA20AvailableCfgSections object
    /// </summary>
    /// <param name="xml_node_param">XML node</param>
    public DirisValueNewA20AvailableCfgSections(XElement xml_node_param)
      : base(xml_node_param)
    {

    }

    /// <summary>Reads all the service parameters forced.</summary>
    /// <param name="s_dev_name">Name of the device.</param>
    /// <param name="param">Optional specific parameters objects.</param>
    /// <returns>The operation result.</returns>
    public override ICmdResult ReadServiceForced(string s_dev_name, object param)
    {
      return ReadServiceForcedNewDirisDevices(s_dev_name, DEVICE_TYPE_NAME);
    }

    /// <summary>Assigns the available config section.</summary>
    protected override void AssingAvailableCfgSection()
    {
      // Get the Available section collection reference from the service value
      CAvailableCfgSections aval_cfg_secs = m_serviceValue as CAvailableCfgSections;

      // Initialize the configuration section list
      aval_cfg_secs.ConfigurationSections = new List<ConfigurationSection>();

      // Build all the required config sections

      aval_cfg_secs.ConfigurationSections.Add(new ConfigurationSection()
      {
        Type = typeof(ICfgSectionNetwork).FullName,
        Name = "Network"
      });

      aval_cfg_secs.ConfigurationSections.Add(new ConfigurationSection()
      {
        Type = typeof(ICfgSectionMeasurement).FullName,
        Name = "Measurement"
      });
     
      aval_cfg_secs.ConfigurationSections.Add(new ConfigurationSection()
      {
        Type = typeof(ICfgSectionCommands).FullName,
        Name = "Commands"
      });

      // Runs a Modbus read while building the list, so a failed read leaves only the three fixed
      // sections.
      AddConfigSectionsForAvailableModules(base.Cfg, base.Protocol);
    }

    private void AddConfigSectionsForAvailableModules(ServiceCfg Cfg, Protocol.Protocol protocol)
    {
      UInt16[] result = null;

      CAvailableCfgSections aval_cfg_secs = m_serviceValue as CAvailableCfgSections;
      ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;

      // On null, no module section is added and no error is reported.
      result = protocolModBus.ReadOperation(OPTIONS_START_ADDRESS, OPTIONS_REGISTERS_LENGTH);
      if (result != null)
      {
        // Bring forward configuration sections based on read module info
        for (int option = 0; option < OPTIONS_REGISTERS_LENGTH; option++)
          if (result[option] == PULSE_MODULE_OPTION || result[option] == THREE_INPUT_ONE_OUTPUT_MODULE_OPTION)
          {
            aval_cfg_secs.ConfigurationSections.Add(new ConfigurationSection()
            {
              Type = typeof(ICfgSectionPulseOutputs).FullName,
              Name = "Pulse"
            });
            // Stops at the first match so the pulse section is added at most once even if several
            // slots hold matching modules.
            break;
          }
      }

    }
  }
}
