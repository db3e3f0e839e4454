/*
 * Builds the list of initial input states from a register bit mask, one entry per input up to the
 * maximum input count the device reports. A set bit marks the input as normally closed (NC) and a
 * clear bit as normally open (NO). The mask comes from the protocol value that was already read.
 * The input count is fetched with a further ModBus read on every update, so Protocol must be a
 * ModBus protocol when UpdateServiceValue runs.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Collections.Generic;

namespace Rennetix.DirisDevice
{
    public class DirisValueInitialInputStatesPMD : DeviceValue
    {
        private const ushort INPUT_MAX_NUMBER_START_ADDR = 0x2BF0;
        private const ushort INPUT_MAX_NUMBER_REG_LEN = 0x1;

        /// <summary>
        /// Single-bit masks for inputs 0 to 15. The array length caps the loop at 16 inputs even
        /// when the device reports more.
        /// </summary>
        private ushort[] INPUTS_NC_VALUES = { 0x1, 0x2, 0x4, 0x8, 0x10, 0x20, 0x40, 0x80, 0x100, 0x200, 0x400, 0x800, 0x1000, 0x2000, 0x4000, 0x8000 };

        public DirisValueInitialInputStatesPMD()
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CInitialInputStates();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {            
            // reading registers
            ushort inputParameter = 0;
            ModBusValue protoValue = m_protoValue as ModBusValue;
            // With no register read, the mask stays 0, so every listed input comes out normally
            // open.
            if (protoValue != null && protoValue.ValueAsRegisters.Length > 0)
                inputParameter = protoValue.ValueAsRegisters[0];

            (m_serviceValue as CInitialInputStates).InitialInputStates = new List<IInitialInputState>();

            // reading the maximum number of inputs
            ProtocolModBus.ProtocolModBus proto = Protocol as ProtocolModBus.ProtocolModBus;
            ushort[] inputsMaxNumberProto = proto.ReadOperation(INPUT_MAX_NUMBER_START_ADDR, INPUT_MAX_NUMBER_REG_LEN);

            if (inputsMaxNumberProto != null && inputsMaxNumberProto.Length > 0)
            {
                // Example: a count of 3 and a mask of 0x0005 give input 0 NC, input 1 NO and input
                // 2 NC. If the count read returns nothing, the list stays empty.
                for (int i = 0; i < inputsMaxNumberProto[0] && i < INPUTS_NC_VALUES.Length; i++)
                {
                    InputType inputType = ((inputParameter & INPUTS_NC_VALUES[i]) == INPUTS_NC_VALUES[i]) ? InputType.INPUT_WITH_CONTACT_NC : InputType.INPUT_WITH_CONTACT_NO;

                    (m_serviceValue as CInitialInputStates).InitialInputStates.Add(new CInitialInputState(i, inputType));
                }
            }
        }
    }
}
