using System;
using System.Linq;

using Rennetix.Protocol;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;


namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Class with the apparent power management
    /// </summary>
    public class BCMSValueChannelApparentPowers : BCMSValue
    {
        /// <summary>
        /// Class Constructor
        /// </summary>
        public BCMSValueChannelApparentPowers()
        {
            m_protoValue = new ModBusValue();
            SetServiceValue(new CValueList());
        }

        /// <summary>
        /// Update service value
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            ModBusValue protoValue = m_protoValue as ModBusValue;
            CChannelNumberList channelNumberList = cacheParam as CChannelNumberList;

            // Get service value
            CValueList serviceValue = GetOrCreateServiceValue(cacheParam, typeof(CValueList)) as CValueList;
            // Clear list of channel values
            serviceValue.ValueList.Clear();

            // Registers equal to 0xffff are unused channels. Requested channel numbers are
            // checked against the count of registers and against their own register value.
            int nbChannels = protoValue.ValueAsRegisters.Count(); // Channels value end with 0xffff if they are not all necessary : First correction to manage this anomalie of device
            
            // Depends of Nominal current value of sensor -> x10 or x100
            ushort[] modBusResult = null;
            bool c20a_5a = false;
            var modBusProtocol = Protocol as ProtocolModBus.ProtocolModBus;
            modBusResult = modBusProtocol.ReadOperation(0x01A9, 0x0001);
            if (modBusResult != null)
            {
                // Invert flag?
                if ((modBusResult[0] & 0x0040) == 0x0040)
                    c20a_5a = true;
                else
                    c20a_5a = false;
            }

            CS sValue;
            if (channelNumberList != null)
            {
                // One service value is requested
                foreach (int channelNumber in channelNumberList.ChannelNumberList)
                {
                    // Channel numbers are 1-based. A channel above the count or unused gets a null
                    // entry, so the output list keeps one entry per requested channel.
                    if (channelNumber <= nbChannels && protoValue.ValueAsRegisters[channelNumber - 1] != 0xffff)
                    {
                        if (c20a_5a) // Invert flag?
                            sValue = new CS((double)(protoValue.ValueAsRegisters[channelNumber - 1] * 10)); // x10
                        else
                            sValue = new CS((double)(protoValue.ValueAsRegisters[channelNumber - 1] * 100)); // x100
                        serviceValue.ValueList.Add(sValue);
                    }
                    else
                    {
                        serviceValue.ValueList.Add(null);
                    }
                }
            }
            else
            {
                // All services values have been requested
                foreach (ushort value in protoValue.ValueAsRegisters)
                {
                    if (value != 0xffff)
                    {
                        if (c20a_5a) // Invert flag?
                            sValue = new CS((double)(value * 10)); // x10
                        else
                            sValue = new CS((double)(value * 100)); // x100

                        serviceValue.ValueList.Add(sValue);
                    }
                    else
                    {
                        // Reading stops at the first 0xffff, and any later registers are ignored.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Check if register requested exist in device model
        /// </summary>
        public override bool CheckTheAvailablityOfThisService(ServiceCfg serviceCfg, Protocol.Protocol protocol)
        {
            ushort[] outputConfiguration = null;
            bool output_OK = false;

            ProtocolModBus.ProtocolModBus modBusProtocol = protocol as ProtocolModBus.ProtocolModBus;
            outputConfiguration = modBusProtocol.ReadOperation(0x01A9, 0x0001);
            if (outputConfiguration != null)
            {
                // The service is unavailable when bit 0x0001 of register 0x01A9 is set, and also
                // when the read fails.
                if ((outputConfiguration[0] & 0x0001) == 0x0001)
                    output_OK = false;
                else
                    output_OK = true;
            }
            return output_OK;
        }
    }
}
