/*
 * Decodes a counted list of two-word impulse totals into a new CImpulseCountersMgr that replaces
 * the service value on each refresh. Registers 0 and 1 hold the count, capped at
 * NB_MAX_IMPULSE_VALUE, each following pair holds one counter's total, and every decoded counter
 * is marked enabled.
 */
using System;
using System.Linq;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueImpulseCountersCommon : DirisValueImpulseCounters
    {

        private const int SIZE_OF_AN_IMPULSE_VALUE = 2;
        private const int NB_MAX_IMPULSE_VALUE = 10;

        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            CImpulseCounter impulseCounter;
            CImpulseCountersMgr impulseCounterMgr;
            ModBusValue modbusValue = m_protoValue as ModBusValue;
            int beginIndex;
            int dbeginIndex = 0;
            TwoWordsModBusValue valueImpulseCounters = null;

            // With two or fewer registers the previous manager stays; otherwise the loop reads 2 +
            // 2 × count registers.
            if ((modbusValue.ValueAsRegisters != null) && (modbusValue.ValueAsRegisters.Count() > 2))
            {
                impulseCounter = new CImpulseCounter();
                impulseCounterMgr = new CImpulseCountersMgr();
                valueImpulseCounters = new TwoWordsModBusValue();

                /*** Index 0&1 = Header ; index 2&3 = value[0]***/
                valueImpulseCounters.Init(Convert.ToUInt16(modbusValue.ValueAsRegisters[0]), Convert.ToUInt16(modbusValue.ValueAsRegisters[1]));
                if (valueImpulseCounters.IntValue > NB_MAX_IMPULSE_VALUE)
                {
                    dbeginIndex = NB_MAX_IMPULSE_VALUE * SIZE_OF_AN_IMPULSE_VALUE;
                }
                
                else
                {
                    dbeginIndex = valueImpulseCounters.IntValue * SIZE_OF_AN_IMPULSE_VALUE;
                }

                beginIndex = SIZE_OF_AN_IMPULSE_VALUE;
                // dbeginIndex is twice the count, so a count of 3 gives i = 0, 2, 4 and reads
                // registers 2–3, 4–5 and 6–7; a count of 0 yields an empty manager. One
                // impulseCounter is reused as a template and copied into each new entry.
                for (int i = 0; i <= dbeginIndex - SIZE_OF_AN_IMPULSE_VALUE; i += SIZE_OF_AN_IMPULSE_VALUE)
                {
                    valueImpulseCounters.Init(Convert.ToUInt16(modbusValue.ValueAsRegisters[beginIndex + i]), Convert.ToUInt16(modbusValue.ValueAsRegisters[beginIndex + i + 1]));
                    impulseCounter.TotalValue = valueImpulseCounters.IntValue;
                    impulseCounter.Enable = true;
                    impulseCounterMgr.ImpulseCounters.Add(new CImpulseCounter(impulseCounter));


                }

                m_serviceValue = impulseCounterMgr;
            }

        }
		
    }
}
