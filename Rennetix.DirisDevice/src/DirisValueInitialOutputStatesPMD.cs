/*
 * Builds the list of initial output states from a register bit mask, one entry per output up to
 * the maximum output count the device reports. Bit i of the mask sets the first constructor
 * argument of output i. The mask comes from the protocol value that was already read. The output
 * count is read again from the device on each update through the ModBus protocol.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Collections.Generic;

namespace Rennetix.DirisDevice
{
    public class DirisValueInitialOutputStatesPMD : DeviceValue
    {
        private const ushort OUTPUT_MAX_NUMBER_START_ADDR = 0x2C10;
        private const ushort OUTPUT_MAX_NUMBER_REG_LEN = 0x1;

        /// <summary>
        /// One single-bit mask per output position 0 to 15. Its length limits the loop to 16
        /// outputs whatever count the device reports.
        /// </summary>
        private ushort[] AVAIL_OUTPUT_VALUES = { 0x1, 0x2, 0x4, 0x8, 0x10, 0x20, 0x40, 0x80, 0x100, 0x200, 0x400, 0x800, 0x1000, 0x2000, 0x4000, 0x8000 };

        public DirisValueInitialOutputStatesPMD()
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CInitialOutputStates();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            ushort modBusValue = 0;
            ModBusValue protoValue = m_protoValue as ModBusValue;
            // An empty register array leaves the mask at 0, so every output gets false.
            if (protoValue != null && protoValue.ValueAsRegisters.Length > 0)
                modBusValue = protoValue.ValueAsRegisters[0];

            (m_serviceValue as CInitialOutputStates).InitialOutputStates = new List<IInitialOutputState>();

            // reading the maximum number of outputs
            ProtocolModBus.ProtocolModBus proto = Protocol as ProtocolModBus.ProtocolModBus;
            // Reads a single register holding the maximum number of outputs. A null or empty
            // answer leaves the list empty.
            ushort[] outputsMaxNumberProto = proto.ReadOperation(OUTPUT_MAX_NUMBER_START_ADDR, OUTPUT_MAX_NUMBER_REG_LEN);

            if (outputsMaxNumberProto != null && outputsMaxNumberProto.Length > 0)
            {
                for (int i = 0; i < outputsMaxNumberProto[0] && i < AVAIL_OUTPUT_VALUES.Length; i++)
                {
                    // Example: a mask of 0x0006 with a count of 3 yields false, true, true for
                    // outputs 0, 1 and 2.
                    bool outputType = ((modBusValue & AVAIL_OUTPUT_VALUES[i]) == AVAIL_OUTPUT_VALUES[i]) ? true : false;

                    (m_serviceValue as CInitialOutputStates).InitialOutputStates.Add(new CInitialOutputState(outputType, false));
                }
            }
        }
    }
}
