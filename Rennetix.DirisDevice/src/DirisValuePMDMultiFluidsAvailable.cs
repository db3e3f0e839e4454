using System.Collections.Generic;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Device;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// One availability bit per multi-fluid input. The number of inputs comes from register 0x34C2.
    /// </summary>
    public class DirisValuePMDMultiFluidsAvailable : DeviceValue
    {
        private const ushort MFF_NUMBER_START_ADDR = 0x34C2;    // starting address
        private const ushort MFF_NUMBER_REG_LEN = 1;           // number of registers

        private ushort[] AVAIL_VALUES = new ushort[] {
            0x0001, 0x0002, 0x0004, 0x0008, 0x0010, 0x0020, 0x0040, 0x0080,
            0x0100, 0x0200, 0x0400, 0x0800, 0x01000, 0x2000, 0x4000, 0x8000};

        public DirisValuePMDMultiFluidsAvailable()
        {
            // instance of protocol value object : integer
            m_protoValue = new ModBusValue();

            // instance of multiFluidsAvailable object : list of CMultiFluidAvailable
            m_serviceValue = new CMultiFluidsAvailable();     
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // récupération des bits correspondant à l'état des multiFluids (0:Non disponible, 1:Disponible)
            ushort usMultiFluidsAvailable = 0;

            ModBusValue protoValue = m_protoValue as ModBusValue;

            // With no registers, every input is reported as unavailable.
            if ((protoValue.ValueAsRegisters != null) && (protoValue.ValueAsRegisters.Length > 0))
                usMultiFluidsAvailable = protoValue.ValueAsRegisters[0];

            // liste CValue IMultiFluidsAvailable associée à CMultiFluidsAvailable
            (m_serviceValue as CMultiFluidsAvailable).MultiFluidsAvailable = new List<IMultiFluidAvailable>();

            // Récupération du nombre de MultiFluids dispo depuis l'appareil
            var protocol = base.Protocol as ProtocolModBus.ProtocolModBus;
            // If this read fails, the list stays empty, replaced by the new empty list above.
            ushort[] registers = protocol.ReadOperation(MFF_NUMBER_START_ADDR, MFF_NUMBER_REG_LEN);

            if ((registers != null) && (registers.Length > 0))
            {
                // The count must stay at 16 or below, since AVAIL_VALUES has only 16 masks.
                for (int i = 0; i < registers[0]; i++)
                {
                    bool bIsAvailable = ((usMultiFluidsAvailable & AVAIL_VALUES[i]) == AVAIL_VALUES[i]);
                    (m_serviceValue as CMultiFluidsAvailable).MultiFluidsAvailable.Add(new CMultiFluidAvailable(i, bIsAvailable));
                }
            }
            
        }
    }
}
