/*
 * Reads and writes a device's network configuration as one nine-word Modbus register block mapped
 * to a CSectionContentNetworkL60 value. ReadServiceForced fills the shared m_serviceValue from the
 * block at m_Address. WriteServiceForced unlocks the registers, writes the same layout back and
 * then calls SaveRegister. Network type, frequency enum and transformer flag use words 0, 3 and 4,
 * while nominal voltage and transformer primary each span two words.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;


namespace Rennetix.DirisDevice
{
  public class DirisValueNetworkConfigurationL60 : DirisValueDirisMeterB30Configuration
  {
    #region Constants
    
    protected const string XML_ATTR_NWKADV_ADDRESS = "AddressNWKAdv";
    protected const string XML_ATTR_NWKADV_LENGTH  = "LengthNWKAdv";

    #endregion // Constants

    #region Properties
 
    protected UInt16 m_NwkAdv_Address;
    protected UInt16 m_NwkAdv_Lenght;
    

    #endregion // Properties

    /// <summary>
    /// Constructor of DirisValueNetworkConfigurationL60 object
    /// </summary>
    /// <param name="xml_node_param">XML node</param>
    public DirisValueNetworkConfigurationL60(XElement xml_node_param)
      : base(xml_node_param)
    {

      // Both values are created without a check on the XML node, and the read path later casts
      // m_serviceValue to CSectionContentNetworkL60 and dereferences it.
      m_protoValue = new ModBusValueList();

      m_serviceValue = new CSectionContentNetworkL60();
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
      ICmdResult cmd_res = null;

      ProtocolModBus.ProtocolModBus protocolModBus = base.Protocol as ProtocolModBus.ProtocolModBus;
      CSectionContentNetworkL60 sectionContentNetworkL60 = m_serviceValue as CSectionContentNetworkL60; 

      // Indices 0 to 8 are used, so the configured m_Length must be at least 9 words; a null
      // result gives error code -4 and leaves the section unchanged.
      UInt16[] u16arr_read = protocolModBus.ReadOperation(m_Address, m_Length);

      if (u16arr_read != null )
      {
        // The (byte) casts keep only the low 8 bits of each enum register, while words 7 and 8 are
        // stored as full 16-bit numbers.
        sectionContentNetworkL60.B30NetworkType = (NetworkB30Type)(byte)u16arr_read[0];
        TwoWordsModBusValue twoWordValue = new TwoWordsModBusValue(u16arr_read[1], u16arr_read[2]);
        // The two-word value is converted to a double and then truncated to int, so 230.9 gives
        // 230.
        sectionContentNetworkL60.NominalVoltage = (int)twoWordValue.DoubleValue;       
        sectionContentNetworkL60.B30NominalFrequency = (NominalB30Frequency)(byte)u16arr_read[3];
        sectionContentNetworkL60.VoltageTransformer = (VTPresent)(byte)u16arr_read[4];
        twoWordValue = new TwoWordsModBusValue(u16arr_read[5], u16arr_read[6]);
        sectionContentNetworkL60.VoltageTransformerPrimary = (int)twoWordValue.DoubleValue;
        sectionContentNetworkL60.VoltageTransformerSecondary = u16arr_read[7];

        sectionContentNetworkL60.NominalFrequencyValue = u16arr_read[8];
        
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
      CSectionContentNetworkL60 sectionContentNetworkL60 = value as CSectionContentNetworkL60;

      if (sectionContentNetworkL60 != null)
      {
        // Unlock service
        cmd_res = UnlockRegister(s_dev_name, service, value, protocol);
        if ((cmd_res != null) && cmd_res.Success)
        {
          // The buffer is fixed at 9 words whatever m_Length holds and mirrors the read layout:
          // word 0 type, 1-2 voltage, 3 frequency enum, 4 transformer flag, 5-6 primary, 7
          // secondary, 8 frequency value.
          UInt16[] u16arr_write = new UInt16[9];
          u16arr_write[0] = (UInt16)sectionContentNetworkL60.B30NetworkType;
          UInt16[] u16ArrWords = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(sectionContentNetworkL60.NominalVoltage);
          u16arr_write[1] = u16ArrWords[0];
          u16arr_write[2] = u16ArrWords[1]; 
          u16arr_write[3] = (UInt16)sectionContentNetworkL60.B30NominalFrequency;
          u16arr_write[4] = (UInt16)sectionContentNetworkL60.VoltageTransformer;
          u16ArrWords = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(sectionContentNetworkL60.VoltageTransformerPrimary);
          u16arr_write[5] = u16ArrWords[0];
          u16arr_write[6] = u16ArrWords[1]; 
          u16arr_write[7] = (UInt16)sectionContentNetworkL60.VoltageTransformerSecondary;

          u16arr_write[8] = (UInt16)sectionContentNetworkL60.NominalFrequencyValue;

          cmd_res = protocolModBus.Write(s_dev_name, modBusMeterServiceCfg, m_Address, u16arr_write);

          // SaveRegister runs only after a successful write. A failed unlock or write returns that
          // call's own result rather than E_VALUE_FORMAT.
          if ((cmd_res != null) && cmd_res.Success)
          {
            cmd_res = SaveRegister(s_dev_name, modBusMeterServiceCfg, value, protocol);
          }
        }
      }
      else
      {
        // A value of another type returns E_VALUE_FORMAT without unlocking or writing anything.
        cmd_res = new CmdResult(s_dev_name, modBusMeterServiceCfg.ServiceName, (int)BackResultParam.E_VALUE_FORMAT);
      }
      return cmd_res;
    }
  }
}
