/*
 * Decodes B30 input registers into states for the enabled inputs only. The register layout is: [0]
 * input count, [1] enabled mask, [2] activated mask, [3] initial-state mask, and [4+i] the
 * assignment of input i. StateIDs come from the base device's declared states by input index.
 * ReadServiceForced turns a CStates result with no states into an error result.
 */
using System;
using System.Linq;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using log4net;

namespace Rennetix.DirisDevice
{
    public class DirisValueInputStatesB30 : DeviceValue
    {
        private ILog m_log = LogManager.GetLogger(typeof(DirisValueInputStatesB30));
        /// <summary>
        /// Index of the first assignment register. It is also the minimum number of registers
        /// needed for the four header registers.
        /// </summary>
        const int inputFunctionOffset = 4;

        public DirisValueInputStatesB30()
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CStates();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            CStates serviceValue = m_serviceValue as CStates;
            ModBusValue protoValue = m_protoValue as ModBusValue;

            // The existing list is cleared in place, so states from a previous read never linger.
            serviceValue.States.Clear();

            if (protoValue != null && protoValue.ValueAsRegisters.Length >= inputFunctionOffset)
            {
                var nbInputs = protoValue.ValueAsRegisters[0];
                var stateInputs = protoValue.ValueAsRegisters[1];
                var activatedState = protoValue.ValueAsRegisters[2];
                var initialState = protoValue.ValueAsRegisters[3];

                // The count may not exceed the declared states, because each enabled input looks
                // up its StateID by index.
                if (BaseDevice.StatesAvailable != null && BaseDevice.StatesAvailable.DeviceStates != null && nbInputs <= BaseDevice.StatesAvailable.DeviceStates.Count())
                {
                    if (serviceValue != null)
                    {
                        // The loop also stops when the assignment register for input i is missing.
                        // Example: with 6 registers and nbInputs 4, only inputs 0 and 1 are
                        // handled.
                        for (int i = 0; i < nbInputs && inputFunctionOffset + i < protoValue.ValueAsRegisters.Length; i++)
                        {
                            // Disabled inputs are skipped, so the list can be shorter than
                            // nbInputs and list positions need not match input numbers.
                            bool isEnabled = (stateInputs & (1 << i)) != 0;
                            if (isEnabled)
                            {
                                IState newState = new CState
                                {
                                    StateActivity = (activatedState >> i) & 1,
                                    StateID = BaseDevice.StatesAvailable.DeviceStates[i].StateID,
                                    InitialState = (initialState >> i) & 1,
                                    Assignment = protoValue.ValueAsRegisters[inputFunctionOffset + i],
                                    CurrentState = (((activatedState >> i) & 1) == ((initialState >> i) & 1)) ? 0 : 1
                                };

                                serviceValue.States.Add(newState);
                            }
                        }
                    }
                    else
                    {
                        m_log.Error(string.Format("Device is not in good configuration."));
                    }
                }
                else
                {
                    m_log.Error(string.Format("number of input states read is upper than the number of available input states declared. number of input states read: {0} ", nbInputs));
                    m_log.Error(string.Format("See the DeviceDefinition.xml file for more detail about the DeviceStatesAvailable for this device"));
                }
            }
            else
            {
                m_log.Error(string.Format("Device is not in good configuration."));
            }
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult resp = Protocol.ReadServiceForced(s_dev_name, Cfg, null, null);

            if (resp != null)
            {
                CStates states = resp as CStates;

                // Only a CStates result with a null or empty list is replaced. Other result types
                // pass through unchanged.
                if (states != null && (states.States == null || states.States.Count == 0))
                {
                    resp = new CmdResult(s_dev_name, Cfg.ServiceName, ResultCode.Error, string.Format("Device is not in good configuration, respective module not present"));
                }
            }

            return resp;
        }
    }
}
