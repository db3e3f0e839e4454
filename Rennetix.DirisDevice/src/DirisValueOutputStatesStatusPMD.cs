/*
 * Maps a register bit mask to an active or disabled status per output, one entry per output up to
 * the count read from the device. The count comes from the same register address that the output
 * classes here use for the maximum output count. It is read through the ModBus protocol on each
 * update.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Collections.Generic;

namespace Rennetix.DirisDevice
{
    public class DirisValueOutputStatesStatusPMD : DeviceValue
    {
        private const ushort STATE_COUNT_START_ADDR = 0x2C10;
        private const ushort STATE_COUNT_REG_LEN = 0x1;

        /// <summary>
        /// Single-bit masks for positions 0 to 15. They limit the list to 16 statuses.
        /// </summary>
        private ushort[] ACTIVATED_VALUES = { 0x1, 0x2, 0x4, 0x8, 0x10, 0x20, 0x40, 0x80, 0x100, 0x200, 0x400, 0x800, 0x1000, 0x2000, 0x4000, 0x8000 };

        public DirisValueOutputStatesStatusPMD()
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CStatesStatus();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            ushort stateParameter = 0;
            ModBusValue protoValue = m_protoValue as ModBusValue;
            // No register means a mask of 0, so every status becomes State_Disabled.
            if (protoValue != null && protoValue.ValueAsRegisters.Length > 0)
                stateParameter = protoValue.ValueAsRegisters[0];

            (m_serviceValue as CStatesStatus).StatesStatus = new List<IStateStatus>();

            // reading the maximum number of outputs
            ProtocolModBus.ProtocolModBus proto = Protocol as ProtocolModBus.ProtocolModBus;
            // A null or empty count answer leaves the status list empty.
            ushort[] nbState = proto.ReadOperation(STATE_COUNT_START_ADDR, STATE_COUNT_REG_LEN);

            if (nbState != null && nbState.Length > 0)
            {
                for (int i = 0; i < nbState[0] && i < ACTIVATED_VALUES.Length; i++)
                {
                    // Example: a mask of 0x0003 with a count of 3 gives Active, Active, Disabled.
                    B30StateStatus inputType = ((stateParameter & ACTIVATED_VALUES[i]) == ACTIVATED_VALUES[i]) ? B30StateStatus.State_Active : B30StateStatus.State_Disabled;

                    (m_serviceValue as CStatesStatus).StatesStatus.Add(new CStateStatus(i, inputType));
                }
            }
        }
    }
}
