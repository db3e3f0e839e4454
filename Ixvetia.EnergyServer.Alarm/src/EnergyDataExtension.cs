/*
 * Extension methods that turn a reading's reason text into a numeric error code, test a reading
 * for a communication fault and map error codes to event reasons.
 */
using System.Text.RegularExpressions;
using Ixvetia.EnergyServer.Infrastructure;
using Ixvetia.EnergyServer.Infrastructure.Event;

namespace Ixvetia.EnergyServer.Alarm
{
    /// <summary>
    /// A reading's error code is the number its reason starts with ("005 ..." is a communication
    /// failure); a bad reading without one counts as unknown.
    /// </summary>
    static class EnergyDataExtension
    {
        public static int RetrieveErrorCode(this EnergyData energyData)
        {
            // A null reason is read as empty; only leading digits count, so "005 timeout" gives
            // "005" and code 5, while "timeout 005" gives no match and Unknown.
            var code = Regex.Match(energyData.Reason ?? string.Empty, @"^\d+").Value;
            return code.Length != 0 ? int.Parse(code) : DataErrorCode.Unknown;
        }

        public static bool IsCommunicationFault(this EnergyData energyData)
        {
            // Both conditions must hold: a good-quality reading is never a communication fault,
            // whatever its reason text says.
            return energyData.Quality != (byte)EnergyDataQuality.QualityGood && energyData.RetrieveErrorCode() == DataErrorCode.Communication;
        }

        public static EventReason ConvertToEventReason(this int errorCode)
        {
            switch (errorCode)
            {
                case DataErrorCode.Configuration: return EventReason.Configuration;
                case DataErrorCode.Exception: return EventReason.Exception;
                case DataErrorCode.Forbidden: return EventReason.Forbidden;
                case DataErrorCode.Communication: return EventReason.Communication;
                case DataErrorCode.Access: return EventReason.Access;
                // Any code outside the five known ones, Unknown included, becomes
                // EventReason.Unknown.
                default: return EventReason.Unknown;
            }
        }
    }
}
