/*
 * Historical reader for meter inputs. It keeps the base class's flow but reads through
 * ReadDeviceWithParam with a CInputMeterValuesHistoryParam, and it recognises CHistoryInputMeters
 * items for quality and value parsing.
 */
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Rennetix.ConcentratorWCFSvc;
using Fenvovio.ServerIT.Services.InputFacade;
using log4net;

namespace Rennetix.ServerItExchange
{
    /// <summary>
    /// Class that send an historical meter to ServerIt
    /// </summary>
    public class ServerItServiceHistoricalMeter : ServerItServiceHistoricalBase
    {
        private static ILog s_logger = LogManager.GetLogger(typeof(ServerItServiceHistoricalMeter));

        /// <summary>
        /// Only CHistoryInputMeters items get a quality, 192 for a complete period and 200
        /// otherwise; every other item, CHistoryPower included, gets 0.
        /// </summary>
        protected override byte InitQualityData(IHistoryItem val)
        {
            byte quality = 0;
            if (val is CHistoryInputMeters)
            {
                if ((val as CHistoryInputMeters).IsCompletePeriod == true)
                    quality = 192;
                else
                    quality = 200;
            }
            return quality;
        }

        /// <summary>
        /// Follows the same number rules as the base parser, the invariant culture with only a
        /// decimal point and a leading sign, and returns TryParse's own result.
        /// </summary>
        protected override bool TryToParseData(IHistoryItem val, out double returnedValue)
        {
            var result = false;
            returnedValue = Double.MinValue;
            CHistoryInputMeters multimeters = val as CHistoryInputMeters;
            if (multimeters != null)
            {
                if (double.TryParse(multimeters.MeterValue.Value, System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out returnedValue) == true)
                {
                    result = true;
                }
                else
                {
                    s_logger.ErrorFormat("Unable to parse the value::value={0}", multimeters.MeterValue.Value);
                }
            }
            return result;
        }

        /// <summary>
        /// Asks for the meter values of the element's input number from one minute after the last
        /// sample up to now; for example, a last sample at 10:15 gives a start of 10:16. With no
        /// previous sample, the start is default(DateTime), which is DateTime.MinValue.
        /// </summary>
        protected override List<DataRecordByRef> GetData(IConcWCFService dcsService, string deviceID, ServerItConfEltBasic item)
        {
            // Log Info
            s_logger.InfoFormat("Read::Device={0}::Variable={1}::Index={2}::Service={3}::LastSampleTimeStamp={4}", deviceID, item.ServerITReference, item.Index, item.ServiceTypeName, item.LastSampleTimeStamp);
            //Get Parameter

            var parameter = new CInputMeterValuesHistoryParam
            {
                InputNumber = (int)(item.Index),
                StartDateTime = (!item.LastSampleTimeStamp.HasValue)? default(DateTime) : item.LastSampleTimeStamp.Value.AddMinutes(1),
                EndDateTime = DateTime.Now
            };

            //read the capture
            var result = this.ReadDeviceWithParam(dcsService, deviceID, item.ServiceType, parameter);
            // Conversion is shared with the base class, so records come back reversed and a failed
            // read gives an empty list.
            return ExtractIndexes(result, item);
        }
    }
}
