/*
 * Converts a TimeZoneInfo to a canonical IANA zone id using NodaTime's TZDB data. It tries the
 * Windows mapping first, then the id itself if it is already known, and returns null when neither
 * matches.
 */
namespace Ixvetia.EnergyServer.Framework
{
    using NodaTime.TimeZones;
    using System;

    public static class TimeZoneInfoExtension
    {
        public static string ToIana(this TimeZoneInfo zoneInfo)
        {
            string timezoneId = zoneInfo.Id;
            if (timezoneId == "UTC")
            {
                return "Etc/UTC";
            }

            TzdbDateTimeZoneSource src = TzdbDateTimeZoneSource.Default;
            src.WindowsMapping.PrimaryMapping.TryGetValue(timezoneId, out string result);
            // Under Mono the zone id is already an IANA one.
            if (result == null && src.CanonicalIdMap.ContainsKey(timezoneId))
            {
                result = timezoneId;
            }
            if (result != null)
            {
                // Replaces an alias with the canonical zone id it links to.
                result = src.CanonicalIdMap[result];
            }

            return result;
        }
    }
}
