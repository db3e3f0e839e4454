/*
 * Decodes a power history kept by older JBus devices, where value records and date/time markers
 * are interleaved in one register buffer. The constructor fixes the pointer, date/time block and
 * buffer length values used by DirisValueHistoryOldProducts. GetDateTimeAndPtrInfo turns the
 * five-word date/time block into the current pointer and timestamp. InterpretRecords walks the
 * buffer backwards from that timestamp and adds CHistoryPower items straight into the CHistory
 * service value.
 */
using Rennetix.Device;
using Rennetix.Services;
using Rennetix.ProtocolModBus;
using System;
using System.Xml.Linq;
using log4net;
using Rennetix.Protocol;

using Rennetix.Manager;

namespace Rennetix.DirisDevice
{
    public abstract class DirisValuePowerHistoryOldJBus : DirisValueHistoryOldProducts
    {
        private log4net.ILog m_Log = log4net.LogManager.GetLogger(typeof(DirisValuePowerHistoryOldJBus));

        protected DirisValuePowerHistoryOldJBus(XElement xml_node_param) :
            base(xml_node_param)
        {
            IntegrationPointer = 580;
            DateTimeAddressPtr = 0x3000;
            DateTimePtrLen = 5;
            // 4500 words is one buffer. The P and Q subclasses double HistoryDataLen when only one
            // of their positive or negative averages is memorized.
            HistoryDataLen = 4500;// 0x1194;
            NoOfWordsToInterpretData = 5;
        }

        protected abstract IPower CreatePowerValue(double powerValue);

        #region DeviceValue methods

        protected override void UpdateServiceValue(Object cacheParam = null)
        {
        }
        #endregion

        #region DirisValueHistoryOldProducts methods

        protected override bool InterpretRecords(ushort[] records,
                                                 double ctRatio,
                                                 double ptRatio,
                                                 int integrationPeriod,
                                                 ref DateTime dateTimeValue,
                                                 ref ushort noOfWordsForNextRound,
                                                 ref Boolean isCompletePeriod)
        {
            DATATYPE recValueType;
            bool closeHistoryRead = false;
            bool isWithinPeriod = false;
            CHistoryPower historyItem;
            double convertedValue;

            // Records are read from newest, at the end of the array, to oldest. Stopping at index
            // 5 keeps records[index - 5] in the type check inside the array. Each case consumes 1,
            // 3 or 6 words.
            for (int index = records.Length - 1; index >= NoOfWordsToInterpretData; )
            {
                recValueType = GetPowerDataType(records[index - 2], records[index - 5]);
                // The range test uses the time of the record about to be read. Once that time
                // falls before StartDateTime, the read ends after this record.
                isWithinPeriod = IsDateTimeInRange(dateTimeValue);
                closeHistoryRead = dateTimeValue < StartDateTime;
                switch (recValueType)
                {
                    case DATATYPE.ActualData:
                        if (isWithinPeriod)
                        {
                            historyItem = new CHistoryPower();
                            historyItem.HistoryDateTime = dateTimeValue;
                            // The raw value is multiplied by the ratios and divided by 10, then
                            // multiplied by 60 and divided by the period in whole minutes, using
                            // integer division. Raw 1234 with ratios 1 and a 900 s period gives
                            // 123.4, then 123.4 * 60 / 15 = 493.6.
                            convertedValue = records[index] * ctRatio * ptRatio / 10.0F;
                            convertedValue = convertedValue * 60 / (integrationPeriod / 60);
                            historyItem.Power = CreatePowerValue(convertedValue);

                            historyItem.IsCompletePeriod = isCompletePeriod;
                            (m_serviceValue as CHistory).History.Add(historyItem);
                        }
                        // The timestamp steps back one period for each actual record, whether or
                        // not it is in range, so the next older record gets its own time.
                        dateTimeValue = dateTimeValue.AddSeconds(-integrationPeriod); // limit value to be substracted only when the data is actual
                        index--;
                        // The flag returns to true after each record. A power-resume marker sets
                        // it false, so only the next record processed is flagged incomplete.
                        isCompletePeriod = true;
                        break;
                    case DATATYPE.PowerCutDateTime:
                        // The marker's three words carry a timestamp that replaces the running
                        // time. DateTime.MinValue means it could not be decoded, and the read
                        // ends.
                        dateTimeValue = EncodeDateTime(records[index - 2],
                                                       records[index - 1],
                                                       records[index],
                                                       integrationPeriod,
                                                       (ushort)PARAMID.PowerCutStartDateTime);
                        if (dateTimeValue == DateTime.MinValue)
                        {
                            m_Log.Error(string.Format("PowerCutDateTime not recognized => Stop of the Hystory reading"));
                            closeHistoryRead = true;
                        }
                        index -= 3;
                        isCompletePeriod = true;
                        break;
                    case DATATYPE.PowerResumeDateTime:
                        dateTimeValue = EncodeDateTime(records[index - 2],
                                                       records[index - 1],
                                                       records[index],
                                                       integrationPeriod,
                                                       (ushort)PARAMID.PowerResumeDateTime);
                        if (dateTimeValue == DateTime.MinValue)
                        {
                            m_Log.Error(string.Format("PowerResumeDateTime not recognized => Stop of the Hystory reading"));
                            closeHistoryRead = true;
                        }
                        index -= 3;
                        isCompletePeriod = false;
                        break;
                    case DATATYPE.PowerDateTime:
                        // This marker type spans six words. The timestamp is decoded from the
                        // three words below the marker's top three, and both groups are skipped.
                        index -= 3;
                        dateTimeValue = EncodeDateTime(records[index - 2],
                                                       records[index - 1],
                                                       records[index],
                                                       integrationPeriod,
                                                       (ushort)PARAMID.PowerResumeDateTime);
                        if (dateTimeValue == DateTime.MinValue)
                        {
                            m_Log.Error(string.Format("PowerDateTime not recognized => Stop of the Hystory reading"));
                            closeHistoryRead = true;
                        }
                        index -= 3;
                        break;
                }
                // index + 1 is the count of words at the front of the array not yet interpreted.
                // It is set even when the loop breaks.
                noOfWordsForNextRound = (ushort)(index + 1);
                if (closeHistoryRead)
                {
                    break;
                }
            }

            return closeHistoryRead;
        }

