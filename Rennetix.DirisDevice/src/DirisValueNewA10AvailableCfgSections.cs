using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
  /// <summary>Represent the Diris A-10 specific available config section of a given device.</summary>
  public class DirisValueNewA10AvailableCfgSections : DirisValueDirisMeterAvailableCfgSections
  {
    /// <summary>Diris A-10 string name constant.</summary>
    private const string DEVICE_TYPE_NAME = "Diris A-10";

    /// <summary>Initializes a new instance of the <see cref="DirisValueNewA10AvailableCfgSections"/> class.</summary>
    /// <param name="xml_node_param">The XML node parameter.</param>
    public DirisValueNewA10AvailableCfgSections(XElement xml_node_param) 
      :base (xml_node_param)
    {
    }

    /// <summary>Reads all the service parameters forced.</summary>
    /// <param name="s_dev_name">Name of the device.</param>
    /// <param name="param">Optional specific parameters objects.</param>
    /// <returns>The operation result.</returns>
    public override ICmdResult ReadServiceForced(string s_dev_name, object param)
    {
      // Delegates to the shared reader, passing the display name that identifies this device type.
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
        { Type = typeof(ICfgSectionNetwork).FullName,
          Name = "Network"
        });

      // The A-10 list always includes the pulse section; the A-20 adds it only when a suitable
      // module is detected.
      aval_cfg_secs.ConfigurationSections.Add(new ConfigurationSection()
        {
          Type = typeof(ICfgSectionMeasurement).FullName,
          Name = "Measurement"
        });

      aval_cfg_secs.ConfigurationSections.Add(new ConfigurationSection()
        {
          Type = typeof(ICfgSectionPulseOutputs).FullName,
          Name = "Pulse"
        });

      aval_cfg_secs.ConfigurationSections.Add(new ConfigurationSection()
      {
        Type = typeof(ICfgSectionCommands).FullName,
        Name = "Commands"
      });
    }
  }
}
