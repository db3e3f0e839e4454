/*
 * Reads the device's binary inputs into a CStates list. ReadServiceForced first loads the device's
 * declared states, then reads a count register and lets the protocol perform the read only if the
 * count is above zero. In the two-register value, register 0 holds the number of inputs and
 * register 1 a bitfield of active inputs. Input i takes bit i and the i-th declared state ID. The
 * declared list is null until ReadServiceForced runs, and while it is null an update only logs
 * errors and leaves States empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Rennetix.Protocol;
using Rennetix.Device;
using Rennetix.Services;
using Rennetix.ProtocolModBus;
using log4net;
using Rennetix.DCSDataAccessLayer.Model;
using Rennetix.Manager;

namespace Rennetix.DirisDevice
{
    public class DirisValueInputState : DeviceValue
    {
        /// <summary>
        /// Initialization of log feature
        /// </summary>
        private ILog m_log = LogManager.GetLogger(typeof(DirisValueInputState));
        
        /// <summary>Number of binary inputs and addresses are different depending of the Device definition.</summary>
        private const UInt16 INPUT_COUNT = 51968;
        
        /// <summary>binary input data length</summary>
        private const UInt16 SIZE_INPUT_COUNT = 1;

        /// <summary>
        /// Set from BaseDevice.StatesAvailable on each forced read; it bounds how many inputs can
        /// be mapped to state IDs.
        /// </summary>
        private DeviceStatesAvailable declaredStatesIDListForThisDevice = null;

        /// <summary>
        /// Class Constructor.
        /// </summary>
        public DirisValueInputState() :base()
        {
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CStates();
        }

        /// <summary>
        /// Service value update method.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            TwoWordsModBusValue protoValue = m_protoValue as TwoWordsModBusValue;

            // Register 0 holds the number of inputs reported by the device.
            UInt16 iterOutputs = protoValue.ValueAsRegisters[0];
            (m_serviceValue as CStates).States = new List<IState>();
            // Register 1 is a bitfield in which bit 0 is the first input.
            UInt16 activeInputs = protoValue.ValueAsRegisters[1];

            // "declaredStatesIDListForThisDevice" correspond to the declared States in DeviceDefinition.
            if ((this.declaredStatesIDListForThisDevice != null) && (this.declaredStatesIDListForThisDevice.DeviceStates != null) && (iterOutputs != 0) && (iterOutputs <= this.declaredStatesIDListForThisDevice.DeviceStates.Count()))
            {
                // Runs only when the count is between 1 and the number of declared states. For
                // example, a count of 3 with bitfield 0b101 gives CurrentState 1, 0, 1 for the
                // first three declared state IDs.
                for (int iterState = 0; iterState < iterOutputs; ++iterState)
                {
                    (m_serviceValue as CStates).States.Add(new CState() { CurrentState = (activeInputs & 0x0001), StateID = this.declaredStatesIDListForThisDevice.DeviceStates[iterState].StateID });
                    // Shifts the bitfield so the next input's bit sits in bit 0.
                    activeInputs >>= 1;
                }
            }
            else
            {
                // This branch is also taken when the count is zero or no states are declared.
                m_log.Error(String.Format("number of input states read is upper than the number of available input states declared. number of input states read: {0} ", iterOutputs));
                m_log.Error(String.Format("See the DeviceDefinition.xml file for more detail about the DeviceStatesAvailable for this device"));
            }
        }

        /// <summary>
        /// Before the reading this method check the available of this service
        /// </summary>
        /// <param name="Cfg"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            UInt16[] readValues = null;
            bool returnBoolean = false;

            ProtocolModBus.ProtocolModBus modBusProtocol = protocol as ProtocolModBus.ProtocolModBus;

            // Reads one register at INPUT_COUNT. The service counts as available only if exactly
            // one register comes back and its value is above zero.
            readValues = modBusProtocol.ReadOperation(INPUT_COUNT, SIZE_INPUT_COUNT);
            if (readValues != null && readValues.Length == 1)
            {
                if (readValues[0] > 0) returnBoolean = true;
            }
            return returnBoolean;
        }

        /// <param name="s_dev_name"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public override ICmdResult ReadServiceForced(String s_dev_name, Object param)
        {
            ICmdResult CmdResult = null;
            // Refreshes the declared states before the read, so the following update maps inputs
            // against the current device definition.
            declaredStatesIDListForThisDevice = this.BaseDevice.StatesAvailable;
            if (this.CheckTheAvailablityOfThisService(Cfg, Protocol))
            {
                // The read itself is delegated to the protocol with this service's configuration.
                CmdResult = Protocol.ReadServiceForced(s_dev_name, Cfg, null, null);
            }
            else CmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, -1, String.Format("Device is not in good configuration, respective module not present"));

            return CmdResult;
        }
    }
}
