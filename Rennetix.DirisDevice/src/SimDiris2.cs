/*
 * Maps meter settings between Modbus holding registers and service section objects for several
 * Countis-style variants. Each class reads m_Length words from m_Address through ProtocolModBus
 * and turns raw words into enum values with switch tables. On write it converts the enums back to
 * words and writes them at the same address. The two measurement classes call SaveRegister only
 * after a successful write. The Countis class also builds the list of selectable integration
 * periods, offering the 0.2-minute option only when the device's raw JBUS version is below a
 * threshold taken from XML. The A14 subclass overrides the tables to drop the 120 word. E53 uses
 * its own small codes for AvgMaxPQS, and E03E04 maps address, baud rate and parity across three
 * words.
 */
using log4net;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Constructs DirisValueMeasurementConfigurationCountis from provided xml element.
    /// </summary>
    public class DirisValueMeasurementConfigurationCountis : DirisValueCountisConfiguration
    {
        /// <summary>
        /// Prefix joined to an IntegrationPeriod name to form each option's string id, for example
        /// "IntegrationPeriod_Integration_Period_12s".
        /// </summary>
        protected const string IntegrationPeriodStr = "IntegrationPeriod_";

        /// <summary>
        /// Name of the XML attribute that supplies the JBUS version threshold for the 0.2-minute
        /// option.
        /// </summary>
        private const string XML_ATTR_INTEGRATION_PERIOD_JBUS_VERSION = "IntegrationPeriodJBusVersion";
        /// <summary>
        /// Stays 0 when the attribute is absent or unparsable. With 0, the 0.2-minute option is
        /// offered only if the raw version value read is negative.
        /// </summary>
        private ushort m_IntegrationPeriodJBusVersion;

        /// <summary>
        /// Constructs DirisValueMeasurementConfigurationCountis from provided xml element.
        /// </summary>
        /// <param name="xml_node_param">Xml element.</param>
        public DirisValueMeasurementConfigurationCountis(XElement xml_node_param) : base(xml_node_param)
        {
            // A null node is allowed; the threshold then keeps its default of 0.
            if (xml_node_param != null)
            {
                XElement xml_node_cfg = xml_node_param;
                if (xml_node_cfg != null)
                {
                    XAttribute xml_jbus_version = xml_node_cfg.Attribute(XML_ATTR_INTEGRATION_PERIOD_JBUS_VERSION);
                    if (xml_jbus_version != null)
                    {
                        // TryParse sets the field to 0 on failure, so text such as "abc" or
                        // "70000" (beyond the ushort range) leaves it at 0 with no error.
                        ushort.TryParse(xml_jbus_version.Value, out m_IntegrationPeriodJBusVersion);
                    }
                }
            }

            // These run after the base constructor, so they set the protocol and service value
            // types this instance works with.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentMeasurementCountis();
        }

        /// <summary>
        /// Update the value of service element according to protocol value.
        /// Nothing to be done.
        /// </summary>
        /// <param name="cacheParam">cacheParam.</param>
        protected override void UpdateServiceValue(object cacheParam = null){}

        /// <summary>
        /// Updates service value.
        /// </summary>
        /// <param name="s_dev_name">Device name.</param>
        /// <param name="param">Update parameters.</param>
        /// <returns>ICmdResult.</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name,object param)
        {
            ICmdResult command_res = null;
            ProtocolModBus.ProtocolModBus protocol = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentMeasurementCountis value = this.m_serviceValue as CSectionContentMeasurementCountis;

            // Only the first word returned is used; it holds the integration period register.
            ushort[] wordarr=protocol.ReadOperation(m_Address, m_Length);

            // A null array means the read failed. The service value is then left as it was, and a
            // READ_FAILED result is returned.
            if (wordarr != null)
            {
                // For example, word 900 becomes Integration_Period_15min, and an unlisted word
                // such as 45 becomes the 5-minute default.
                value.SynchronizationPeriodP10 = GetSuitableSynchronizationPeriodP10(wordarr[0]);
                // The option list is rebuilt on each read because it depends on the JBUS version
                // reported for the device.
                value.AvailableSynchronizationPeriodP10 = GetAvailableIntegrationPeriod();
                // The result carries the same service object, which is updated in place above.
                command_res = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue); 
            }
            else
            {
                command_res = new CmdResult(s_dev_name, Cfg.ServiceName, (int)RennetixErrors.READ_FAILED, string.Format("Unable to read the data"));
            }

            return command_res;
        }

        /// <summary>
        /// Returns the available integration period values for this device.
        /// </summary>
        protected virtual IList<EnumValue> GetAvailableIntegrationPeriod()
        {
            // Raw JBUS version obtained through the shared utility from the service configuration
            // and protocol, then compared with the XML threshold below.
            double rawValueOfJBUSVer = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(Cfg, Protocol);
            CSectionContentMeasurementCountis vsc = new CSectionContentMeasurementCountis();

            vsc.AvailableSynchronizationPeriodP10 = new List<EnumValue>();
            // The Value numbers here (2 to 10) are not the register words that
            // GetSuitableValueforEnum writes. For example, the 5-minute entry carries 4 here but
            // is written as 300.
            vsc.AvailableSynchronizationPeriodP10.Add(new EnumValue { Value = 2, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.Integration_Period_12s.ToString() });

            // Example: threshold 200 from XML. A raw version of 150 adds the 0.2-minute entry
            // (Value 3), giving nine options. A raw version of 250 skips it, leaving eight.
            if (rawValueOfJBUSVer < m_IntegrationPeriodJBusVersion)
                vsc.AvailableSynchronizationPeriodP10.Add(new EnumValue { Value = 3, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.Integration_Period_0_2min.ToString() });

            vsc.AvailableSynchronizationPeriodP10.Add(new EnumValue { Value = 4, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.Integration_Period_5min.ToString() });
            vsc.AvailableSynchronizationPeriodP10.Add(new EnumValue { Value = 5, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.Integration_Period_8min.ToString() });
            vsc.AvailableSynchronizationPeriodP10.Add(new EnumValue { Value = 6, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.Integration_Period_10min.ToString() });
            vsc.AvailableSynchronizationPeriodP10.Add(new EnumValue { Value = 7, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.Integration_Period_15min.ToString() });
            vsc.AvailableSynchronizationPeriodP10.Add(new EnumValue { Value = 8, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.Integration_Period_20min.ToString() });
            vsc.AvailableSynchronizationPeriodP10.Add(new EnumValue { Value = 9, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.Integration_Period_30min.ToString() });
            vsc.AvailableSynchronizationPeriodP10.Add(new EnumValue { Value = 10, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.Integration_Period_60min.ToString() });

            // Only the list is returned; the temporary CSectionContentMeasurementCountis serves
            // just to hold it.
            return vsc.AvailableSynchronizationPeriodP10;
        }

        
        /// <summary>
        /// Gets the Synchronization Period of the device according to the given value of register .
        /// </summary>
        /// <param name="regval">regval.</param>
        public virtual IntegrationPeriod GetSuitableSynchronizationPeriodP10(ushort regval)
        {
            // This is the fallback when the word matches no case below.
            IntegrationPeriod m_Syncvalue = IntegrationPeriod.Integration_Period_5min;
            // Word to enum: 60 to 12s, 120 to 0.2 min, 300 to 5 min, 480 to 8 min, 600 to 10 min,
            // 900 to 15 min, 1200 to 20 min, 1800 to 30 min, 3600 to 60 min.
            switch (regval)
            {
                case 60:
                    m_Syncvalue = IntegrationPeriod.Integration_Period_12s;
                    break;
                case 120:
                    m_Syncvalue = IntegrationPeriod.Integration_Period_0_2min;
                    break;
                case 300:
                    m_Syncvalue = IntegrationPeriod.Integration_Period_5min;
                    break;
                case 480:
                    m_Syncvalue = IntegrationPeriod.Integration_Period_8min;
                    break;
                case 600:
                    m_Syncvalue = IntegrationPeriod.Integration_Period_10min;
                    break;
                case 900:
                    m_Syncvalue = IntegrationPeriod.Integration_Period_15min;
                    break;
                case 1200:
                    m_Syncvalue = IntegrationPeriod.Integration_Period_20min;
                    break;
                case 1800:
                    m_Syncvalue = IntegrationPeriod.Integration_Period_30min;
                    break;
                case 3600:
                    m_Syncvalue = IntegrationPeriod.Integration_Period_60min;
                    break;
                default:
                    break;
            }
            return m_Syncvalue;
        }

        /// <summary>
        /// Forces writes service value.
        /// </summary>
        /// <param name="s_dev_name">Device name.</param>
        /// <param name="service">Service configuration.</param>
        /// <param name="value">Value to be written.</param>
        /// <param name="protocol">Protocol instance.</param>
        /// <returns>ICmdResult.</returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            // Write path: convert the chosen period to one register word, write it at m_Address,
            // and call SaveRegister only if the device accepted it.
            ICmdResult command_res = null;
            ProtocolModBus.ProtocolModBus arProt = protocol as ProtocolModBus.ProtocolModBus;
            ProtocolModBus.ServiceModBusCfg servCfg = service as ProtocolModBus.ServiceModBusCfg;
            CSectionContentMeasurementCountis valContentCountis = value as CSectionContentMeasurementCountis;
            if (valContentCountis != null)
            {
                ushort[] regvals = new ushort[1];
                // Virtual call, so the A14 subclass's table is used for A14 instances.
                regvals[0] = GetSuitableValueforEnum(valContentCountis.SynchronizationPeriodP10);
                command_res = arProt.Write(s_dev_name, servCfg, this.m_Address, regvals);
                // A null or failed write result is returned as is, and SaveRegister is skipped.
                if ((command_res != null) && (command_res.Success))
                {
                    // The SaveRegister result replaces the write result as the value returned to
                    // the caller.
                    command_res = SaveRegister(s_dev_name, service, value, protocol);
                }
            }
            else
            {
                // A value of the wrong type writes nothing and yields INTERNAL_ERROR.
                command_res = new CmdResult(s_dev_name, servCfg.ServiceName, (int)RennetixErrors.INTERNAL_ERROR);
            }
            return command_res;
        }

        /// <summary>
        /// Gets the suitable value for the integration period.
        /// </summary>
        /// <param name="integrationPeriod">Integration Period.</param>
        public virtual ushort GetSuitableValueforEnum(IntegrationPeriod integrationPeriod)
        {
            // Any enum member not listed below, such as Integration_Period_5s, yields 0.
            ushort jbus_value = 0;
            // Inverse of GetSuitableSynchronizationPeriodP10 for the nine listed periods. For
            // example, 20 min gives 1200, which reads back as 20 min.
            switch (integrationPeriod)
            {
                case IntegrationPeriod.Integration_Period_12s:
                    jbus_value = 60;
                    break;
                case IntegrationPeriod.Integration_Period_0_2min:
                    jbus_value = 120;
                    break;
                case IntegrationPeriod.Integration_Period_5min:
                    jbus_value = 300;
                    break;
                case IntegrationPeriod.Integration_Period_8min:
                    jbus_value = 480;
                    break;
                case IntegrationPeriod.Integration_Period_10min:
                    jbus_value = 600;
                    break;
                case IntegrationPeriod.Integration_Period_15min:
                    jbus_value = 900;
                    break;
                case IntegrationPeriod.Integration_Period_20min:
                    jbus_value = 1200;
                    break;
                case IntegrationPeriod.Integration_Period_30min:
                    jbus_value = 1800;
                    break;
                case IntegrationPeriod.Integration_Period_60min:
                    jbus_value = 3600;
                    break;
            }

            return jbus_value;
        }
    }
    /// <summary>
    /// Constructs DirisValueMeasurementConfigurationCountisE53 from provided xml element.
    /// </summary>
    public class DirisValueMeasurementConfigurationCountisE53 : DirisValueCountisConfiguration
    {
        /// <summary>
        /// Constructs DirisValueMeasurementConfigurationCountisE53 from provided xml element.
        /// </summary>
        /// <param name="xml_node_param">Xml element.</param>
        public DirisValueMeasurementConfigurationCountisE53(XElement xml_node_param) : base(xml_node_param)
        {
            // This class derives from DirisValueCountisConfiguration, not from the Countis
            // measurement class, so it uses its own private conversion tables.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentMeasurementCountisE53();
        }

        /// <summary>
        /// Update the value of service element according to protocol value.
        /// Nothing to be done.
        /// </summary>
        /// <param name="cacheParam">cacheParam.</param>
        protected override void UpdateServiceValue(object cacheParam = null) {}

        /// <summary>
        /// Updates service value.
        /// </summary>
        /// <param name="s_dev_name">Device name.</param>
        /// <param name="param">Update parameters.</param>
        /// <returns>ICmdResult.</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult command_res = null;
            ProtocolModBus.ProtocolModBus protocol = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentMeasurementCountisE53 value = this.m_serviceValue as CSectionContentMeasurementCountisE53;
            // Only the first returned word is used, and it fills AvgMaxPQS.
            ushort[] regVals=protocol.ReadOperation(m_Address, m_Length);

            // On a failed read, AvgMaxPQS keeps its previous value and READ_FAILED is returned.
            if (regVals != null)
            {
                // For example, word 15 gives 15 min, while an unlisted word such as 3 falls back
                // to 5 s.
                value.AvgMaxPQS = GetSuitableIntegrationPeriodForValue(regVals[0]);
                command_res = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);                
            }
            else
            {
                command_res = new CmdResult(s_dev_name, Cfg.ServiceName, (int)RennetixErrors.READ_FAILED, string.Format("Unable to read the data"));
            }
            return command_res;
        }

        /// <summary>
        /// Gets the suitable integration period value from the provided phisical register value.
        /// </summary>
        /// <param name="regval">regval.</param>
        private IntegrationPeriod GetSuitableIntegrationPeriodForValue(ushort regval)
        {
            // The 5-second period is the fallback for unlisted words.
            IntegrationPeriod m_Syncvalue = IntegrationPeriod.Integration_Period_5s;
            // These codes differ from the Countis table: 2 to 5 s, 5 to 5 min, 8, 10, 15, 20, 30
            // and 60 to the same number of minutes.
            switch (regval)
            {
                case 2:
                    m_Syncvalue = IntegrationPeriod.Integration_Period_5s;
                    break;
                case 5:
                    m_Syncvalue = IntegrationPeriod.Integration_Period_5min;
                    break;
                case 8:
                    m_Syncvalue = IntegrationPeriod.Integration_Period_8min;
                    break;
                case 10:
                    m_Syncvalue = IntegrationPeriod.Integration_Period_10min;
                    break;
                case 15:
                    m_Syncvalue = IntegrationPeriod.Integration_Period_15min;
                    break;
                case 20:
                    m_Syncvalue = IntegrationPeriod.Integration_Period_20min;
                    break;
                case 30:
                    m_Syncvalue = IntegrationPeriod.Integration_Period_30min;
                    break;
                case 60:
                    m_Syncvalue = IntegrationPeriod.Integration_Period_60min;
                    break;
                default:
                    break;
            }
            return m_Syncvalue;
        }

        /// <summary>
        /// Forces writes service value.
        /// </summary>
        /// <param name="s_dev_name">Device name.</param>
        /// <param name="service">Service configuration.</param>
        /// <param name="value">Value to be written.</param>
        /// <param name="protocol">Protocol instance.</param>
        /// <returns>ICmdResult.</returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult command_res = null;
            ProtocolModBus.ProtocolModBus arProt = protocol as ProtocolModBus.ProtocolModBus;
            ProtocolModBus.ServiceModBusCfg servCfg = service as ProtocolModBus.ServiceModBusCfg;
            CSectionContentMeasurementCountisE53 valContentCountis = value as CSectionContentMeasurementCountisE53;
            if (valContentCountis != null)
            {
                ushort[] regvals = new ushort[1];
                // Calls this class's private table, so AvgMaxPQS of 30 min is written as 30.
                regvals[0] = GetSuitableValueforEnum(valContentCountis.AvgMaxPQS);
                command_res = arProt.Write(s_dev_name, servCfg, this.m_Address, regvals);
                // As in the Countis class, SaveRegister runs only after a successful write, and
                // its result is the one returned.
                if ((command_res != null) && (command_res.Success))
                {
                    command_res = SaveRegister(s_dev_name, service, value, protocol);
                }
            }
            else
            {
                command_res = new CmdResult(s_dev_name, servCfg.ServiceName, (int)RennetixErrors.INTERNAL_ERROR);
            }
            return command_res;
        }

        /// <summary>
        /// returns the suitable integretionPeriod as per the JBus value.
        /// </summary>
        /// <param name="intprd">integrationPeriod value</param>
        /// <return>ushort value</return>
        private ushort GetSuitableValueforEnum(IntegrationPeriod intprd)
        {
            // Any enum member not listed, such as Integration_Period_12s, yields 0.
            ushort value = 0;
            // Inverse of GetSuitableIntegrationPeriodForValue for its eight periods, so a write
            // followed by a read returns the same period.
            switch (intprd)
            {
                case IntegrationPeriod.Integration_Period_5s:
                    value = 2;
                    break;
                case IntegrationPeriod.Integration_Period_5min:
                    value = 5;
                    break;
                case IntegrationPeriod.Integration_Period_8min:
                    value = 8;
                    break;
                case IntegrationPeriod.Integration_Period_10min:
                    value = 10;
                    break;
                case IntegrationPeriod.Integration_Period_15min:
                    value = 15;
                    break;
                case IntegrationPeriod.Integration_Period_20min:
                    value = 20;
                    break;
                case IntegrationPeriod.Integration_Period_30min:
                    value = 30;
                    break;
                case IntegrationPeriod.Integration_Period_60min:
                    value = 60;
                    break;
            }
            return value;
        }



    }
    /// <summary>
    /// Constructs DirisValueModbusConfigE03E04 from provided xml element.
    /// </summary>
    public class DirisValueModbusConfigE03E04 : DirisValueCountisConfiguration
    {
        /// <summary>
        /// Constructs DirisValueModbusConfigE03E04 from provided xml element.
        /// </summary>       
        public DirisValueModbusConfigE03E04(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentModbusConfigE03E04();
        }

        /// <summary>
        /// Update the value of service element according to protocol value.
        /// Nothing to be done.
        /// </summary>
        /// <param name="cacheParam">cacheParam.</param>
        protected override void UpdateServiceValue(object cacheParam = null) { }

        /// <summary>
        /// Updates service value.
        /// </summary>
        /// <param name="s_dev_name">Device name.</param>
        /// <param name="param">Update parameters.</param>
        /// <returns>ICmdResult.</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult command_res = null;
            ProtocolModBus.ProtocolModBus protocol = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentModbusConfigE03E04 value = this.m_serviceValue as CSectionContentModbusConfigE03E04;
            // Reads m_Length words from m_Address. The first three are used, in order: device
            // address, baud rate code and parity code.
            ushort[] regVals = protocol.ReadOperation(m_Address, m_Length);

            if (regVals != null)
            {
                // The cast keeps the low 8 bits of the word, so 0x0105 becomes 5.
                value.DeviceAddress = (byte)regVals[0];
                value.BaudRate = getBaudRate(regVals[1]);
                value.Parity = getParity(regVals[2]);

                command_res = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                command_res = new CmdResult(s_dev_name, Cfg.ServiceName, (int)RennetixErrors.READ_FAILED, string.Format("Unable to read the data"));
            }
            return command_res;
        }

        /// <summary>
        /// Forces writes service value.
        /// </summary>
        /// <param name="s_dev_name">Device name.</param>
        /// <param name="service">Service configuration.</param>
        /// <param name="value">Value to be written.</param>
        /// <param name="protocol">Protocol instance.</param>
        /// <returns>ICmdResult.</returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult command_res = null;
            ProtocolModBus.ProtocolModBus arProt = protocol as ProtocolModBus.ProtocolModBus;
            ProtocolModBus.ServiceModBusCfg servCfg = service as ProtocolModBus.ServiceModBusCfg;
            CSectionContentModbusConfigE03E04 valContentCountis = value as CSectionContentModbusConfigE03E04;
            if (valContentCountis != null)
            {
                // The three words are written in the same order they are read. Unlike the
                // measurement classes, this class calls no SaveRegister after the write.
                ushort[] regvals = new ushort[3];
                // The byte address widens to a ushort with no change in value.
                regvals[0] = valContentCountis.DeviceAddress;
                regvals[1] = setBaudRate(valContentCountis.BaudRate);
                regvals[2] = setParity(valContentCountis.Parity);
                command_res = arProt.Write(s_dev_name, servCfg, this.m_Address, regvals);
            }
            else
            {
                command_res = new CmdResult(s_dev_name, servCfg.ServiceName, (int)RennetixErrors.INTERNAL_ERROR);
            }
            return command_res;
        }

        /// <summary>
        /// Gets the suitable BaudRate from the regVal recieved from the Device.
        /// </summary>
        /// <param name="val">regvalue</param>        
        /// <returns>returns the Baudrate</returns>
        private BaudRate getBaudRate(ushort val)
        {
            // An unlisted code such as 7 is reported as 1200.
            BaudRate loc_val = BaudRate.rate_1200;
            // Codes 0 to 5 map to 1200, 2400, 4800, 9600, 19200 and 38400 baud, each step doubling
            // the rate.
            switch (val)
            {
                case 0:
                    loc_val = BaudRate.rate_1200;
                    break;
                case 1:
                    loc_val = BaudRate.rate_2400;
                    break;
                case 2:
                    loc_val = BaudRate.rate_4800;
                    break;
                case 3:
                    loc_val = BaudRate.rate_9600;
                    break;
                case 4:
                    loc_val = BaudRate.rate_19200;
                    break;
                case 5:
                    loc_val = BaudRate.rate_38400;
                    break;
                default:
                    break;

            }
            return loc_val;
        }

        /// <summary>
        /// Returns the corrosponding parity based on the regval recieved from the device.
        /// </summary>
        /// <param name="val">regvalue</param>
        /// <returns>returns the corrosponding parity</returns>
        private ModbusParity getParity(ushort val)
        {
            // An unlisted code such as 3 is reported as EVEN.
            ModbusParity loc_val = ModbusParity.EVEN;
            // Code 0 is EVEN, 1 is ODD and 2 is NONE; setParity applies the reverse mapping.
            switch (val)
            {
                case 0:
                    loc_val = ModbusParity.EVEN;
                    break;
                case 1:
                    loc_val = ModbusParity.ODD;
                    break;
                case 2:
                    loc_val = ModbusParity.NONE;
                    break;
                default:
                    break;
            }
            return loc_val;
        }

        /// <summary>
        /// Returns the corrosponding BaudRate based on the enum input.
        /// </summary>
        /// <param name="val">BaudRate</param>        
        /// <returns>returns the regvalue</returns>
        private ushort setBaudRate(BaudRate val)
        {
            // An unlisted BaudRate yields 0, the same code as 1200 baud.
            ushort loc_val = 0;
            switch (val)
            {
                case BaudRate.rate_1200:
                    loc_val = 0;
                    break;
                case BaudRate.rate_2400:
                    loc_val = 1;
                    break;
                case BaudRate.rate_4800:
                    loc_val = 2;
                    break;
                case BaudRate.rate_9600:
                    loc_val = 3;
                    break;
                case BaudRate.rate_19200:
                    loc_val = 4;
                    break;
                case BaudRate.rate_38400:
                    loc_val = 5;
                    break;
                default:
                    break;
            }
            return loc_val;
        }

        /// <summary>
        /// Gets the regval corrosponding to the parity enum.
        /// </summary>
        /// <param name="val">ModbusParity.</param>
        /// <returns>regval.</returns>
        private ushort setParity(ModbusParity val)
        {
            // An unlisted parity yields 0, the same code as EVEN.
            ushort loc_val = 0;
            switch (val)
            {
                case ModbusParity.EVEN:
                    loc_val = 0;
                    break;
                case ModbusParity.ODD:
                    loc_val = 1;
                    break;
                case ModbusParity.NONE:
                    loc_val = 2;
                    break;
                default:
                    break;
            }
            return loc_val;
        }
    }

    /// <summary>
    /// Constructs DirisValueMeasurementConfigurationA14 from provided xml element.
    /// </summary>
    public class DirisValueMeasurementConfigurationA14 : DirisValueMeasurementConfigurationCountis
    {
        /// <summary>
        /// Holds the same text as the base constant and is used by this class's
        /// GetAvailableIntegrationPeriod.
        /// </summary>
        protected const string IntegrationPeriodStr = "IntegrationPeriod_";
        /// <summary>
        /// Constructs DirisValueMeasurementConfigurationA14 from provided xml element.
        /// </summary>
        /// <param name="xml_node_param">Xml element.</param>
        public DirisValueMeasurementConfigurationA14(XElement xml_node_param) : base(xml_node_param) { }


        /// <summary>
        /// Gets the Synchronization Period of the device according to the given value of register .
        /// </summary>
        /// <param name="regval">regval.</param>
        public override IntegrationPeriod GetSuitableSynchronizationPeriodP10(ushort regval)
        {
            // Same table as the base class without the 120 case, so a word of 120 falls back to 5
            // min.
            IntegrationPeriod m_Syncvalue = IntegrationPeriod.Integration_Period_5min;
            switch (regval)
            {
                case 60:
                    m_Syncvalue = IntegrationPeriod.Integration_Period_12s;
                    break;
                case 300:
                    m_Syncvalue = IntegrationPeriod.Integration_Period_5min;
                    break;
                case 480:
                    m_Syncvalue = IntegrationPeriod.Integration_Period_8min;
                    break;
                case 600:
                    m_Syncvalue = IntegrationPeriod.Integration_Period_10min;
                    break;
                case 900:
                    m_Syncvalue = IntegrationPeriod.Integration_Period_15min;
                    break;
                case 1200:
                    m_Syncvalue = IntegrationPeriod.Integration_Period_20min;
                    break;
                case 1800:
                    m_Syncvalue = IntegrationPeriod.Integration_Period_30min;
                    break;
                case 3600:
                    m_Syncvalue = IntegrationPeriod.Integration_Period_60min;
                    break;
                default:
                    break;
            }
            return m_Syncvalue;
        }

        /// <summary>
        /// Gets the suitable value for the integration period.
        /// </summary>
        /// <param name="integrationPeriod">Integration Period.</param>
        public override ushort GetSuitableValueforEnum(IntegrationPeriod integrationPeriod)
        {
            // Integration_Period_0_2min is not listed here and yields 0.
            ushort jbus_value = 0;
            switch (integrationPeriod)
            {
                case IntegrationPeriod.Integration_Period_12s:
                    jbus_value = 60;
                    break;
                case IntegrationPeriod.Integration_Period_5min:
                    jbus_value = 300;
                    break;
                case IntegrationPeriod.Integration_Period_8min:
                    jbus_value = 480;
                    break;
                case IntegrationPeriod.Integration_Period_10min:
                    jbus_value = 600;
                    break;
                case IntegrationPeriod.Integration_Period_15min:
                    jbus_value = 900;
                    break;
                case IntegrationPeriod.Integration_Period_20min:
                    jbus_value = 1200;
                    break;
                case IntegrationPeriod.Integration_Period_30min:
                    jbus_value = 1800;
                    break;
                case IntegrationPeriod.Integration_Period_60min:
                    jbus_value = 3600;
                    break;
            }

            return jbus_value;
        }

        /// <summary>
        /// Returns the available integration period values for this device.
        /// </summary>
        protected override IList<EnumValue> GetAvailableIntegrationPeriod()
        {
            // Unlike the base class, this list does not read the JBUS version and never includes
            // the 0.2-minute entry (Value 3), so it always has eight options.
            CSectionContentMeasurementCountis vsc = new CSectionContentMeasurementCountis();

            vsc.AvailableSynchronizationPeriodP10 = new List<EnumValue>();
            vsc.AvailableSynchronizationPeriodP10.Add(new EnumValue { Value = 2, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.Integration_Period_12s.ToString() });
            vsc.AvailableSynchronizationPeriodP10.Add(new EnumValue { Value = 4, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.Integration_Period_5min.ToString() });
            vsc.AvailableSynchronizationPeriodP10.Add(new EnumValue { Value = 5, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.Integration_Period_8min.ToString() });
            vsc.AvailableSynchronizationPeriodP10.Add(new EnumValue { Value = 6, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.Integration_Period_10min.ToString() });
            vsc.AvailableSynchronizationPeriodP10.Add(new EnumValue { Value = 7, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.Integration_Period_15min.ToString() });
            vsc.AvailableSynchronizationPeriodP10.Add(new EnumValue { Value = 8, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.Integration_Period_20min.ToString() });
            vsc.AvailableSynchronizationPeriodP10.Add(new EnumValue { Value = 9, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.Integration_Period_30min.ToString() });
            vsc.AvailableSynchronizationPeriodP10.Add(new EnumValue { Value = 10, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.Integration_Period_60min.ToString() });

            return vsc.AvailableSynchronizationPeriodP10;
        }
    }
}
