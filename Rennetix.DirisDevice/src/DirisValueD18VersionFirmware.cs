/*
 * Decodes a firmware version packed into a single register as major.minor.revision, using 6, 5 and
 * 5 bits.
 */
using Services = Rennetix.Services;
using Device = Rennetix.Device;
using ModBus = Rennetix.Protocol;

namespace Rennetix.DirisDevice
{
    public class DirisValueD18VersionFirmware : Device.DeviceValue
    {
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            var modBusValue = this.m_protoValue as Rennetix.ProtocolModBus.ModBusValue;
            // Bits 15–10 give the major part, 9–5 the minor and 4–0 the revision. Register 0x0C43
            // (3139) gives 3139>>10 = 3, (3139>>5)&31 = 2 and 3139&31 = 3, so "3.2.3".
            byte versionMajor = (byte)(modBusValue.ValueAsRegisters[0] >> 10);
            byte versionMinor = (byte)((modBusValue.ValueAsRegisters[0] >> 5) & 0b11111);
            byte versionRevison = (byte)(modBusValue.ValueAsRegisters[0] & 0x001F);

            (this.m_serviceValue as Services.CVersion).Version = versionMajor.ToString() + "." + versionMinor.ToString() + "." + versionRevison.ToString();
        }

        public DirisValueD18VersionFirmware()
        {
            this.m_protoValue = new Rennetix.ProtocolModBus.ModBusValue();
            this.m_serviceValue = new Services.CVersion();
        }

    }
}
