/*
 * Reads and resets pulse counters, one per input, over Modbus. The constructor takes the register
 * layout from XML attributes: input count, spacing of input blocks, spacing of reset registers,
 * the start of the counter words within a block, and a unit version threshold. ReadServiceForced
 * reads one register block per input and turns it into a meter entry with its state, its unit and
 * a scaled counter from GetMeterValue. WriteServiceForced unlocks the device, writes a reset word
 * for each meter flagged for reset, saves, and reports the passed value on success.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;


namespace Rennetix.DirisDevice
{
    public class DirisValueImpulseMetersNMIO10 : DirisValueImpulsMeters
    {
        protected const string XML_ATTR_VALUE_OFFSET = "ValueOffset";
        protected const string XML_ATTR_NUMBEROF_INPUTS = "NumberofInputs";
        protected const string XML_ATTR_OCCURANCE_INTPUTS = "InputOffset";
        protected const string XML_ATTR_ADDRESS_RESET_OFFSET = "AddressResetOffset";
        private const string XML_ATTR_EXTENDED_UNIT_JBUS_VERSION = "ExtendedUnitJBusVersion";

        /// <summary>
        /// Word written to an input's reset register when its meter is flagged IsReset.
        /// </summary>
        protected const UInt16 PARTIAL_PULSE_METERS_RESET_VAL = 1;

        /// <summary>
        /// Parsed from NumberofInputs, InputOffset and AddressResetOffset in the constructor; each
        /// stays 0 when its attribute is missing or invalid.
        /// </summary>
        protected ushort m_NumberofInputs;
        protected ushort m_InputOffset;
        protected ushort m_AddressResetOffset;

        /// <summary>
        /// Passed together with the device's JBUS version to GetPulseUnit. m_valueOffset is the
        /// index in each input's register block where the four counter words begin.
        /// </summary>
        private ushort m_ExtendedUnitJBusVersion;
        private ushort m_valueOffset;

        public DirisValueImpulseMetersNMIO10(XElement xml_node_param) : base(xml_node_param)
        {
            if (xml_node_param != null)
            {
                XAttribute attr = xml_node_param.Attribute(XML_ATTR_ADDRESS_RESET_OFFSET);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_AddressResetOffset))
                    {

                    }
                }
                else
                {

                }
                attr = xml_node_param.Attribute(XML_ATTR_NUMBEROF_INPUTS);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_NumberofInputs))
                    {

                    }
                }
                else
                {

                }
                attr = xml_node_param.Attribute(XML_ATTR_VALUE_OFFSET);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_valueOffset))
                    {

                    }
                }
                else
                {

                }
                attr = xml_node_param.Attribute(XML_ATTR_OCCURANCE_INTPUTS);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_InputOffset))
                    {

                    }
                }
                else
                {

                }

                attr = xml_node_param.Attribute(XML_ATTR_EXTENDED_UNIT_JBUS_VERSION);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_ExtendedUnitJBusVersion))
                    {

                    }
                }
                else
                {

                }
            }
            else
            {

            }

            m_protoValue = new ModBusValueList();
            m_serviceValue = new CImpulseMeters();
        }

        /// <summary>
        /// Left empty because ReadServiceForced fills the service value directly.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmdResult;
            ushort[] regs;
            bool errorOccured = false;
            ProtocolModBus.ProtocolModBus protocolModBus = this.Protocol as ProtocolModBus.ProtocolModBus;
            ProtocolModBus.ServiceModBusCfg serviceModBusCfg = this.Cfg as ProtocolModBus.ServiceModBusCfg;
            UInt16 startAdress = serviceModBusCfg.StartAddress;
            UInt16 len = serviceModBusCfg.Len;

            // Get All Meters
            CImpulseMeters meters = m_serviceValue as CImpulseMeters;
            // Replaced on every read; after a failed read it holds only the inputs read before the
            // failure.
            meters.Meters = new List<CImpulseMeter>();
            Double jbusVersion = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(this.Cfg, this.Protocol);


            // With zero inputs the loop is skipped and the result is OK with an empty list.
            for (int i = 0; i < m_NumberofInputs; ++i)
            {
                // Each input's block sits InputOffset registers after the previous one:
                // StartAddress 100, InputOffset 10 and i = 2 read from 120. The UInt16 cast wraps
                // sums past 65535.
                startAdress = (UInt16)(serviceModBusCfg.StartAddress + i * m_InputOffset);
                regs = protocolModBus.ReadOperation(startAdress, len);
                if (regs != null)
                {
                    CImpulseMeterNM meter = new CImpulseMeterNM();
                    // Word 0 equal to 1 means enabled and word 3 holds the unit code; InputNumber
                    // is 1-based.
                    meter.Enable = regs[0] == 1 ? true : false;
                    meter.Unit = EnumConversion.GetPulseUnit(regs[3], jbusVersion, m_ExtendedUnitJBusVersion).ToString();
                    meter.InputNumber = i + 1;
                    meter.MeterValue = GetMeterValue(regs);
                    meter.LastUpdateDate = DateTime.Now;
                    meters.Meters.Add(meter);
                }
                else
                {
                    // The first failed read ends the loop, so later inputs are not tried.
                    errorOccured = true;
                    break;
                }

                
            }

            if (!errorOccured)
            {
                cmdResult = new CmdResultOK(s_dev_name, this.Cfg.ServiceName, this.ServiceValue);
                this.ServiceValue.LastUpdateDate = DateTime.Now;
            }
            else
            {
                cmdResult = new CmdResult(s_dev_name, this.Cfg.ServiceName, CmdResult.RES_ERROR_RECEIVED_UNEXPECTED_PDU , string.Format("Unable to read the data"));
            }

            return cmdResult;
        }

        // Get the value of meter
        private double GetMeterValue(ushort[] regs)
        {
            double value;

            // Needs regs to hold at least m_valueOffset + 4 words, or the indexing throws.
            UInt16 val1 = Convert.ToUInt16(regs[m_valueOffset]);
            UInt16 val2 = Convert.ToUInt16(regs[m_valueOffset + 1]);
            UInt16 val3 = Convert.ToUInt16(regs[m_valueOffset + 2]);
            UInt16 val4 = Convert.ToUInt16(regs[m_valueOffset + 3]);

            // The four words form one 64-bit count with the first word most significant, read as
            // signed and divided by 100. Words 0, 0, 0, 1234 give 12.34; four 0xFFFF words give
            // -1, so -0.01.
            value = (Int64)(((UInt64)val1 << 48) | ((UInt64)val2 << 32) | ((UInt64)val3 << 16) | (UInt64)val4) / 100d;

            return value;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, Rennetix.Protocol.ServiceCfg service, CValue value, Rennetix.Protocol.Protocol protocol)
        {
            ICmdResult cmdResult = null;

            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ProtocolModBus.ServiceModBusCfg serviceModBusCfg = service as ProtocolModBus.ServiceModBusCfg;

            CImpulseMeters meters = value as CImpulseMeters;

            ushort[] array = new ushort[1];

            if (meters != null)
            {
                // Unlock device
                cmdResult = DirisValueCommonUtilityFunctions.UnlockRegister(s_dev_name, service, value, protocol);

                if (cmdResult != null && cmdResult.Success)
                {
                    // The foreach casts each entry to CImpulseMeterNM, so a list holding another
                    // CImpulseMeter type throws InvalidCastException.
                    foreach (CImpulseMeterNM m in meters.Meters)
                    {
                        if (m.IsReset)
                        {
                            // Reset registers are spaced AddressResetOffset apart from
                            // m_StartAddressReset by 1-based input number: input 3 with offset 2
                            // writes at m_StartAddressReset + 4.
                            int offset = (m.InputNumber - 1) * m_AddressResetOffset;
                            array[0] = PARTIAL_PULSE_METERS_RESET_VAL;
                            // Each write replaces cmdResult, so the save step sees the result of
                            // the last reset write, or the unlock result when no meter is flagged.
                            cmdResult = protocolModBus.Write(s_dev_name, serviceModBusCfg, (ushort)(m_StartAddressReset + offset), array);
                        }
                    }
                }
                else
                {
                    cmdResult = new CmdResult(s_dev_name, service.ServiceName, CmdResult.RES_ERROR_SND_RCV_CMD);
                }

                // Lock device
                if (cmdResult.Success)
                {
                    // Runs only when the unlock and the last reset write both succeeded.
                    cmdResult = DirisValueCommonUtilityFunctions.SaveRegister(s_dev_name, service, value, protocol);
                }

                // On success, this result replaces what the save returned.
                if (cmdResult.Success)
                {
                    cmdResult = new CmdResultOK(s_dev_name, service.ServiceName, value);
                }
            }
            else
            {
                cmdResult = new CmdResult(s_dev_name, service.ServiceName, CmdResult.RES_ERROR_SND_RCV_CMD);
            }
            return cmdResult;
        }
    }
}
