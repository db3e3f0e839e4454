using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;


namespace Rennetix.DirisDevice
{
  /// <summary>Represents a pulse outputs configuration new generation Diris A-10 specific value.</summary>
  public class DirisValuePulseOutputsConfigurationNewA10 : DirisValueDirisMeterA10Configuration
  {
    /// <summary>Relay state and alarm type addresses constants.</summary>
    private const UInt16 m_Address_AlarmType = 36363;

    /// <summary>
    /// Per-alarm scale between the register value and the threshold shown; types not listed use 1.
    /// </summary>
    private IDictionary<PulseAlarmType, double> Multipliers = new Dictionary<PulseAlarmType, double>();

    /// <summary>
    /// Constructor of DirisValuePulseOutputsConfigurationNewA10 object
    /// </summary>
    /// <param name="xml_node_param">XML node</param>
    public DirisValuePulseOutputsConfigurationNewA10(XElement xml_node_param)
      : base(xml_node_param)
    {
      m_protoValue = new ModBusValueList();

      m_serviceValue = new CSectionContentPulseOutputsA10();
      AddParametersForMultiplier();
    }

    private void AddParametersForMultiplier()
    {
      // For these voltage alarms the register holds the threshold times 1000, so a register value
      // of 230000 is out of range but 23000 reads as 23.
      Multipliers.Add(PulseAlarmType.VOLT_L_NEUTRE_WORST_HVCTOR_AVG_HIGH, 1000);
      Multipliers.Add(PulseAlarmType.VOLT_L_L_WORST_HVCTOR_AVG_HIGH, 1000);
    }

    private double GetMultiplier(PulseAlarmType alarmType)
    {
      return Multipliers.Keys.Contains(alarmType) ? Multipliers[alarmType] : 1;
    }

    /// <summary>
    /// Update the service value from the cache value
    /// </summary>
    /// <param name="cacheParam">A cache value</param>
    protected override void UpdateServiceValue(object cacheParam = null)
    {
    }

    /// <summary>
    /// This function allows to read the values
    /// You can read all service operation following the structure or one by one item
    /// </summary>
    /// <param name="s_dev_name">Device name</param>
    /// <param name="param">Added parameters</param>
    /// <returns>ICmdResult result</returns>
    public override ICmdResult ReadServiceForced(string s_dev_name, object param)
    {
      ICmdResult cmd_res;

      ProtocolModBus.ProtocolModBus protocolModBus = base.Protocol as ProtocolModBus.ProtocolModBus;
      CSectionContentPulseOutputsA10 sectionContentPulseOutputsA10 = m_serviceValue as CSectionContentPulseOutputsA10;

      sectionContentPulseOutputsA10.PulseOutputs = new List<CfgPulseOutput>();

      UInt16[] u16arr_read = protocolModBus.ReadOperation(m_Address, m_Length);

      if (u16arr_read != null)
      {
        CfgPulseOutputNewA10A20 cfgPulse1 = new CfgPulseOutputNewA10A20();

        cfgPulse1.PulseAllocation = CommonConfigEnum.GetPulseOutputAllocationFromValueNewA10A20(u16arr_read[0]);
        cfgPulse1.PulseValue = CommonConfigEnum.GetPulseOutputValueFromValue(u16arr_read[1]);
        cfgPulse1.PulseDuration = CommonConfigEnum.GetPulseOutputDurationFromValue(u16arr_read[2]);

        // Registers 3 and 4 are skipped; the alarm fields start at index 5, and the multiplier
        // depends on the alarm type read here, so it must be set before the thresholds.
        cfgPulse1.AlarmType = CommonConfigEnum.GetPulseAlarmTypeFromValueA10A20(u16arr_read[5]);
        cfgPulse1.AlarmSpecifiedTime = (int)u16arr_read[6];
        // Double division, so a register value of 1500 with multiplier 1000 gives 1.5.
        cfgPulse1.AlarmUpperThreshold = u16arr_read[7] / GetMultiplier(cfgPulse1.AlarmType);
        cfgPulse1.AlarmLowerThreshold = u16arr_read[8] / GetMultiplier(cfgPulse1.AlarmType);
        cfgPulse1.AlarmHysteresis = (int)u16arr_read[9];
        cfgPulse1.RelayState = CommonConfigEnum.GetRelayStateFromValue(u16arr_read[10]);

        sectionContentPulseOutputsA10.PulseOutputs.Add(cfgPulse1);

        cmd_res = new CmdResultOK(s_dev_name, base.Cfg.ServiceName, this.ServiceValue);
      }
      else
      {
        cmd_res = new CmdResult(s_dev_name, base.Cfg.ServiceName, -4, String.Format("Unable to read the data"));
      }

      return cmd_res;
    }

