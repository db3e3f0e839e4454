/*
 * Turns two ModBus words into the status of each state declared for an UPS. ReadServiceForced
 * stores the state list declared for the device in BaseDevice before reading. UpdateServiceValue
 * walks that stored list, so the read has to have run first.
 */
using log4net;
using Rennetix.DCSDataAccessLayer.Model;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.UPSDevice
{
    /// <summary>
    /// Implémentation spécifique d'une DeviceValue pour UPS
    /// </summary>
    public class UPSValueStates : DeviceValue
    {
        DeviceStatesAvailable declaredStatesIDListForThisDevice;
        private ILog m_Log = LogManager.GetLogger(typeof(UPSValueStates));


        public UPSValueStates()
        {
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CStates();
        }
        public UPSValueStates(XElement xml_node_param)
        {
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CStates();
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            declaredStatesIDListForThisDevice = BaseDevice.StatesAvailable;
            ICmdResult iCmdRes;
            iCmdRes = Protocol.ReadServiceForced(s_dev_name, Cfg, null, null);
            return iCmdRes;
        }

        /// <summary>
        /// The states list is rebuilt on each update. Unlike the alarms, every declared state gets
        /// a CState, with activity 1 when its bit is set and 0 otherwise. Null registers leave the
        /// list empty.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            (m_serviceValue as CStates).States = new List<IState>();
            ModBusValue modBusValueUPS = m_protoValue as ModBusValue;
            if (modBusValueUPS.ValueAsRegisters != null)
            {
                foreach (DeviceStateAvailable stateAUPS in declaredStatesIDListForThisDevice.DeviceStates)
                {
                    int stateStatus = 0;
                    // DeviceStateID selects register ID / 16 and bit ID % 16. For example, ID 17
                    // reads register 1 and shifts by 14, so bit 1 lands under the 0x8000 mask.
                    UInt16 myUInt16 = modBusValueUPS.ValueAsRegisters[stateAUPS.DeviceStateID / 16];
                    if (((myUInt16 << (15 - stateAUPS.DeviceStateID % 16)) & 0x8000) == 0x8000)
                    {
                        stateStatus = 1;
                    }
                    (m_serviceValue as CStates).States.Add(new CState { StateActivity = stateStatus, StateID = stateAUPS.StateID });

                }
            }
        }
    }
}
