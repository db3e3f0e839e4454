/*
 * Reads an S min or max record from a Modbus frame. The first two registers hold the value. When
 * the XML node sets ContainsDateTime to 1, registers 2 to 7 hold the event's day, month, year,
 * hour, minute and second. The constructor reads that flag once, and UpdateServiceValue uses it on
 * every update.
 */
using Rennetix.Services;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using System;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueSMinMax : DeviceValue
    {
        public DirisValueSMinMax(XElement xml_node_param)
            : base()
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CSMinMax();

            // A null node, a missing attribute, or a value that fails UInt16.TryParse (which then
            // outputs 0) all leave the flag at 0, so no date is decoded.
            if (xml_node_param != null)
            {
                //read and set contains Date/Time attribute
                XAttribute xcontainsDate = xml_node_param.Attribute(XML_ATTR_CONTAINSDATETIME);
                if (xcontainsDate != null)
                {
                    if (!UInt16.TryParse(xcontainsDate.Value, out m_ContainsDateTime))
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
            // Registers 0 and 1 form the value, which is multiplied by 10 before being stored; for
            // example, a DoubleValue of 12.5 stores 125 in va.
            ModBusValue modBusValue = (m_protoValue as ModBusValue);
            (m_serviceValue as CSMinMax).va = (new TwoWordsModBusValue(modBusValue.ValueAsRegisters[0], modBusValue.ValueAsRegisters[1])).DoubleValue * 10;

            //update date time;
            if (m_ContainsDateTime == 1)
            {
                // A combination the DateTime constructor rejects, such as month 0 or day 31 in a
                // 30-day month, throws and is caught, leaving DateTimeValue null.
                try
                {
                    short day = (new OneWordModBusValue(modBusValue.ValueAsRegisters[2])).IntValue;
                    short month = (new OneWordModBusValue(modBusValue.ValueAsRegisters[3])).IntValue;
                    short year = (new OneWordModBusValue(modBusValue.ValueAsRegisters[4])).IntValue;
                    short hour = (new OneWordModBusValue(modBusValue.ValueAsRegisters[5])).IntValue;
                    short min = (new OneWordModBusValue(modBusValue.ValueAsRegisters[6])).IntValue;
                    short sec = (new OneWordModBusValue(modBusValue.ValueAsRegisters[7])).IntValue;
                    (m_serviceValue as CSMinMax).DateTimeValue = new DateTime(year, month, day, hour, min, sec);
                }
                catch
                {
                    (m_serviceValue as CSMinMax).DateTimeValue = null;
                }
            }
        }

        public const string XML_ATTR_CONTAINSDATETIME = "ContainsDateTime";   //attribute of this kind of has a date/Time

        /// <summary>
        /// Only the value 1 turns on date decoding; any other value leaves DateTimeValue untouched.
        /// </summary>
        protected UInt16 m_ContainsDateTime = 0;   //contains a date time? for min/max 

    }


}
