/*
 * Reads a device's internal or external temperature service once per config item and sends one
 * DataRecordByRef per item to ServerIt. InjectData opens the DCS interface, calls GetData for each
 * item, and releases the interface in a finally block before the records are sent. GetData picks
 * the DCS service from the item name. ExtractAnalogicIndexes selects the temperature that matches
 * the item, and BuildDataRecordByRef turns it into a value, a quality and a reason.
 */
using Rennetix.ConcentratorWCFSvc;
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.Services.Metrology;
using Ixvetia.Framework.Extension;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fenvovio.ServerIT.Services.InputFacade;

namespace Rennetix.ServerItExchange
{
    //===============================================================================================================
    //                          ServerItServiceTempratureArray
    //===============================================================================================================
    /// <summary>
    /// Sends the internal or external temperatures of a device to ServerIt.
    /// </summary>
    public class ServerItServiceTempratureArray : ServerItServiceBase
    {
        /// <summary>
        /// Logs index errors and values that could not be parsed.
        /// </summary>
        private log4net.ILog s_logger = log4net.LogManager.GetLogger(typeof(ServerItServiceTempratureArray));

        //===============================================================================================================
        //                          InjectData
        //===============================================================================================================
        /// <summary>
        /// Communicate with the DCS and request the temperatures needed to feed the different serverit variables. 
        /// Data are formatted as DataRecordByRef and then sended to serverit.
        /// </summary>
        public override void InjectData()
        {
            // A config that is not an ActionConfigServiceServerItBase makes the as-cast give null,
            // and then nothing is read or sent.
            ActionConfigServiceServerItBase cfg = Config as ActionConfigServiceServerItBase;
            IConcWCFService dcsService = null;
            if (cfg != null)
            {
                var listRecords = new List<DataRecordByRef>();
                // If any item throws, for example on a non-numeric index suffix, the finally block
                // still releases the DCS interface, but nothing at all is sent.
                try
                {
                    //Recuperation de l'interface pour acceder au concentrateur
                    dcsService = GetDCSItf(cfg.DcsIpAddress);
                    foreach (IServerItConfElt item in cfg.ConfEltList)
                    {
                        // ExtractAnalogicIndexes returns a one-element list on every path, so each
                        // item adds exactly one record.
                        List<DataRecordByRef> itemRecords = GetData(dcsService, cfg.DeviceId, item);
                        if (itemRecords != null)
                        {
                            listRecords.AddRange(itemRecords);
                        }
                    }
                }
                finally
                {
                    //Deconnexion de l'interface du concentrateur
                    ReleaseDCSItf(dcsService);
                }
                // Sent only after the DCS interface has been released. An empty ConfEltList leads
                // to an empty list being passed here.
                SendDataToServerIt(listRecords, cfg);
            }
        }

        //===============================================================================================================
        //                          GetData
        //===============================================================================================================
        /// <summary>
        /// Reads the internal or external temperature service of the device and formats the result.
        /// </summary>
        private List<DataRecordByRef> GetData(IConcWCFService dcsService, string deviceID, IServerItConfElt item)
        {
            // Any item name that contains "Internal" reads the IInternalTemprature service. Every
            // other name reads IExternalTempratures. Both services are addressed by their
            // interface type name.
            string serviceName = item.ServiceTypeName.Contains("Internal") ? typeof(IInternalTemprature).Name : typeof(IExternalTempratures).Name;
            ICmdResult result = ReadService(dcsService, deviceID, serviceName);
            return ExtractAnalogicIndexes(result, item);
        }