        protected override void GetDateTimeAndPtrInfo(ushort[] dateTimeInfo, out ushort currPointer, out DateTime currDateTime)
        {
            ushort dateDay = 0;
            ushort dateMonth = 0;
            ushort timeMin = 0;
            ushort timeHr = 0;
            ushort yearValue = 0;

            currPointer = 0;
            currDateTime = DirisValueHistory.DEFAULTDATETIME;
            try
            {
                // Any other length leaves pointer 0 and DEFAULTDATETIME. A null array throws here,
                // and the catch logs it, with the same result.
                if (dateTimeInfo.Length == this.DateTimePtrLen)
                {
                    currPointer = dateTimeInfo[PoniterIndex];

                    // Word 2 holds the month in its high byte and the day in its low byte, and
                    // word 3 holds the hour and minute the same way. Word 4 holds the year past
                    // 2000 in its low byte. For example, word 2 = 0x0A1F gives month 10, day 31.
                    dateMonth = (byte)(dateTimeInfo[2] >> 8);
                    dateDay = (byte)dateTimeInfo[2];
                    timeHr = (byte)(dateTimeInfo[3] >> 8);
                    timeMin = (byte)dateTimeInfo[3];
                    yearValue = (byte)dateTimeInfo[4];

                    // An invalid date throws. The catch logs it, currDateTime stays at the
                    // default, and currPointer keeps the value already read.
                    currDateTime = new DateTime(yearValue + 2000,
                            dateMonth,
                            dateDay,
                            timeHr,
                            timeMin, 0);
                }
            }
            catch (Exception ex)
            {
                m_Log.Error(string.Format("Error in EncodeDateTime. month:{0},day:{1},hour:{2},min:{3},year:{4}. exception: {5}",
                    dateMonth, dateDay, timeHr, timeMin, yearValue, ex.Message));
            }
        }
        #endregion

        #region DirisValue methods
        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            ushort[] rsp = null;
            bool success = false;
            bool res = false;

            // The configuration register is read only when the memory module is present. A null
            // read counts as unavailable.
            res = CheckMemoryModuleExists(Cfg, protocol);
            if (res)
            {
                Rennetix.ProtocolModBus.ProtocolModBus protocolModBus = protocol as Rennetix.ProtocolModBus.ProtocolModBus;
                rsp = protocolModBus.ReadOperation(m_AddressConfig, 1);
                if (rsp != null)
                {
                    success = new OneWordModBusValue(rsp[0]).IntValue == 1;
                }
            }

            return success;
        }
        #endregion
    }
}
