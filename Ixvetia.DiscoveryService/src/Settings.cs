/*
 * Timing values for discovery, with built-in defaults that the static constructor overrides from
 * appSettings before first use.
 */
using System;
using System.Configuration;

namespace Ixvetia.DiscoveryService
{
    internal static class Settings
    {
        public static TimeSpan DiscoveryDueTime { get; private set; } = TimeSpan.FromSeconds(30);
        public static TimeSpan DiscoverPeriod { get; private set; } = TimeSpan.FromMinutes(3);
        public static TimeSpan DiscoverSearchWaitTime { get; private set; } = TimeSpan.FromMinutes(1);
        public static TimeSpan DiscoverCacheTime { get; private set; } = TimeSpan.FromMinutes(60);
        static Settings()
        {
            // A missing key gives null, which TryParse rejects, so the default stays; parsing
            // follows the current culture.
            if (double.TryParse(ConfigurationManager.AppSettings.Get("Discovery.DueTime"), out double default_value))
                DiscoveryDueTime = TimeSpan.FromSeconds(default_value);

            // Period and SearchWaitTime are read as seconds even though their defaults are written
            // in minutes: 180 gives the default three minutes.
            if (double.TryParse(ConfigurationManager.AppSettings.Get("Discovery.Period"), out default_value))
                DiscoverPeriod = TimeSpan.FromSeconds(default_value);

            if (double.TryParse(ConfigurationManager.AppSettings.Get("Discovery.SearchWaitTime"), out default_value))
                DiscoverSearchWaitTime = TimeSpan.FromSeconds(default_value);

            // Only CacheTime is read in minutes, so 60 keeps the default hour.
            if (double.TryParse(ConfigurationManager.AppSettings.Get("Discovery.CacheTime"), out default_value))
                DiscoverCacheTime = TimeSpan.FromMinutes(default_value);
        }
    }
}
