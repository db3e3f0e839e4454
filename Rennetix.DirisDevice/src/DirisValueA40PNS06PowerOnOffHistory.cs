/*
 * Extracts power-off and power-on events from a meter's stored history, using the same old-product
 * reader base as the current and voltage history. It sets its own register addresses and a
 * five-word minimum, and decodes the four-word pointer block the same way. It overrides
 * EncodeDateTime to unpack the three-word marker timestamps with their type bits removed.
 * InterpretRecords walks the history words backwards, but measurement words only move the
 * timestamp back one period. Power-cut markers become CPowerOffEvent items and power-resume
 * markers become CPowerOnEvent items, both wrapped in CHistoryEvent and added to the CHistory.
 */
using log4net;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueA40PNS06PowerOnOffHistory : DirisValueHistoryOldProducts
    {
        /// <summary>
        /// Hides the inherited logger so this class's messages are logged under its own type.
        /// </summary>
        private static new readonly ILog m_Log = LogManager.GetLogger(typeof(DirisValueA40PNS06PowerOnOffHistory));

        public DirisValueA40PNS06PowerOnOffHistory(XElement xml_node_param)
            : base(xml_node_param)
        {
            // The pointer block is 4 words at 0x9000 and the history area is 0x21fc words; the
            // walk needs more than 5 words below its cursor.
            PoniterIndex = 0;
            IntegrationPointer = 0x23e;
            DateTimeAddressPtr = 0x9000;
            DateTimePtrLen = 4;
            HistoryDataLen = 0x21fc;
            NoOfWordsToInterpretData = 5;
        }

        protected override void GetDateTimeAndPtrInfo(ushort[] dateTimeInfo, out ushort currPointer, out DateTime currDateTime)
        {
            currPointer = 0;
            currDateTime = DEFAULTDATETIME;
            // A block of any other length leaves pointer 0 and DEFAULTDATETIME.
            if (dateTimeInfo.Length == DateTimePtrLen)
            {
                currPointer = dateTimeInfo[0];
                ushort month, minute, second;
                // The constructor receives, in order: year as the low byte of word 3 plus 2000;
                // month as the high byte of word 1; day as the low byte of word 1; hour as the
                // high byte of word 2; minute as the low byte of word 2; and second 0.
                month = (ushort)(dateTimeInfo[1] >> 8);
                minute = (ushort)(dateTimeInfo[1] & 0xff);
                ushort hour;
                ushort year;
                hour = (ushort)(dateTimeInfo[2] >> 8);
                second = (ushort)(dateTimeInfo[2] & 0xff);
                year = (ushort)(dateTimeInfo[3] & 0xff);
                currDateTime = new DateTime(year + 0x7d0, month, minute, hour, second, 0);
            }
        }

        protected override DateTime EncodeDateTime(ushort firstWord, ushort secondWord, ushort thirdWord, int integrationPeriod, ushort powerTypeData)
        {
            byte minute = 0;
            byte day = 0;
            ushort hour = 0;
            ushort second = 0;
            ushort milliSecond = 0;
            ushort month = 0;
            DateTime date = DateTime.MinValue;
            try
            {
                // Subtracting (b & powerTypeData) from the high byte b clears exactly the type
                // bits. With 224 (0xE0), 0xEF becomes 0x0F; with 240 (0xF0), 0xF5 becomes 0x05.
                day = (byte) (((byte)(firstWord >> 8)) - ((byte)((byte)(firstWord >> 8) & powerTypeData)));
                minute = (byte)(firstWord & 0xff);
                hour = (byte)(secondWord >> 8);
                second = (byte)(secondWord & 0xff);
                // The bytes fill the DateTime arguments in order: year is the low byte of the
                // third word plus 2000; month is the cleaned high byte; day is the low byte of the
                // first word; hour and minute are the two bytes of the second word; second is the
                // high byte of the third word.
                milliSecond = (byte)(thirdWord >> 8);
                month = (byte)(thirdWord & 0xff);
                date = new DateTime(month + 0x7d0, day, minute, hour, second, milliSecond);
            }
            catch (Exception ex)
            {
                 // Any combination the DateTime constructor rejects is logged, and
                 // DateTime.MinValue is returned; InterpretRecords treats that value as not
                 // recognized.
                 m_Log.Error(string.Format("Error in EncodeDateTime. month:{0},day:{1},hour:{2},min:{3},year:{4}. exception: {5}", day, minute, hour, second, month, ex.Message));
            }
            return date;
        }

        protected override bool InterpretRecords(ushort[] records, double ctRatio, double ptRatio, int integrationPeriod, ref DateTime dateTimeValue, ref ushort noOfWordsForNextRound, ref bool isCompletePeriod)
        {
            CHistoryEvent histRet;
            bool isDateTimeInLimite = false, isOutOfLimiteF = false;
            // Each case lowers h by the words it consumes; the walk stops when h drops below
            // NoOfWordsToInterpretData.
            for (int h = records.Length - 1; h >= NoOfWordsToInterpretData; )
            {
                DATATYPE data = GetPowerDataType(records[h - 2], records[h - 5]);

                isDateTimeInLimite = IsDateTimeInRange(dateTimeValue);
                // This is taken before the record is handled, so the record that first passes
                // StartDateTime is still processed, and the loop then breaks.
                isOutOfLimiteF = dateTimeValue < StartDateTime;
                switch (data)
                {
                    case DATATYPE.ActualData:
                        {
                            // Measurement words produce no event: each step consumes one word and
                            // moves the timestamp back one integration period.
                            dateTimeValue = dateTimeValue.AddSeconds(-integrationPeriod);
                            h--;
                            isCompletePeriod = true;
                        }
                        break;
                    case DATATYPE.PowerCutDateTime:
                        {
                            // A power-cut marker takes 3 words and is decoded with 224 as the type
                            // mask.
                            DateTime date = EncodeDateTime(records[h - 2], records[h - 1], records[h], integrationPeriod, 224);
                            if (date == DateTime.MinValue)
                            {
                                m_Log.Error(string.Format("PowerDateTime not recognized => Stop of the Hystory reading"));
                            }
                            else
                            {
                                // Events are added when the date decodes and the timestamp
                                // lies within the requested range.
                                dateTimeValue = date;
                                histRet = new CHistoryEvent();
                                histRet.HistoryDateTime = dateTimeValue;
                                histRet.Event = new CPowerOffEvent();
                                if (IsDateTimeInRange(dateTimeValue))
                                    (m_serviceValue as CHistory).History.Add(histRet);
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
                                histRet = new CHistoryEvent();
                                histRet.HistoryDateTime = dateTimeValue;
                                histRet.Event = new CPowerOnEvent();
                                if (IsDateTimeInRange(dateTimeValue))
                                    (m_serviceValue as CHistory).History.Add(histRet);
                            }
                            h = h - 3;
                            // The step that follows a resume marker reports an incomplete period.
                            isCompletePeriod = false;
                        }
                        break;
                    case DATATYPE.PowerDateTime:
                        {
                            // This marker spans 6 words: the nearest 3 are skipped and the
                            // timestamp comes from the 3 below them. It adds no event.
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
            return isOutOfLimiteF;
        }

        protected override void SetNoOfWordsToLeave(int integrationPeriod)
        {
            // A 10-second integration period leaves 12 words; any other period leaves 3.
            if (integrationPeriod == 0xA)
                NoWordsToLeave = 12;
            else
                NoWordsToLeave = 3;
        }
    }
}
