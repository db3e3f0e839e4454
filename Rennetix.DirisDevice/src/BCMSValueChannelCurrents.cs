using System.Linq;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using log4net;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Turns a block of per-channel current registers into a list of CI values, where a register
    /// holding 0xFFFF marks a channel the device does not have.
    /// </summary>
    public class BCMSValueChannelCurrents : BCMSValue
    {
        public BCMSValueChannelCurrents()
        {
            // instance of protocol value object
            m_protoValue = new ModBusValue();

            // instance of service value object and init to 0
            SetServiceValue(new CValueList());
        }

        /// <summary>
        /// With a channel list, the output keeps one slot per requested channel, null where the
        /// channel is missing. Without one, it lists every channel up to the first 0xFFFF.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            ModBusValue protoValue = m_protoValue as ModBusValue;
            CChannelNumberList chNumberList = cacheParam as CChannelNumberList;
            CI value;

            var valueList = GetOrCreateServiceValue(cacheParam, typeof(CValueList)) as CValueList;
            valueList.ValueList.Clear();

            // This counts every register; channel numbers are 1-based positions, and a register
            // of 0xFFFF marks a missing channel.
            int existingChannels = protoValue.ValueAsRegisters.Count();
            if (chNumberList != null)
            {
                foreach (int nChannelNumber in chNumberList.ChannelNumberList)
                {
                    // A channel number of zero or less would index before the array. Only numbers
                    // from 1 to existingChannels are read, and only when the channel exists.
                    if (nChannelNumber <= existingChannels && protoValue.ValueAsRegisters[nChannelNumber - 1] != 0xFFFF)
                    {
                        // Example: a raw value of 52 with multiplier 100 gives 5200 mA.
                        value = new CI(protoValue.ValueAsRegisters[nChannelNumber - 1] * GetMultiplier());
                        valueList.ValueList.Add(value);
                    }
                    else
                        valueList.ValueList.Add(null);
                }
            }
            else
            {
                // Stops at the first 0xFFFF, so registers after a gap are never reported.
                foreach (ushort uiValue in protoValue.ValueAsRegisters)
                {
                    if (uiValue != 0xFFFF)
                    {
                        value = new CI(uiValue * GetMultiplier());
                        valueList.ValueList.Add(value);
                    }
                    else
                        break;
                }
            }
        }

        /// <summary>
        /// Retourne la valeur à appliquer à la valeur brute contenue dans la registre Modbus.
        /// Par exemple, 104 contient la valeur des courants : pour avoir la valeur en milliAmps, il faut multiplier la valeur contenue dans
        /// 104 par 100.
        /// </summary>
        /// <returns></returns>
        protected virtual int GetMultiplier()
        {
            return 100;
        }
    }
}
