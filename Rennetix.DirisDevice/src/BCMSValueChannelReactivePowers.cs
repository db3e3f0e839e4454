/*
 * Turns a Modbus frame of per-channel reactive power registers into a list of CQ values. Each raw
 * register is scaled by 10 or by 100, chosen by a bit read live from device register 425.
 * UpdateServiceValue fills the list either for a requested channel list or for the whole frame.
 * CheckTheAvailablityOfThisService reads the same register to decide whether the service is
 * offered. Both methods do a Modbus read every time they run.
 */
using Rennetix.Device;
using Rennetix.Services;
using System.Linq;
using Rennetix.Services.Metrology;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Provides methods to convert proto values of reactive power channels for BCMS device.
    /// </summary>
    public class BCMSValueChannelReactivePowers : BCMSValue
    {
        /// <summary>
        /// Starts with an empty Modbus frame and an empty CValueList, so a service value exists
        /// before the first update.
        /// </summary>
        public BCMSValueChannelReactivePowers()
        {
            this.m_protoValue = new ModBusValue();
            this.SetServiceValue(new CValueList(), null);
        }

        /// <summary>
        /// cacheParam has two roles: it is the key for GetOrCreateServiceValue, and when it is a
        /// CChannelNumberList it is also the set of wanted channels.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            ModBusValue inMbValue = this.m_protoValue as ModBusValue;
            CChannelNumberList channelWantedConfiguration = cacheParam as CChannelNumberList;
            CQ cq;
            CValueList outcValueList = this.GetOrCreateServiceValue(cacheParam, typeof(CValueList)) as CValueList;
            // Clearing first keeps the output to this frame's values only, even when the returned
            // list already holds entries.
            outcValueList.ValueList.Clear();

            // This counts the registers in the frame. Wanted channels are checked against this
            // count and against their own register value.
            int num = inMbValue.ValueAsRegisters.Count();

            ushort[] ChannelReadingOptionA = null;
            bool isEnabled = false;
            ProtocolModBus.ProtocolModBus protocolModBus = this.Protocol as ProtocolModBus.ProtocolModBus;

            ///Get the ChannelReagingOption Register
            ChannelReadingOptionA = protocolModBus.ReadOperation(425, 1, null);

            // If the option read returns null, isEnabled stays false and the ×100 scale applies.
            if (ChannelReadingOptionA != null)
            {
                // Bit value 64 of the option register picks the scale. Example: raw 25 gives 250
                // when the bit is set and 2500 when it is clear.
                if ((ChannelReadingOptionA[0] & 64) == 64)
                    isEnabled = true;
            }

            if (channelWantedConfiguration != null)
            {
                // Channel numbers are 1-based. Channels beyond the count or marked unused get a null
                // entry, so the output stays aligned with the requested list.
                foreach (int channel in channelWantedConfiguration.ChannelNumberList)
                {
                    // Example: wanted list {1, 3} against a 2-register frame. Channel 1 yields a
                    // value, and channel 3 exceeds the count and yields null.
                    if (channel <= num && inMbValue.ValueAsRegisters[channel - 1] != 0xFFFF)
                    {
                        if (isEnabled) cq = new CQ((double)inMbValue.ValueAsRegisters[channel - 1] * 10);
                        else cq = new CQ((double)inMbValue.ValueAsRegisters[channel - 1] * 100);

                        outcValueList.ValueList.Add(cq);
                    }
                    else
                    {
                        outcValueList.ValueList.Add(null);
                    }
                }
            }
            else
            {
                // With no channel list, registers are taken in order until the first 0xFFFF, which
                // ends the list. Example with the bit clear: {5, 7, 0xFFFF, 9} gives {500, 700}.
                foreach (ushort channel in inMbValue.ValueAsRegisters)
                {
                    if (channel != 0xFFFF)
                    {
                        if (isEnabled) cq = new CQ((double)channel * 10);
                        else cq = new CQ((double)channel * 100);

                        outcValueList.ValueList.Add(cq);
                    }
                    else
                        break;
                }
            }
        }

        /// <summary>
        /// Reads option register 425 through the given protocol. A failed (null) read reports the
        /// service as unavailable.
        /// </summary>
        public override bool CheckTheAvailablityOfThisService(Rennetix.Protocol.ServiceCfg serviceCfg, Rennetix.Protocol.Protocol protocol)
        {
            ushort[] registerValues = null;
            bool Result = false;

            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;

            ///Get the ChannelReagingOption Register
            registerValues = protocolModBus.ReadOperation(425, 1, null);

            if (registerValues != null)
            {
                // Available only when bit value 1 is clear. Example: 0x0040 gives true, and 0x0041
                // gives false.
                if ((registerValues[0] & 1) != 1)
                    Result = true;
                
            }

            return Result;
        }
    }
}
