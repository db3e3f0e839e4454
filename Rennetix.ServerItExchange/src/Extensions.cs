/*
 * Scales time spans by a percentage and reads named entries from a CValueList, taking the name as
 * a string or as the enum name of an alarm or event property. The typed converters go through
 * GetValueFrom, which matches case-insensitively on the first ServiceName containing the name.
 * Skip matches case-sensitively and returns what follows the match. The int and long converters
 * return null for an absent or unparsable value.
 */
using Rennetix.Services;
using Ixvetia.Framework.Extension;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rennetix.ServerItExchange
{
    internal static class Extensions
    {
        internal static TimeSpan AddPercent(this TimeSpan source, int percent)
        {
            // Adds percent of the span: 10 s with 20 gives 10000*20/100 = 2000 ms, so 12 s. A
            // negative percent shortens the span, and a result beyond TimeSpan's range throws
            // OverflowException.
            return source + TimeSpan.FromMilliseconds((source.TotalMilliseconds*percent)/100);
        }

        internal static TimeSpan SubstractPercent(this TimeSpan source, int percent)
        {
            // Mirror of AddPercent: 10 s with 20 gives 8 s.
            return source - TimeSpan.FromMilliseconds((source.TotalMilliseconds * percent) / 100);
        }

        internal static List<IValue> Skip(this CValueList source, ServiceAlarmStatus.AlarmProperties alarmProperty)
        {
            return source.Skip(alarmProperty.ToString());
        }

        internal static List<IValue> Skip(this CValueList source, ServiceAlarmStatus.EventProperties eventProperty)
        {
            return source.Skip(eventProperty.ToString());
        }

        internal static List<IValue> Skip(this CValueList source, string name)
        {
            // SkipWhile drops items up to the first ServiceName containing name (case-sensitive),
            // then Skip(1) drops that match. Names A, B, C with "B" give [C]; with no match the
            // result is empty.
            return source.ValueList
                .SkipWhile(item => !item.ServiceName.Contains(name))
                .Skip(1).ToList();
        }

        internal static long? ConvertToLong(this CValueList source, ServiceAlarmStatus.AlarmProperties alarmProperty, long? defaultValue = null)
        {
            return source.ConvertToLong(alarmProperty.ToString(), defaultValue);
        }

        internal static int? ConvertToInt(this CValueList source, ServiceAlarmStatus.AlarmProperties alarmProperty, int? defaultValue = null)
        {
            int result;

            // int.TryParse fails on null, non-numeric or out-of-range text such as "3000000000",
            // and the method then returns null.
            return int.TryParse(source.GetValueFrom(alarmProperty), out result) ? result : (int?)null;
        }

        internal static T ConvertToEnum<T>(this CValueList source, ServiceAlarmStatus.AlarmProperties alarmProperty, T defaultValue = default(T))
        {
            // How the looked-up string, including null when nothing matches, becomes T is left to
            // ToEnum, which also receives defaultValue.
            return (source.GetValueFrom(alarmProperty)).ToEnum(defaultValue);
        }

        internal static string ConvertToString(this CValueList source, ServiceAlarmStatus.AlarmProperties alarmProperty, string defaultValue = null)
        {
            return source.GetValueFrom(alarmProperty);
        }

        internal static T ConvertToEnum<T>(this CValueList source, ServiceAlarmStatus.EventProperties eventProperty, T defaultValue = default(T))
        {
            return (source.GetValueFrom(eventProperty)).ToEnum(defaultValue);
        }

        internal static int? ConvertToInt(this CValueList source, ServiceAlarmStatus.EventProperties eventProperty, long? defaultValue = null)
        {
            return source.ConvertToInt(eventProperty.ToString(), defaultValue);
        }

        internal static long? ConvertToLong(this CValueList source, ServiceAlarmStatus.EventProperties eventProperty, long? defaultValue = null)
        {
            return source.ConvertToLong(eventProperty.ToString(), defaultValue);
        }

        internal static int? ConvertToInt(this CValueList source, string name, long? defaultValue = null)
        {
            int result;
            return int.TryParse(source.GetValueFrom(name), out result) ? result: (int?)null;
        }

        internal static long? ConvertToLong(this CValueList source, string name, long? defaultValue = null)
        {
            long result;
            // Returns null for an absent or unparsable value such as "4.2". The text " -7 " parses
            // to -7, since the default integer style allows surrounding spaces and a sign.
            return long.TryParse(source.GetValueFrom(name), out result) ? result : (long?)null;
        }

        private static string GetValueFrom(this CValueList source, ServiceAlarmStatus.EventProperties eventProperty)
        {
            return source.GetValueFrom(eventProperty.ToString());
        }

        private static string GetValueFrom(this CValueList source, ServiceAlarmStatus.AlarmProperties alarmProperty)
        {
            return source.GetValueFrom(alarmProperty.ToString());
        }

        private static string GetValueFrom(this CValueList source, string name)
        {
            // The first item whose lowercased ServiceName contains the lowercased name wins, so
            // "state" matches "AlarmState". No match gives null through ?.Value, and every
            // ServiceName checked before a match must be non-null.
            return source.ValueList.FirstOrDefault(item => item.ServiceName.ToLowerInvariant().Contains(name.ToLowerInvariant()))?.Value;
        }
    }
}
