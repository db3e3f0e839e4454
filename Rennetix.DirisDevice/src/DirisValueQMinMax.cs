/*
 * Converts a Modbus frame into a CQMinMax value. The first two registers, multiplied by 10, give
 * the reactive power. When the XML attribute ContainsDateTime is 1, registers 2–7 give the day,
 * month, year, hour, minute and second. Any failure while building that date leaves DateTimeValue
 * null rather than raising an error.
 */
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueQMinMax : DeviceValue
    {
        /// <summary>
        /// This constant is for the XML attribute
        /// </summary>
        public const string XML_ATTR_CONTAINSDATETIME = "ContainsDateTime";

        /// <summary>
        /// 0 means the frame has no date. A missing or unparsable attribute also leaves it 0, since
        /// TryParse sets 0 on failure.
        /// </summary>
        protected ushort m_ContainsDateTime = 0;
        public DirisValueQMinMax(System.Xml.Linq.XElement xml_node_param)
        {
            this.m_protoValue = new ModBusValue();
            m_serviceValue = new CQMinMax();
            
            if (xml_node_param != null)
            {
                //Extracting the ContainsDateTime configuartion value
                XAttribute attrib = xml_node_param.Attribute(XML_ATTR_CONTAINSDATETIME);
                if (attrib != null)
                {
                    if (!UInt16.TryParse(attrib.Value, out m_ContainsDateTime))
                    {
                        System.Diagnostics.Debug.Fail(this.GetType().ToString(), "Unable to get the ID for the lcd item device ID attribute");
                    }
                }
                else
                {
                    System.Diagnostics.Debug.Fail(this.GetType().ToString(), "Unable to find ID for the device ID attribute");
                }
            }
            else
                System.Diagnostics.Debug.Fail(this.GetType().ToString(), "Failed to get the configuration value");
        }
        /// <summary>
        /// Updates the service value from the proto value
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            ModBusValue inpMbValue = this.m_protoValue as ModBusValue;

            ((CQ)(this.m_serviceValue as CQMinMax)).var = new TwoWordsModBusValue(inpMbValue.ValueAsRegisters[0], inpMbValue.ValueAsRegisters[1]).DoubleValue * 10;

            // Only the exact value 1 enables date decoding. With any other value DateTimeValue is
            // not touched.
            if (m_ContainsDateTime == 1)
            {
                // Registers are used as given. An impossible date, such as day 31 with month 4, or
                // a frame shorter than 8 registers, throws and leads to the null date.
                try
                {
                    short day = new OneWordModBusValue(inpMbValue.ValueAsRegisters[2]).IntValue;
                    short mon = new OneWordModBusValue(inpMbValue.ValueAsRegisters[3]).IntValue;
                    short year = new OneWordModBusValue(inpMbValue.ValueAsRegisters[4]).IntValue;
                    short hour = new OneWordModBusValue(inpMbValue.ValueAsRegisters[5]).IntValue;
                    short min = new OneWordModBusValue(inpMbValue.ValueAsRegisters[6]).IntValue;
                    short sec = new OneWordModBusValue(inpMbValue.ValueAsRegisters[7]).IntValue;

                    (this.m_serviceValue as CQMinMax).DateTimeValue = new DateTime((int)year, (int)mon, (int)day, (int)hour, (int)min, (int)sec);
                }
                catch 
                {
                    (this.m_serviceValue as CQMinMax).DateTimeValue = null;
                }
            }
        }
    }
}
