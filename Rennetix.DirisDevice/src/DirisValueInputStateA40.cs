/*
 * Maps a two-register ModBus value to a list of input states, one per input. Register 0 holds the
 * input count and register 1 the state mask. Each state takes its StateID from the device's
 * declared state list, position by position. ReadServiceForced stores that declared list first,
 * then checks the module by reading the count registers, and only then asks the protocol for the
 * service. UpdateServiceValue relies on that stored list, so until ReadServiceForced has run it
 * only logs errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using log4net;

namespace Rennetix.DirisDevice
{
    public class DirisValueInputStateA40 : DeviceValue
    {
        private ILog m_log = LogManager.GetLogger(typeof(DirisValueInputStateA40));
        //this member is used to convert from mask representation of register value to services
        DCSDataAccessLayer.Model.DeviceStatesAvailable declaredStatesIDListForThisDevice = null;
        /// <summary>
        /// Address of the input count. CheckTheAvailablityOfThisService reads SIZE_INPUT_COUNT
        /// registers starting here.
        /// </summary>
        private const ushort INPUT_COUNT = 0x36c;
        private const ushort SIZE_INPUT_COUNT = 2;

        public DirisValueInputStateA40()
        {
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CStates();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {

            TwoWordsModBusValue protoValue = m_protoValue as TwoWordsModBusValue;

            // Register 0 holds the input count and register 1 the bit mask; the mask is read one
            // bit per input, lowest bit first.
            ushort inputStateCount = protoValue.ValueAsRegisters[0];
            (m_serviceValue as CStates).States = new List<IState>();
            ushort inputParameter = protoValue.ValueAsRegisters[1];

            // The count must be between 1 and the number of declared states, so that every index
            // has a StateID. A count of zero also takes the else branch and logs.
            if (declaredStatesIDListForThisDevice != null
             && declaredStatesIDListForThisDevice.DeviceStates != null
             && inputStateCount > 0
             && inputStateCount <= declaredStatesIDListForThisDevice.DeviceStates.Count())
            {
                // Example: a count of 3 and a mask of 0b101 give states 1, 0, 1, paired with the
                // first three declared StateIDs.
                for (int i = 0; i < inputStateCount; i++)
                {

                    (m_serviceValue as CStates).States.Add(
                        new CState()
                        {
                            CurrentState = inputParameter & (0x1),
                            StateID = declaredStatesIDListForThisDevice.DeviceStates[i].StateID
                        });
                    // Shifting right brings the next input's bit into position 0 for the next
                    // pass.
                    inputParameter = (ushort)(inputParameter >> 1);
                }
            }
            else
            {
                m_log.Error(string.Format("number of input states read is upper than the number of available input states declared. number of input states read: {0} ", inputStateCount));
                m_log.Error(string.Format("See the DeviceDefinition.xml file for more detail about the DeviceStatesAvailable for this device"));
            }

        }



        /// <summary>
        /// Returns true only when exactly two registers come back and the first, the input count,
        /// is above zero. A null answer gives false.
        /// </summary>
        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            ushort[] nbInput = null;
            bool res = false;

            ProtocolModBus.ProtocolModBus proto = protocol as ProtocolModBus.ProtocolModBus;

            nbInput = proto.ReadOperation(INPUT_COUNT, SIZE_INPUT_COUNT);

            if (nbInput != null && nbInput.Length == SIZE_INPUT_COUNT)
            {
                if (nbInput[0] > 0) res = true;
            }

            return res;
        }


        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmdRes = null;

            // Must be set before the protocol read so that UpdateServiceValue maps bits against
            // this device's current declared states.
            declaredStatesIDListForThisDevice = base.BaseDevice.StatesAvailable;

            if (CheckTheAvailablityOfThisService(Cfg, Protocol))
            {
                // When the check fails, no protocol read is made and an error result is returned
                // instead.
                cmdRes = Protocol.ReadServiceForced(s_dev_name, Cfg, null, null);
            }
            else
                cmdRes = new CmdResult(s_dev_name, Cfg.ServiceName, ResultCode.Error, string.Format("Device is not in good configuration, respective module not present"));

            return cmdRes;
        }
    }
}
