using System;

namespace Rennetix.Services
{
    public enum THRESHOLD_ALARMID
    {
        /// <summary>
        /// Zero-based: ALARM1 is 0 and ALARM5 is 4.
        /// </summary>
        ALARM1 = 0,
        ALARM2 = 1,
        ALARM3 = 2,
        ALARM4 = 3,
        ALARM5 = 4,
    }

    /// <summary>
    /// Values are not contiguous. 1 and 10 are unused, THDI is 0xB (11), and declaration order
    /// differs from numeric order.
    /// </summary>
    public enum THRESHOLD_TYPE
    {
        V = 0,
        U = 2,
        I = 3,
        In = 4,
        P = 5,
        Q = 6,
        S = 7,
        PF = 8,
        F = 9,
        TEMP = 12,
        THDU = 13,
        THDV = 14,
        THDI = 0xB,
    }

    public interface IThresholdAlarm : IAlarm
    {
        THRESHOLD_ALARMID AlarmId { get; set; }
        CValue CurrentThresholdValue { get; set; }
        TimeSpan AlarmDuration { get; set; }
        /// <summary>
        /// A ushort, so 0..65535. Negative hysteresis cannot be expressed.
        /// </summary>
        ushort Hysteresis { get; set; }
        int SpecifiedTimeOut { get; set; }
        CValue UpperThresholdValue { get; set; }
        CValue LowerThresholdValue { get; set; }
        THRESHOLD_TYPE ThresholdType { get; set; }
        string OutputAlarm { get; set; }
        ALARM_STATUS AlarmStatus { get; set; }
    }
}
