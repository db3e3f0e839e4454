/*
 * Reads historical values for every element of a historical configuration from the DCS and pushes
 * them to Server It. InjectData opens one DCS link and calls GetData for each element; GetData
 * reads from the element's LastSampleTimeStamp and turns the result into records through
 * ExtractIndexes and BuildDataRecordByRef. AddMissingBadQualityRecords then puts bad-quality
 * records at the start of a gap. All records are sent in blocks of 1000, and the elements'
 * timestamps move forward only after the last block, so after a failed send the next run starts
 * again from the old timestamps.
 */
using log4net;
using Rennetix.ConcentratorWCFSvc;
using Rennetix.DCSClient;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fenvovio.ServerIT.Services.InputFacade;

namespace Rennetix.ServerItExchange
{
    /// <summary>
    /// Base Class for Server It historical variable get the data from the server and the send to Server It
    /// </summary>
    public class ServerItServiceHistoricalBase : ServerItServiceBase
    {
        private static ILog s_logger = LogManager.GetLogger(typeof(ServerItServiceHistoricalBase));

        /// <summary>
        /// To Inject the data
        /// </summary>
        public override void InjectData()
        {
            // Newest record time per element, held back until all blocks are sent.
            Dictionary<ServerItConfEltBasic, DateTime> lastSampleTime = new Dictionary<ServerItConfEltBasic, DateTime>();
            bool updateLastSampleTime = true;


            // Any configuration that is not an ActionConfigServerItHistoricalVar, or a subclass of
            // it, makes the method do nothing.
            ActionConfigServerItHistoricalVar serverItConf = Config as ActionConfigServerItHistoricalVar;

            if (serverItConf != null)
            {
                List<DataRecordByRef> records = new List<DataRecordByRef>();

                IConcWCFService dcsItf = null;

                // An exception while reading leaves the loop, releases the link in the finally
                // block and propagates, so nothing is sent.
                try
                {
                    dcsItf = GetDCSItf(serverItConf.DcsIpAddress);
                    foreach (ServerItConfEltBasic item in serverItConf.ConfEltList)
                    {
                        List<DataRecordByRef> dataRecords = GetData(dcsItf, serverItConf.DeviceId, item);
                        // An element whose read failed or returned nothing adds no records and
                        // gets no timestamp entry, so its LastSampleTimeStamp stays where it was.
                        if (dataRecords.Any())
                        {
                            AddMissingBadQualityRecords(item, dataRecords);
                            records.AddRange(dataRecords);
                            // Last() is taken as the newest sample. The records inserted just
                            // above go to the front of the list, so they never become this value.
                            lastSampleTime.Add(item, dataRecords.Last().LocalDateTime);
                            // AddLogMessage/////////
                            s_logger.InfoFormat("Historical::Count={0}::First={1}::Last={2}::Variable={3}", dataRecords.Count, dataRecords.FirstOrDefault().MaybeValue(record => record.LocalDateTime), dataRecords.LastOrDefault().MaybeValue(record => record.LocalDateTime), dataRecords.FirstOrDefault().Maybe(record => record.Reference));
                        }
                    }
                }
                finally
                {
                    //Always release the link when reading is over
                    ReleaseDCSItf(dcsItf);
                }


                // With 2500 records, blocks of 1000, 1000 and 500 are sent. Exactly 1000 records
                // give one block, and no records still give one call with an empty list.
                int recordPerBlock = 1000;
                int startIndex = 0;
                int remainigRecord = recordPerBlock;
                bool gobackLoop = true;

                do
                {
                    if (remainigRecord >= records.Count - startIndex)
                    {
                        remainigRecord = records.Count - startIndex;
                        gobackLoop = false;
                    }

                    // Every block is still sent after a failed one, because &= evaluates
                    // SendDataToServerIt each time; only the timestamp update is held back.
                    List<DataRecordByRef> dataRecord = records.GetRange(startIndex, remainigRecord);

                    // Timestamps are advanced only if every block is sent successfully.
                    updateLastSampleTime &= SendDataToServerIt(dataRecord, serverItConf);
                    startIndex = startIndex + remainigRecord;

                } while (gobackLoop);


                // The new timestamps are written to the element objects in the configuration,
                // which is where the next GetData call reads its start time.
                if (updateLastSampleTime == true)
                {

                    foreach (var item in lastSampleTime)
                        item.Key.LastSampleTimeStamp = item.Value;
                }



            }
        }

