/*
 * Decodes a Modbus register block into a CTHDMinMax: register 0 holds tenths of a percent, and
 * when the ContainsDateTime XML attribute is 1, registers 2 to 7 hold a timestamp.
 */
using System;
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.Device;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueTHDMinMax : DeviceValue
    {
        public const string XML_ATTR_CONTAINSDATETIME = "ContainsDateTime";

        /// <summary>
        /// Stays 0 when the attribute is missing or not a valid UInt16, since TryParse sets it to 0
        /// on failure; only 1 turns on timestamp decoding.
        /// </summary>
        protected UInt16 m_ContainsDateTime = 0;

        public DirisValueTHDMinMax(XElement xml_node_param)
            : base()
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CTHDMinMax();
            
            if (xml_node_param != null)
            {
                XAttribute attrContainsDateTime = xml_node_param.Attribute(XML_ATTR_CONTAINSDATETIME);
                if (attrContainsDateTime != null)
                {
                    UInt16.TryParse(attrContainsDateTime.Value, out m_ContainsDateTime);
                }
            }
        }
        
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            ModBusValue modBusValue = m_protoValue as ModBusValue;

            (m_serviceValue as CTHDMinMax).Percent = Convert.ToDouble((m_protoValue as ModBusValue).ValueAsRegisters[0])/10;
            // Percent is read outside the try, so at least one register must be present; a raw 123
            // gives 12.3 percent. Register 1 is not read.
            if (m_ContainsDateTime == 1)
            {
                try
                {
                    Int16 iVal;

                    // Reads day, month, year, hour, minute and second from registers 2 to 7, with
                    // the year used as stored and no offset added. Fewer than eight registers or
                    // an invalid field throws, and the catch sets DateTimeValue to null.
                    iVal = new OneWordModBusValue(modBusValue.ValueAsRegisters[2]).IntValue;
                    Int16 iValMonth = new OneWordModBusValue(modBusValue.ValueAsRegisters[3]).IntValue;

                    Int16 iValYear = new OneWordModBusValue(modBusValue.ValueAsRegisters[4]).IntValue;
                    Int16 iValHour = new OneWordModBusValue(modBusValue.ValueAsRegisters[5]).IntValue;

                    Int16 iValMinute = new OneWordModBusValue(modBusValue.ValueAsRegisters[6]).IntValue;
                    Int16 iValSecond = new OneWordModBusValue(modBusValue.ValueAsRegisters[7]).IntValue;

                    (m_serviceValue as CTHDMinMax).DateTimeValue = new DateTime(iValYear, iValMonth, iVal, iValHour, iValMinute, iValSecond);
                }
                catch
                {
                    (m_serviceValue as CTHDMinMax).DateTimeValue = null;

                }
            }
        }
    }
}
