/*
 * Assembles a serial number string for a CProductSerialNum from three Modbus registers: the bytes
 * of the first two become decimal digit groups, and the third a zero-padded four-digit number.
 */
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Text;

namespace Rennetix.DirisDevice
{
    public class DirisValueProductSerialNum : DeviceValue
    {
        public DirisValueProductSerialNum()
        {
            this.m_protoValue = new ModBusValue();
            this.ServiceValue = new CProductSerialNum();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            //按照协议要求对m_protoValue进行判断已确保按照制定次序组建数据
            if (this.m_protoValue is ModBusValue)
                if ((this.m_protoValue as ModBusValue).ValueAsRegisters.Length >= 3)
                {
                    //直接合并拆分后的字符串
                    byte[] tempFirst = BitConverter.GetBytes((this.m_protoValue as ModBusValue).ValueAsRegisters[0]);
                    // On a little-endian machine GetBytes puts the low byte at [0], so each
                    // register prints high byte first. "00" pads to two digits, but a byte above
                    // 99 gives three. Example: 0x0C05, 0x0A03 and 42 give "12051030042". Fewer
                    // than three registers leave SerialNumber unchanged.
                    byte[] tempSecond = BitConverter.GetBytes((this.m_protoValue as ModBusValue).ValueAsRegisters[1]);
                    (this.m_serviceValue as CProductSerialNum).SerialNumber = tempFirst[1].ToString("00") +
                        tempFirst[0].ToString("00") + tempSecond[1].ToString("00") + tempSecond[0].ToString("0") +
                        (this.m_protoValue as ModBusValue).ValueAsRegisters[2].ToString("0000");
                }
        }
    }
}
