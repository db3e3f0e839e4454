/*
 * Turns one register into exactly seven input states, one per low bit, lowest bit first. Each
 * state takes its StateID from the device's declared state list by position. ReadServiceForced
 * stores that list from the base device before delegating the read to the protocol, with no
 * availability check. UpdateServiceValue uses the list stored by the last such call.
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
    public class DirisValueInputStateCountisCI : DeviceValue
    {
        public DirisValueInputStateCountisCI()
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CStates();
        }

        /// <summary>
        /// Fixed number of inputs. Bits 0 to 6 are read and any higher bits are ignored.
        /// </summary>
        public const ushort INPUT_COUNT = 7;

        //this member is used to convert from mask representation of register value to services
        private DCSDataAccessLayer.Model.DeviceStatesAvailable declaredStatesIDListForThisDevice;

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            // Stored before the read so that UpdateServiceValue has the declared states to pair
            // with the bits.
            declaredStatesIDListForThisDevice = base.BaseDevice.StatesAvailable;

            return Protocol.ReadServiceForced(s_dev_name, Cfg, null, null);
        }


        private ILog m_log = LogManager.GetLogger(typeof(DirisValueInputStateCountisCI));



        protected override void UpdateServiceValue(object cacheParam = null)
        {


            OneWordModBusValue protoValue = m_protoValue as OneWordModBusValue;



            (m_serviceValue as CStates).States = new List<IState>(INPUT_COUNT);
            // Example: 0x0045 (binary 1000101) gives states 1, 0, 1, 0, 0, 0, 1 for inputs 0 to 6.
            ushort inputParameter = protoValue.UIntValue;

            // At least seven declared states are needed. With fewer, the list stays empty and only
            // errors are logged.
            if (declaredStatesIDListForThisDevice.DeviceStates != null
              && INPUT_COUNT <= declaredStatesIDListForThisDevice.DeviceStates.Count())
            {
                for (int i = 0; i < INPUT_COUNT; i++)
                {
                    string stateId = declaredStatesIDListForThisDevice.DeviceStates[i].StateID;
                    (m_serviceValue as CStates).States.Add(new CState()
                    {
                        CurrentState = inputParameter & (0x1),
                        StateID = stateId
                    });
                    // Brings the next input's bit down to position 0.
                    inputParameter = (ushort)(inputParameter >> 1);
                }
            }
            else
            {
                m_log.Error(string.Format("number of input states read is upper than the number of available input states declared. number of input states read: {0} ", INPUT_COUNT));
                m_log.Error(string.Format("See the DeviceDefinition.xml file for more detail about the DeviceStatesAvailable for this device"));
            }
        }
    }
}
