/*
 * Decodes a meter's stored current and voltage history from raw Modbus words, as a subclass of
 * DirisValueHistoryOldProducts. The constructor sets the register layout: the pointer block
 * address and length, the history area length, and the minimum word count for a record.
 * GetDateTimeAndPtrInfo unpacks a four-word block into a pointer and a timestamp. InterpretRecords
 * walks the history words from the end backwards. It moves a shared timestamp back one integration
 * period per measurement record, resets it from power-cut and power-resume markers, and appends
 * in-range samples to the CHistory held in m_serviceValue.
 */
using log4net;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueA40PNS06IUVHistory : DirisValueHistoryOldProducts
    {
        /// <summary>
        /// Hides the inherited logger so this class's messages are logged under its own type.
        /// </summary>
        private static new readonly ILog m_Log = LogManager.GetLogger(typeof(DirisValueA40PNS06IUVHistory));

        public DirisValueA40PNS06IUVHistory(XElement xml_node_param)
            : base(xml_node_param)
        {
            // The pointer block is 4 words at 0x3000 and the history area is 0x49b6 words;
            // InterpretRecords stops once fewer than 15 words remain below its cursor.
            PoniterIndex = 0;
            IntegrationPointer = 0x23d;
            DateTimeAddressPtr = 0x3000;
            DateTimePtrLen = 4;
            HistoryDataLen = 0x49b6;
            NoOfWordsToInterpretData = 15;
        }

        protected override void GetDateTimeAndPtrInfo(ushort[] dateTimeInfo, out ushort currPointer, out DateTime currDateTime)
        {
            currPointer = 0;
            currDateTime = DEFAULTDATETIME;
            // A block of any other length leaves pointer 0 and DEFAULTDATETIME.
            if (dateTimeInfo.Length == DateTimePtrLen)
            {
                currPointer = dateTimeInfo[0];
                ushort minute, second;
                // The DateTime constructor takes its arguments in this order: year is the low byte
                // of word 3 plus 0x7d0 (2000), so 0x18 gives 2024; month is the high byte of word
                // 1; day is the low byte of word 1; hour is the high byte of word 2; minute is the
                // low byte of word 2; seconds are 0. A combination the constructor rejects throws
                // here.
                ushort month = (ushort)(dateTimeInfo[1] >> 8);
                minute = (ushort)(dateTimeInfo[1] & 0xff);
                ushort hour;
                ushort year;
                hour = (ushort)(dateTimeInfo[2] >> 8);
                second = (ushort)(dateTimeInfo[2] & 0xff);
                year = (ushort)(dateTimeInfo[3] & 0xff);
                currDateTime = new DateTime(year + 0x7d0, month, minute, hour, second, 0);
            }
        }

        protected override bool InterpretRecords(ushort[] records, double ctRatio, double ptRatio, int integrationPeriod, ref DateTime dateTimeValue, ref ushort noOfWordsForNextRound, ref bool isCompletePeriod)
        {
            bool isDateTimeInLimite = false, isOutOfLimiteF = false;
            // Each case consumes its words by lowering h, from the last word towards index 0.
            for (int h = records.Length - 1; h >= NoOfWordsToInterpretData; )
            {
                // The record type is chosen from the words two and five below the current end.
                DATATYPE data = GetPowerDataType(records[h - 2], records[h - 5]);

                isDateTimeInLimite = IsDateTimeInRange(dateTimeValue);
                // This is taken before the record is handled, so the first record older than
                // StartDateTime is still processed, and the loop then breaks.
                isOutOfLimiteF = dateTimeValue < StartDateTime;
                switch (data)
                {
                    case DATATYPE.ActualData:
                        {
                            // The ten words are read backwards: four currents, then three
                            // phase-to-neutral voltages and three phase-to-phase voltages; each
                            // list is reversed afterwards into register order. Currents are
                            // multiplied by 10 and the CT ratio, and voltages by 100 and the PT
                            // ratio, so a raw 50 with CT ratio 20 gives 10000.
                            if (isDateTimeInLimite)
                            {
                                CHistoryIUV ret = new CHistoryIUV();
                                ret.HistoryDateTime = dateTimeValue;
                                ret.Currents = new List<II>();
                                ret.PhaseToPhaseVoltages = new List<IVoltage>();
                                ret.PhseToNeutralVoltages = new List<IVoltage>();
                                for (int j = 0; j < 4; j++)
                                    ret.Currents.Add(new CI(records[h--] * 10 * ctRatio));
                                for (int j = 0; j < 3; j++)
                                    ret.PhseToNeutralVoltages.Add(new CU(records[h--] * 100 * ptRatio));
                                for (int j = 0; j < 3; j++)
                                    ret.PhaseToPhaseVoltages.Add(new CU(records[h--] * 100 * ptRatio));
                                ret.IsCompletePeriod = isCompletePeriod;
                                ret.Currents.Reverse();
                                ret.PhseToNeutralVoltages.Reverse();
                                ret.PhaseToPhaseVoltages.Reverse();
                                (m_serviceValue as CHistory).History.Add(ret);
                            }
                            // Each measurement moves the timestamp one integration period earlier,
                            // and the next one read is marked complete.
                            dateTimeValue = dateTimeValue.AddSeconds(-integrationPeriod);
                            isCompletePeriod = true;
                        }
                        break;
                    case DATATYPE.PowerCutDateTime:
                        {
                            // A power-cut marker takes 3 words and resets the timestamp, with 224
                            // passed as powerTypeData.
                            DateTime date = EncodeDateTime(records[h - 2], records[h - 1], records[h], integrationPeriod, 224);
                            // If the marker does not decode, the previous timestamp is kept and
                            // the walk goes on.
                            if (date == DateTime.MinValue)
                            {
                                m_Log.Error(string.Format("PowerDateTime not recognized => Stop of the Hystory reading"));
                            }
                            else
                            {
                                dateTimeValue = date;
                            }
                            h = h - 3;
                            isCompletePeriod = true;
                        }
                        break;
                    case DATATYPE.PowerResumeDateTime:
                        {
                            DateTime date = EncodeDateTime(records[h - 2], records[h - 1], records[h], integrationPeriod, 240);
                            if (date == DateTime.MinValue)
                            {
                                m_Log.Error(string.Format("PowerDateTime not recognized => Stop of the Hystory reading"));
                            }
                            else
                            {
                                dateTimeValue = date;
                            }
                            h = h - 3;
                            // The measurement read just after a resume marker is flagged
                            // incomplete; the flag returns to true after it.
                            isCompletePeriod = false;
                        }
                        break;
                    case DATATYPE.PowerDateTime:
                        {
                            // This marker spans 6 words: the 3 nearest the end are skipped and the
                            // timestamp comes from the 3 below them.
                            h = h - 3;
                            DateTime date = EncodeDateTime(records[h - 2], records[h - 1], records[h], integrationPeriod, 240);
                            if (date == DateTime.MinValue)
                            {
                                m_Log.Error(string.Format("PowerDateTime not recognized => Stop of the Hystory reading"));
                            }
                            else
                            {
                                dateTimeValue = date;
                            }
                            h = h - 3;
                        }
                        break;
                }
                // Reports how many words are still unconsumed, namely indices 0 to h.
                noOfWordsForNextRound = (ushort)(h + 1);
                if (isOutOfLimiteF)
                    break;
            }
            // True means the walk reached a timestamp older than StartDateTime.
            return isOutOfLimiteF;
        }

        protected override void SetNoOfWordsToLeave(int integrationPeriod)
        {
            // A 10-second integration period leaves 120 words; any other period leaves 3.
            if (integrationPeriod == 0xA)
                NoWordsToLeave = 120;
            else
                NoWordsToLeave = 3;
        }
    }
}
