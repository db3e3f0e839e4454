/*
 * Defines input configuration enums. Explicit codes come first, and later members without
 * initializers continue from the last one plus one.
 */
namespace Rennetix.Services
{
    public enum InputCfg
    {
        NotUsed = 0,
        Pulse = 1,
        Info = 2,
        Alarm = 3,
        /// <summary>
        /// ConfigAlert, SyncherGeneration and TimeOfUse take 4, 5 and 6.
        /// </summary>
        ConfigAlert,
        SyncherGeneration,
        TimeOfUse,
    }

    public enum InputCurrencyConversionEnabled
    {
        Disabled = 0,
        Enabled = 1,
    }

    public enum InputCustomMeterFrequency
    {
        Daily = 0,
        Weekly = 1,
        Monthly = 2,
        Yearly = 3,
        NonCyclic = 4,
    }

    public enum InputCustomMeterMode
    {
        NonActive = 0,
        RTC = 1,
        COM = 2,
        /// <summary>
        /// Input n active is n + 2, so Input1Active = 3 and Input7Active = 9.
        /// </summary>
        Input1Active = 3,
        Input2Active = 4,
        Input3Active = 5,
        Input4Active = 6,
        Input5Active = 7,
        Input6Active = 8,
        Input7Active = 9,
    }

    public enum InputCustomMeterWeekDay
    {
        /// <summary>
        /// Sunday = 0 through Saturday = 6 match System.DayOfWeek numerically, so a cast keeps the
        /// day. FRIDAY to WEDNESDAY take 7 to 13, outside DayOfWeek's named values.
        /// </summary>
        Sunday = 0,
        Monday = 1,
        Tuesday = 2,
        Wednesday = 3,
        Thursday = 4,
        Friday = 5,
        Saturday = 6,
        FRIDAY,
        MONDAY,
        SATURDAY,
        SUNDAY,
        THURSDAY,
        TUESDAY,
        WEDNESDAY,
    }


    public enum InputLabel
    {
        BreakerOff = 0,
        SystemReady = 1,
        SystemOff = 2,
        ContacterOff = 3,
        BreakerTrip = 4,
        MoltenFuse = 5,
        GenericAlarm = 6,
        /// <summary>
        /// Alarm_1 to Alarm_6 take 7 to 12, and VOID is 13.
        /// </summary>
        Alarm_1,
        Alarm_2,
        Alarm_3,
        Alarm_4,
        Alarm_5,
        Alarm_6,
        VOID,
    }

    public enum InputMode
    {
        Disable = 0,
        PulseMeter = 1,
        LogicalInput = 2,
        SynchroInput = 3,
        /// <summary>
        /// TIMEDIRECTDELEGATION is 4 and WATTMETER_ONOFF is 5.
        /// </summary>
        TIMEDIRECTDELEGATION,
        WATTMETER_ONOFF,
    }

    public enum InputSynchronizationType
    {
        RTC = 0,
        external = 1,
    }


    public enum InputUnit
    {
        None = 0,
        Wh = 1,
        varh = 2,
        VAh = 3,
        m3 = 4,
        Nm3 = 5,
        J = 6,
        Imp = 7,
        kWh = 8,
        kvarh = 9,
        kVAh = 10,
        km3 = 11,
        kNm3 = 12,
        kJ = 13,
        kImp = 14,
        L = 15,
        CustomUnit = 16,
        /// <summary>
        /// JOULE starts at 17 after CustomUnit = 16, and WATT ends at 33. kWh = 8 and KILOWATTHOUR
        /// = 23 are separate members.
        /// </summary>
        JOULE,
        KILOJOULE,
        KILOMETER_CUBIC,
        KILOMETER_CUBIC_CORRECTED,
        KILOVOLTAMPEREHOUR,
        KILOVOLTAMPEREHOUR_REACTIVE,
        KILOWATTHOUR,
        KTOE,
        MEGAJOULE,
        METER_CUBIC,
        METER_CUBIC_CORRECTED,
        NOT_DEFINED,
        RESERVED,
        VOLTAMPERE,
        VOLTAMPERE_REACTIVE,
        VOLTAMPERE_REACTIVE_THD,
        WATT,
    }

    public enum Inputs
    {
        Input1 = 0,
        Input2 = 1,
        Input3 = 2,
        Input4 = 3,
        Input5 = 4,
        Input6 = 5,
        Input7 = 6,
        Input8 = 7,
        Input9 = 8,
        Input10 = 9,
        NotUsed = 10,
        ALL,
        I1,
        I2,
        I3,
        I4,
        I7,
        I8,
        IN1,
        IN2,
        IN3,
        Input0,
        Input24,
        Inputs_I1,
        Inputs_I2,
        Inputs_I3,
        Inputs_I4,
        Inputs_NOT_ASSIGNED,
        Internal,
        NOT_REPORTED,
        Network_Fault,
        None,
        NotAvailable,
    }
}
