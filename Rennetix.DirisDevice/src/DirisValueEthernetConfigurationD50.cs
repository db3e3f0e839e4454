using System.Collections.Generic;
using Rennetix.Services;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Represents the DirisValueEthernetConfiguration for D50 devices . 
    /// </summary>
    public class DirisValueEthernetConfigurationD50 : DirisValueEthernetConfigurationG50
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DirisValueEthernetConfigurationD50"/> class.
        /// </summary>
        /// <param name="xml_node_param">The XML node param.</param>
        public DirisValueEthernetConfigurationD50(XElement xml_node_param) : base(xml_node_param)
        {

        }
        
        /// <summary>
        /// Assigns the available baud rate.
        /// </summary>
        /// <returns></returns>
        protected override System.Collections.Generic.List<EnumValue> AssignAvailableBaudRate()
        {
            // Same five rates as the serial slave link, from 9600 to 115200.
            System.Collections.Generic.List<EnumValue> lst = new System.Collections.Generic.List<EnumValue>();
            lst.Add(new EnumValue()
            {
                Value = 9600,
                EnumStringId = BaudRateStr + BaudRate.BaudRate_9600.ToString()
            });
            lst.Add(new EnumValue()
            {
                Value = 19200,
                EnumStringId = BaudRateStr + BaudRate.BaudRate_19200.ToString()
            });
            lst.Add(new EnumValue()
            {
                Value = 38400,
                EnumStringId = BaudRateStr + BaudRate.BaudRate_38400.ToString()
            });
            lst.Add(new EnumValue()
            {
                Value = 57600,
                EnumStringId = BaudRateStr + BaudRate.BaudRate_57600.ToString()
            });
            lst.Add(new EnumValue()
            {
                Value = 115200,
                EnumStringId = BaudRateStr + BaudRate.BaudRate_115200.ToString()
            });
            return lst;
        }

        /// <summary>
        /// Uses the Dxx coding in place of the base G50 mapping.
        /// </summary>
        protected override BaudRate GetBaudRate(ushort regVal)
        {
            return CommonConfigEnum.GetBaudRateDxx(regVal);
        }

        /// <summary>
        /// Gets the suitable baud rate value for enum.
        /// </summary>
        /// <param name="baudRate">The baud rate.</param>
        /// <returns></returns>
        protected override ushort GetSuitableBaudRateValueforEnum(BaudRate baudRate)
        {
            return CommonConfigEnum.GetSuitableBaudRateValueforEnumDxx(baudRate);
        }

    }
}
