/*
 * Pages through a device's stored power history over Modbus. ReadForced writes a three-word
 * command (start marker or next record number, load number, power type) to CommandArea, reads an
 * 8-word header from HeaderArea, then reads record count × record size words from DataArea. Each
 * record becomes a history item through the abstract GetHistoryObject. Records carry either a
 * 16-bit power value (4-word records) or a float built from two words, scaled by the header's rate
 * numerator and denominator. StartDateTime, EndDateTime and LoadNumber come from
 * GetHistoryParameters in the base class and must be set before ReadForced runs. Items accumulate
 * in m_serviceValue as a CHistory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.Framework.Extension;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Services.Energy;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// 
    /// </summary>
    public abstract class DirisValueHistoryPMD : DirisValueLoadHistory
    {
        #region Const

        /// <summary>
        /// 
        /// </summary>
        public static DateTime DATETIMEOF2000 = new DateTime(2000, 1, 1, 0, 0, 0);

        /// <summary>
        /// 
        /// </summary>
        public const ushort FIRST_DATA_VALUE = 0xFFFF;

        /// <summary>
        /// 
        /// </summary>
        public const ushort NEXT_DATA_VALUE = 0x0000;

        /// <summary>
        /// 
        /// </summary>
        public const ushort VALUE_RECORD_SIZE_U16 = 4;

        /// <summary>
        /// 
        /// </summary>
        public const ushort HEADER_SIZE = 8;

        /// <summary>
        /// 
        /// </summary>
        public const ushort COMMAND_SIZE = 3;

        /// <summary>
        /// 
        /// </summary>
        public const ushort POWER_HISTORY_DATA_LEN = 0x60;

        /// <summary>
        /// 
        /// </summary>
        public const ushort NETWORK_INFO_PTR = 0x3000;

        /// <summary>
        /// 
        /// </summary>
        public const ushort NETWORK_INFO_LEN = 9;

        /// <summary>
        /// 
        /// </summary>
        public const ushort MAX_HISTORY_RECORD_COUNT_U16 = 24;

        /// <summary>
        /// 
        /// </summary>
        public const ushort MAX_HISTORY_RECORD_COUNT_F32 = 12;
        #endregion

        #region Protected Method

        /// <summary>
        /// 
        /// </summary>
        /// <param name="powerValue"></param>
        /// <param name="completePeriod"></param>
        /// <param name="dateTimeValue"></param>
        /// <returns></returns>
        public abstract IHistoryItem GetHistoryObject(double powerValue, ushort completePeriod, DateTime dateTimeValue);

        #endregion

        #region Public Properties

        /// <summary>
        /// 
        /// </summary>     
        public ushort CommandArea { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public ushort HeaderArea { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public ushort DataArea { get; set; }

        #endregion

        #region Public Method

        /// <summary>
        /// 
        /// </summary>
        /// <param name="seconds"></param>
        /// <returns></returns>
        public static DateTime DateTimeFromSecondsSince2000(double seconds)
        {
            // Adds the seconds to DATETIMEOF2000. For example, 86400 seconds gives exactly one day
            // after that reference.
            var newTime = DATETIMEOF2000;
            newTime = newTime.AddSeconds(seconds);

            return newTime;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="s_dev_name"></param>
        /// <param name="Cfg"></param>
        /// <param name="protocolModBus"></param>
        /// <returns></returns>
        public ICmdResult ReadForced(string s_dev_name, ServiceCfg Cfg, ProtocolModBus.ProtocolModBus protocolModBus)
        {
            var cmdResult = default(ICmdResult);
            ushort[] cmdHistoryData = new ushort[COMMAND_SIZE];            
            ushort[] historyData, headerData;   
            var recordDataTimeStamp = DateTime.MinValue;            
            // m_serviceValue must be a CHistory here; otherwise refH is null and the assignment of
            // History below throws.
            var refH = m_serviceValue as CHistory;
            
            var hasDataAvailable = false;
            var hasMoreDataAvailable = false;
            var stopFlag = false;

            var forcedRecordStart = 0;
            var forcedRecordCount = 0;
            var forcedRecordSize = 0;
            var forcedLoadNumber = 0;
            var powerType = 0;
            var integrationPeriod = 0;
            var rateNumerator = 0;
            var rateDenominator = 0;
            // Holds the record count of a full batch. The loop asks for another batch only when
            // the last one had exactly this many records.
            var defaultHistoryBatchStatus = MAX_HISTORY_RECORD_COUNT_U16;
            
            var serviceModBusCfg = Cfg as ServiceModBusCfg;

            // A fresh list on every call, so history from an earlier read is discarded.
            refH.History = new List<IHistoryItem>();
            _logger.Debug(string.Format("Read history::Device={0}::Service={1}::StartTime={2}::EndTime={3}"
                , s_dev_name
                , Cfg.FinalServiceName
                , StartDateTime
                , EndDateTime));

            #region first 3 address            
            // The first command uses FIRST_DATA_VALUE as the start position. Later commands use
            // the next record number taken from the header.
            cmdHistoryData[0] = FIRST_DATA_VALUE;
            cmdHistoryData[1] = (ushort)LoadNumber;
            cmdHistoryData[2] = this.GetPowerType();

            _logger.Debug(string.Format("Write first history::Device={0}::Service={1}::Address={2}", s_dev_name, serviceModBusCfg?.FinalServiceName, CommandArea));

            // If this first write fails, the loop is skipped and its result is returned unchanged.
            cmdResult = protocolModBus.Write(s_dev_name, serviceModBusCfg, CommandArea, cmdHistoryData);

            #endregion

            // Beginning of reading history data                           
            if (cmdResult != null && cmdResult.Success)
            {
                // Each pass reads one header and one batch of records. The loop ends when a record
                // triggers stopFlag, a write or read fails, or the batch is shorter than a full
                // one.
                do
                {
                    // Starts as true so that a missing or empty header ends the loop after this
                    // pass.
                    stopFlag = true;
                    #region Header Controll
                    _logger.Debug(string.Format("Read history Header::Address={0}::Lenght={1}", HeaderArea, HEADER_SIZE));
                    headerData = protocolModBus.ReadOperation(HeaderArea, HEADER_SIZE);

                    if (headerData != null && headerData.Length > 0)
                    {
                        // 8-word :
                        // header[0] -> next record number
                        // header[1] -> number of records
                        // header[2] -> Record size
                        // header[3] -> Load Number
                        // header[4] -> Power Type
                        // header[5]-> Integration Period
                        // header[6] -> Rate Numerator
                        // header[7] -> Rate Denominator
                        forcedRecordStart = headerData[0];
                        forcedRecordCount = headerData[1];
                        forcedRecordSize = headerData[2];
                        forcedLoadNumber = headerData[3];
                        powerType = headerData[4];
                        integrationPeriod = headerData[5];
                        rateNumerator = headerData[6];
                        rateDenominator = headerData[7];

                        _logger.Debug(string.Format("\tHeader::Device={0}::Service={1}::NextRecordNumber=={2}::RecordCount={3}::RecordSize={4}::LoadNumber={5}::PowerType={6}::IntegrationPeriod={7}::RateNumerator={8}::RateDenominator={9}", s_dev_name, Cfg?.FinalServiceName, forcedRecordStart, forcedRecordCount, forcedRecordSize, forcedLoadNumber, powerType, integrationPeriod, rateNumerator, rateDenominator));

                        // A record size of 4 means 16-bit power values with 24 records per full
                        // batch; any other size is treated as float records with 12 per batch. For
                        // example, 24 four-word records make 96 words.
                        defaultHistoryBatchStatus = forcedRecordSize == VALUE_RECORD_SIZE_U16 ? MAX_HISTORY_RECORD_COUNT_U16 : MAX_HISTORY_RECORD_COUNT_F32;
                    #endregion
    
                        _logger.Debug(string.Format("Read Records::Address={0}::Lenght={1}", HeaderArea, forcedRecordCount * forcedRecordSize));

                        // The word count is record count × record size, for example 24 × 4 = 96.
                        historyData = protocolModBus.ReadOperation(DataArea, (ushort)(forcedRecordCount * forcedRecordSize));

                        // Records are read
                        if (historyData != null)
                        {
                            // In each record, words 0 and 1 hold the timestamp in seconds since
                            // 2000, word 2 holds the complete-period code, and words 3 onward hold
                            // the power value.
                            for (int item_i = 0; item_i < historyData.Length; item_i += forcedRecordSize)
                            {
                                _logger.Debug(string.Format("Read Record::Result={0}", historyData.Skip(item_i).Take(forcedRecordSize).Aggregate(string.Empty, (item1, item2) => $"{ item1}-{ item2 }")));
                                recordDataTimeStamp = DateTimeFromSecondsSince2000(new TwoWordsModBusValue(historyData[item_i], historyData[item_i + 1]).DoubleValue);
                                var history_data = 0.0;

                                if (forcedRecordSize == VALUE_RECORD_SIZE_U16)
                                {
                                    var power = historyData[item_i + 3];
                                    // Stays true once any record in any batch carries a real
                                    // value. This alone decides between the OK and the error
                                    // result at the end.
                                    hasDataAvailable |= (power != FIRST_DATA_VALUE);
                                    // Only records that fall inside the requested window and have
                                    // a value are added to the history.
                                    hasMoreDataAvailable = IsDateTimeInRange(recordDataTimeStamp) && (power != FIRST_DATA_VALUE);
                                    // Overwritten for every record, so the last record of the
                                    // batch decides whether another batch is requested. Reading
                                    // stops at the 2000 reference time, at or before
                                    // StartDateTime, or at the empty marker.
                                    stopFlag = (recordDataTimeStamp == DATETIMEOF2000 || recordDataTimeStamp <= StartDateTime) || power == FIRST_DATA_VALUE;
                                    // The division keeps the fraction: with power 123, rate 3/2,
                                    // 369/2 gives 184.5. A zero rateDenominator throws
                                    // DivideByZeroException.
                                    history_data = (double)((decimal)power * rateNumerator / rateDenominator);
                                }
                                else
                                {
                                    var power = ModBusVariableConversion.ConversionToSingleValue(historyData[item_i + 3], historyData[item_i + 4]);
                                    hasDataAvailable |= (power != float.MaxValue);
                                    hasMoreDataAvailable = IsDateTimeInRange(recordDataTimeStamp) && (power != float.MaxValue);
                                    stopFlag = (recordDataTimeStamp == DATETIMEOF2000 || recordDataTimeStamp <= StartDateTime) || power == float.MaxValue;
                                    // A NaN or float.MaxValue power becomes double.NaN. Otherwise
                                    // the product and quotient are computed in float and then
                                    // passed through decimal. For example, 10.5 × 3 / 2 gives
                                    // 15.75.
                                    history_data = float.IsNaN(power) || power == float.MaxValue ? double.NaN : (double)(decimal)(power * rateNumerator / rateDenominator);
                                }

                                if (hasMoreDataAvailable)
                                {
                                    // Word 2 of the record is passed on as the complete-period
                                    // code.
                                    var itemValue = GetHistoryObject(history_data, historyData[item_i + 2], recordDataTimeStamp);

                                    refH.History.Add(itemValue);
                                }
                            }

                            if (!stopFlag)
                            {
                                #region continue reading
                                // Continues from the next record number reported in the header,
                                // for the same load and power type.
                                cmdHistoryData[0] = (ushort)forcedRecordStart;
                                cmdHistoryData[1] = (ushort)LoadNumber;
                                cmdHistoryData[2] = this.GetPowerType();
                                cmdResult = protocolModBus.Write(s_dev_name, serviceModBusCfg, CommandArea, cmdHistoryData);
                                // A failed continuation write ends the loop.
                                stopFlag = cmdResult == null || !cmdResult.Success;
                                #endregion
                            }
                            else
                            {
                                _logger.Debug(string.Format("Stop Record::DateTimeValue={0}::DateTimeValue={1}::StartDateTime={2}", recordDataTimeStamp, recordDataTimeStamp, this.StartDateTime));
                            }
                        }
                    }
                }
                while (!stopFlag && forcedRecordCount == defaultHistoryBatchStatus);

                // Reaching here with no valued record in any batch gives an error result with code
                // -1.
                if (hasDataAvailable)
                {
                    cmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                }
                else
                {
                    cmdResult = new CmdResult(s_dev_name, (Cfg as ServiceModBusCfg).ServiceName, -1, string.Format("Device is not in good configuration, respective load type not present"));
                }
            }

            return cmdResult;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="cacheParam"></param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        #endregion

        #region private Method

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        private ushort GetPowerType()
        {
            // Maps the service name to a power-type code from 0 to 4. An unrecognised name gives
            // 0, the same as IPPositiveHistory.
            ushort powerType = 0;

            if (m_serviceValue.ServiceName == typeof(IPPositiveHistory).Name) powerType = 0;
            if (m_serviceValue.ServiceName == typeof(IPNegativeHistory).Name) powerType = 1;
            if (m_serviceValue.ServiceName == typeof(IQPositiveHistory).Name) powerType = 2;
            if (m_serviceValue.ServiceName == typeof(IQNegativeHistory).Name) powerType = 3;
            if (m_serviceValue.ServiceName == typeof(ISHistory).Name) powerType = 4;

            return powerType;
        }

        #endregion

        private log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(DirisValueHistoryPMD));
    }    
}
