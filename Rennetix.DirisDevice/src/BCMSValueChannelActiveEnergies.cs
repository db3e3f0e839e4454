/*
 * Turns a block of Modbus registers into a list of per-channel active-energy values, each built
 * from a pair of words (low word, then high word) and scaled by 1000. UpdateServiceValue clears
 * and refills the CValueList returned by GetOrCreateServiceValue. When cacheParam is a
 * CChannelNumberList, it adds one entry per requested one-based channel number, and null for a
 * channel beyond the valid ones. Otherwise it walks the register pairs from the start and stops at
 * the first pair whose low word is 0xFFFF. CheckTheAvailablityOfThisService reads one word at
 * 0x1A9 and reports the service available when bit 0 of that word is clear.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Linq;

namespace Rennetix.DirisDevice
{
    public class BCMSValueChannelActiveEnergies : BCMSValue
    {
        #region Constructors
        /// <summary>
        /// 
        /// </summary>
        public BCMSValueChannelActiveEnergies()
        {
            m_protoValue = new ModBusValue();
            SetServiceValue(new CValueList(), null);
        }
        #endregion

		#region Abstract Method Implementation

        /// <summary>
        /// 
        /// </summary>
        /// <param name="cacheParam"></param>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            ModBusValue refModBV = m_protoValue as ModBusValue;
            CChannelNumberList refNumberList = cacheParam as CChannelNumberList;

            CEa tmpEa;
            // The list is cleared before it is refilled, so entries from an earlier update never
            // remain in it.
            CValueList refVL = GetOrCreateServiceValue(cacheParam, typeof(CValueList)) as CValueList;
            refVL.ValueList.Clear();

            // Counts every register that is not 0xFFFF; halving this count gives the number of
            // channels treated as valid. For example, six such registers allow channels 1 to 3.
            int nbOfValidChannels = refModBV.ValueAsRegisters.Where(x=> x != 0xFFFF).Count();

            if (refNumberList != null)
            {
                foreach (int indexOfValues in refNumberList.ChannelNumberList)
                {
                    // Out-of-range channels still add a null entry, so the output list keeps one
                    // position per requested channel, in request order.
                    if (indexOfValues <= (nbOfValidChannels / 2))
                    {
                        // Channel numbers are one-based and each channel takes two registers.
                        // Channel 3 uses registers 4 and 5. If those hold 0x0001 and 0x0002, the
                        // value is (2 × 65536 + 1) × 1000 = 131073000.
                        int currentOffsetIndexOfValues = (indexOfValues - 1) * 2;
                        // Low word first, then high word. The high word is multiplied by 0x10000,
                        // and the result is then multiplied by 1000.
                        UInt64 value = ((UInt64)refModBV.ValueAsRegisters[currentOffsetIndexOfValues + 1] * 0x10000 + (UInt64)refModBV.ValueAsRegisters[currentOffsetIndexOfValues]) * 1000;
                        tmpEa = new CEa(value);
                        refVL.ValueList.Add(tmpEa);
                    }
                    else
                    {
                       refVL.ValueList.Add(null);
                    }
                }
            }
            else
            {
                // Steps two registers at a time. A 0xFFFF low word marks the end of the channels,
                // and no further pairs are read after it.
                for (int indexOfValues = 0; indexOfValues <= refModBV.ValueAsRegisters.Count() - 1; indexOfValues += 2)
                {
                    if (refModBV.ValueAsRegisters[indexOfValues] != 0xFFFF)
                    {
                        UInt64 value = ((UInt64)refModBV.ValueAsRegisters[indexOfValues + 1] * 0x10000 + (UInt64)refModBV.ValueAsRegisters[indexOfValues]) * 1000;
                        tmpEa = new CEa(value);
                        refVL.ValueList.Add(tmpEa);
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }
        #endregion

        public override bool CheckTheAvailablityOfThisService(Protocol.ServiceCfg serviceCfg, Protocol.Protocol protocol)
        {
            //Specification  : IQ1 presence.    
            //read operation from  device only IQ1 presence value ( address 0x1A9)
            ushort[] answer = null;
            bool serviceAvailable = false;
            ProtocolModBus.ProtocolModBus protocolMB = protocol as ProtocolModBus.ProtocolModBus;
            answer = protocolMB.ReadOperation(0x1A9, 0x1);

            if (answer != null)
            {
                // analyse answer 
                if ((answer[0] & 0x01) != 0x01)
                    serviceAvailable = true;
            }
            return serviceAvailable;


        }


    }
}
