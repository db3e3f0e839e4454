/*
 * Assigns a fixed integer code to each diagnostic event a product can log, grouped by the high
 * byte of the code. Codes from 0x8000 upward cover supply, configuration storage, resets and
 * software version. Codes below 0x8000 cover sources, tests, switch positions, configuration
 * changes, timers, status changes, counter resets, load shedding, time ranges and product faults.
 * IDiagnosticEvent carries one of these codes as its EventID. Casting an int that matches no
 * member gives an unnamed enum value without any error, so code that reads raw codes can check
 * them with Enum.IsDefined.
 */
namespace Rennetix.Services
{
    /// <summary>
    /// Event Id for the products and the variants List of Events 
    /// </summary>
    public enum DiagnosticEventId : int
    {
        #region Supply
        /// <summary>
        /// Supply events use the 0x80xx block, numbered consecutively from 0x8000 to 0x8006.
        /// </summary>
        PowerOn = 0x8000,
        PowerOff = 0x8001,

        /// <summary>
        /// Double power off
        /// </summary>
        PowerOffPrevent = 0x8002,
        /// <summary>
        /// Main and auxiliary supply each get an overvoltage code followed by an undervoltage code,
        /// main first, so the four codes run from 0x8003 to 0x8006.
        /// </summary>
        PowerMainOvervoltage = 0x8003,
        PowerMainUndervoltage = 0x8004,
        PowerAuxOvervoltage = 0x8005,
        PowerAuxUndervoltage = 0x8006,
        #endregion

        #region Configuration
        /// <summary>
        /// Configuration storage events use 0x81xx, but the numbers are not consecutive: the date
        /// events sit at 0x8105 to 0x8107 and the calibration read failure at 0x8110.
        /// </summary>
        ConfigurationChanged = 0x8100,          //configuration changed
        ConfigurationSaveFailed = 0x8101,       //failed to save configuration
        ConfigurationLoadFailed = 0x8102,       //failed to load configuration
        ConfigurationDateSaved = 0x8105,        // Configuration Dates saved Successfully
        ConfigurationDateSaveFailed = 0x8106,   // Configuration date save failed
        ConfigurationDateReadFailed = 0x8107,   // Configuration date read failed
        ConfigurationCalibrationReadFailed = 0x8110,
        #endregion

        #region Reset
        /// <summary>
        /// Reset and date resynchronization events use the 0x83xx block.
        /// </summary>
        UserReset = 0x8300,       //Reset by the user
        WatchdogReset = 0x8301,   //Watchdog reset
        DateResynchronized = 0x8302,
        #endregion

        #region Version
        /// <summary>
        /// A software version change uses 0xFF00, the only code whose high byte is 0xFF.
        /// </summary>
        SoftwareVersionChanged = 0xFF00,
        #endregion

        #region Source 1
        /// <summary>
        /// Source 1 events use 0x00xx and run from 0x0001 to 0x000D; 0x0000 is not a member of this
        /// enum.
        /// </summary>
        Source1Lost = 0x0001,
        Source1ComesBack = 0x0002,
        Source1NotStarted1St2St = 0x0003,
        Source1Undervoltage = 0x0004,
        Source1Overvoltage = 0x0005,
        Source1Unbalanced = 0x0006,
        Source1Underfrequency = 0x0007,
        Source1Overfrequency = 0x0008,
        Source1RotationFault = 0x0009,
        Source1NeutralFault = 0x000A,
        ExternalFaultWithZeroReturnSource1 = 0x000B,
        ExternalFaultWithoutZeroReturnSource1 = 0x000C,
        Source1Overload = 0x000D,
        #endregion

        #region Source 2
        /// <summary>
        /// Source 2 repeats the source 1 list in the same order with 0x0100 added, so subtracting
        /// 0x0100 from a source 2 code gives the matching source 1 code; for example,
        /// Source2Overload 0x010D matches Source1Overload 0x000D.
        /// </summary>
        Source2Lost = 0x0101,
        Source2ComesBack = 0x0102,
        Source2NotStarted1St2St = 0x0103,
        Source2Undervoltage = 0x0104,
        Source2Overvoltage = 0x0105,
        Source2Unbalanced = 0x0106,
        Source2Underfrequency = 0x0107,
        Source2Overfrequency = 0x0108,
        Source2RotationFault = 0x0109,
        Source2NeutralFault = 0x010A,
        ExternalFaultWithZeroReturnSource2 = 0x010B,
        ExternalFaultWithoutZeroReturnSource2 = 0x010C,
        Source2Overload = 0x010D,
        #endregion

