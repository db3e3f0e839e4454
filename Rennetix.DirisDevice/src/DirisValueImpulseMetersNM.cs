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
    /// Implementation DeviceValue to read impulses meter.
    /// </summary>
    public class DirisValueImpulseMetersNM : DirisValueImpulsMeters
    {
        #region CONSTANT
        /// <summary>
        /// Xml attribute value offset.
        /// </summary>
        protected const string XML_ATTR_VALUE_OFFSET = "ValueOffset";

        /// <summary>
        /// Xml attribute number of input.
        /// </summary>
        protected const string XML_ATTR_NUMBEROF_INPUTS = "NumberofInputs";

        /// <summary>
        /// Xml attribute input offset.
        /// </summary>
        protected const string XML_ATTR_OCCURANCE_INTPUTS = "InputOffset";

        /// <summary>
        /// XML attribute number of device input.
        /// </summary>
        protected const string XML_ATTR_NUMBER_OF_DEVICE_INPUTS = "NoOfDeviceInput";

        /// <summary>
        /// XML attribute extended unit JBUS version.
        /// </summary>
        private const string XML_ATTR_EXTENDED_UNIT_JBUS_VERSION = "ExtendedUnitJBusVersion";
        #endregion

        #region ATTRIBUTES

        /// <summary>
        /// Stores the number of pulse counters per option module
        /// </summary>
        protected ushort m_NoOfDeviceInput;

        /// <summary>
        /// Stores the number of pulse counters per module
        /// </summary>
        protected ushort m_NumberofInputs;

        /// <summary>
        /// Stores the offset of pulse counters
        /// </summary>
        protected ushort m_InputOffset;

        /// <summary>
        /// Stores the minimum JBUS version to read extended unit
        /// </summary>
        private ushort m_ExtendedUnitJBusVersion;

        /// <summary>
        /// Stores the Value offset to calculate pulse counter considering the input weight.
        /// </summary>
        private ushort m_valueOffset;

        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// Construct a DirisValueImpulseMetersNM from a XML node.
        /// </summary>
        /// <param name="xml_node_param">XML node that contains Device Value parameters.</param>
        public DirisValueImpulseMetersNM(XElement xml_node_param) :
            base(xml_node_param)
        {
            if (xml_node_param != null)
            {
                XAttribute xmlAtt = xml_node_param.Attribute(XML_ATTR_NUMBER_OF_DEVICE_INPUTS);
                if (xmlAtt != null)
                {
                    // A missing or invalid attribute leaves the field at 0. For the input offset,
                    // that makes every input read the same start address.
                    ushort.TryParse(xmlAtt.Value, out m_NoOfDeviceInput);
                }

                xmlAtt = xml_node_param.Attribute(XML_ATTR_NUMBEROF_INPUTS);
                if (xmlAtt != null)
                {
                    ushort.TryParse(xmlAtt.Value, out m_NumberofInputs);
                }

                xmlAtt = xml_node_param.Attribute(XML_ATTR_VALUE_OFFSET);
                if (xmlAtt != null)
                {
                    ushort.TryParse(xmlAtt.Value, out m_valueOffset);
                }

                xmlAtt = xml_node_param.Attribute(XML_ATTR_OCCURANCE_INTPUTS);
                if (xmlAtt != null)
                {
                    ushort.TryParse(xmlAtt.Value, out m_InputOffset);
                }

                xmlAtt = xml_node_param.Attribute(XML_ATTR_EXTENDED_UNIT_JBUS_VERSION);
                if (xmlAtt != null)
                {
                    ushort.TryParse(xmlAtt.Value, out m_ExtendedUnitJBusVersion);
                }
            }

            // Fresh containers are created after the base constructor has run.
            this.m_protoValue = new ModBusValueList();
            this.m_serviceValue = new CImpulseMeters();
        }
        #endregion

        #region REDEFINED METHODS
        /// <summary>
        /// Update the value of this value.
        /// </summary>
        /// <param name="cacheParam">Service Cache Parameter.</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        /// <summary>
        /// Read Service Value from the device by forcing reading
        /// Network value will be refreshed, and data will be returned by param
        /// The returned value can be used by calling method for data decryption
        /// </summary>
        /// <param name="s_dev_name">Device name</param>
        /// <param name="param">Parameters passed to inner codes</param>
        /// <returns>Return ICmdResult</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult rep;
            ushort[] regsValue;
            bool isStopped = false;
            CImpulseMeterNM meter;
            OptionModuleType[] optionModuleArray;
            List<int> inputnumberList;

            ProtocolModBus p = this.Protocol as ProtocolModBus;
            ServiceModBusCfg cfg = Cfg as ServiceModBusCfg;
            ushort startAddress = cfg.StartAddress;
            ushort len = cfg.Len;

            CImpulseMeters impulseList = this.m_serviceValue as CImpulseMeters;
            // A new meter list is made on every read, so entries from earlier reads never build
            // up.
            impulseList.Meters = new List<CImpulseMeter>();

            optionModuleArray = this.ReadOptionModule(p);

            double jbusVersion = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(this.Cfg, this.Protocol);

            inputnumberList = DirisValueCommonUtilityFunctions.GetInputNumberList(optionModuleArray, OptionModuleType.OptionModuleTypeNone, this.m_NoOfDeviceInput, 2);
            foreach (int inputnumber in inputnumberList)
            {
                // Each input has its own block of registers. For example, with a start address of
                // 100, an input offset of 30 and input 3, the read starts at 160.
                startAddress = (ushort)(cfg.StartAddress + ((inputnumber - 1) * this.m_InputOffset));

                regsValue = p.ReadOperation(startAddress, len);

                if (regsValue != null)
                {
                    meter = new CImpulseMeterNM();
                    meter.InputNumber = inputnumber;
                    // Register 0 equals 1 when the input is enabled. Any other value means
                    // disabled.
                    meter.Enable = regsValue[0] == 1 ? true : false;

                    // Register 20 holds the unit code. The extended units depend on the device
                    // JBUS version compared with the configured minimum.
                    meter.Unit = EnumConversion.GetPulseUnit(
                        regsValue[20],
                        jbusVersion,
                        this.m_ExtendedUnitJBusVersion).ToString();

                    // Registers 21 and 22 hold the weight as hundredths. For example, a raw 150
                    // gives a weight of 1.5 per pulse.
                    double weight = GetWeightOfInput(new TwoWordsModBusValue(regsValue[21], regsValue[22]).DoubleValue);

                    meter.MeterValue = this.GetMeterValue(regsValue, weight);
                    meter.LastUpdateDate = DateTime.Now;

                    impulseList.Meters.Add(meter);
                }
                else
                {
                    // The first input that fails to read stops the loop. The whole read is then
                    // reported as an error, even if some meters were already added.
                    isStopped = true;
                    break;
                }
            }

            if (!isStopped)
            {
                rep = new CmdResultOK(s_dev_name, Cfg.ServiceName, this.ServiceValue);
                ServiceValue.LastUpdateDate = DateTime.Now;
            }
            else
            {
                rep = new CmdResult(s_dev_name, Cfg.ServiceName, ErrorCode.PROTOCOL_READ_VALUE_ERROR, string.Format("Unable to read the data"));
            }

            return rep;
        }

        /// <summary>
        /// Reads option module.
        /// </summary>
        /// <param name="protocolModBus">ProtocolModBus object.</param>
        /// <returns>An array of OptionModuleType</returns>
        protected virtual OptionModuleType[] ReadOptionModule(ProtocolModBus protocolModBus)
        {
            return DirisValueCommonUtilityFunctions.GetOptionModulesConnectedOnNM(this.Cfg, protocolModBus);
        }

        /// <summary>
        /// Gets the meter value from registers and weight
        /// </summary>
        /// <param name="regs">Contains value of meter minus 2 MSB.</param>
        /// <param name="weight">Weigth of the meter input.</param>
        /// <returns>Value as double</returns>
        private double GetMeterValue(ushort[] regs, double weight)
        {
            double value;

            // Four registers starting at m_valueOffset form a 64-bit counter, with the most
            // significant word first. The read length must cover m_valueOffset + 3.
            ushort reg3 = Convert.ToUInt16(regs[m_valueOffset]);
            ushort reg2 = Convert.ToUInt16(regs[m_valueOffset + 1]);
            ushort reg1 = Convert.ToUInt16(regs[m_valueOffset + 2]);
            ushort reg0 = Convert.ToUInt16(regs[m_valueOffset + 3]);

            ulong resultat = ((ulong)reg3 << 48) + ((ulong)reg2 << 32) + ((ulong)reg1 << 16) + reg0;

            // The pulse count is multiplied by the weight. For example, 200 pulses with a weight
            // of 1.5 gives 300.
            value = resultat * weight;

            return value;
        }

        /// <summary>
        ///  Gets the weight of a meter input.
        /// </summary>
        /// <param name="weightValue">Weight vNon value.</param>
        /// <returns>weight.</returns>
        private static double GetWeightOfInput(double weightValue)
        {
            return weightValue / 100;
        }

        #region Write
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
            ICmdResult result = null;

            ProtocolModBus p = protocol as ProtocolModBus;
            ServiceModBusCfg cfg = service as ServiceModBusCfg;

            CImpulseMeters list = value as CImpulseMeters;
            ushort[] regsValue = new ushort[1];
            if (list != null)
            {
                // The registers are unlocked before any reset is written. If unlocking fails,
                // nothing is written.
                result = DirisValueCommonUtilityFunctions.UnlockRegister(s_dev_name, service, value, protocol);
                if (result != null && result.Success)
                {
                    foreach (CImpulseMeterNM meter in list.Meters)
                    {
                        if (meter.IsReset)
                        {
                            // Each input is reset by writing its own bit, where input n sets bit
                            // n-1. For example, input 3 writes the value 4. Each reset is a
                            // separate write.
                            regsValue[0] = (ushort)(Math.Pow(2, meter.InputNumber - 1));
                            result = p.Write(s_dev_name, cfg, m_StartAddressReset, regsValue);
                        }
                    }
                }
                else
                {
                    result = new CmdResult(s_dev_name, service.ServiceName, ErrorCode.PROTOCOL_WRITE_BAD_TYPE);
                }

                if (result.Success)
                {
                    // The register save runs only when the last write succeeded.
                    result = DirisValueCommonUtilityFunctions.SaveRegister(s_dev_name, service, value, protocol);
                }

                if (result.Success)
                {
                    result = new CmdResultOK(s_dev_name, service.ServiceName, value);
                }
            }
            else
            {
                result = new CmdResult(s_dev_name, service.ServiceName, ErrorCode.PROTOCOL_WRITE_BAD_TYPE);
            }

            return result;
        }

        #endregion
        #endregion
    }
}
