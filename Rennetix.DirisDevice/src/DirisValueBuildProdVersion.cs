/*
 * Builds a four-part dotted version string for a CVersion from the first four Modbus registers.
 * Each register is printed whole as an unsigned decimal number.
 */
using Device = Rennetix.Device;
using Services = Rennetix.Services;
using ModBus = Rennetix.ProtocolModBus;
using System.Globalization;

namespace Rennetix.DirisDevice
{
    public class DirisValueBuildProdVersion : Device.DeviceValue
    {
        public DirisValueBuildProdVersion()
        {
            this.m_protoValue = new ModBus.ModBusValue();
            this.m_serviceValue = new Services.CVersion();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // The parts start empty, so a null array or fewer than four registers stores the
            // string "..." instead of throwing.
            string v1 = string.Empty;
            string v2 = string.Empty;
            string v3 = string.Empty;
            string v4 = string.Empty;
            if ((this.m_protoValue as ModBus.ModBusValue).ValueAsRegisters != null &&
                (this.m_protoValue as ModBus.ModBusValue).ValueAsRegisters.Length > 3)
            {
                v1 = (this.m_protoValue as ModBus.ModBusValue).ValueAsRegisters[0].ToString(CultureInfo.InvariantCulture);
                v2 = (this.m_protoValue as ModBus.ModBusValue).ValueAsRegisters[1].ToString(CultureInfo.InvariantCulture);
                v3 = (this.m_protoValue as ModBus.ModBusValue).ValueAsRegisters[2].ToString(CultureInfo.InvariantCulture);
                v4 = (this.m_protoValue as ModBus.ModBusValue).ValueAsRegisters[3].ToString(CultureInfo.InvariantCulture);
            }
            (this.m_serviceValue as Services.CVersion).Version = v1 + "." + v2 + "." + v3 + "." + v4;
        }
    }
}