        #region Tests
        /// <summary>
        /// Tests and external orders come in Start, End, Failed triples, with on-load before
        /// off-load, from 0x0201 to 0x020C; the battery charger pair and the timeout stop follow at
        /// 0x020D to 0x020F.
        /// </summary>
        TestOnLoadStart = 0x0201,
        TestOnLoadEnd = 0x0202,
        TestOnLoadFailed = 0x0203,
        TestOffLoadStart = 0x0204,
        TestOffLoadEnd = 0x0205,
        TestOffLoadFailed = 0x0206,
        ExternalOrderOnLoadStart = 0x0207,
        ExternalOrderOnLoadEnd = 0x0208,
        ExternalOrderOnLoadFailed = 0x0209,
        ExternalOrderOffLoadStart = 0x020A,
        ExternalOrderOffLoadEnd = 0x020B,
        ExternalOrderOffLoadFailed = 0x020C,
        BatteryChargerStart = 0x020D,
        BatteryChargerEnd = 0x020E,
        UnlimitedTOFTOLStoppedBecauseOfCommunicationTimeout = 0x020F,
        #endregion

        #region Position changes
        /// <summary>
        /// Switching codes form three blocks of three: automatic, then manual, then remote
        /// controlled, each covering positions 0, 1 and 2. The code is 0x0301 plus 3 times the
        /// block index plus the position, so a manual switch to position 1 gives 0x0301 + 3 + 1 =
        /// 0x0305.
        /// </summary>
        AutomaticSwitchToPosition0 = 0x0301,
        AutomaticSwitchToPosition1 = 0x0302,
        AutomaticSwitchToPosition2 = 0x0303,
        ManualSwitchToPosition0 = 0x0304,
        ManualSwitchToPosition1 = 0x0305,
        ManualSwitchToPosition2 = 0x0306,
        RemoteControlledSwitchToPosition0 = 0x0307,
        RemoteControlledSwitchToPosition1 = 0x0308,
        RemoteControlledSwitchToPosition2 = 0x0309,
        OperatingFactorFault = 0x030A,
        /// <summary>
        /// Each "position not reached" code is 0x030B plus the position number.
        /// </summary>
        Position0NotReached = 0x030B,
        Position1NotReached = 0x030C,
        Position2NotReached = 0x030D,
        /// <summary>
        /// Unexpected switch codes are 0x030E plus the position in auto mode and 0x0311 plus the
        /// position in locked mode; position 2 in locked mode gives 0x0313.
        /// </summary>
        UnexpectedSwitchToPos0WhenInAutoMode = 0x030E,
        UnexpectedSwitchToPos1WhenInAutoMode = 0x030F,
        UnexpectedSwitchToPos2WhenInAutoMode = 0x0310,
        UnexpectedSwitchToPos0WhenInLockedMode = 0x0311,
        UnexpectedSwitchToPos1WhenInLockedMode = 0x0312,
        UnexpectedSwitchToPos2WhenInLockedMode = 0x0313,
        #endregion

        #region Configuration changes
        /// <summary>
        /// Configuration change events use 0x04xx, from 0x0401 to 0x040E. They are kept apart from
        /// the 0x81xx configuration storage events above.
        /// </summary>
        InputOutputConfigurationChanged = 0x0401,
        ApplicationTimersConfigurationChanged = 0x0402,
        SourcesThresholdsConfigurationChanged = 0x0403,
        CommunicationConfigurationChanged = 0x0404,
        HmiConfigurationChanged = 0x0405,
        NetworkConfigurationChanged = 0x0406,
        OptionModulesConfigurationChanged = 0x0407,
        DateTimeConfigurationChanged = 0x0408,
        DefaultConfigurationLoaded = 0x0409,
        UserBackupConfigurationLoaded = 0x040A,
        UserBackupConfigurationSaved = 0x040B,
        ProductAutoconfigurationRequested = 0x040C,
        ProductAutoconfigurationDone = 0x040D,
        ProductAutoconfigurationFailed = 0x040E,
        #endregion

        #region Product timers
        /// <summary>
        /// Timer codes use 0x05xx; the primary source timers take 0x0501 to 0x0507.
        /// </summary>
        SFT1PrimarySourceFailTimer = 0x0501,
        SAT1PrimarySourceAvailabilityStabilizationTimer = 0x0502,
        LAT1PrimarySourceMaintainRequestTimerCooldownTimer = 0x0503,
        ZeroRT1PrimarySourceReturnTo0Timer = 0x0504,
        FST1PrimarySourceWaitForStartTimer = 0x0505,
        EET1PrimarySourceBatteryChargerTimeout = 0x0506,
        EDT1PrimarySourceBatteryChargerDuration = 0x0507,
        /// <summary>
        /// Secondary source timers repeat the primary order seven codes later, so SFT2 at 0x0508 is
        /// SFT1 at 0x0501 plus 7, and EDT2 at 0x050E is EDT1 at 0x0507 plus 7.
        /// </summary>
        SFT2SecondarySourceFailTimer = 0x0508,
        SAT2SecondarySourceAvailabilityStabilizationTimer = 0x0509,
        LAT2SecondarySourceMaintainRequestTimerCooldownTimer = 0x050A,
        ZeroRT2SecondarySourceReturnTo0Timer = 0x050B,
        FST2SecondarySourceWaitForStartTimer = 0x050C,
        EET2SecondarySourceBatteryChargerTimeout = 0x050D,
        EDT2SecondarySourceBatteryChargerDuration = 0x050E,
        DBTDeadBandTimer = 0x050F,
        TOLTestOnLoadDurationTimer = 0x0510,
        T3TTestOnLoadEndTimer = 0x0511,
        TOFTestOffLoadDurationTimer = 0x0512,
        STOLTTimeBeforeExternalOrderOnLoad = 0x0513,
        ETOLTTimeAfterExternalOrderOnLoad = 0x0514,
        EOLTOTExternalOrderOnLoadDuration = 0x0515,
        STOFTTimeBeforeExternalOrderOffLoad = 0x0516,
        ETOFTTimeAfterExternalOrderOffLoad = 0x0517,
        EOFTOFExternalOrderOffLoadDuration = 0x0518,
        LSOnLoadsheddingOnTimer = 0x0519,
        LSOffLoadsheddingOffTimer = 0x051A,
        LSBBetween100MsAnd9999Ms = 0x051B,
        StartgenIdleTimer = 0x051C,
        #endregion