        /// <summary>
        /// Fills only the start of a gap. With more than two records and a known previous
        /// timestamp, the first two records give the sampling interval. Up to two bad-quality zero
        /// records are then put in front: one at one interval after the previous timestamp and one
        /// at one interval before the first record.
        /// </summary>
        private static void AddMissingBadQualityRecords(ServerItConfEltBasic item, List<DataRecordByRef> dataRecords)
        {
            // A null timestamp also passes this test, but gapTime below is then null and the
            // comparison is false, so nothing is added.
            if (item.LastSampleTimeStamp != DateTime.MinValue && dataRecords.Count > 2)
            {
                DataRecordByRef firstRec = dataRecords[0];
                DataRecordByRef secondRec = dataRecords[1];

                TimeSpan deltaTime = secondRec.LocalDateTime - firstRec.LocalDateTime;

                DateTime firstRecTime= firstRec.LocalDateTime;

                TimeSpan? gapTime = firstRecTime - item.LastSampleTimeStamp;


                // Example: the previous sample is at 09:30, the records are at 10:00 and 10:10,
                // the interval is 10 minutes and the gap is 30 minutes. If the gap passes the
                // AddPercent(10) threshold, 09:40 is inserted at index 0; since 30 exceeds 20
                // minutes, 09:50 goes to index 1, giving 09:40, 09:50, 10:00.
                if (gapTime > deltaTime.AddPercent(10))
                {
                    DataRecordByRef missingRecord = new DataRecordByRef()
                    {
                        LocalDateTime = item.LastSampleTimeStamp.Value.Add(deltaTime),
                        Quality = (byte)DataRecordQuality.Bad,
                        AnalogValue = 0,
                        Reference = item.ServerITReference,
                    };

                    s_logger.WarnFormat("Add first bad quality for load curve::GapTime={0}::IntegrationTime={1}::At={2}", gapTime, deltaTime, missingRecord.LocalDateTime);

                    dataRecords.Insert(0, missingRecord);

                    // However long the gap, no more than these two records are inserted.
                    if (gapTime > deltaTime + deltaTime)
                    {
                        DataRecordByRef secondMissingRecord = new DataRecordByRef()
                        {
                            LocalDateTime = firstRec.LocalDateTime.Add(-deltaTime),
                            Quality = (byte)DataRecordQuality.Bad,
                            AnalogValue = 0,
                            Reference = item.ServerITReference,
                        };

                        s_logger.WarnFormat("Add second bad quality for load curve::GapTime={0}::IntegrationTime={1}::At={2}", gapTime, deltaTime, secondMissingRecord.LocalDateTime);

                        dataRecords.Insert(1, secondMissingRecord);
                    }
                }

            }

        }

        /// <summary>
        /// Reads from the element's last sample time for its service type and index, then converts
        /// the result. Subclasses override this to use a different read.
        /// </summary>
        protected virtual List<DataRecordByRef> GetData(IConcWCFService dcsService, string deviceID, ServerItConfEltBasic item)
        {
            // Log Info
            s_logger.InfoFormat("Read::Device={0}::Variable={1}::Service={2}::LastSampleTimeStamp={3}", deviceID, item.ServerITReference, item.ServiceTypeName, item.LastSampleTimeStamp);

            ICmdResult result = this.ReadDeviceFromTimeStamp(dcsService, deviceID, item.ServiceType, item.LastSampleTimeStamp, (int)(item.Index));
            return ExtractIndexes(result, item);

        }

