/*
 * Decodes the temperature history from the device's record area. The constructor sets the register
 * addresses and lengths used by DirisValueHistoryOldProducts. GetDateTimeAndPtrInfo turns four
 * words into a pointer and a starting timestamp. InterpretRecords walks a block of words from its
 * end backwards. It stores in-range temperature records, and power markers reset the running
 * timestamp. It reports leftover words through noOfWordsForNextRound and returns true once the
 * timestamp falls before StartDateTime.
 */
using log4net;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Temperature history, one word per data record.
    /// </summary>
    public class DirisValueA40PNS06THistory : DirisValueHistoryOldProducts
    {
        private static new readonly ILog m_Log = LogManager.GetLogger(typeof(DirisValueA40PNS06THistory));

        public DirisValueA40PNS06THistory(System.Xml.Linq.XElement xml_node_param)
            : base(xml_node_param)
        {
            PoniterIndex = 0;
            // Same values as the power on/off history (0x23e and 0x9000), written here in decimal.
            IntegrationPointer = 574;
            DateTimeAddressPtr = 36864;
            DateTimePtrLen = 4;
            HistoryDataLen = 0x21fc;
            // The interpreting loop reads records[h - 5], so at least five words must lie below
            // the current index.
            NoOfWordsToInterpretData = 5;
        }

        protected override void GetDateTimeAndPtrInfo(ushort[] dateTimeInfo, out ushort currPointer, out DateTime currDateTime)
        {
            currPointer = 0;
            currDateTime = DEFAULTDATETIME;
            // A block of any other length leaves the pointer at 0 and the timestamp at
            // DEFAULTDATETIME.
            if (dateTimeInfo.Length == DateTimePtrLen)
            {
                currPointer = dateTimeInfo[0];
                ushort month, minute, second;
                month = (ushort)(dateTimeInfo[1] >> 8);
                minute = (ushort)(dateTimeInfo[1] & 0xff);
                ushort hour;
                ushort year;
                hour = (ushort)(dateTimeInfo[2] >> 8);
                second = (ushort)(dateTimeInfo[2] & 0xff);
                year = (ushort)(dateTimeInfo[3] & 0xff);
                // Unlike EncodeDateTime, nothing catches the exception here if a byte is out of
                // range, such as a month of 0 or 13.
                currDateTime = new DateTime(year + 0x7d0, month, minute, hour, second, 0);
            }
        }

        protected override bool InterpretRecords(ushort[] records, double ctRatio, double ptRatio, int integrationPeriod, ref DateTime dateTimeValue, ref ushort noOfWordsForNextRound, ref bool isCompletePeriod)
        {
            bool isDateTimeInLimite = false, isOutOfLimiteF = false;
            for (int h = records.Length - 1; h >= NoOfWordsToInterpretData; )
            {
                DATATYPE data = GetPowerDataType(records[h - 2], records[h - 5]);

                // Both flags are taken from the timestamp before this record is consumed, so a
                // record is judged by the period it belongs to.
                isDateTimeInLimite = IsDateTimeInRange(dateTimeValue);
                isOutOfLimiteF = dateTimeValue < StartDateTime;
                switch (data)
                {
                    case DATATYPE.ActualData:
                        {
                            if (isDateTimeInLimite)
                            {
                                CHistoryTemprature ret = new CHistoryTemprature();
                                ret.HistoryDateTime = dateTimeValue;
								// Bit 0x1000 is the sign, the low 12 bits hold tenths of a degree
								// and bit 0x2000 flags out of range. For example, 0x10FA gives
								// -25.0.
								bool isNegative = (records[h] & 0x1000) == 0x1000;
								// Only the low 12 bits are the magnitude, so 0x0FA alone gives
								// 25.0 and the flag bits never reach the value.
								double val = (records[h] & 0x0FFF) / (double)10;
								if (isNegative)
								{
									val *= -1;
								}
								ret.Temprature = new CTemprature(val);
                                ret.IsCompletePeriod = isCompletePeriod;
                                // The out-of-range bit is stored as a flag; the value decoded
                                // above is kept as it stands.
                                ret.IsOutOfRange = (records[h] & 0x2000) == 0x2000;
                                 (m_serviceValue as CHistory).History.Add(ret);
                            }
                            // The timestamp moves back for every data record, stored or not, so
                            // the records stay aligned with their periods.
                            dateTimeValue = dateTimeValue.AddSeconds(-integrationPeriod);
                            // Each temperature record is one word, unlike the ten-word records of
                            // the current and voltage history.
                            h--;
                            isCompletePeriod = true;
                        }
                        break;
                        case DATATYPE.PowerCutDateTime:
                        {
                            // A power cut uses a mask of 224 and a power resume uses 240. The mask
                            // decides which high bits are cleared from the day byte.
                            DateTime date = EncodeDateTime(records[h - 2], records[h - 1], records[h], integrationPeriod, 224);
                            if (date == DateTime.MinValue)
                            {
                                // Despite the message, the loop goes on, and dateTimeValue keeps
                                // its last value.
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
                            // Records just after a power resume are stored with IsCompletePeriod
                            // false until the next data record sets it back to true.
                            isCompletePeriod = false;
                        }
                        break;
                    case DATATYPE.PowerDateTime:
                        {
                            // The three words nearest the index are skipped and the next three are
                            // decoded. This marker leaves isCompletePeriod unchanged.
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
                // Words from index 0 to h are left for the next round.
                noOfWordsForNextRound = (ushort)(h + 1);
                if (isOutOfLimiteF)
                    break;
            }
            return isOutOfLimiteF;
        }

        protected override void SetNoOfWordsToLeave(int integrationPeriod)
        {
            // With a period of 10, 12 words are kept back; with any other period, 3.
            if (integrationPeriod == 0xA)
                NoWordsToLeave = 12;
            else
                NoWordsToLeave = 3;
        }
    }
}