        //===============================================================================================================
        //                          ExtractAnalogicIndexes
        //===============================================================================================================
        /// <summary>
        /// Extracts the temperature matching the config item and builds the records to be sent to ServerIt.
        /// </summary>
        private List<DataRecordByRef> ExtractAnalogicIndexes(ICmdResult result, IServerItConfElt item)
        {
            // A record is always built, even on failure, so that ServerIt receives a bad-quality
            // entry and not a gap.
            var records = new List<DataRecordByRef>();
            DataRecordByRef record = null;
            // This is null when result is null or the value is not a temperature array; that is
            // what sends control to the single-value branch below.
            ITempratures temperatures = result?.Value as ITempratures;
            ITemprature temperature = null;
            // Now is the timestamp used when no device date can be taken from the result.
            DateTime localDateTime = DateTime.Now;

            // A null result or a non-zero ErrorCode skips extraction, so temperature stays null
            // and the record gets the failure quality.
            if (result != null && result.ErrorCode == 0)
            {
                if (temperatures != null)
                {
                    if (item.ServiceTypeName == "IInstInternalTemperature")
                    {
                        // For the internal item, the last entry of the array is used; an empty
                        // array gives null.
                        temperature = temperatures.Temperatures.ToList().LastOrDefault();
                        localDateTime = ((IValue)temperatures).LastUpdateDate;
                    }
                    else
                    {
                        string indexSuffix = item.ServiceTypeName.Right("IInstExternalTemperature");
                        // The suffix that Right returns for the external marker is parsed as the
                        // index. When the suffix is empty, the item's Index is used instead. A
                        // non-numeric suffix makes Convert.ToInt32 throw.
                        int index = !string.IsNullOrEmpty(indexSuffix) ? Convert.ToInt32(indexSuffix) : item.Index;
                        // The index is 1-based. With 3 temperatures, index 3 reads entry [2],
                        // while index 0 or 4 takes the error branch.
                        if (temperatures.Temperatures.Count() >= index && index > 0)
                        {
                            temperature = temperatures.Temperatures[index - 1];
                            localDateTime = ((IValue)temperatures).LastUpdateDate;
                        }
                        else
                        {
                            s_logger.ErrorFormat("Invalid array index::::Variable={0}::Service={1}::Index={2}::Temperatures count={3}", item.ServerITReference, item.ServiceTypeName, item.Index, temperatures.Temperatures.Count());
                            // Replaces the result with an error code of -1 and a message, so
                            // BuildDataRecordReason describes the bad index. temperature stays
                            // null.
                            result = new CmdResult(result.DeviceName, result.ServiceName, -1, string.Format("Invalid data index {0}", item.Index));
                        }
                    }
                }
                else if (result?.Value is ITemprature)
                {
                    // Some devices return a single temperature rather than an array, and it is
                    // used directly.
                    temperature = result.Value as ITemprature;
                    localDateTime = result.Value.LastUpdateDate;
                }
                else
                {
                    // An unexpected value type is turned into an error result with code -1, and
                    // the record is built with no temperature.
                    result = new CmdResult(result.DeviceName, result.ServiceName, -1, "Service value type is not ITempratures");
                }
            }

            // A null result counts as not successful.
            record = BuildDataRecordByRef(item, temperature, result?.Success ?? false, localDateTime, result);
            records.Add(record);
            return records;
        }

        //===============================================================================================================
        //                          BuildDataRecordByRef
        //===============================================================================================================
        /// <summary>
        /// Build DataRecord structure.
        /// </summary>
        private DataRecordByRef BuildDataRecordByRef(IServerItConfElt item, ITemprature val, bool success, DateTime localDateTime, ICmdResult result)
        {
            // Destination, reference and timestamp are filled on every path, including failures.
            var record = new DataRecordByRef();
            record.Destination = (byte)item.TreatBehavior;
            record.Reference = item.ServerITReference;
            record.LocalDateTime = localDateTime;
            // The value stays 0 unless a temperature is parsed below.
            record.AnalogValue = 0d;
            // 201 is used when the value is out of range and 192 when it is not; 28 is used when
            // there is no value or the result was not a success. A parse failure below overrides
            // this with Bad.
            record.Quality = (byte)(val != null & success ? (val.IsOutOfRange ? 201 : 192) : 28);
            record.Reason = Toolbox.BuildDataRecordReason(result);

            if (val != null)
            {
                double parsedValue;
                // The value is first turned into invariant text and parsed back, with only a sign
                // and a decimal point allowed. If the text is 21.5 and UnitMultiplier is 10,
                // AnalogValue becomes 215.
                if (double.TryParse(val.DegreeCentiGrade.ToString(CultureInfo.InvariantCulture), NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out parsedValue))
                {
                    record.AnalogValue = parsedValue * item.UnitMultiplier;
                }
                else if (double.TryParse(val.DegreeCentiGrade.ToString(), NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out parsedValue))
                {
                    // This second try parses the current-culture text, still with invariant
                    // parsing rules, in case the first form was rejected.
                    record.AnalogValue = parsedValue * item.UnitMultiplier;
                }
                else
                {
                    s_logger.ErrorFormat("Unable to parse the value::Variable={0}::Service={1}::Value={2}", item.ServerITReference, item.ServiceTypeName, val.DegreeCentiGrade);
                    // Bad quality marks a value that could not be parsed; AnalogValue stays at 0.
                    record.Quality = (byte)DataRecordQuality.Bad;
                }
            }

            return record;
        }
    }
}
