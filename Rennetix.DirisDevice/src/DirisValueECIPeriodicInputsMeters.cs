/*
 * Reads periodic pulse-input meters directly over Modbus, with one register block per address
 * listed in the configuration. Each block becomes a CPeriodicMeter carrying a weight, an enable
 * flag, a unit and its values. The constructor parses the block layout from XML attributes: the
 * addresses, the block length, and the offsets of the current count and of the periodic values.
 * ReadServiceForced replaces the whole PeriodicMeters list on each call. UpdateServiceValue does
 * nothing, so the service value is built only inside ReadServiceForced.
 */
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
    public class DirisValueECIPeriodicInputsMeters : DeviceValue
    {
        #region parameters values using by the builder
        protected const string XML_ATTR_ADDRESSAREA = "Address";
        protected const string XML_ATTR_LENGTH = "Length";
        protected const string XML_ATTR_CURRENT_START_INDEX = "CurrentStartIndex";
        protected const string XML_ATTR_START_PERIODIC_METER = "StartOfPeriodicMeter";
        protected const string XML_ATTR_TOTAL_NO_PERIODIC_METER = "TotalNoOfPerodicMeter";
        #endregion parameters values using by the builder

        #region properties polling
        /// <summary>
        /// One register address per input, taken from the '|'-separated Address attribute;
        /// ReadServiceForced loops over this array, so the attribute is needed before a read.
        /// </summary>
        private ushort[] m_AreaArray;
        /// <summary>
        /// Buffer index of the first of the two words holding the current pulse count.
        /// </summary>
        private ushort m_CurrentStartIndex;
        /// <summary>
        /// Buffer index of the first periodic value; together with m_TotalNoOfPerodicMeter it sets
        /// which two-word pairs are decoded.
        /// </summary>
        private ushort m_StartOfPeriodicMeter;
        private ushort m_TotalNoOfPerodicMeter;
        /// <summary>
        /// Registers read per input; it has to cover every index used in ReadServiceForced, up to
        /// StartOfPeriodicMeter + 2 × count − 1.
        /// </summary>
        private ushort m_Length;
        private const ushort WORDSIZEOFINPUTS = 102;
        #endregion properties polling

        public DirisValueECIPeriodicInputsMeters(XElement xml_node_param)
        {
            m_serviceValue = new CPeriodicMeters();
            m_protoValue = new ModBusValueList();
            if (xml_node_param != null)
            {
                XAttribute xml_attr = xml_node_param.Attribute(XML_ATTR_ADDRESSAREA);
                if (xml_attr != null)
                {
                    string[] temp = xml_attr.Value.Split('|');
                    // ushort.Parse throws on any entry that is empty or not a 16-bit number, so
                    // "100|" fails on its empty second part.
                    m_AreaArray = temp.Select(x => ushort.Parse(x)).ToArray();
                }
                else
                {
                }
                xml_attr = xml_node_param.Attribute(XML_ATTR_LENGTH);
                if (xml_attr != null)
                {
                    // A failed TryParse sets m_Length to 0 through the out argument; the same
                    // holds for the other TryParse calls below.
                    if (!ushort.TryParse(xml_attr.Value, out m_Length))
                    {
                    }
                }
                else
                {
                }
                xml_attr = xml_node_param.Attribute(XML_ATTR_CURRENT_START_INDEX);
                if (xml_attr != null)
                {
                    if (!ushort.TryParse(xml_attr.Value, out m_CurrentStartIndex))
                    {
                    }
                }
                else
                {
                }
                xml_attr = xml_node_param.Attribute(XML_ATTR_START_PERIODIC_METER);
                if (xml_attr != null)
                {
                    if (!ushort.TryParse(xml_attr.Value, out m_StartOfPeriodicMeter))
                    {
                    }
                }
                else
                {
                }
                xml_attr = xml_node_param.Attribute(XML_ATTR_TOTAL_NO_PERIODIC_METER);
                if (xml_attr != null)
                {
                    if (!ushort.TryParse(xml_attr.Value, out m_TotalNoOfPerodicMeter))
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
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult resultat;
            CPeriodicMeters periodicMeters = m_serviceValue as CPeriodicMeters;
            ushort[] buffer;
            ProtocolModBus.ProtocolModBus protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;
            ModBusValueList value = m_protoValue as ModBusValueList;
            value.ValueAsRegisters = new List<ushort[]>();
            // initialisation de la collection des meters
            periodicMeters.PeriodicMeters = new List<IPeriodicMeter>();
            CPeriodicMeter periodicMeter;
            CImpulseMeter meter;
            // Inputs are numbered from 1 in the order of the configured addresses.
            for (int PeriodicMeterIndex = 0; PeriodicMeterIndex < m_AreaArray.Count(); PeriodicMeterIndex++)
            {
                buffer = protocolModBus.ReadOperation(m_AreaArray[PeriodicMeterIndex], m_Length);
                // A null buffer ends the whole read with an error, and inputs already added stay
                // in the freshly replaced list.
                if (buffer != null)
                {
                    periodicMeter = new CPeriodicMeter();
                    meter = new CImpulseMeter();
                    // The weight is the two-word value at buffer indices 5 and 6 divided by 10, so
                    // a raw 25 gives 2.5.
                    periodicMeter.Weight = GetWeightOfInput(new TwoWordsModBusValue(buffer[5], buffer[6]).DoubleValue);
                    // Only an exact 1 enables the input; any other value leaves it disabled and
                    // without meters.
                    periodicMeter.Enable = buffer[2] == 1? true : false;
                    periodicMeter.InputNumber = PeriodicMeterIndex + 1;
                    periodicMeter.ExtendedUnit = ExtensionInputUnit.GetExtendedInputUnit(buffer[3]);
                    if (periodicMeter.Enable)
                    {
                        // Current index of pulse
                        meter.MeterValue = new TwoWordsModBusValue(buffer[m_CurrentStartIndex], buffer[m_CurrentStartIndex + 1]).DoubleValue * periodicMeter.Weight;
                        // add input value for the upcoming period
                        periodicMeter.Meters.Add(meter);
                        // Reads m_TotalNoOfPerodicMeter consecutive two-word pairs, so a start of
                        // 20 and a count of 3 read pairs (20,21), (22,23) and (24,25), each scaled
                        // by the weight.
                        for (int mIndex = m_StartOfPeriodicMeter; mIndex < m_StartOfPeriodicMeter + (m_TotalNoOfPerodicMeter * 2); mIndex += 2)
                        {
                            meter = new CImpulseMeter();
                            meter.MeterValue = (new TwoWordsModBusValue(buffer[mIndex], buffer[mIndex + 1]).DoubleValue) * periodicMeter.Weight;
                            periodicMeter.Meters.Add(meter);
                        }
                    }
                    // Disabled inputs are still added to the list, only without meter entries.
                    periodicMeters.PeriodicMeters.Add(periodicMeter);
                }
                else
                    return new CmdResult(s_dev_name, Cfg.ServiceName, DeviceError.DEVICE_READ_ERROR, string.Format("Unable to read the data"));
            }
            // Reached only when every address returned data.
            resultat = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            return resultat;
        }

        private static double GetWeightOfInput(double weightValue)
        {
            return weightValue / 10d;
        }
    }
}
