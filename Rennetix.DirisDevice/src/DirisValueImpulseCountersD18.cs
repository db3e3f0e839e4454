/*
 * Decodes a fixed 780-register block describing 20 impulse counters into a new CImpulseCountersMgr
 * that replaces the service value. Four passes run in order: the first creates one counter per
 * 64-bit total, and the name, unit and enable passes then fill those same entries by position, so
 * the totals pass must come first. A block that is not exactly 780 registers leaves the service
 * value unchanged.
 */
using System;
using System.Linq;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueImpulseCountersD18 : DirisValueImpulseCounters
    {
        private const int SIZE_OF_AN_IMPULSE_VALUE = 4;
        private const int SIZE_OF_A_PARTIAL_IMPULSE_VALUE = 4;
        private const int SIZE_OF_COUNTER_NAME = 20;
        private const int SIZE_OF_UNIT_NAME = 10;
        private const int SIZE_OF_ENABLE_VALUE = 1;
        private const int NB_IMPULSE_COUNTERS = 20;
        /// <summary>
        /// Layout: totals at 0–79, a four-word-per-counter block at 80–159 that is not decoded,
        /// names at 160–559, units at 560–759, enable flags at 760–779.
        /// </summary>
        private const int NB_REGISTERS_READ = 780;

        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            CImpulseCounter impulseCounter;
            CImpulseCountersMgr impulseCounterMgr;
            ModBusValue modbusValue = m_protoValue as ModBusValue;
            int dbeginIndex = 0,enableSize = 0;
            int i;
            UInt16 ui16Value1, ui16Value2, ui16Value3, ui16Value4;
            int j = 0;

            if ((modbusValue.ValueAsRegisters != null)&& ( modbusValue.ValueAsRegisters.Count() == NB_REGISTERS_READ))
            {
                impulseCounter = new CImpulseCounter();
                impulseCounterMgr = new CImpulseCountersMgr();

                /*** Cumulative Values ***/
                dbeginIndex = NB_IMPULSE_COUNTERS * SIZE_OF_AN_IMPULSE_VALUE;
                // Runs with i = 0, 4, …, 76, once per counter.
                for (i = 0; i <= dbeginIndex - SIZE_OF_AN_IMPULSE_VALUE; i += SIZE_OF_AN_IMPULSE_VALUE)
                {
                    ui16Value1 = Convert.ToUInt16(modbusValue.ValueAsRegisters[i]);
                    ui16Value2 = Convert.ToUInt16(modbusValue.ValueAsRegisters[i + 1]);
                    ui16Value3 = Convert.ToUInt16(modbusValue.ValueAsRegisters[i + 2]);
                    ui16Value4 = Convert.ToUInt16(modbusValue.ValueAsRegisters[i + 3]);

                    // Combines four words with the first most significant: words 0, 0, 1, 5 give
                    // 65536 + 5 = 65541.
                    impulseCounter.TotalValue = ((Int64)ui16Value1 << 48) + ((Int64)ui16Value2 << 32) + ((Int64)ui16Value3 << 16) + ui16Value4;
                    impulseCounterMgr.ImpulseCounters.Add(new CImpulseCounter(impulseCounter));


                }


                /*** Name ***/
                dbeginIndex = NB_IMPULSE_COUNTERS * SIZE_OF_COUNTER_NAME;
    
                for (i = 0; i <= dbeginIndex - SIZE_OF_COUNTER_NAME; i += SIZE_OF_COUNTER_NAME)
                {
                    impulseCounter.Name = string.Empty;
                    // Each register's number is appended as decimal text, not as a character, so
                    // registers 65 and 66 give "6566".
                    for (int index = i; index < i + SIZE_OF_COUNTER_NAME; index++)
                        impulseCounter.Name += Convert.ToString(modbusValue.ValueAsRegisters[NB_IMPULSE_COUNTERS * (SIZE_OF_AN_IMPULSE_VALUE + SIZE_OF_A_PARTIAL_IMPULSE_VALUE) + index]);

                    // j walks the 20 counters created by the totals pass, in the same order.
                    impulseCounterMgr.ImpulseCounters[j++].Name = impulseCounter.Name;

                }

                /*** Unit ***/
                dbeginIndex = NB_IMPULSE_COUNTERS * SIZE_OF_UNIT_NAME;

                // Resetting j makes units, and later enable flags, land on counters 0 to 19 again.
                j = 0;
                for (i = 0; i <= dbeginIndex - SIZE_OF_UNIT_NAME; i += SIZE_OF_UNIT_NAME)
                {
                    impulseCounter.Unit = string.Empty;
                    for (int index = i; index < i + SIZE_OF_UNIT_NAME; index++)
                        impulseCounter.Unit += Convert.ToString(modbusValue.ValueAsRegisters[NB_IMPULSE_COUNTERS * (SIZE_OF_AN_IMPULSE_VALUE + SIZE_OF_A_PARTIAL_IMPULSE_VALUE + SIZE_OF_COUNTER_NAME) + index]);

                    impulseCounterMgr.ImpulseCounters[j++].Unit = impulseCounter.Unit;
                }



                /*** Activation ***/
                enableSize = NB_IMPULSE_COUNTERS * SIZE_OF_ENABLE_VALUE;
                // The 20 enable flags are read from registers 760 to 779, one register each; any
                // non-zero value counts as enabled.
                dbeginIndex = NB_REGISTERS_READ - enableSize;

                j = 0;
                for (i = 0; i <= enableSize - 1; i++)
                {
                    impulseCounterMgr.ImpulseCounters[j++].Enable = Convert.ToBoolean(modbusValue.ValueAsRegisters[dbeginIndex + i]);
                }

                m_serviceValue = impulseCounterMgr;
            }

        }
		
    }
}
