/*
 * Reads power history that the meter serves page by page over Modbus. Writing 1 to the R1Area
 * register requests the first page, writing 65534 requests the next, and each page is read from
 * R2Area. ReadForced decodes each page's six-word header and its records, and scales each value
 * with the CT and PT ratios from GetCTPTRatio. It hands every in-range record to the subclass's
 * GetHistoryObject. Reading ends on the 2000 epoch timestamp, a timestamp at or before
 * StartDateTime, a gap over two hours, a page with fewer than 29 records, a record size under 4,
 * or once MAX_TIME_SPAN has passed. ReadForced uses whatever ratios and window are currently set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rennetix.Device;
using System.Diagnostics;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using log4net;

namespace Rennetix.DirisDevice
{
    public abstract class DirisValueHistoryNewJBus : DirisValueHistory
    {
        private static readonly ILog m_Log = LogManager.GetLogger(typeof(DirisValueHistoryNewJBus));

        /// <summary>
        /// Epoch of the device timestamps; a record whose timestamp equals it ends the read.
        /// </summary>
        public static DateTime DATETIMEOF2000 = new DateTime(2000, 01, 01, 0, 0, 0);

        /// <summary>
        /// Upper bound on one ReadForced run, checked once per page, so a run can exceed it by one
        /// page.
        /// </summary>
        public static TimeSpan MAX_TIME_SPAN = TimeSpan.FromSeconds(270.0d);

        

        public const ushort FIRST_DATA_VALUE = 1;
        public const ushort NEXT_DATA_VALUE = 65534;
        /// <summary>
        /// A full page with 4-word records is 6 header words plus 29 × 4 = 116 record words, or 122
        /// in all.
        /// </summary>
        public const ushort POWER_HISTORY_DATA_LEN = 122;
        public const ushort NETWORK_INFO_PTR = 0xE001;
        public const ushort MAX_HISTORY_RECORD_COUNT = 29;
        public const ushort HEADER_SIZE = 6;
        public const ushort NETWORK_INFO_LEN = 9;

        /// <summary>
        /// Multiplied into every record value together with ptRatio; GetCTPTRatio sets both.
        /// </summary>
        public double ctRatio
        {
            get;
            set;
        }
        public double ptRatio
        {
            get;
            set;
        }
        /// <summary>
        /// R1Area receives the page requests and R2Area is read for the page contents.
        /// </summary>
        public ushort R1Area
        {
            get;
            set;
        }
        public ushort R2Area
        {
            get;
            set;
        }

        public abstract IHistoryItem GetHistoryObject(double powerValue, ushort completePeriod, DateTime dateTimeValue, int typeInformation);

        /// <summary>
        /// Returns true without querying the meter, in place of the base class's memory-module
        /// check.
        /// </summary>
        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            return true;
        }

        /// <summary>
        /// For example, 86400 seconds gives 2000-01-02 00:00:00.
        /// </summary>
        public static DateTime DateTimeFromSecondsSince2000(double seconds)
        {
            DateTime dt = DATETIMEOF2000;
            dt = dt.AddSeconds(seconds);
            return dt;
        }

        /// <summary>
        /// Computes CT ratio and PT ratio from the registers read at NETWORK_INFO_PTR
        /// </summary>
        public void GetCTPTRatio(ushort[] networkInfo)
        {
            ctRatio = 1.0f;
            ptRatio = 1.0f;
            // Any other length keeps both ratios at 1, and the PT ratio also stays 1 unless word 5
            // equals 1.
            if (networkInfo.Length == NETWORK_INFO_LEN)
            {
                double ctPrimaryRating = 0f;
                double ctSecondaryRating = 0f;
                double ptPrimaryRating = 0f;
                double ptSecondaryRating = 0f;
                ctPrimaryRating = new OneWordModBusValue(networkInfo[0x00]).SingleValue;
                ctSecondaryRating = new OneWordModBusValue(networkInfo[0x01]).SingleValue;
                if ((ctSecondaryRating != 65535.0D) && (ctPrimaryRating != 65535.0D))
                {
                    // The ratio is primary divided by secondary, and 65535 in either word means
                    // not set. For example, 100/5 gives 20. A secondary of zero leaves the ratio
                    // at 1.
                    ctRatio = (ctSecondaryRating != 0.0D) ? (ctPrimaryRating / ctSecondaryRating) : 1.0D;
                }
                //PT ConnNb 1-> PT Present
                if (new OneWordModBusValue(networkInfo[0x05]).SingleValue == 1.0D)
                {
                    ptSecondaryRating = new OneWordModBusValue(networkInfo[0x06]).SingleValue;
                    // The PT ratio, like the CT ratio, is primary over secondary. For example,
                    // 20000/100 gives 200.
                    ptPrimaryRating = new TwoWordsModBusValue(networkInfo[0x07], networkInfo[0x08]).DoubleValue;
                    ptRatio = (ptSecondaryRating != 0.0D) ? (ptPrimaryRating / ptSecondaryRating) : 1.0D;
                }
            }
        }


        /// <summary>
        /// If the first-page request fails, the result of that write (possibly null) is returned.
        /// Otherwise CmdResultOK is returned with whatever items were gathered, even when later
        /// reads fail.
        /// </summary>
        public ICmdResult ReadForced(string s_dev_name, ServiceCfg Cfg, ProtocolModBus.ProtocolModBus protocolModBus, int inputNumber = -1)
        {
            ICmdResult cmdRetStatus;
            ushort[] addresses = new ushort[1];
            ushort[] recvData;
            bool inDateTimeRange = false;
            bool stopReading = false;
            int recordCount, recordSize, typeInformation, rateNumerator, rateDenominator;
            recordCount = recordSize = typeInformation = rateNumerator = rateDenominator = 0;
            DateTime dateTimeValue;
            ServiceModBusCfg modbusConfig = Cfg as ServiceModBusCfg;
            CHistory history = m_serviceValue as CHistory;
            // Each call starts with an empty list, so items from an earlier call are discarded.
            history.History = new List<IHistoryItem>();
            Stopwatch stopwatch = Stopwatch.StartNew();

            m_Log.Debug(string.Format("Read history::Device={0}::Service={1}::InputNumber={2}::StartTime={3}::EndTime={4}", s_dev_name, Cfg.FinalServiceName, inputNumber, StartDateTime, EndDateTime));
            
            m_Log.Debug(string.Format("Write first history::Device={0}::Service={1}::InputNumber={2}::Address={3}::Lenght={4}", s_dev_name, Cfg.FinalServiceName, inputNumber, R1Area, FIRST_DATA_VALUE));
            addresses[0] = FIRST_DATA_VALUE;
            cmdRetStatus = protocolModBus.Write(s_dev_name, modbusConfig, R1Area, addresses);

            if ((cmdRetStatus != null) && (cmdRetStatus.Success))
            {
                bool isTimeout = false;
                do
                {
                    m_Log.Debug(string.Format("Read history Header::Device={0}::Service={1}::InputNumber={2}::Address={3}::Lenght={4}", s_dev_name, Cfg.FinalServiceName, inputNumber, R2Area, POWER_HISTORY_DATA_LEN));
                    recvData = protocolModBus.ReadOperation(R2Area, POWER_HISTORY_DATA_LEN);
                    // A null or short reply skips decoding and writes no next-page request;
                    // recordCount and stopReading keep their earlier values for the loop test.
                    if (recvData != null && recvData.Length >= HEADER_SIZE)
                    {
                        recordCount = recvData[0x00];
                        recordSize = recvData[0x01];
                        // Header word 2 is not used.
                        typeInformation = recvData[0x03];
                        rateNumerator = recvData[0x04];
                        rateDenominator = recvData[0x05];

                        m_Log.Debug(string.Format("\tHeader::Device={0}::Service={1}::InputNumber={2}::RecordCount={3}::RecordSize={4}::TypeInformation={5}::RateNumerator={6}::RateDenominator={7}", s_dev_name, Cfg.FinalServiceName, inputNumber, recordCount, recordSize, typeInformation, rateNumerator, rateDenominator));

                        //Each record holds at least 2words date, 1word status and 1word value
                        stopReading = recordSize < 4;
                        if (stopReading)
                        {
                            m_Log.Debug(string.Format("Stop reading::Invalid record size::Device={0}::Service={1}::InputNumber={2}::RecordSize={3}", s_dev_name, Cfg.FinalServiceName, inputNumber, recordSize));
                        }

                        //Starting from 6, each header has 2words date next 1word status & finally 1word value
                        for (int i = HEADER_SIZE; i + 3 < recvData.Length && !stopReading; i += recordSize)
                        {
                            // The loop bound follows the reply length, not recordCount, and i + 3
                            // keeps the value word inside the reply. With recordSize 4, records
                            // start at 6, 10, 14 and so on.
                            int headerNo = (i - HEADER_SIZE) / recordSize;
                            dateTimeValue = DateTimeFromSecondsSince2000(new TwoWordsModBusValue(recvData[i], recvData[i + 1]).DoubleValue);
                            inDateTimeRange = IsDateTimeInRange(dateTimeValue);
                            // The stop test compares with the last item already stored, and the
                            // current record is still added when in range. So a record at exactly
                            // StartDateTime is kept and then ends the read.
                            stopReading = IsStopReading(s_dev_name, Cfg.FinalServiceName, inputNumber, dateTimeValue, history.History.LastOrDefault()?.HistoryDateTime);
                            if(inDateTimeRange)
                            {
                                // For example, raw 10 with CT 20, PT 200 and a rate of 3/2 gives
                                // 10*20*200*3/2 = 60000. A denominator of zero yields infinity or
                                // NaN.
                                double currentPowerValue = recvData[i + 3] * this.ctRatio * this.ptRatio * rateNumerator / rateDenominator;
                                // The status word at i + 2 is passed as completePeriod.
                                IHistoryItem ret = GetHistoryObject(currentPowerValue, recvData[i + 2], dateTimeValue, typeInformation);
                                history.History.Add(ret);

                                // Only the first record of each page is logged when it is stored.
                                if(headerNo == 0)
                                {
                                    m_Log.Debug(string.Format("\tHistory::Device={0}::Service={1}::InputNumber={2}::Timestamp={3}::Value={4}::Count={5}", s_dev_name, Cfg.FinalServiceName, inputNumber, ret.HistoryDateTime, currentPowerValue, history.History.Count));
                                }
                            }
                            else
                            {
                                m_Log.Debug(string.Format("\tHistory invalid::Device={0}::Service={1}::InputNumber={2}::Timestamp={3}::StartTime={4}::EndTime={5}::IsStopReading={6}::Index={7}", s_dev_name, Cfg.FinalServiceName, inputNumber, dateTimeValue, StartDateTime, EndDateTime, stopReading, headerNo));
                            }
                           
                        }
    
                        //If not enough data shown check for the further history data
                        if (!stopReading)
                        {
                            m_Log.Debug(string.Format("Write next history::Device={0}::Service={1}::InputNumber={2}::Address={3}::Lenght={4}", s_dev_name, Cfg.FinalServiceName, inputNumber, R1Area, NEXT_DATA_VALUE));
                            // Sent only when this page gave no stop reason, so the next pass reads
                            // the following page.
                            addresses[0] = NEXT_DATA_VALUE;
                            cmdRetStatus = protocolModBus.Write(s_dev_name, modbusConfig, R1Area, addresses);
                        }
                    }

                    // The loop repeats only after a full page of 29 records, with no stop reason
                    // and within MAX_TIME_SPAN; a page with fewer records is treated as the last.
                    isTimeout = stopwatch.Elapsed > MAX_TIME_SPAN;
                }
                while (!stopReading && recordCount == MAX_HISTORY_RECORD_COUNT && !isTimeout);

                cmdRetStatus = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);

                m_Log.Debug(string.Format("Read history done::Device={0}::Service={1}::InputNumber={2}::Count={3}::First={4}::Last={5}::IsMaxTime={6}::Elapsed={7}", s_dev_name, Cfg.FinalServiceName, inputNumber, history.History.Count, history.History.FirstOrDefault()?.HistoryDateTime, history.History.LastOrDefault()?.HistoryDateTime, isTimeout, stopwatch.Elapsed));
            }

            return cmdRetStatus;
        }

        #region Private methods

      

        /// <summary>
        /// Stops on the epoch timestamp, on a timestamp at or before StartDateTime, or when the
        /// last stored item is more than two hours earlier than current. For example, previous
        /// 10:00 with current 12:30 stops, because 10:00 is before 10:30, while current 11:30 does
        /// not. With nothing stored yet, the gap test is skipped.
        /// </summary>
        private bool IsStopReading(string device, string service, int input, DateTime current, DateTime? previous)
        {
            bool isStop = false;

            // If current is DATETIMEOF2000 means there is no history data
            // If current is lower then start reading value then don't read further
            if (current == DATETIMEOF2000)
            {
                m_Log.Debug(string.Format("Stop reading::Current is == DATETIMEOF2000::Device={0}::Service={1}::Current={2}", device, service, current));
                isStop = true;
            }
            else if (current <= this.StartDateTime)
            {
                m_Log.Debug(string.Format("Stop reading::Current is <= StartDateTime::Device={0}::Service={1}::Current={2}::StartDateTime={3}", device, service, current, this.StartDateTime));
                isStop = true;
            }
            else if (previous != null && previous < current.AddHours(-2))
            {
                m_Log.Debug(string.Format("Stop reading::Previous is <= Current::Device={0}::Service={1}::Current={2}::Previous={3}", device, service, current, previous));
                isStop = true;
            }

            return isStop;
        }


        #endregion

        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }
    }
}