        /// <summary>
        /// Build the data records from a read result, from the most recent to the oldest one
        /// </summary>
        /// <param name="result">Read result</param>
        /// <param name="item">Configuration element</param>
        /// <returns>List of records</returns>
        protected List<DataRecordByRef> ExtractIndexes(ICmdResult result, ServerItConfEltBasic item)
        {
            List<DataRecordByRef> tempResult = new List<DataRecordByRef>();

            //Number Of Indexes
            DataRecordByRef dataRecord = null;
            // Maybe yields null when the result is null, and the read then counts as failed.
            IHistory history = result.Maybe(res => res.Value) as IHistory;

            // Drv successfully read the capture
            if (result?.Success == true)
            {
                // A successful result without a history still yields one record, timestamped now
                // and with bad quality, because BuildDataRecordByRef receives no history item.
                if (history != null)
                {
                    //scan each record that has been read
                    foreach (IHistoryItem val in history.History)
                    {
                        // read success
                        dataRecord = BuildDataRecordByRef(item, val, result);
                        tempResult.Add(dataRecord);
                    }
                }

                else
                {
                    // no history in the result -> anyway return a record built from the result only
                    dataRecord = BuildDataRecordByRef(item, null, result);
                    tempResult.Add(dataRecord);
                }
            }
            else
            {
                //read failed
                s_logger.ErrorFormat("Unable to read this Service::service={0}::errorInfo={1}", item.ServerITReference, result?.ErrorInfo);
            }

            // Reversing gives the list that InjectData and AddMissingBadQualityRecords index, with
            // index 0 taken as the earliest record and the last as the newest; a failed read
            // returns an empty list.
            tempResult.Reverse();

            return tempResult;
        }

        /// <summary>
        /// Build dataRecordByRef
        /// </summary>
        /// <param name="item"></param>
        /// <param name="val"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        private DataRecordByRef BuildDataRecordByRef(ServerItConfEltBasic item, IHistoryItem val, ICmdResult result)
        {
            // Defaults to the current time and bad quality when there is no history item.
            DataRecordByRef dataRecord = new DataRecordByRef()
            {
                LocalDateTime = DateTime.Now,
                Quality = (byte)DataRecordQuality.Bad,
            };

            //Variable Destination (NA for Historical anyway ...)
            dataRecord.Destination = (byte)item.TreatBehavior;

            //Variable Reference
            dataRecord.Reference = item.ServerITReference;

            //Reason
            dataRecord.Reason = Toolbox.BuildDataRecordReason(result);

            // value exist
            if (val != null)
            {
                // Fill dataRecord
                if (val.HistoryDateTime.HasValue == true)
                    dataRecord.LocalDateTime = val.HistoryDateTime.Value;

                // Quality is set before parsing so that a parse failure below can replace it with
                // bad quality; an item without HistoryDateTime keeps the current time set above.
                dataRecord.Quality = InitQualityData(val);
                double valueFormRennetix;
                if (TryToParseData(val, out valueFormRennetix) == true)
                {
                    // Example: a parsed 12.5 with a UnitMultiplier of 1000 is sent as 12500.
                    dataRecord.AnalogValue = valueFormRennetix * item.UnitMultiplier;
                }
                else
                {
                    dataRecord.AnalogValue = 0;
                    // An unparsable value is sent as 0 with bad quality.
                    dataRecord.Quality = (byte)DataRecordQuality.Bad;
                }
            }

            return dataRecord;
        }

        /// <summary>
        /// Initialize the quality of data
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        protected virtual byte InitQualityData(IHistoryItem val)
        {

            // Items other than CHistoryPower get quality 0; a power item gets 192 for a complete
            // period and 200 otherwise.
            byte quality = 0;
            if (val is CHistoryPower)
            {
                if ((val as CHistoryPower).IsCompletePeriod == true)
                    quality = 192;
                else
                    quality = 200;
            }
            return quality;
        }

        /// <summary>
        /// Try to parse the value
        /// </summary>
        /// <param name="val"></param>
        /// <param name="returnedValue"></param>
        /// <returns></returns>
        protected virtual bool TryToParseData(IHistoryItem val, out double returnedValue)
        {
            var result = false;
            // On any failure the method returns false, and BuildDataRecordByRef then writes 0 with
            // bad quality, whatever returnedValue holds.
            returnedValue = Double.MinValue;
            CHistoryPower lv_power = val as CHistoryPower;
            if (lv_power != null)
            {
                // Only digits, one decimal point and a leading sign are accepted, in the invariant
                // culture: "-3.5" parses, while "1,000", "1e3" and text with surrounding spaces
                // fail.
                if (double.TryParse(lv_power.Power.Value, System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out returnedValue) == true)
                {
                    // A NaN result is rejected even though the parse succeeded.
                    result = (double.IsNaN(returnedValue) == false) ;
                }
                else
                {
                    s_logger.ErrorFormat("Unable to parse the value::value={0}", lv_power.Power.Value);
                }

            }
            return result;
        }

    }
}
