/*
 * Builds an availability flag for each input, taken from one register's bit mask, for as many
 * inputs as the device's maximum input count. The count is read from the device on each update
 * through the ModBus protocol. Bit i set means input i is available.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Collections.Generic;

namespace Rennetix.DirisDevice
{
    public class DirisValueInputStatesAvailablePMD : DeviceValue
    {
        private const ushort INPUT_MAX_NUMBER_START_ADDR = 0x2BF0;
        private const ushort INPUT_MAX_NUMBER_REG_LEN = 0x1;

        /// <summary>
        /// Single-bit masks for positions 0 to 15. They cap the list at 16 entries.
        /// </summary>
        private ushort[] AVAIL_INPUT_VALUES = { 0x1, 0x2, 0x4, 0x8, 0x10, 0x20, 0x40, 0x80, 0x100, 0x200, 0x400, 0x800, 0x1000, 0x2000, 0x4000, 0x8000 };

        public DirisValueInputStatesAvailablePMD()
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CStatesAvailable();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            ushort modBusValue = 0;
            // The proto value is created as a OneWordModBusValue. If it is not a ModBusValue, the
            // cast gives null, the mask stays 0 and every input is reported unavailable.
            ModBusValue protoValue = m_protoValue as ModBusValue;
            if (protoValue != null && protoValue.ValueAsRegisters.Length > 0)
            {
                modBusValue = protoValue.ValueAsRegisters[0];
            }

            (m_serviceValue as CStatesAvailable).StatesAvailable = new List<IStateAvailable>();

            // reading the maximum number of inputs
            ProtocolModBus.ProtocolModBus proto = Protocol as ProtocolModBus.ProtocolModBus;
            // Same count register as the initial input states. A null or empty answer leaves the
            // list empty.
            ushort[] inputsMaxNumberProto = proto.ReadOperation(INPUT_MAX_NUMBER_START_ADDR, INPUT_MAX_NUMBER_REG_LEN);

            if (inputsMaxNumberProto != null && inputsMaxNumberProto.Length > 0)
            {
                // Example: a count of 4 and a mask of 0x0009 give inputs 0 and 3 available and
                // inputs 1 and 2 unavailable.
                for (int i = 0; i < inputsMaxNumberProto[0] && i < AVAIL_INPUT_VALUES.Length; i++)
                {
                    bool isAvailable = ((modBusValue & AVAIL_INPUT_VALUES[i]) == AVAIL_INPUT_VALUES[i]) ? true : false;

                    (m_serviceValue as CStatesAvailable).StatesAvailable.Add(new CStateAvailable(i, isAvailable));
                }
            }
        }
    }
}
