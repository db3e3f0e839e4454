/*
 * Defines switch setting enums. Explicit codes come first, then members without initializers are
 * numbered on from the last explicit one.
 */
namespace Rennetix.Services
{
    public enum SwitchBacklight
    {
        On = 0,
        Off = 1,
        Int = 2,
        /// <summary>
        /// AUTO to ON take 3 to 8, so On = 0 and ON = 8 are different members.
        /// </summary>
        AUTO,
        ExtinctionBacklight,
        FluoGreen,
        FluoRed,
        OFF,
        ON,
    }


    public enum SwitchCustomFrequency
    {
        Daily = 0,
        Weekly = 1,
        /// <summary>
        /// BiWeekly = 2 puts Monthly at 3 and Yearly at 4, one above the like-named members of
        /// InputCustomMeterFrequency. Casting between the two enums by number therefore changes the
        /// meaning from Monthly onward.
        /// </summary>
        BiWeekly = 2,
        Monthly = 3,
        Yearly = 4,
        NonCyclic = 5,
    }

    public enum SwitchCustomMode
    {
        NotUsed = 0,
        ForTOL = 1,
        ForTOF = 2,
    }

    public enum SwitchCustomValidationType
    {
        ByJbus = 0,
        ByInput = 1,
        Auto = 2,
    }

    public enum SwitchExternalOnLoadPriority
    {
        No = 0,
        Yes = 1,
        /// <summary>
        /// NO_PRIORITY is 2 and PRIORITY is 3.
        /// </summary>
        NO_PRIORITY,
        PRIORITY,
    }


    public enum SwitchFaultSummary
    {
        None = 0,
        Alarm = 1,
        Fault = 2,
        /// <summary>
        /// DETECTED_DEFECT, INTERNAL_FAULT and NO_DEFECT take 3 to 5.
        /// </summary>
        DETECTED_DEFECT,
        INTERNAL_FAULT,
        NO_DEFECT,
    }

    public enum SwitchInputFunction
    {
        None = 0,
        Inhibition = 1,
        TestOnLoad = 2,
        TestOffLoad = 3,
        ExternalOrderOnLoad = 4,
        ExternalOrderOffLoad = 5,
        RTC = 6,
        PRI = 7,
        Source1Available = 8,
        Source2Available = 9,
        Alarm1 = 10,
        Alarm2 = 11,
        Fault1 = 12,
        Fault2 = 13,
        MSR = 14,
        OA1 = 15,
        OA2 = 16,
        RST = 17,
        LoadShedding = 18,
        TimeRange1Validate = 19,
        TimeRange2Validate = 20,
        TimeRange3Validate = 21,
        TimeRange4Validate = 22,
        PS1 = 23,
        PS2 = 24,
        PS0 = 25,
        CHP = 26,
        FT0 = 27,
        /// <summary>
        /// Numbering goes on from FT0 = 27: ATSSwitchingCmd is 28, NotUsed is 64 and WithPulse is
        /// 75, so NotUsed differs from None = 0.
        /// </summary>
        ATSSwitchingCmd,
        AlarmDisplay,
        AlarmReset,
        AlarmVAux,
        AlrmAN4,
        AlrmAuxBat,
        AlrmByGenSet,
        AlrmBySubstation,
        AlrmDG1DG2,
        AlrmRN4,
        ChangeTariffs,
        CommandOnS1,
        CommandOnS2,
        ContactorAvailable,
        ContactorNotAvailable,
        CtrlMint,
        EnergyIntegratingPeriodSynchronization,
        ExtRes,
        ExtSyncCmd,
        GenRst,
        GenSetInMint,
        GenSetOut,
        HourCounterReset,
        Inverter,
        MainSourceOn1,
        MainSourceOn2,
        MaximeterDemandPeriodSynchronization,
        NoPrio,
        NorBlockedIgnoreLoad1OnRemote,
        NorBlockedIgnoreLoad2OnRemote,
        NorBlockedIgnoreON,
        NorBlockedIgnoreOnLoad1,
        NorBlockedIgnoreOnLoad2,
        NorNotBlocked,
        NotAssinged,
        NotBlocked,
        NotUsed,
        PartialEnergyReset,
        PeakDemandReset,
        PeakPowerReset,
        Priority1,
        Priority2,
        Priority3,
        Priority4,
        ServiceInput,
        TestBattery,
        TimeSetting,
        WithPulse,
    }

    public enum SwitchInvertSource
    {
        NotInverted = 0,
        Inverted = 1,
        /// <summary>
        /// DIRECT is 2 and INVERTED is 3, apart from NotInverted and Inverted.
        /// </summary>
        DIRECT,
        INVERTED,
    }

    public enum SwitchManualRetransfer
    {
        No = 0,
        Yes = 1,
        /// <summary>
        /// AUTO is 2 and MANUAL is 3.
        /// </summary>
        AUTO,
        MANUAL,
    }

    public enum SwitchNeutral
    {
        Left = 0,
        Right = 1,
        Auto = 2,
        /// <summary>
        /// ABSENT through standard take 3 to 8, so Auto = 2 and the NEUTRAL_ names are separate
        /// codes.
        /// </summary>
        ABSENT,
        NEUTRAL_LEFT,
        NEUTRAL_RIGHT,
        nonStandard,
        outOfMeasure,
        standard,
    }

}
