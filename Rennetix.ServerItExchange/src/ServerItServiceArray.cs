/*
 * Reads array-valued services from a concentrator and publishes one ServerIT record per configured
 * element, chosen by its 1-based Index. InjectData opens the concentrator interface, and GetData
 * reads each element's service and passes the result to ExtractIndexes. ExtractIndexes picks the
 * meter from an IMeters or IInputMeters value, or builds an error result, and BuildDataRecordByRef
 * converts the meter text into a scaled analog value with a quality flag. The collected records
 * are sent in one batch after the interface is released.
 */
#region Using directives

using log4net;
using Rennetix.ConcentratorWCFSvc;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

#endregion Using directives

namespace Rennetix.ServerItExchange
{
    public class ServerItServiceArray : ServerItServiceBase
    {
        private ILog s_logger = LogManager.GetLogger(typeof(ServerItServiceArray));

        public override void InjectData()
        {
            // Without a service configuration there is no device address or element list, so
            // nothing is read or sent.
            var config = Config as ActionConfigServiceServerItBase;
            IConcWCFService dcs = null;

            if (config == null)
            {
                return;
            }

            var records = new List<Fenvovio.ServerIT.Services.InputFacade.DataRecordByRef>();
            try
            {
                // The interface is released in the finally block even when a read throws; in that
                // case no records are sent for this run.
                dcs = GetDCSItf( config.DcsIpAddress );
                foreach (var item in config.ConfEltList)
                {
                    var reccord = GetData(dcs, config.DeviceId, item);
                    if (reccord != null)
                    {
                        records.AddRange(reccord);
                    }
                }
            }
            finally
            {
                ReleaseDCSItf(dcs);
            }

            SendDataToServerIt(records, config);
        }

        private List<Fenvovio.ServerIT.Services.InputFacade.DataRecordByRef> GetData(IConcWCFService dcsService, string deviceID, IServerItConfElt item)
        {
            // The whole service value is read once per element; selecting the meter happens
            // afterwards, so two elements on the same service cause two reads.
            var result = ReadService(dcsService, deviceID, item.ServiceType);
            return ExtractIndexes(result, item);
        }

