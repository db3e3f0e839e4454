namespace Rennetix.DirisDevice
{
    using Rennetix.Driver;
    using Rennetix.Protocol;
    using Rennetix.ProtocolModBus;
    using Rennetix.Services;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// Implementation DeviceValue multi tariffs configuration for B30 and all models 
    /// </summary>
    public class DirisValueMultiTariffConfigurationB30 : DirisValueDirisMeterB30Configuration
    {
        #region CONSTANT

        /// <summary>
        /// Define Supported JBus version
        /// </summary>
        protected const string XML_ATTR_SUPPORTED_JBUS_VERSION = "SupportedJBusVersion";

        /// <summary>
        /// Xml attribute for 32 BYTE NAME LENGTH.
        /// </summary>
        protected const string XML_ATTR_32BYTE_NAME_LENGTH = "LengthName32Byte";

        /// <summary>
        /// Xml attribute for 32 BYTE NAME ADDRESS.
        /// </summary>
        protected const string XML_ATTR_32BYTE_NAME_ADDRESS = "AddressName32Byte";

        #endregion

        #region ATTRIBUTE

        /// <summary>
        /// Define Supported JBusVersion 
        /// </summary>
        protected ushort m_SupportedJbusVersion;

        /// <summary>
        /// Xml attribute for 32 BYTE NAME LENGTH.
        /// </summary>
        protected ushort m_Length32Byte;
        /// <summary>
        /// Xml attribute for 32 BYTE NAME ADDRESS.
        /// </summary>
        protected ushort m_Address32Byte;

        /// <summary>
        /// Define tariff source
        /// </summary>
        protected const string SourceType = "TariffSource_";

        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// Construct a DirisValueMultiTariffConfigurationB30 from a XML node.
        /// </summary>
        /// <param name="xml_node_param">XML node that contains Device Value parameters.</param>
        public DirisValueMultiTariffConfigurationB30(XElement xml_node_param)
            : base(xml_node_param)
        {
            if (xml_node_param != null)
            {
                XAttribute xmlAtt = xml_node_param.Attribute(XML_ATTR_SUPPORTED_JBUS_VERSION);
                if (xmlAtt != null)
                {
                    ushort.TryParse(xmlAtt.Value, out m_SupportedJbusVersion);
                }

                xmlAtt = xml_node_param.Attribute(XML_ATTR_32BYTE_NAME_LENGTH);
                if (xmlAtt != null)
                {
                    ushort.TryParse(xmlAtt.Value, out m_Length32Byte);
                }
                xmlAtt = xml_node_param.Attribute(XML_ATTR_32BYTE_NAME_ADDRESS);
                if (xmlAtt != null)
                {
                    ushort.TryParse(xmlAtt.Value, out m_Address32Byte);
                }
            }

            this.m_protoValue = new ModBusValueList();
            this.m_serviceValue = new CSectionContentMultiTariff();
        }
        #endregion

        #region REDEFINED METHODS
        /// <summary>
        /// Update Value
        /// </summary>
        /// <param name="cacheParam">Service Cache Parameter.</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }
        /// <summary>
        /// Check The Availablity Of This Service.
        /// </summary> 
        /// <param name="serviceCfg">The service Configuration Reference</param>
        /// <param name="protocol">The Communication Protocol 
        /// reference used for communication with physical device</param>
        /// <returns>True/False</returns>
        public override bool CheckTheAvailablityOfThisService(ServiceCfg serviceCfg, Protocol protocol)
        {
            // Availability depends on the device JBUS version compared with SupportedJBusVersion.
            // The arguments passed in are not used.
            return DirisValueCommonUtilityFunctions.CheckTheAvailablityByJBusVersion(this.Cfg, this.Protocol, this.m_SupportedJbusVersion);
        }

        /// <summary>
        /// Read Service Value from the device by forcing reading
        /// Network value will be refreshed, and data will be returned by param
        /// The returned value can be used by calling method for data decryption
        /// </summary>
        /// <param name="s_dev_name">Device name</param>
        /// <param name="param">parameter passed to inner codes</param>
        /// <returns>Return ICmdResult</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            ushort[] regsValue;

            ProtocolModBus p = this.Protocol as ProtocolModBus;
            CSectionContentMultiTariff tariffValue = this.m_serviceValue as CSectionContentMultiTariff;
            tariffValue.Tariffs = new List<CCfgTariff>();
            List<string> names = new List<string>();

            if (CheckTheAvailablityOfThisService(this.Cfg, this.Protocol))
            {

                // Subclasses can turn off tariff names. When names are off, the eight name reads
                // are skipped.
                tariffValue.IsNameSupported = this.GetIsNameSupported();

                if (tariffValue.IsNameSupported == true)
                {
                    ushort startAddress = m_Address32Byte;

                    // The eight tariff names sit in blocks of 16 registers in a row, starting at
                    // AddressName32Byte. A single failed read aborts the whole read.
                    for (int numTariff = 0; numTariff < 8; numTariff++)
                    {
                        regsValue = p.ReadOperation(startAddress, m_Length32Byte);

                        if (regsValue != null)
                        {
                            string tariffName = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(regsValue);
                            names.Add(tariffName);
                            startAddress += 16;
                        }
                        else
                        {
                            result = new CmdResult(s_dev_name, Cfg.ServiceName, ErrorCode.PROTOCOL_READ_VALUE_ERROR, string.Format("Unable to read the data"));
                            return result;
                        }
                    }
                }

                // The main block holds the tariff count in word 0 and the tariff source in word 1.
                // The time slots follow in the words after that.
                regsValue = p.ReadOperation(this.m_Address, this.m_Length);
                if (regsValue != null)
                {
                    tariffValue.Count = regsValue[0];
                    tariffValue.AvailableSources = AssignAvailableTariffSources();
                    tariffValue.Source = CommonConfigEnum.GetTariffSource(regsValue[1]);

                    for (int i = 0; i < 8; i++)
                    {
                        CCfgTariff tariff = new CCfgTariff();
                        // Tariffs are enabled by position. For example, a count of 3 enables
                        // tariffs 1 to 3, and the other five are disabled.
                        tariff.IsEnabled = (tariffValue.Count > i) ? true : false;

                        if (tariffValue.IsNameSupported == true)
                            tariff.Name = names[i];

                        tariffValue.Tariffs.Add(tariff);
                    }

                    tariffValue.TariffTimeSlots = this.GetTariffTimeSlots(regsValue);

                    result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                }
                else
                {
                    result = new CmdResult(s_dev_name, Cfg.ServiceName, ErrorCode.PROTOCOL_READ_VALUE_ERROR, string.Format("Unable to read the data"));
                }
            }
            else
            {
                result = new CmdResult(s_dev_name, Cfg.ServiceName, ErrorCode.PROTOCOL_READ_VALUE_ERROR, string.Format("Unable to read the data"));
            }

            return result;
        }

        /// <summary>
        /// Assign Available Tariff Sources
        /// </summary>
        /// <returns>List of EnumValue</returns>
        protected virtual IList<EnumValue> AssignAvailableTariffSources()
        {
            IList<EnumValue> avaialbeSources = new List<EnumValue>();

            // These numeric values are written as they are by SetTariffSource, so their order must
            // match the device codes.
            avaialbeSources.Add(new EnumValue() { Value = 0, EnumStringId = SourceType + TariffSource.None.ToString() });
            avaialbeSources.Add(new EnumValue() { Value = 1, EnumStringId = SourceType + TariffSource.Comm.ToString() });
            avaialbeSources.Add(new EnumValue() { Value = 2, EnumStringId = SourceType + TariffSource.CalendarAndDigitalInput.ToString() });

            return avaialbeSources;
        }

        /// <summary>
        /// Gets Is Name Supported
        /// </summary>
        /// <returns>true/false</returns>
        protected virtual bool GetIsNameSupported()
        {
            return true;
        }

        /// <summary>
        /// Gets a list of Tariff Time Slots
        /// </summary>
        /// <param name="regs">Registers to use to build tariff time slot list.</param>
        /// <returns>List of CCfgTariffTimeSlot</returns>
        protected virtual IList<CCfgTariffTimeSlot> GetTariffTimeSlots(ushort[] regs)
        {
            // The base model has no time slots. Subclasses that read slots from the registers
            // override this.
            return new List<CCfgTariffTimeSlot>();
        }

        #region Write Service

        /// <summary>
        /// Write Service Value from the device by forcing writing:
        /// Network value will be returned from the device after writing,
        /// this value should parsed to verify whether value writing is successful
        /// </summary>
        /// <param name="s_dev_name">Device name</param>
        /// <param name="service">The value to be write</param>
        /// <param name="value">The value to be write</param>
        /// <param name="protocol">The value to be write</param>
        /// <returns>Return ICmdResult</returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol protocol)
        {
            ICmdResult res = null;
            ushort[] writeValues;
            ProtocolModBus p = protocol as ProtocolModBus;
            ServiceModBusCfg cfg = service as ServiceModBusCfg;
            CSectionContentMultiTariff list = value as CSectionContentMultiTariff;

            if (list != null)
            {
                if (CheckTheAvailablityOfThisService(Cfg, Protocol))
                {
                    // The registers are unlocked before the name and configuration writes.
                    res = UnlockRegister(s_dev_name, service, value, protocol);

                    if (list.IsNameSupported == true)
                    {
                        ushort address32byte = this.m_Address32Byte;
                        for (int i = 0; i < 8; i++)
                        {
                            address32byte = (ushort)(this.m_Address32Byte + (i * 16));
                            ushort[] writeValuesName = new ushort[16];
                            // Each name is converted to 16 reversed-word registers. The list must
                            // contain at least eight tariffs.
                            ushort[] regsName = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(list.Tariffs[i].Name, 16);
                            for (int j = 0; j < 16; j++)
                            {
                                writeValuesName[j] = regsName[j];
                            }
                            res = p.Write(s_dev_name, cfg, address32byte, writeValuesName);
                        }
                    }

                    // The block is sized from m_Length. Word 0 holds the count and word 1 the
                    // source, and SetTariffTimeSlots fills the rest.
                    writeValues = new ushort[this.m_Length];
                    writeValues[0] = (ushort)list.Count;
                    writeValues[1] = CommonConfigEnum.SetTariffSource(list.Source);
                    this.SetTariffTimeSlots(list.TariffTimeSlots, ref writeValues);
                    
                    res = p.Write(s_dev_name, cfg, this.m_Address, writeValues);

                    // The configuration is saved only after the main block write succeeds.
                    if(res != null && res.Success)
                        res = SaveRegister(s_dev_name, service, value, protocol);
                }
                else
                {
                    res = new CmdResult(s_dev_name, service.ServiceName, ErrorCode.PROTOCOL_WRITE_BAD_TYPE);
                }
            }
            else
            {
                res = new CmdResult(s_dev_name, service.ServiceName, ErrorCode.PROTOCOL_WRITE_BAD_TYPE);
            }

            return res;
        }

        /// <summary>
        /// Sets tariff time slots
        /// </summary>
        /// <param name="timeSlots">Tariff time slots to set.</param>
        /// <param name="writeValuesRegs">Register that contains modbus representations of tariff time slots.</param>
        protected virtual void SetTariffTimeSlots(IList<CCfgTariffTimeSlot> timeSlots, ref ushort[] writeValuesRegs)
        {
        }

        #endregion

        #endregion
    }
}
