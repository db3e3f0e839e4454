/*
 * Decodes a Modbus register block into a CUMinMax service value. The first two registers form a
 * voltage, and when the XML flag is set, six more registers form a DateTime. The constructor reads
 * the ContainsDateTime attribute, and each update reads the registers in a fixed order.
 */
using System;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Services.Statistic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueUMinMax : Rennetix.Device.DeviceValue
    {


        public const string XML_ATTR_CONTAINSDATETIME = "ContainsDateTime";

        /// <summary>
        /// Only the value 1 turns on date decoding, and the default is 0.
        /// </summary>
        protected UInt16 m_ContainsDateTime = 0;

        public DirisValueUMinMax(XElement xml_node_param)
        {
            m_protoValue = new ModBusValue();
            this.m_serviceValue = new CUMinMax();
            if (xml_node_param != null)
            {
                XAttribute tmpAttibute = xml_node_param.Attribute(XML_ATTR_CONTAINSDATETIME);
                if (tmpAttibute != null)
                {
                    // A failed parse writes 0, which turns date decoding off.
                    if (!UInt16.TryParse(tmpAttibute.Value, out this.m_ContainsDateTime))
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
            // Registers 0 and 1 are rebuilt as a two-word value and scaled by 10 into millivolts,
            // so 23000 becomes 230000.
            ModBusValue tmpProtoValue = (m_protoValue as ModBusValue);
            (this.m_serviceValue as CU).MilliVolts = new TwoWordsModBusValue(tmpProtoValue.ValueAsRegisters[0], tmpProtoValue.ValueAsRegisters[1]).DoubleValue * 10.0;
            // Decode Date if needed
            if (this.m_ContainsDateTime == 1)
            {
                // Registers 2 to 7 hold day, month, year, hours, minutes and seconds in that
                // order. An impossible combination such as month 0, or too few registers, throws
                // here and is caught below, which leaves DateTimeValue null. With the flag off,
                // DateTimeValue is not touched.
                try
                {
                    Int16 tmpDay = (new OneWordModBusValue(tmpProtoValue.ValueAsRegisters[2])).IntValue;
                    Int16 tmpMonth = (new OneWordModBusValue(tmpProtoValue.ValueAsRegisters[3])).IntValue;
                    Int16 tmpYear = (new OneWordModBusValue(tmpProtoValue.ValueAsRegisters[4])).IntValue;
                    Int16 tmpHours = (new OneWordModBusValue(tmpProtoValue.ValueAsRegisters[5])).IntValue;
                    Int16 tmpMinutes = (new OneWordModBusValue(tmpProtoValue.ValueAsRegisters[6])).IntValue;
                    Int16 tmpSeconds = (new OneWordModBusValue(tmpProtoValue.ValueAsRegisters[7])).IntValue;

                    (m_serviceValue as CUMinMax).DateTimeValue = new DateTime((int)tmpYear, (int)tmpMonth, (int)tmpDay, (int)tmpHours, (int)tmpMinutes, (int)tmpSeconds);
                }
                catch
                {
                    (m_serviceValue as CUMinMax).DateTimeValue = null;
                }
            }
        }
    }
}
