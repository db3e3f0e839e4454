/*
 * Turns a block of Modbus registers into a CFreqMinMax. The constructor reads an optional flag
 * from the XML node. UpdateServiceValue decodes registers 0 and 1 as a frequency and, when the
 * flag is 1, also decodes registers 2 to 7 as a timestamp. The flag is fixed at construction and
 * read again on every update.
 */
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// This class represents a DeviceValue that retreives the frequency min and max
    /// from Diris Type 401 026 114
    /// and transforms it into a CFreqMinMax object
    /// </summary>
    public class DirisValueFreqMinMax : DeviceValue
    {
        #region XML attributes names

        public const string XML_ATTR_CONTAINSDATETIME = "ContainsDateTime";

        #endregion XML attributes names

        #region PRIVATE PART

        /// <summary>
        /// Stays 0 unless the XML attribute parses as a UInt16, and only the value 1 turns
        /// timestamp decoding on.
        /// </summary>
        protected ushort m_ContainsDateTime = 0;
        #endregion //PRIVATE PART


        #region PUBLIC PART

        public DirisValueFreqMinMax(XElement xml_node_param)
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CFreqMinMax();
            if (xml_node_param != null)
            {
                XAttribute attributeToRead = xml_node_param.Attribute(XML_ATTR_CONTAINSDATETIME);
                if (attributeToRead != null)
                {
                    // On a failed parse, TryParse writes 0 to the out field, so a malformed
                    // attribute turns timestamp decoding off.
                    if (!UInt16.TryParse(attributeToRead.Value, out m_ContainsDateTime))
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

        #region DeviceValue Overrides

        /// <summary>
        /// Updates the value.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            // Registers 0 and 1 form one two-word value, and dividing it by 100 turns a raw 5001
            // into 50.01 Hz.
            ModBusValue proto_value = m_protoValue as ModBusValue;

            ((CFreq)(m_serviceValue as CFreqMinMax)).Hz = (new TwoWordsModBusValue(proto_value.ValueAsRegisters[0], proto_value.ValueAsRegisters[1]).DoubleValue) / 100;

            if (m_ContainsDateTime == 1)
            {
                // The registers hold day, month, year, hour, minute and second in that order. Any
                // exception in this block, such as an out-of-range part like month 0 or a register
                // array that is too short, stores a null timestamp instead of failing the update.
                try
                {
                    Int16 DateTimePart1 = new OneWordModBusValue(proto_value.ValueAsRegisters[2]).IntValue;
                    Int16 DateTimePart2 = new OneWordModBusValue(proto_value.ValueAsRegisters[3]).IntValue;
                    Int16 DateTimePart3 = new OneWordModBusValue(proto_value.ValueAsRegisters[4]).IntValue;
                    Int16 DateTimePart4 = new OneWordModBusValue(proto_value.ValueAsRegisters[5]).IntValue;
                    Int16 DateTimePart5 = new OneWordModBusValue(proto_value.ValueAsRegisters[6]).IntValue;
                    Int16 DateTimePart6 = new OneWordModBusValue(proto_value.ValueAsRegisters[7]).IntValue;

                    (m_serviceValue as CFreqMinMax).DateTimeValue = new DateTime
                    (
                        DateTimePart3,   // year
                        DateTimePart2,   // month
                        DateTimePart1,   // day
                        DateTimePart4,   // hour
                        DateTimePart5,   // min
                        DateTimePart6);  // seg
                }
                catch
                {
                    (m_serviceValue as CFreqMinMax).DateTimeValue = null;
                }
            }
        }

        #endregion //DeviceValue Overrides

        #endregion // PUBLIC PART.
    }
}
