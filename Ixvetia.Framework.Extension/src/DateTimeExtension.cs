/*
 * Converts between DateTime values and Unix timestamps in milliseconds, with a nullable overload.
 */
using System;

namespace Ixvetia.Framework.Extension
{
    /// <summary>
    /// Unix timestamps in milliseconds since 1970-01-01 UTC.
    /// </summary>
    public static class DateTimeExtension
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static long ToUnixTimestamp(this DateTime source)
        {
            // The source is converted to UTC first. Fractions of a millisecond are truncated, so
            // 00:00:00.0015 UTC gives 1.
            return (long)(source.ToUniversalTime() - Epoch).TotalMilliseconds;
        }

        public static DateTime FromUnixTimestamp(this long timestamp)
        {
            // The result's Kind is Utc.
            return Epoch.AddMilliseconds(timestamp);
        }

        public static DateTime? FromUnixTimestamp(this long? timestamp)
        {
            // Null gives null.
            return timestamp?.FromUnixTimestamp();
        }
    }
}
