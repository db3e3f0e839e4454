/*
 * Extends the G50 Ethernet configuration with two D70 fields, an HTTP port and a DNS server
 * address, held in register slots 7 to 9. It also supplies its own list of five serial baud rates,
 * from 9600 to 115200. The constructor swaps in a CSectionContentEthernetD70 as the service value,
 * and the as-casts in the field hooks depend on that type.
 */
using System.Collections.Generic;

using System.Xml.Linq;

using Rennetix.Device;
using Rennetix.Services;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using LibErrorCode = Rennetix.Protocol.ErrorCode;

namespace Rennetix.DirisDevice
{
    public class DirisValueEthernetConfigurationD70 : DirisValueEthernetConfigurationG50
    {

        public DirisValueEthernetConfigurationD70(XElement xml_node_param) : base(xml_node_param)
        {
            m_serviceValue = new CSectionContentEthernetD70();
        }

        protected override void AssignDerivedFields(ushort[] regs)
        {
            var svc_val = m_serviceValue as CSectionContentEthernetD70;

            svc_val.HTTPPort = regs[7];
            // Each word holds two address octets, high byte first. For example, a word 0x0A14
            // contributes "10.20": 0x0A14 >> 8 is 10, and the byte cast keeps 0x14, which is 20.
            svc_val.DNSIPAddress = (regs[8] >> 8).ToString() + "." + (byte)regs[8] + "." + (regs[9] >> 8) + "." + (byte)regs[9];            
        }
        protected override  void AssignDerivedFieldsRegs(CValue value, ref ushort[] regs)
        {
            var c_new_val = value as CSectionContentEthernetD70;

            regs[7] = (ushort)c_new_val.HTTPPort;

            // With a null or empty DNS string, slots 8 and 9 keep whatever the caller's array
            // already held.
            if (false == string.IsNullOrEmpty(c_new_val.DNSIPAddress))
            {
                ushort[] temp = DirisValueCommonUtilityFunctions.GetTwoWordsFromIPAddresString(c_new_val.DNSIPAddress);

                regs[8] = temp[0];
                regs[9] = temp[1];
            }
        }
        protected override List<EnumValue> AssignAvailableBaudRate()
        {
            List<EnumValue> enum_val_list = new List<EnumValue>();

            enum_val_list.Add(new EnumValue() { Value = (int)(BaudRate.BaudRate9600), EnumStringId = BaudRateStr + BaudRate.BaudRate9600.ToString() });
            enum_val_list.Add(new EnumValue() { Value = (int)(BaudRate.BaudRate19200), EnumStringId = BaudRateStr + BaudRate.BaudRate19200.ToString() });
            enum_val_list.Add(new EnumValue() { Value = (int)(BaudRate.BaudRate38400), EnumStringId = BaudRateStr + BaudRate.BaudRate38400.ToString() });
            enum_val_list.Add(new EnumValue() { Value = (int)(BaudRate.BaudRate57600), EnumStringId = BaudRateStr + BaudRate.BaudRate57600.ToString() });
            enum_val_list.Add(new EnumValue() { Value = (int)(BaudRate.BaudRate115200), EnumStringId = BaudRateStr + BaudRate.BaudRate115200.ToString() });

            return enum_val_list;
        }

    }
}
