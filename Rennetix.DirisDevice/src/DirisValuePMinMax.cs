/*
 * Holds a power extreme as a CPMinMax: watts come from the first two registers. When the
 * ContainsDateTime XML attribute is 1, a timestamp is also read from the next six registers, one
 * field per register. The attribute is parsed once in the constructor, and each update uses the
 * stored flag.
 */
using Device = Rennetix.Device;
using Services = Rennetix.Services;
using ModBus = Rennetix.ProtocolModBus;
using System.Xml.Linq;
using System;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMinMax : Device.DeviceValue
    {
        public const string XML_ATTR_CONTAINSDATETIME = "ContainsDateTime";
        /// <summary>
        /// Stays 0 without a node or attribute. TryParse writes 0 on failure, so a malformed
        /// attribute also disables the timestamp.
        /// </summary>
        protected ushort m_ContainsDateTime = 0;

        public DirisValuePMinMax(XElement xml_node_param)
        {
            this.m_protoValue = new ModBus.ModBusValue();
            this.m_serviceValue = new Services.CPMinMax();

            if (xml_node_param != null)
            {
                var ContainsDateTimeAttr = xml_node_param.Attribute(XML_ATTR_CONTAINSDATETIME);

                if (ContainsDateTimeAttr != null)
                {
                    if (!ushort.TryParse(ContainsDateTimeAttr.Value, out m_ContainsDateTime))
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
            var modBusValue = this.m_protoValue as ModBus.ModBusValue;

            ((Services.CP)(this.m_serviceValue as Services.CPMinMax)).Watts = (new ModBus.TwoWordsModBusValue(modBusValue.ValueAsRegisters[0], modBusValue.ValueAsRegisters[1])).DoubleValue * 10;

            if (m_ContainsDateTime == 1)
            {
                // Registers 2 to 7 are day, month, year, hour, minute and second, with the year
                // taken as-is. Too few registers or an invalid field sets DateTimeValue to null.
                // When the flag is not 1, DateTimeValue keeps its earlier value.
                try
                {
                    short tm_mday = (new ModBus.OneWordModBusValue(modBusValue.ValueAsRegisters[2])).IntValue;
                    short tm_mon = (new ModBus.OneWordModBusValue(modBusValue.ValueAsRegisters[3])).IntValue;
                    short tm_year = (new ModBus.OneWordModBusValue(modBusValue.ValueAsRegisters[4])).IntValue;
                    short tm_hour = (new ModBus.OneWordModBusValue(modBusValue.ValueAsRegisters[5])).IntValue;
                    short tm_min = (new ModBus.OneWordModBusValue(modBusValue.ValueAsRegisters[6])).IntValue;
                    short tm_sec = (new ModBus.OneWordModBusValue(modBusValue.ValueAsRegisters[7])).IntValue;

                    (this.m_serviceValue as Services.CPMinMax).DateTimeValue = new DateTime(tm_year,tm_mon,tm_mday,tm_hour,tm_min,tm_sec);
                   }
                catch
                {
                    (this.m_serviceValue as Services.CPMinMax).DateTimeValue = null;
                }
            }
        }
    }
}
