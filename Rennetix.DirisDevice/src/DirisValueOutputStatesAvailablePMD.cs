/*
 * Builds an availability flag for each output from one register's bit mask, up to the maximum
 * output count the device reports. The count is read again on each update through the ModBus
 * protocol. Bit i set marks output i as available.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Collections.Generic;

namespace Rennetix.DirisDevice
{
    public class DirisValueOutputStatesAvailablePMD : DeviceValue
    {
        private const ushort OUTPUT_MAX_NUMBER_START_ADDR = 0x2C10;
        private const ushort OUTPUT_MAX_NUMBER_REG_LEN = 0x1;

        /// <summary>
        /// Masks for positions 0 to 15. Their length bounds the list at 16 entries.
        /// </summary>
        private ushort[] AVAIL_OUTPUT_VALUES = { 0x1, 0x2, 0x4, 0x8, 0x10, 0x20, 0x40, 0x80, 0x100, 0x200, 0x400, 0x800, 0x1000, 0x2000, 0x4000, 0x8000 };

        public DirisValueOutputStatesAvailablePMD()
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CStatesAvailable();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            ushort modBusValue = 0;
            // Created as a OneWordModBusValue. If it is not a ModBusValue, the cast gives null,
            // the mask stays 0 and all outputs are flagged unavailable.
            ModBusValue protoValue = m_protoValue as ModBusValue;
            if (protoValue != null && protoValue.ValueAsRegisters.Length > 0)
                modBusValue = protoValue.ValueAsRegisters[0];

            (m_serviceValue as CStatesAvailable).StatesAvailable = new List<IStateAvailable>();

            // reading the maximum number of outputs
            ProtocolModBus.ProtocolModBus proto = Protocol as ProtocolModBus.ProtocolModBus;
            // A null or empty count answer leaves the list empty.
            ushort[] outputsMaxNumberProto = proto.ReadOperation(OUTPUT_MAX_NUMBER_START_ADDR, OUTPUT_MAX_NUMBER_REG_LEN);

            if (outputsMaxNumberProto != null && outputsMaxNumberProto.Length > 0)
            {
                for (int i = 0; i < outputsMaxNumberProto[0] && i < AVAIL_OUTPUT_VALUES.Length; i++)
                {
                    // Example: a mask of 0x0002 with a count of 2 gives output 0 false and output
                    // 1 true.
                    bool outputType = ((modBusValue & AVAIL_OUTPUT_VALUES[i]) == AVAIL_OUTPUT_VALUES[i]) ? true : false;

                    (m_serviceValue as CStatesAvailable).StatesAvailable.Add(new CStateAvailable(i, outputType));
                }
            }
        }
    }
}