    /// <summary>
    /// This function allows to write the value from the whole frame or one by one item to the meter
    /// </summary>
    /// <param name="s_dev_name">Device name</param>
    /// <param name="service">Service configuration parameter</param>
    /// <param name="value">Value to write to the meter</param>
    /// <param name="protocol">Used protocol to read the value from the meter</param>
    /// <returns>Operation result</returns>
    public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
    {
      ICmdResult cmd_res = null;

      ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
      ServiceModBusCfg modBusMeterServiceCfg = service as ServiceModBusCfg;
      CSectionContentPulseOutputsA10 sectionContentPulseOutputsA10 = value as CSectionContentPulseOutputsA10;

      if (sectionContentPulseOutputsA10 != null)
      {
        // writing all setting at once
        UInt16[] u16arr_write = new UInt16[3];

        // Only the first pulse output is written; an empty list returns an error result, and any
        // further outputs are ignored.
        CfgPulseOutputNewA10A20 cfgPulse1 = sectionContentPulseOutputsA10.PulseOutputs.Count > 0 ? sectionContentPulseOutputsA10.PulseOutputs[0] as CfgPulseOutputNewA10A20 : null;

        if (cfgPulse1 != null)
        {
          u16arr_write[0] = CommonConfigEnum.GetValueFromPulseOutputAllocationNewA10A20(cfgPulse1.PulseAllocation);
          u16arr_write[1] = CommonConfigEnum.GetValueFromPulseOutputValue(cfgPulse1.PulseValue);
          u16arr_write[2] = CommonConfigEnum.GetValueFromPulseOutputDuration(cfgPulse1.PulseDuration);
          cmd_res = protocolModBus.Write(s_dev_name, modBusMeterServiceCfg, m_Address, u16arr_write);

          if ((cmd_res != null) && cmd_res.Success)
          {
            // Six alarm registers match read indices 5-10 and go to m_Address_AlarmType, so that
            // address must equal m_Address + 5 for read and write to agree.
            u16arr_write = new UInt16[6];

            u16arr_write[0] = CommonConfigEnum.GetValueFromPulseAlarmTypeA10A20(cfgPulse1.AlarmType);
            u16arr_write[1] = (UInt16)cfgPulse1.AlarmSpecifiedTime;
            // Threshold times multiplier, rounded before the cast; 1.5 at 1000 becomes 1500, and a
            // product above 65535 wraps.
            u16arr_write[2] = (UInt16)Math.Round(cfgPulse1.AlarmUpperThreshold * GetMultiplier(cfgPulse1.AlarmType));
            u16arr_write[3] = (UInt16)Math.Round(cfgPulse1.AlarmLowerThreshold * GetMultiplier(cfgPulse1.AlarmType));
            u16arr_write[4] = (UInt16)cfgPulse1.AlarmHysteresis;
            u16arr_write[5] = CommonConfigEnum.GetValueFromRelayState(cfgPulse1.RelayState);
            // A failure of this second write is returned as is, leaving the pulse settings already
            // written.
            cmd_res = protocolModBus.Write(s_dev_name, modBusMeterServiceCfg, m_Address_AlarmType, u16arr_write);
          }
          else
          {
            return new CmdResult(s_dev_name, service.ServiceName, (int)BackResultParam.E_VALUE_FORMAT);
          }
        }
        else
        {
          return new CmdResult(s_dev_name, service.ServiceName, (int)BackResultParam.E_VALUE_FORMAT);
        }
      }
      else
      {
        cmd_res = new CmdResult(s_dev_name, service.ServiceName, (int)BackResultParam.E_VALUE_FORMAT);
      }

      return cmd_res;
    }
  }
}
