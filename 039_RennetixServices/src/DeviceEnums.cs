/*
 * Defines device setting enums in which the first members carry explicit codes from 0, and each
 * later member with no initializer takes the previous value plus one. Names that differ only in
 * case or spelling, such as Even and EVEN or None and NONE, are therefore distinct members with
 * distinct numbers. Casts and the case-sensitive default of Enum.Parse keep them apart.
 */
namespace Rennetix.Services
{

    public enum IntegrationPeriod
    {
        TwoSeconds = 0,
        TenSeconds = 1,
        OneMinute = 2,
        TwoMinutes = 3,
        FiveMinutes = 4,
        EightMinutes = 5,
        TenMinutes = 6,
        FifteenMinutes = 7,
        TwentyMinutes = 8,
        ThirtyMinutes = 9,
        SixtyMinutes = 10,
        ThreeMinutes = 11,
        FourMinutes = 12,
        SixMinutes = 13,
        TwelveMinutes = 14,
        /// <summary>
        /// Numbering continues from TwelveMinutes = 14, so Integration_Period_0_2min is 15 and each
        /// later line adds one, up to p900 = 112. Listing order, not the name, fixes each value, so
        /// inserting or reordering a member shifts every member after it.
        /// </summary>
        Integration_Period_0_2min,
        Integration_Period_10min,
        Integration_Period_12s,
        Integration_Period_15min,
        Integration_Period_20min,
        Integration_Period_30min,
        Integration_Period_5min,
        Integration_Period_5s,
        Integration_Period_60min,
        Integration_Period_8min,
        MIN10,
        MIN15,
        MIN151EV,
        MIN152EV,
        MIN153EV,
        MIN2,
        MIN20,
        MIN3,
        MIN30,
        MIN30EV,
        MIN5,
        MIN_1,
        MIN_10,
        MIN_15,
        MIN_20,
        MIN_30,
        MIN_5,
        MIN_60,
        MIN_8,
        PERIOD100ms,
        PERIOD10m,
        PERIOD10s,
        PERIOD15s,
        PERIOD1m,
        PERIOD1s,
        PERIOD200ms,
        PERIOD20s,
        PERIOD2s,
        PERIOD30s,
        PERIOD500ms,
        PERIOD5s,
        PERIODE_10_MIN,
        PERIODE_15_MIN,
        PERIODE_15_SEC,
        PERIODE_20_MIN,
        PERIODE_30_MIN,
        PERIODE_5_MIN,
        PERIODE_5_SEC,
        PERIODE_60_MIN,
        PERIODE_8_MIN,
        Period10s,
        Period15s,
        Period1m,
        Period20s,
        Period30s,
        Period5s,
        Period8s,
        Period_10s,
        Period_1200s,
        Period_1800s,
        Period_2s,
        Period_300s,
        Period_3600s,
        Period_480s,
        Period_600s,
        Period_900s,
        Periodofflineaccummulation,
        S60,
        _10H,
        _10MIN,
        _10MN,
        _10SEC,
        _12H,
        _15MIN,
        _15MIN_1,
        _15MN,
        _15S,
        _1H,
        _20MIN,
        _20MN,
        _2H,
        _30MIN,
        _30MN,
        _30S,
        _5MIN,
        _5MN,
        _60MIN,
        _60MN,
        _8MIN,
        p10,
        p1200,
        p1800,
        p2,
        p300,
        p3600,
        p480,
        p600,
        p900,
    }



    public enum ModbusParity
    {
        None = 0,
        Odd = 1,
        Even = 2,
        /// <summary>
        /// EVEN, NONE and ODD take 3, 4 and 5, separate from Even = 2, None = 0 and Odd = 1.
        /// </summary>
        EVEN,
        NONE,
        ODD,
    }


    public enum NetworkType
    {
        OneBL = 0,
        TwoBL = 1,
        ThreeBL = 2,
        ThreeNBL = 3,
        FourBL = 4,
        FourNBL = 5,
        TwoNBL = 6,
        FourOneNBL = 7,
        FourTwoNBL = 8,
        /// <summary>
        /// Autodetection follows FourTwoNBL = 8, so it is 9, and the run ends with WYE_380V = 40.
        /// </summary>
        Autodetection,
        Bal_3_wire,
        DELTA_220V,
        DELTA_380V,
        Distributed,
        F3PH3WDELTA,
        F3PH3WDELTAG,
        F3PH4WDELTA,
        F3PH4WWYEG,
        FI1PH,
        FI1PHN,
        FI1PHNDG,
        FSINGLEP,
        FSINGLEPG,
        Four,
        Four_wire,
        Four_wire_Aron,
        Monophase,
        Single,
        Single_2wire,
        Single_Phase,
        T3FourWires,
        T3ThreeWires,
        T3UnBalanced,
        Three,
        Three_wire,
        Three_wire_ARON,
        Two,
        Unbalanced,
        WYE3_500V,
        WYE4_380V,
        WYE_380V,
    }

    public enum NominalB30Frequency
    {
        Freq50 = 0,
        Freq60 = 1,
        /// <summary>
        /// FREQUENCY_50 and FREQUENCY_60 are 2 and 3, not 0 and 1 like Freq50 and Freq60.
        /// </summary>
        FREQUENCY_50,
        FREQUENCY_60,
    }

    public enum OptionModuleType
    {
        ComOption = 0,
        DigitalOptionIO = 1,
        AnalogOptionIO = 2,
        TempOption = 3,
        None = 4,
        /// <summary>
        /// COMModule and ComModule are two members, 5 and 6, while NONE is 20 and
        /// OptionModuleTypeNone is 23, both apart from None = 4.
        /// </summary>
        COMModule,
        ComModule,
        DE_TYPE_ANALOG_ACQUISITION,
        DE_TYPE_E51_4IO,
        DE_TYPE_TEMPERATURE,
        DM2,
        DO30,
        EmbeddedTemperatureProbe,
        INOUT_MODULE,
        IO,
        IO10,
        IO20,
        LOG_IO,
        ModbusSerialSlaveInterface,
        NDEF,
        NONE,
        OpticalIOModule0,
        OptionModuleComAndIxx,
        OptionModuleTypeNone,
        PulseOutputAlarmModule,
        TEMPERATURE_INPUT_MODULE,
        TM,
    }

    public enum PhaseRotation
    {
        V1V2V3 = 0,
        V1V3V2 = 1,
        /// <summary>
        /// ABC and CBA continue at 2 and 3 after the two explicit rotations.
        /// </summary>
        ABC,
        CBA,
    }

    public enum RFMode
    {
        Slave = 0,
        Master = 1,
        /// <summary>
        /// Exclusive is 2 and Virtual is 3.
        /// </summary>
        Exclusive,
        Virtual,
    }

    public enum ReferenceVoltage
    {
        Fixed = 0,
        Sliding = 1,
        /// <summary>
        /// phase_to_neutral is 2 and phase_to_phase is 3.
        /// </summary>
        phase_to_neutral,
        phase_to_phase,
    }


    public enum Sensitivity
    {
        One = 0,
        Two = 1,
        Three = 2,
        /// <summary>
        /// High through Normal run from 3 to 6 in listing order, so High = 3 sits right after Three
        /// = 2.
        /// </summary>
        High,
        Low,
        Medium,
        Normal,
    }

    public enum SpecificSettingsTI
    {
        NotSpecific = 0,
        Specific = 1,
        /// <summary>
        /// Map0 starts at 2, and the run ends with TI_TP_COEF = 6.
        /// </summary>
        Map0,
        Map1,
        NONE,
        Standard,
        TI_TP_COEF,
    }


}
