/*
 * Decodes a build timestamp packed two bytes per register across three Modbus registers into the
 * DateTimeValue of a CDateTime.
 */
using Device = Rennetix.Device;
using Services = Rennetix.Services;
using ModBus = Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    public class DirisValueBuildDateProdVersion : Device.DeviceValue
    {
        public DirisValueBuildDateProdVersion()
        {
            this.m_protoValue = new ModBus.ModBusValue();
            this.m_serviceValue = new Services.CDateTime();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // With a null array or fewer than three registers, the default DateTime
            // (DateTime.MinValue) is stored.
            System.DateTime tmp = new System.DateTime();
            if ((this.m_protoValue as ModBus.ModBusValue).ValueAsRegisters != null &&
                (this.m_protoValue as ModBus.ModBusValue).ValueAsRegisters.Length > 2)
            {
                // Register 0 holds day (high byte) and month (low byte), register 1 holds years
                // after 2000 and hour, and register 2 holds minute and second. For example,
                // register 0 = 0x0C05 gives day 12 and month 5.
                int mh = (this.m_protoValue as ModBus.ModBusValue).ValueAsRegisters[0] >> 8;
                int mt = (this.m_protoValue as ModBus.ModBusValue).ValueAsRegisters[0] & 0x00ff;
                int t = ((this.m_protoValue as ModBus.ModBusValue).ValueAsRegisters[1] >> 8) + 2000;
                int p = (this.m_protoValue as ModBus.ModBusValue).ValueAsRegisters[1] & 0x00ff;
                int h = (this.m_protoValue as ModBus.ModBusValue).ValueAsRegisters[2] >> 8;
                int s = (this.m_protoValue as ModBus.ModBusValue).ValueAsRegisters[2] & 0x00ff;
                // If any field is out of range, the DateTime constructor throws
                // ArgumentOutOfRangeException, and this method does not catch it.
                tmp = new System.DateTime(t, mt, mh, p, h, s);
            }
            (this.m_serviceValue as Services.CDateTime).DateTimeValue = tmp;
        }
    }
}
