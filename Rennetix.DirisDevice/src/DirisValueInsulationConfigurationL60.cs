/*
 * Reads and writes a device's insulation-monitoring settings, which are held in seven Modbus
 * register blocks, and maps them to and from a CSectionContentInsulationL60 value. The base class
 * supplies the first block's address and length, and the constructor reads the address and length
 * of the other six blocks from XML attributes. ReadServiceForced reads all seven blocks first and
 * fills the shared m_serviceValue only when every read returned data. WriteServiceForced unlocks
 * the registers, then writes the blocks one by one in the same order, calling SaveRegister after
 * each write and stopping at the first failure. SetIMDMaxCf and GetIMDMaxCf convert the
 * maximum-capacitance register between its number and the enum.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;


namespace Rennetix.DirisDevice
{
  /// <summary>
  /// Adds six address/length register blocks to the base configuration value; each pair is loaded
  /// on its own, so a block whose attributes are absent stays at address 0 and length 0.
  /// </summary>
  public class DirisValueInsulationConfigurationL60 : DirisValueDirisMeterB30Configuration
  {
    #region Constants

    /// <summary>
    /// These are the XML attribute names holding the address and length of each extra register
    /// block, and XElement.Attribute matches them by exact, case-sensitive name, so the
    /// configuration file must use these strings as written.
    /// </summary>
    protected const string XML_ATTR_ADV_ADDRESS                    = "AdvancedAdress";
    protected const string XML_ATTR_ADV_LENGTH                     = "AdvancedLength";

    protected const string XML_ATTR_INJ_ADDRESS                    = "InjectionAddress";
    protected const string XML_ATTR_INJ_LENGTH                     = "InjectionLength";
  
    protected const string XML_ATTR_MANTEST_ADDRESS                = "ManualTestAddress";
    protected const string XML_ATTR_MANTEST_LENGTH                 = "ManualTestLength";

    protected const string XML_ATTR_CARTO_ADDRESS                  = "CartographyAddress";
    protected const string XML_ATTR_CARTO_LENGTH                   = "CartographyLength";
      
    protected const string XML_ATTR_EXPERT_ADDRESS                 = "ExpertAddress";
    protected const string XML_ATTR_EXPERT_LENGTH                  = "ExpertLength";
      
    protected const string XML_ATTR_IMDSPECIFIC_ADDRESS            = "IMDSpecificAddress";
    protected const string XML_ATTR_IMDSPECIFIC_LENGTH             = "IMDSpecificLength";


    #endregion // Constants

    #region Properties

    /// <summary>
    /// Register block addresses and lengths are counted in 16-bit words, are set by the constructor
    /// and are used by both the read and the write path; each one stays 0 when its attribute is
    /// missing or does not parse.
    /// </summary>
    protected UInt16 m_Adv_Address;
    protected UInt16 m_Adv_Length;
    protected UInt16 m_Inj_Address;
    protected UInt16 m_Inj_Length;
    protected UInt16 m_ManTest_Address;
    protected UInt16 m_ManTest_Length;
    protected UInt16 m_Carto_Address;
    protected UInt16 m_Carto_Length;
    protected UInt16 m_Expert_Address;
    protected UInt16 m_Expert_Length;
    protected UInt16 m_IMDSpecific_Address;
    protected UInt16 m_IMDSpecific_Length;
    

    #endregion // Properties

    /// <summary>
    /// Constructor of DirisValueInsulationConfigurationL60 object
    /// </summary>
    /// <param name="xml_node_param">XML node</param>
    public DirisValueInsulationConfigurationL60(XElement xml_node_param)
      : base(xml_node_param)
    {
      // With a null node no attribute is read and m_serviceValue is not replaced here, so every
      // block field keeps its default of 0.
      if (xml_node_param != null)
      {
        XAttribute xa_AdvAddress = xml_node_param.Attribute(XML_ATTR_ADV_ADDRESS);
        if (xa_AdvAddress != null)
        {
          UInt16 uint16_res;
          // TryParse with the default integer style accepts only decimal text in 0..65535; inputs
          // such as "-1", "70000" or "0x10" fail without an exception and leave the field
          // unchanged, and the same pattern repeats for each attribute below.
          if (UInt16.TryParse(xa_AdvAddress.Value, out uint16_res))
          {
            m_Adv_Address = uint16_res;
          }
        }

        XAttribute xa_AdvLength = xml_node_param.Attribute(XML_ATTR_ADV_LENGTH);
        if (xa_AdvLength != null)
        {
          UInt16 uint16_res;
          if (UInt16.TryParse(xa_AdvLength.Value, out uint16_res))
          {
            m_Adv_Length = uint16_res;
          }
        }

        XAttribute xa_InjAddress = xml_node_param.Attribute(XML_ATTR_INJ_ADDRESS);
        if (xa_InjAddress != null)
        {
          UInt16 uint16_res;
          if (UInt16.TryParse(xa_InjAddress.Value, out uint16_res))
          {
            m_Inj_Address = uint16_res;
          }
        }

        XAttribute xa_InjLength = xml_node_param.Attribute(XML_ATTR_INJ_LENGTH);
        if (xa_InjLength != null)
        {
          UInt16 uint16_res;
          if (UInt16.TryParse(xa_InjLength.Value, out uint16_res))
          {
            m_Inj_Length = uint16_res;
          }
        }

        XAttribute xa_ManTestAddress = xml_node_param.Attribute(XML_ATTR_MANTEST_ADDRESS);
        if (xa_ManTestAddress != null)
        {
          UInt16 uint16_res;
          if (UInt16.TryParse(xa_ManTestAddress.Value, out uint16_res))
          {
            m_ManTest_Address = uint16_res;
          }
        }

        XAttribute xa_ManTestLength = xml_node_param.Attribute(XML_ATTR_MANTEST_LENGTH);
        if (xa_ManTestLength != null)
        {
          UInt16 uint16_res;
          if (UInt16.TryParse(xa_ManTestLength.Value, out uint16_res))
          {
            m_ManTest_Length = uint16_res;
          }
        }

        XAttribute xa_CartoAddress = xml_node_param.Attribute(XML_ATTR_CARTO_ADDRESS);
        if (xa_CartoAddress != null)
        {
          UInt16 uint16_res;
          if (UInt16.TryParse(xa_CartoAddress.Value, out uint16_res))
          {
            m_Carto_Address = uint16_res;
          }
        }

        XAttribute xa_CartoLength = xml_node_param.Attribute(XML_ATTR_CARTO_LENGTH);
        if (xa_CartoLength != null)
        {
          UInt16 uint16_res;
          if (UInt16.TryParse(xa_CartoLength.Value, out uint16_res))
          {
            m_Carto_Length = uint16_res;
          }
        }

        XAttribute xa_ExpertAddress = xml_node_param.Attribute(XML_ATTR_EXPERT_ADDRESS);
        if (xa_ExpertAddress != null)
        {
          UInt16 uint16_res;
          if (UInt16.TryParse(xa_ExpertAddress.Value, out uint16_res))
          {
            m_Expert_Address = uint16_res;
          }
        }

        XAttribute xa_ExpertLength = xml_node_param.Attribute(XML_ATTR_EXPERT_LENGTH);
        if (xa_ExpertLength != null)
        {
          UInt16 uint16_res;
          if (UInt16.TryParse(xa_ExpertLength.Value, out uint16_res))
          {
            m_Expert_Length = uint16_res;
          }
        }

        XAttribute xa_IMDSpecificAddress = xml_node_param.Attribute(XML_ATTR_IMDSPECIFIC_ADDRESS);
        if (xa_IMDSpecificAddress != null)
        {
          UInt16 uint16_res;
          if (UInt16.TryParse(xa_IMDSpecificAddress.Value, out uint16_res))
          {
            m_IMDSpecific_Address = uint16_res;
          }
        }

        XAttribute xa_IMDSpecificLength = xml_node_param.Attribute(XML_ATTR_IMDSPECIFIC_LENGTH);
        if (xa_IMDSpecificLength != null)
        {
          UInt16 uint16_res;
          if (UInt16.TryParse(xa_IMDSpecificLength.Value, out uint16_res))
          {
            m_IMDSpecific_Length = uint16_res;
          }
        }

        // The section value is created after the fields so that ReadServiceForced has a
        // CSectionContentInsulationL60 to fill; the read path casts m_serviceValue to that type
        // and dereferences it.
        m_serviceValue = new CSectionContentInsulationL60();
      }
    }

    /// <summary>
    /// Update the service value from the cache value
    /// </summary>
    /// <param name="cacheParam">A cache value</param>
    protected override void UpdateServiceValue(object cacheParam = null)
    {
      // Nothing to do , the value knows itself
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

      // Both as casts yield null unless the base protocol is a ProtocolModBus and the service
      // value is the insulation section, and the calls below dereference them, so both are
      // preconditions.
      ProtocolModBus.ProtocolModBus protocolModBus = base.Protocol as ProtocolModBus.ProtocolModBus;
      CSectionContentInsulationL60 sectionContentInsulationL60 = m_serviceValue as CSectionContentInsulationL60;

      // first register Insulation configuration
      UInt16[] u16arr_read1 = protocolModBus.ReadOperation(m_Address, m_Length);

      // Advanced Insulation register
      UInt16[] u16arr_read2 = protocolModBus.ReadOperation(m_Adv_Address, m_Adv_Length);

      // Injection Insulation register
      UInt16[] u16arr_read3 = protocolModBus.ReadOperation(m_Inj_Address, m_Inj_Length);

      // Manual Test Insulation register
      UInt16[] u16arr_read4 = protocolModBus.ReadOperation(m_ManTest_Address, m_ManTest_Length);

      // Cartography Insulation register
      UInt16[] u16arr_read5 = protocolModBus.ReadOperation(m_Carto_Address, m_Carto_Length);

      // Expert Insulation register
      UInt16[] u16arr_read6 = protocolModBus.ReadOperation(m_Expert_Address, m_Expert_Length);

      // IMD Specific register
      UInt16[] u16arr_read7 = protocolModBus.ReadOperation(m_IMDSpecific_Address, m_IMDSpecific_Length); 

      // All seven blocks are read before any check, so one null block discards the data of the
      // others and the section keeps its previous contents; the error result uses code -4.
      if ((u16arr_read1 != null) && (u16arr_read2 != null) && (u16arr_read3 != null) && (u16arr_read4 != null) && (u16arr_read5 != null) && (u16arr_read6 != null) && (u16arr_read7 != null))
      {
        // Most fields use a (byte) cast, which keeps only the low 8 bits of the register, so
        // 0x0102 becomes 2 before the enum conversion. The returned arrays must reach the highest
        // index used here: at least 4 words for the advanced block, 8 for injection, 2 for manual
        // test and cartography, and 3 for the expert and IMD-specific blocks.
        sectionContentInsulationL60.Profile = (InsulationProfile)(byte)u16arr_read1[0];
        sectionContentInsulationL60.IMDInjectionVoltage = (IMDInjectionVoltage)(byte)u16arr_read2[0];
        sectionContentInsulationL60.LCICurrentLimitation = (LCICurrentLimitation)(byte)u16arr_read2[1];

        // Passes the full register, so a stored 300 (0x012C) or 1000 (0x03E8) keeps its value.
        sectionContentInsulationL60.IMDMaxCf = SetIMDMaxCf(u16arr_read2[2]);

        sectionContentInsulationL60.IMDFiltering = (IMDFiltering)(byte)u16arr_read2[3];
        sectionContentInsulationL60.InjectionMode = (IMDLCIMode)(byte)u16arr_read3[0];
        sectionContentInsulationL60.IMDPeriodMode = (IMDLCIMode)(byte)u16arr_read3[1];
        // The period value also keeps only the low byte: a register holding 0x0105 gives 5.
        sectionContentInsulationL60.IMDPeriodValue = (byte)u16arr_read3[2];
        sectionContentInsulationL60.IMDInputCommand = (Inputs)(byte)u16arr_read3[3];
        sectionContentInsulationL60.IMDOutputReport = (Outputs)(byte)u16arr_read3[4];
        // These three casts skip the byte step, so the full 16-bit register reaches the enum, and
        // 0x0102 stays 258.
        sectionContentInsulationL60.LCIInjectionPeriod = (LCIInjectionPeriod)u16arr_read3[5];
        sectionContentInsulationL60.LCIInputCommand = (Inputs)u16arr_read3[6];
        sectionContentInsulationL60.LCIOutputReport = (Outputs)u16arr_read3[7];
        sectionContentInsulationL60.ManualTestRelayState = (ManualTestRelayState)(byte)u16arr_read4[0];
        sectionContentInsulationL60.ManualTestInput = (Inputs)(byte)u16arr_read4[1];
        sectionContentInsulationL60.LCICartographyActivation = (LCICartographyActivation)(byte)u16arr_read5[0];
        sectionContentInsulationL60.LCICartographyPeriodValue = (byte)u16arr_read5[1];
        sectionContentInsulationL60.MtxCoeff = (byte)u16arr_read6[0];
        sectionContentInsulationL60.GoertzelCoeff = (byte)u16arr_read6[1];
        sectionContentInsulationL60.IMDNoise = (IMDNoise)(byte)u16arr_read6[2];
        sectionContentInsulationL60.IMDHRGNetwork = (HRGNetworkStatus)(byte)u16arr_read7[0];
        // The resistance spans words 1 and 2 of the IMD-specific block, which TwoWordsModBusValue
        // combines into a double; the write path truncates it to int before splitting it back into
        // two words.
        TwoWordsModBusValue twoWordValue = new TwoWordsModBusValue(u16arr_read7[1], u16arr_read7[2]);
        sectionContentInsulationL60.IMDHRGNetworkResistance = twoWordValue.DoubleValue;

        // On success the result carries this.ServiceValue, the same object that was just filled.
        cmd_res = new CmdResultOK(s_dev_name, base.Cfg.ServiceName, this.ServiceValue);
      }
      else
      {
        cmd_res = new CmdResult(s_dev_name, base.Cfg.ServiceName, -4, String.Format("Unable to read the data"));
      }

      return cmd_res;
    }

    /// <summary>
    /// Maps the raw max-capacitance register to the enum. Only 150, 300 and 1000 have their own
    /// case, so 10 and any other number, such as 500 or 0, give VALUE_10_NF.
    /// </summary>
    private IMDMaxCf SetIMDMaxCf(int cfMax)
    {
      IMDMaxCf cf;
      switch (cfMax)
      {
        case 150:
          cf = IMDMaxCf.VALUE_150_NF;
          break;
        case 300:
          cf = IMDMaxCf.VALUE_300_NF;
          break;
        case 1000:
          cf = IMDMaxCf.VALUE_1000_NF;
          break;
        default: // also 10
          cf = IMDMaxCf.VALUE_10_NF;
          break;
      }

      return cf;
    }

    /// <summary>
    /// This is the inverse of SetIMDMaxCf and is used by the write path, so a register read as 500
    /// is written back as 10 after a read-then-write round trip.
    /// </summary>
    private int GetIMDMaxCf(IMDMaxCf cfMax)
    {
      int cf;
      switch (cfMax)
      {
        case IMDMaxCf.VALUE_150_NF:
          cf = 150;
          break;
        case IMDMaxCf.VALUE_300_NF:
          cf = 300;
          break;
        case IMDMaxCf.VALUE_1000_NF:
          cf = 1000;
          break;
        default: // also 10
          cf = 10;
          break;
      }

      return cf;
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
      CSectionContentInsulationL60 sectionContentInsulationL60 = value as CSectionContentInsulationL60;

      // A value of another type skips the unlock and all writes and returns E_VALUE_FORMAT. If
      // UnlockRegister fails or returns null, its own result is returned and nothing is written.
      if (sectionContentInsulationL60 != null)
      {
        // Unlock service
        cmd_res = UnlockRegister(s_dev_name, service, value, protocol);
        // first register of Insulation configuration
        if ((cmd_res != null) && cmd_res.Success)
        {
            // Buffers are sized from the configured lengths and start zeroed. Only the indices set
            // below carry data, so extra words in a longer block are written as 0, and a length
            // shorter than the highest index used, such as an injection length below 8, makes the
            // assignment throw.
            UInt16[] u16arr_write1 = new UInt16[m_Length];

            UInt16[] u16arr_write2 = new UInt16[m_Adv_Length];

            UInt16[] u16arr_write3 = new UInt16[m_Inj_Length];

            UInt16[] u16arr_write4 = new UInt16[m_ManTest_Length];

            UInt16[] u16arr_write5 = new UInt16[m_Carto_Length];

            UInt16[] u16arr_write6 = new UInt16[m_Expert_Length];

            UInt16[] u16arr_write7 = new UInt16[m_IMDSpecific_Length];


            // The profile block carries data only in word 0, so the base block must be at least
            // one word long.
            u16arr_write1[0] = (UInt16)sectionContentInsulationL60.Profile;

            cmd_res = protocolModBus.Write(s_dev_name, modBusMeterServiceCfg, m_Address, u16arr_write1);
            if ((cmd_res != null) && cmd_res.Success)
            {
              // A failed SaveRegister returns at once, so later blocks are not sent.
              cmd_res = SaveRegister(s_dev_name, modBusMeterServiceCfg, value, protocol);
              if ((cmd_res == null) || !cmd_res.Success) return cmd_res;
            }
            else
            {
              // A failed or null block write is reported as E_VALUE_FORMAT instead of the
              // protocol's own result, and the blocks written before it stay written and saved.
              return new CmdResult(s_dev_name, modBusMeterServiceCfg.ServiceName, (int)BackResultParam.E_VALUE_FORMAT);
            }    

            // Insulation advanced register
            u16arr_write2[0] = (UInt16)sectionContentInsulationL60.IMDInjectionVoltage;
            u16arr_write2[1] = (UInt16)sectionContentInsulationL60.LCICurrentLimitation;
            // The enum is turned back into 10, 150, 300 or 1000 before the cast, so the device
            // receives the same numeric form that SetIMDMaxCf reads.
            u16arr_write2[2] = (UInt16)GetIMDMaxCf(sectionContentInsulationL60.IMDMaxCf);
            u16arr_write2[3] = (UInt16)sectionContentInsulationL60.IMDFiltering;

            cmd_res = protocolModBus.Write(s_dev_name, modBusMeterServiceCfg, m_Adv_Address, u16arr_write2);
            if ((cmd_res != null) && cmd_res.Success)
            {
              cmd_res = SaveRegister(s_dev_name, modBusMeterServiceCfg, value, protocol);
              if ((cmd_res == null) || !cmd_res.Success) return cmd_res;
            }
            else
            {
              return new CmdResult(s_dev_name, modBusMeterServiceCfg.ServiceName, (int)BackResultParam.E_VALUE_FORMAT);
            }     

            // Insulation injection register
            u16arr_write3[0] = (UInt16)sectionContentInsulationL60.InjectionMode;
            u16arr_write3[1] = (UInt16)sectionContentInsulationL60.IMDPeriodMode;
            u16arr_write3[2] = (UInt16)sectionContentInsulationL60.IMDPeriodValue;
            u16arr_write3[3] = (UInt16)sectionContentInsulationL60.IMDInputCommand;
            u16arr_write3[4] = (UInt16)sectionContentInsulationL60.IMDOutputReport;
            // These three enums are cast straight to UInt16, matching the full-register reads of
            // the same fields.
            u16arr_write3[5] = (UInt16)sectionContentInsulationL60.LCIInjectionPeriod;
            u16arr_write3[6] = (UInt16)sectionContentInsulationL60.LCIInputCommand;
            u16arr_write3[7] = (UInt16)sectionContentInsulationL60.LCIOutputReport;

            cmd_res = protocolModBus.Write(s_dev_name, modBusMeterServiceCfg, m_Inj_Address, u16arr_write3);
            if ((cmd_res != null) && cmd_res.Success)
            {
              cmd_res = SaveRegister(s_dev_name, modBusMeterServiceCfg, value, protocol);
              if ((cmd_res == null) || !cmd_res.Success) return cmd_res;
            }
            else
            {
              return new CmdResult(s_dev_name, modBusMeterServiceCfg.ServiceName, (int)BackResultParam.E_VALUE_FORMAT);
            }   

            // Insulation manual test register
            u16arr_write4[0] = (UInt16)sectionContentInsulationL60.ManualTestRelayState;
            u16arr_write4[1] = (UInt16)sectionContentInsulationL60.ManualTestInput;

            cmd_res = protocolModBus.Write(s_dev_name, modBusMeterServiceCfg, m_ManTest_Address, u16arr_write4);
            if ((cmd_res != null) && cmd_res.Success)
            {
              cmd_res = SaveRegister(s_dev_name, modBusMeterServiceCfg, value, protocol);
              if ((cmd_res == null) || !cmd_res.Success) return cmd_res;
            }
            else
            {
              return new CmdResult(s_dev_name, modBusMeterServiceCfg.ServiceName, (int)BackResultParam.E_VALUE_FORMAT);
            }    

            // Insulation cartography register
            u16arr_write5[0] = (UInt16)sectionContentInsulationL60.LCICartographyActivation;
            u16arr_write5[1] = (UInt16)sectionContentInsulationL60.LCICartographyPeriodValue;

            cmd_res = protocolModBus.Write(s_dev_name, modBusMeterServiceCfg, m_Carto_Address, u16arr_write5);
            if ((cmd_res != null) && cmd_res.Success)
            {
              cmd_res = SaveRegister(s_dev_name, modBusMeterServiceCfg, value, protocol);
              if ((cmd_res == null) || !cmd_res.Success) return cmd_res;
            }
            else
            {
              return new CmdResult(s_dev_name, modBusMeterServiceCfg.ServiceName, (int)BackResultParam.E_VALUE_FORMAT);
            }   

            // Insulation expert register
            u16arr_write6[0] = (UInt16)sectionContentInsulationL60.MtxCoeff;
            u16arr_write6[1] = (UInt16)sectionContentInsulationL60.GoertzelCoeff;
            u16arr_write6[2] = (UInt16)sectionContentInsulationL60.IMDNoise;
            
            cmd_res = protocolModBus.Write(s_dev_name, modBusMeterServiceCfg, m_Expert_Address, u16arr_write6);
            if ((cmd_res != null) && cmd_res.Success)
            {
              cmd_res = SaveRegister(s_dev_name, modBusMeterServiceCfg, value, protocol);
              if ((cmd_res == null) || !cmd_res.Success) return cmd_res;
            }
            else
            {
              return new CmdResult(s_dev_name, modBusMeterServiceCfg.ServiceName, (int)BackResultParam.E_VALUE_FORMAT);
            }   

            // Insulation IMD register
            u16arr_write7[0] = (UInt16)sectionContentInsulationL60.IMDHRGNetwork;

            // The int cast truncates the resistance toward zero, so 1234.9 becomes 1234, and the
            // helper's two words then fill indices 1 and 2.
            UInt16[] u16ArrResWords = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue((int)sectionContentInsulationL60.IMDHRGNetworkResistance);
            u16arr_write7[1] = u16ArrResWords[0];
            u16arr_write7[2] = u16ArrResWords[1]; 

            cmd_res = protocolModBus.Write(s_dev_name, modBusMeterServiceCfg, m_IMDSpecific_Address, u16arr_write7);
            if ((cmd_res != null) && cmd_res.Success)
            {
              // The last block's SaveRegister result, success or failure, becomes the method's
              // result.
              cmd_res = SaveRegister(s_dev_name, modBusMeterServiceCfg, value, protocol);
            }
            else
            {
              return new CmdResult(s_dev_name, modBusMeterServiceCfg.ServiceName, (int)BackResultParam.E_VALUE_FORMAT);
            }   
          }
      }
      else
      {
        cmd_res = new CmdResult(s_dev_name, modBusMeterServiceCfg.ServiceName, (int)BackResultParam.E_VALUE_FORMAT);
      }
      return cmd_res;
    }
  }
}