        /// <summary>
        /// Exactly one record is added per call, whatever the outcome, so every configured element
        /// yields a record.
        /// </summary>
        private List<Fenvovio.ServerIT.Services.InputFacade.DataRecordByRef> ExtractIndexes(ICmdResult result, IServerItConfElt item)
        {
            var records = new List<Fenvovio.ServerIT.Services.InputFacade.DataRecordByRef>();
            Fenvovio.ServerIT.Services.InputFacade.DataRecordByRef record = null;

            // The value is tested against both meter interfaces; only the first match is used
            // below.
            IMeters meters = result.Maybe(res => res.Value) as IMeters;
            IInputMeters inputMeters = result.Maybe(res => res.Value) as IInputMeters;
            // The current local time stands in as the timestamp until a valid meter supplies its
            // own update time.
            DateTime localDateTime = DateTime.Now;

            // When the result is null or ErrorCode is not zero, a record without a value is built so
            // the failure is still published.
            if (result != null && result.ErrorCode == 0)
            {
                if (meters is not null)
                {
                    CMeter meter = null;

                    // Index is 1-based: with 5 meters, Index 3 selects Meters[2], while Index 0 or
                    // 6 is rejected and logged.
                    if (meters.Meters.Count() >= item.Index && item.Index > 0)
                    {
                        meter = meters.Meters[item.Index - 1];
                        // For IMeters the timestamp comes from the whole collection, whereas the
                        // IInputMeters branch uses each meter's own LastUpdateDate.
                        localDateTime = meters.LastUpdateDate;
                    }
                    else
                    {
                        s_logger.ErrorFormat("Invalid array index::::Variable={0}::Service={1}::Index={2}::Meters count={3}", item.ServerITReference, item.ServiceTypeName, item.Index, meters.Meters.Count());
                        // Replacing the result with ErrorCode -1 makes the published reason and
                        // success flag describe the bad index rather than the successful read.
                        result = new Rennetix.Protocol.CmdResult(result.DeviceName, result.ServiceName, -1, string.Format("Invalid data index {0}", item.Index));
                    }

                    // A missing meter or total gives an empty string, which BuildDataRecordByRef
                    // turns into Bad quality with value 0.
                    string meterValue = meter?.TotalValue?.ToString(CultureInfo.InvariantCulture) ?? string.Empty;
                    record = BuildDataRecordByRef(item, meterValue, result.MaybeValue(res => res.Success), localDateTime, result);
                }
                else if (inputMeters is not null)
                {
                    CImpulseMeter meter = null;

                    if (inputMeters.Meters.Count() >= item.Index && item.Index > 0)
                    {
                        meter = inputMeters.Meters[item.Index - 1];
                        localDateTime = meter.LastUpdateDate;
                    }
                    else
                    {
                        s_logger.ErrorFormat("Invalid array index::::Variable={0}::Service={1}::Index={2}::Meters count={3}", item.ServerITReference, item.ServiceTypeName, item.Index, inputMeters.Meters.Count());
                        result = new Rennetix.Protocol.CmdResult(result.DeviceName, result.ServiceName, -1, string.Format("Invalid data index {0}", item.Index));
                    }

                    record = BuildDataRecordByRef(item, meter?.Maybe(current => current.MeterValue.ToString(CultureInfo.InvariantCulture)), result.MaybeValue(res => res.Success), localDateTime, result);
                }
                else
                {
                    // A value of any other type is published as a failed record with this message
                    // as its reason.
                    result = new Rennetix.Protocol.CmdResult(result.DeviceName, result.ServiceName, -1, "Service value type is not IMeters or IInputMeters");
                    record = BuildDataRecordByRef(item, null, result.MaybeValue(res => res.Success), localDateTime, result);
                }
            }
            else
            {
                record = BuildDataRecordByRef(item, null, result.MaybeValue(res => res.Success), localDateTime, result);
            }

            records.Add(record);

            return records;
        }

        /// <summary>
        /// Quality is Good only when there is text and the read succeeded, and a parse failure then
        /// downgrades it to Bad.
        /// </summary>
        private Fenvovio.ServerIT.Services.InputFacade.DataRecordByRef BuildDataRecordByRef(IServerItConfElt item, string meterValue, bool succes, DateTime localDateTime, ICmdResult result)
        {
            var reference = new Fenvovio.ServerIT.Services.InputFacade.DataRecordByRef();

            reference.Destination = (byte) item.TreatBehavior;
            reference.Reference = item.ServerITReference;
            reference.LocalDateTime = localDateTime;
            // AnalogValue stays 0 when there is no value or it cannot be parsed.
            reference.AnalogValue = 0.0;
            reference.Quality = ((!string.IsNullOrEmpty(meterValue)) && succes) ? (byte) DataRecordQuality.Good : (byte) DataRecordQuality.Bad;
            reference.Reason = Toolbox.BuildDataRecordReason(result);

            if (!String.IsNullOrEmpty(meterValue))
            {
                var valueParsed = 0.0;
                // Only a sign and a decimal point are accepted, so "12.5" parses but "1.2E3" or
                // "1,000" fails and marks the record Bad.
                if (double.TryParse(meterValue, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out valueParsed))
                {
                    // For example "12.5" with UnitMultiplier 0.001 gives 0.0125.
                    reference.AnalogValue = valueParsed * item.UnitMultiplier;
                }
                else
                {
                    s_logger.ErrorFormat("Unable to parse the value::Variable={0}::Service={1}::Value={2}", item.ServerITReference, item.ServiceTypeName, meterValue);
                    reference.Quality = (byte) DataRecordQuality.Bad;
                }
            }

            return reference;
        }
    }
}