        #region Product status changes
        /// <summary>
        /// Product status changes use 0x06xx, numbered consecutively from 0x0601 to 0x060B.
        /// </summary>
        SwitchedToAutoMode = 0x0601,
        SwitchedToManualMode = 0x0602,
        SwitchedToLockedMode = 0x0603,
        SwitchedToControlMode = 0x0604,
        RetransferValidated = 0x0605,
        TestOffLoadValidated = 0x0606,
        AlarmsFaultsReset = 0x0607,
        ProductBecomesAvailable = 0x0608,
        ProductBecomesUnavailable = 0x0609,
        ProductBecomesInhibited = 0x060A,
        ProductNoMoreInhibited = 0x060B,
        #endregion

        #region Counters reset
        /// <summary>
        /// Counter reset codes use 0x07xx; 0x0701 to 0x0706 are the six source 1 entries.
        /// </summary>
        Source1EAPLUSCounterReset = 0x0701,
        Source1EAMINUSCounterReset = 0x0702,
        Source1EQPLUSCounterReset = 0x0703,
        Source1EQMINUSCounterReset = 0x0704,
        Source1ESCounterReset = 0x0705,
        Source1TimeMeterReset = 0x0706,
        /// <summary>
        /// Codes 0x0707 to 0x070C repeat the same six counter slots in the same order, six codes
        /// after the source 1 entries.
        /// </summary>
        Source2EAPLUSCounterReset = 0x0707,
        Source2EAMINUSCounterReset = 0x0708,
        Source2EQPLUSCounterReset = 0x0709,
        SourceEQMINUSCounterReset = 0x070A,
        Source2ESCounterReset = 0x070B,
        Source2TimeMeterReset = 0x070C,
        StartOrderCountReset = 0x070D,
        StartOrderActiveDurationReset = 0x070E,
        SecondarySourceDurationReset = 0x070F,
        #endregion

        #region Load shedding
        /// <summary>
        /// Load shedding request activation and deactivation use 0x0801 and 0x0802.
        /// </summary>
        LoadSheddingRequestActivated = 0x0801,
        LoadSheddingRequestDeactivated = 0x0802,
        #endregion

        #region Engine exerciser time ranges
        /// <summary>
        /// Each time range n from 1 to 4 has Active at 0x0900 + 2n - 1 and Validated at 0x0900 +
        /// 2n; range 3, for example, gives 0x0905 and 0x0906.
        /// </summary>
        TimeRange1Active = 0x0901,
        TimeRange1Validated = 0x0902,
        TimeRange2Active = 0x0903,
        TimeRange2Validated = 0x0904,
        TimeRange3Active = 0x0905,
        TimeRange3Validated = 0x0906,
        TimeRange4Active = 0x0907,
        TimeRange4Validated = 0x0908,
        #endregion

        #region Product faults
        /// <summary>
        /// Product faults use 0x10xx for identity data read and write failures and 0x11xx for the
        /// other faults.
        /// </summary>
        ReadIndusAreaFailure = 0x1001,
        WriteIndusAreaFailure = 0x1002,
        ReadSerialNumberFailure = 0x1003,
        WriteSerialNumberFailure = 0x1004,
        CustomizationLoadError = 0x1101,
        BETInDefault = 0x1102,
        BETNotPresent = 0x1103,
        LoadContextFailure = 0x1104,
        StartgenRelayFault = 0x1105,
        RTCFault = 0x1106,
        InternalDisplayBoardDetectionError = 0x1107,
        ExternalDisplayBoardDetectionError = 0x1108,
        /// <summary>
        /// The detection-loss code for option module n is 0x1108 plus n, for n from 1 to 4.
        /// </summary>
        TWOIn2OutOptionModule1NoMoreDetected = 0x1109,
        TWOIn2OutOptionModule2NoMoreDetected = 0x110A,
        TWOIn2OutOptionModule3NoMoreDetected = 0x110B,
        TWOIn2OutOptionModule4NoMoreDetected = 0x110C,
        ExternalDisplayDetectionError = 0x110D,
        /// <summary>
        /// This is the last member and has no trailing comma, so a comma must be added here before
        /// another member can follow.
        /// </summary>
        I2CFault = 0x110E
        #endregion
    }
}
