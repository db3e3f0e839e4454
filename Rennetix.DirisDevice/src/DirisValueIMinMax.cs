/*
 * Decodes a current min/max reading from ModBus registers into CIMinMax, with an optional
 * timestamp. The constructor reads the ContainsDateTime XML attribute. When it equals 1,
 * UpdateServiceValue also builds a DateTime from registers 2 to 7. Otherwise the timestamp is not
 * touched.
 */
using System;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// I min/max values Service
    /// </summary>
    public class DirisValueIMinMax : DeviceValue
    {
        /// <summary>
        /// Flag indicating if the Service contains the datetime of Min and Max values
        /// </summary>
        public const string XML_ATTR_CONTAINSDATETIME = "ContainsDateTime";

        // Protected members
        protected ushort m_ContainsDateTime = 0;

        public DirisValueIMinMax(XElement xml_node_param)
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CIMinMax();

            if (xml_node_param != null)
            {
                XAttribute bufAttribute = xml_node_param.Attribute(XML_ATTR_CONTAINSDATETIME);
                if (bufAttribute != null)
                {
                    if (!ushort.TryParse(bufAttribute.Value, out m_ContainsDateTime))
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

        /// <summary>
        /// Registers 0 and 1 are read outside the try block, so they must be present.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            ModBusValue mbus_val = m_protoValue as ModBusValue;

            // Takes the min value
            (m_serviceValue as CIMinMax).MilliAmps = (new TwoWordsModBusValue(mbus_val.ValueAsRegisters[0], mbus_val.ValueAsRegisters[1])).DoubleValue;

            // Only the value 1 turns the timestamp on. Other values leave DateTimeValue as it was
            // before.
            if (m_ContainsDateTime == 1)
            {
                try
                {
                    // If DateTime values are here take them.
                    Int16 day = (new OneWordModBusValue(mbus_val.ValueAsRegisters[2])).IntValue;
                    Int16 month = (new OneWordModBusValue(mbus_val.ValueAsRegisters[3])).IntValue;
                    // The year word is passed to DateTime as stored, with no offset added.
                    Int16 year = (new OneWordModBusValue(mbus_val.ValueAsRegisters[4])).IntValue;
                    Int16 hour = (new OneWordModBusValue(mbus_val.ValueAsRegisters[5])).IntValue;
                    Int16 minutes = (new OneWordModBusValue(mbus_val.ValueAsRegisters[6])).IntValue;
                    Int16 seconds = (new OneWordModBusValue(mbus_val.ValueAsRegisters[7])).IntValue;

                    (m_serviceValue as CIMinMax).DateTimeValue = new DateTime(year, month, day, hour, minutes, seconds);
                }
                catch
                {
                    (m_serviceValue as CIMinMax).DateTimeValue = null;
                }
            }
        }
    }
}
