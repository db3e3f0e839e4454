/*
 * Base for publishers that push batches of DataRecordByRef to a destination. It offers helpers a
 * publisher can call around the send: fixing timestamps before transmission, timing the remote
 * call, and formatting a record as one pipe-separated log line.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Fenvovio.ServerIT.Services.InputFacade;

namespace Rennetix.ServerItExchange.Scheduler.Service.Strategies.Publish
{
    internal abstract class DataPublicationStrategy
    {
        public abstract bool Publish(List<DataRecordByRef> records, ActionConfigServiceServerItBase actionConfig);

        /// <summary>
        /// The UTC value is computed before the kind is reset, because ToUniversalTime leaves a
        /// Utc-kind value unchanged but treats an Unspecified one as local time.
        /// </summary>
        protected static void UpdateRecordTimestamp(List<DataRecordByRef> records)
        {
            // Inserts a UTC timestamp for safety
            foreach (var record in records.Where(item => item != null))
            {
				// This is a hack beacause ServerIT expect UTC date time but only take local date time.
                record.UTCDateTime = record.LocalDateTime.ToUniversalTime();
                record.LocalDateTime = DateTime.SpecifyKind(record.LocalDateTime, DateTimeKind.Unspecified);
            }
        }
        protected void TreatEndDataInsert(string message, DateTime timeStamp, long timeSpan, List<DataRecordByRef> records)
        {
        }

        /// <summary>
        /// The columns are local time, UTC time, reference padded to 70, quality, then value and
        /// destination. A bool prints as 1 or 0, and a missing analog value prints as a dash.
        /// </summary>
        protected static string ToString(DataRecordByRef record)
        {
            var returnedValue = string.Format("{0:G}|{1:G}|{2,-70}|{3,-3}|", record.LocalDateTime, record.UTCDateTime,
                                              record.Reference, record.Quality);

            if (!record.BoolValue.HasValue)
            {
                returnedValue += string.Format("{0,-10}|{1,-3}",
                                               (!record.AnalogValue.HasValue) ? "-" : record.AnalogValue.ToString(),
                                               record.Destination);
            }
            else
            {
                returnedValue += string.Format("{0,-10}|{1,-3}", Convert.ToInt32(record.BoolValue.Value),
                                               record.Destination);
            }

            return returnedValue;
        }

        /// <summary>
        /// The finally block stores the elapsed milliseconds even when the function throws, and the
        /// exception still propagates to the caller.
        /// </summary>
        protected static T Watch<T>(ref long timeSpan, Func<T> functionToWatch)
        {
            var stopWatch = Stopwatch.StartNew();
            T log = default(T);
            try
            {
                log = functionToWatch();
            }
            finally
            {
                stopWatch.Stop();
                timeSpan = stopWatch.ElapsedMilliseconds;
            }

            return log;
        }
    }
}
