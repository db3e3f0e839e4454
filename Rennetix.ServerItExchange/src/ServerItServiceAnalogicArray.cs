/*
 * Reads an analog meters service from the DCS and emits one record per configuration element,
 * taken from a single meter in the returned array. InjectData gathers the records while the DCS
 * interface is open, releases it in a finally block, then sends the batch in one call.
 * ExtractAnalogicIndexes picks the meter and replaces the command result with an error result on
 * any index or type problem. BuildDataRecordByRef scales the meter's value by the element's
 * UnitMultiplier and sets the quality.
 */
using log4net;
using log4net.Core;
using Rennetix.ConcentratorWCFSvc;
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.Services.Input;
using Ixvetia.Framework.Extension;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fenvovio.ServerIT.Services.InputFacade;

namespace Rennetix.ServerItExchange
{
    public class ServerItServiceAnalogicArray : ServerItServiceBase
    {
        ILog s_logger = LogManager.GetLogger(typeof(ServerItServiceAnalogicArray));
        
        public override void InjectData()
        {
            ActionConfigServiceServerItBase action = Config as ActionConfigServiceServerItBase;
            IConcWCFService concentratorDCSItf = null;

            if (action != null)
            {
                List<DataRecordByRef> dataToSend = new List<DataRecordByRef>();
                try
                {
                    concentratorDCSItf = GetDCSItf(action.DcsIpAddress);

                    // retrieve all data to send in treatBehavior field
                    foreach (IServerItConfElt serverItConfElt in action.ConfEltList)
                    {
                        // Each element adds exactly one record, good or bad, because
                        // ExtractAnalogicIndexes always returns a one-item list.
                        var datas = GetData(concentratorDCSItf, action.DeviceId, serverItConfElt);
                        if (datas != null)
                            dataToSend.AddRange(datas);
                    }
                }
                finally
                {
                    ReleaseDCSItf(concentratorDCSItf);
                }

                // send datarecord to server it
                SendDataToServerIt(dataToSend, action);
            }
        }

        private List<DataRecordByRef> GetData(IConcWCFService dcsService, string deviceID, IServerItConfElt item)
        {
            ICmdResult result = ReadService(dcsService, deviceID, item.ServiceTypeName);
            return ExtractAnalogicIndexes(result, item);
        }

        /// <summary>
        /// A null result or a non-zero ErrorCode leaves the meter null, so the record comes out Bad
        /// with a value of zero. Index or type problems swap result for a CmdResult with code -1,
        /// so the reason on the record describes that problem.
        /// </summary>
        private List<DataRecordByRef> ExtractAnalogicIndexes(ICmdResult result, IServerItConfElt item)
        {
            List<DataRecordByRef> records = new List<DataRecordByRef>();
            DataRecordByRef record = null;

            var analogicMeters = result?.Value as IAnalogicMeters;
            IAnalogicMeter val = null;
            // Default time used when no meter is picked; on success it is replaced by the array's
            // LastUpdateDate.
            DateTime localDateTime = System.DateTime.Now;
            if (result != null && result.ErrorCode == 0)
            {
                if (analogicMeters != null)
                {
                    string instanceMeters = typeof(IAnalogicInputMeters).Name.ToString();
                    // The index comes from the part of the service type name that Right returns
                    // for the IAnalogicInputMeters type name; when that is empty, the element's
                    // configured Index is used. A non-numeric suffix makes Convert.ToInt32 throw a
                    // FormatException.
                    string strIndex = item.ServiceTypeName.Right(instanceMeters);
                    int index = !strIndex.IsNullOrEmpty() ? Convert.ToInt32(strIndex) : item.Index;
                    // The index is 1-based: with 4 meters, index 4 reads Meters[3], while 0 or 5
                    // take the error branch.
                    if (index > 0 && analogicMeters.Meters.Count() >= index)
                    {
                        val = analogicMeters.Meters[index - 1];
                        localDateTime = analogicMeters.LastUpdateDate;
                    }
                    else
                    {
                        s_logger.ErrorFormat("Invalid array index::::Variable={0}::Service={1}::Index={2}::Meters count={3}", item.ServerITReference, item.ServiceTypeName, item.Index, analogicMeters.Meters.Count());
                        result = new CmdResult(result.DeviceName, result.ServiceName, -1, string.Format("Invalid data index {0}", index));
                    }
                }
                else
                {
                    result = new CmdResult(result.DeviceName, result.ServiceName, -1, "Service value type is not IAnalogicMeters");
                }
            }

            // Success is read from the possibly replaced result, so the index and type errors
            // above count as failures.
            record = BuildDataRecordByRef(item, val, result.MaybeValue(res => res.Success), localDateTime, result);
            records.Add(record);

            return records;
        }

        private DataRecordByRef BuildDataRecordByRef(IServerItConfElt item, IAnalogicMeter val, bool succes, DateTime localDateTime, ICmdResult result)
        {
            DataRecordByRef dataRecord = new DataRecordByRef();
            dataRecord.Destination = (byte)(int)item.TreatBehavior;
            dataRecord.Reference = item.ServerITReference;
            dataRecord.LocalDateTime = localDateTime;
            dataRecord.AnalogValue = 0.0;
            // Good only when a meter was picked and the result succeeded; a parse failure below
            // downgrades it again.
            dataRecord.Quality = (byte)(val != null && succes ? DataRecordQuality.Good : DataRecordQuality.Bad);
            dataRecord.Reason = Toolbox.BuildDataRecordReason(result);
            if (val != null)
            {
                // The value makes a round trip through an invariant-culture string, so parsing
                // does not depend on the machine locale. For an AbsoluteValue of 2.5 and a
                // UnitMultiplier of 1000, AnalogValue becomes 2500.
                double valDouble;
                // modifier is in the UnitMultiplier. Devices send kWatt, we display Kilowatt. with the unitMultiplier (1000) we get the value in Watt
                if(Double.TryParse(Convert.ToString(val.AbsoluteValue, CultureInfo.InvariantCulture), NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out valDouble))
                    dataRecord.AnalogValue = valDouble * item.UnitMultiplier;
                else
                {
                    s_logger.ErrorFormat("Unable to parse the value::Variable={0}::Service={1}::Value={2}", item.ServerITReference, item.ServiceTypeName, val.AbsoluteValue);
                    dataRecord.Quality = (byte)DataRecordQuality.Bad;
                }
            }
            
            return dataRecord;
        }
    }
}
