using System.Collections.Generic;
using System.Linq;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Device;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// One availability bit per load. The number of loads is read separately from register 0x34C0
    /// on every update.
    /// </summary>
    public class DirisValuePMDLoadsAvailable : DeviceValue
    {
        private const ushort LOAD_NUMBER_START_ADDR = 0x34C0;    // starting address
        private const ushort LOAD_NUMBER_REG_LEN = 1;           // number of registers

        private ushort[] AVAIL_VALUES = new ushort[] {
            0x0001, 0x0002, 0x0004, 0x0008, 0x0010, 0x0020, 0x0040, 0x0080,
            0x0100, 0x0200, 0x0400, 0x0800, 0x01000, 0x2000, 0x4000, 0x8000};

        public DirisValuePMDLoadsAvailable()
        {
            // instance of protocol value object : integer
            m_protoValue = new ModBusValue();

            // instance of loadsAvailable object : list of CLoadAvailable
            m_serviceValue = new CLoadsAvailable();     
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            ModBusValue protoValue = m_protoValue as ModBusValue;

            // récupération des bits correspondant à l'état des loads (0:Non disponible, 1:Disponible)
            ushort usLoadsAvailable = (protoValue != null && protoValue.ValueAsRegisters != null) ? protoValue.ValueAsRegisters.FirstOrDefault() : (ushort)0;

            // liste CValue IloadsAvailable associée à CLoadsAvailable
            (m_serviceValue as CLoadsAvailable).LoadsAvailable = new List<ILoadAvailable>();

            // Récupération du nombre de Loads dispo depuis l'appareil (DIRIS A20: 10, DIRIS A40: 16)
            var protocol = base.Protocol as ProtocolModBus.ProtocolModBus;
            // This is an extra device read on each update. If it fails, the load list is left
            // empty rather than keeping the previous one.
            ushort[] registers = protocol.ReadOperation(LOAD_NUMBER_START_ADDR, LOAD_NUMBER_REG_LEN);

            if ((registers != null) && (registers.Length > 0))
            {
                // AVAIL_VALUES holds 16 masks, so a count above 16 would overrun the array.
                for (int i = 0; i < registers[0]; i++)
                {
                    bool bIsAvailable = ((usLoadsAvailable & AVAIL_VALUES[i]) == AVAIL_VALUES[i]);
                    (m_serviceValue as CLoadsAvailable).LoadsAvailable.Add(new CLoadAvailable(i, bIsAvailable));
                }
            }
            
        }
    }
}
