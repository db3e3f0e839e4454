/*
 * Produces two input states, one from bit 0 of each of the first two registers. Each state is
 * paired with the first and second declared StateID of the device. The declared state list is
 * fetched from the base device on every update, so no prior forced read is needed. When the
 * registers or the declared states are too few, the state list stays empty and an error is logged.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;

namespace Rennetix.DirisDevice
{
    public class DirisValueInputStatesA17 : DeviceValue
    {
        private ILog m_log = LogManager.GetLogger(typeof(DirisValueInputState));
        /// <summary>
        /// Used both as the minimum number of registers and as the minimum number of declared
        /// states.
        /// </summary>
        private short INPUT_COUNT = 2;
        //this member is used to convert from mask representation of register value to services
        DCSDataAccessLayer.Model.DeviceStatesAvailable declaredStatesIDListForThisDevice = null;

        public DirisValueInputStatesA17()
        {            
            m_protoValue = new ModBusValue();
            m_serviceValue = new CStates();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            ushort inputParameter1 = 0;
            ushort inputParameter2 = 0;
            ModBusValue protoValue = m_protoValue as ModBusValue;            

            // Refreshed on each update, so changes to the device's declared states are picked up
            // without any other call.
            declaredStatesIDListForThisDevice = base.BaseDevice.StatesAvailable;
            // If the service value is not a CStates, nothing is built and only an error is logged.
            if (m_serviceValue is CStates)
            {

                (m_serviceValue as CStates).States = new List<IState>();
                // At least two registers are required. Any further registers are ignored.
                if (protoValue != null &&
                    protoValue.ValueAsRegisters != null &&
                    protoValue.ValueAsRegisters.Length >= INPUT_COUNT)
                {
                    // Only bit 0 of each register counts. Example: registers 0x0003 and 0x0000
                    // give states 1 and 0.
                    inputParameter1 = protoValue.ValueAsRegisters[0];
                    inputParameter2 = protoValue.ValueAsRegisters[1];

                    // The first two declared StateIDs are used in order, so the declared list must
                    // hold at least two entries.
                    if (declaredStatesIDListForThisDevice != null
                     && declaredStatesIDListForThisDevice.DeviceStates != null
                     && declaredStatesIDListForThisDevice.DeviceStates.Count() >= INPUT_COUNT)
                    {


                        (m_serviceValue as CStates).States.Add(new CState()
                        {
                            CurrentState = inputParameter1 & (0x1),
                            StateID = declaredStatesIDListForThisDevice.DeviceStates[0].StateID
                        });

                        (m_serviceValue as CStates).States.Add(new CState()
                        {
                            CurrentState = inputParameter2 & (0x1),
                            StateID = declaredStatesIDListForThisDevice.DeviceStates[1].StateID
                        });
                    }
                    else
                    {
                        m_log.Error(string.Format("number of input states read is upper than the number of available input states declared. number of input states read: {0} ", INPUT_COUNT));
                        m_log.Error(string.Format("See the DeviceDefinition.xml file for more detail about the DeviceStatesAvailable for this device"));
                    }
                }
                else
                {
                    // Reached when the protocol value is missing or has fewer than two registers.
                    m_log.Error(string.Format("Device is not in good configuration."));
                }
            }
            else
            {
                m_log.Error(string.Format("Device is not in good configuration."));
            }
        }
    }
}
