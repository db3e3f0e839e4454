/*
 * Converts Modbus registers into a power-factor minimum or maximum, with an optional timestamp.
 * The ContainsDateTime attribute in the XML decides whether registers 2 to 7 are also read, as
 * day, month, year, hour, minute and second.
 */
using System;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.Services;


namespace Rennetix.DirisDevice
{
    public class DirisValuepFMinMax : DeviceValue
    {
        //The 'ContainsDateTime' attribute of the xml node tells whether the registers also hold the date and time of the value.

        #region Constants
        public const string XML_ATTR_CONTAINSDATETIME = "ContainsDateTime";
        #endregion Constants

        #region Private attributes
        //Init value to 0 => no date time
        protected UInt16 m_ContainsDateTime = 0;
        #endregion Private attributes

        /// <summary>
        /// The attribute is parsed with UInt16.TryParse, which stores 0 when the parse fails. A
        /// missing, non-numeric or out-of-range attribute therefore leaves the timestamp off.
        /// </summary>
        public DirisValuepFMinMax(XElement xml_node_param)
        {
            m_protoValue = new Rennetix.ProtocolModBus.ModBusValue();
            m_serviceValue = new CpFMinMax();
            if (xml_node_param != null)
            {
                var containsDateTimeValue = xml_node_param.Attribute(XML_ATTR_CONTAINSDATETIME);
                if (containsDateTimeValue != null)
                {
                    UInt16.TryParse(containsDateTimeValue.Value, out m_ContainsDateTime);
                }
            }
        }

        #region IDeviceValue Members

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // Registers 0 and 1 form one value in thousandths, so a combined value of 950 gives
            // 0.95.
            var modbus_value = m_protoValue as Rennetix.ProtocolModBus.ModBusValue;
            (m_serviceValue as CpFMinMax).CosPhi = new Rennetix.ProtocolModBus.TwoWordsModBusValue(modbus_value.ValueAsRegisters[0], modbus_value.ValueAsRegisters[1]).DoubleValue / 1000d;
            // Only a value of exactly 1 turns the timestamp on; 2 or more counts as off.
            if (m_ContainsDateTime == 1)
            {
                // The year register is used as given, so 24 means year 24. DateTime throws
                // ArgumentOutOfRangeException for an impossible combination such as month 0.
                short day = new Rennetix.ProtocolModBus.OneWordModBusValue(modbus_value.ValueAsRegisters[2]).IntValue;
                short month = new Rennetix.ProtocolModBus.OneWordModBusValue(modbus_value.ValueAsRegisters[3]).IntValue;
                short year = new Rennetix.ProtocolModBus.OneWordModBusValue(modbus_value.ValueAsRegisters[4]).IntValue;

                short hour = new Rennetix.ProtocolModBus.OneWordModBusValue(modbus_value.ValueAsRegisters[5]).IntValue;
                short minute = new Rennetix.ProtocolModBus.OneWordModBusValue(modbus_value.ValueAsRegisters[6]).IntValue;
                short second = new Rennetix.ProtocolModBus.OneWordModBusValue(modbus_value.ValueAsRegisters[7]).IntValue;

                (m_serviceValue as CpFMinMax).DateTimeValue = new DateTime(year, month, day, hour, minute, second);
            }
        }
        #endregion
    }
}
