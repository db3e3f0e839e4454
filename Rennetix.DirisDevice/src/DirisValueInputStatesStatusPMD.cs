using System;
using System.Collections.Generic;

using Rennetix.Protocol;
using Rennetix.Device;
using Rennetix.Services;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Class which manages the value about status of binary inputs
    /// </summary>
    public class DirisValueInputStatesStatusPMD : DeviceValue
    {
        /// <summary>
        /// Start address. Indicates the number of available input states
        /// </summary>
        private const ushort STATE_COUNT_START_ADDR = 11248;

        /// <summary>
        /// Register length. Indicates the number of available input states
        /// </summary>
        private const ushort STATE_COUNT_REG_LEN = 1;

        /// <summary>
        /// Available values for contacts
        /// </summary>
        private ushort[] ACTIVATE_VALUES = new ushort[16]
        {
            1,2,4,8,16,32,64,128,256,512,1024,2048,4096,8192,16384,32768
        };

        /// <summary>
        /// The register at STATE_COUNT_START_ADDR gives the number of inputs to report, and
        /// ACTIVATE_VALUES holds one bit mask per input, so at most 16 inputs can be described.
        /// </summary>
        public DirisValueInputStatesStatusPMD():base()
        {
            m_serviceValue = new CStatesStatus();
            m_protoValue = new ModBusValue();
        }

        /// <summary>
        /// Service value update method.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            // With no register in the protocol value, the bitfield stays zero and every reported
            // input comes out inactive.
            ushort StatesStatus = 0;
            ModBusValue protoValue = m_protoValue as ModBusValue;
            if (protoValue != null && protoValue.ValueAsRegisters.Length > 0)
            {
                StatesStatus = protoValue.ValueAsRegisters[0];
            }

            (m_serviceValue as CStatesStatus).StatesStatus = new List<IStateStatus>();

            var modBusProtocol = Protocol as ProtocolModBus.ProtocolModBus;
            // This is a second read on the device, done on each update, to learn how many inputs
            // exist; if it fails or returns nothing, the state list is left empty.
            ushort[] readValues = modBusProtocol.ReadOperation(STATE_COUNT_START_ADDR, STATE_COUNT_REG_LEN);
            if (readValues != null && readValues.Length > 0)
            {
                for (int iterState = 0; iterState < readValues[0]; iterState++)
                {
                    // Input n is active when bit n of the first register is set; for example,
                    // 0x0005 marks inputs 0 and 2 active. A count above 16 would index past
                    // ACTIVATE_VALUES.
                    B30StateStatus stateStatus = ((StatesStatus & ACTIVATE_VALUES[iterState]) == ACTIVATE_VALUES[iterState]) ? B30StateStatus.STATE_ACTIVE : B30StateStatus.STATE_INACTIVE;
                    (m_serviceValue as CStatesStatus).StatesStatus.Add(new CStateStatus(iterState, stateStatus));
                }
            }
        }

    }
}
