
/*
 * Declares the integer-backed enumerations shared by the services for alarms, analog and logical
 * I/O, current transformers, communication, time zones, diagnostic events, events and HMI
 * settings. Most members carry explicit values. In some enums the value equals the number in the
 * member name, while in others it is only a position, so casting to int yields a different kind of
 * number depending on the enum. Several enums use similar names with different numbering, so their
 * values must not be converted into one another by integer.
 */
namespace Rennetix.Services
{
    /// <summary>
    /// Checked is 0, so a default or uninitialized ALARM_VERIFIED reads as Checked rather than
    /// None.
    /// </summary>
    public enum ALARM_VERIFIED
    {
        Checked = 0,
        Unchecked = 1,
        None = 2,
    }
    public enum Acknowledgment
    {
        None = 0,
        ModbusOnly = 1,
        LogicalInput = 2,
    }
    public enum ActiveState
    {
        Open = 0,
        Close = 1,
        RisingEdge = 2,
        FailingEdge = 3,
    }
    /// <summary>
    /// Other = 4 closes the list. Any other int still casts without error but matches no member,
    /// which Enum.IsDefined reports as false.
    /// </summary>
    public enum AdvInputCurrencyUnit
    {
        Euro = 0,
        US_Doller = 1,
        GB_Pound = 2,
        Yuan = 3,
        Other = 4
    }
    public enum AdvInputExternalSynchroType
    {
        Disable = 0,
        Input = 1,
        Com = 2,
    }
    /// <summary>
    /// Values run 0 to 12 without gaps, and CauseUnknown is 0, so an unset AlarmLogType reads as
    /// CauseUnknown.
    /// </summary>
    public enum AlarmLogType
    {
        CauseUnknown = 0,
        AnalogHighThSingle = 1,
        AnalogHighThTriAnd = 2,
        AnalogHighThTriOr = 3,
        AnalogLowThSingle = 4,
        AnalogLowThTriAnd = 5,
        AnalogLowThTriOr = 6,
        LogicalActive = 7,
        CombiAnd = 8,
        CombiOr = 9,
        EN50160Active = 10,
        InrushActive = 11,
        SystemActive = 12,
    }
    /// <summary>
    /// This is a separate type from the ALARM_STATUS exposed by ICustomAlarm and IThresholdAlarm.
    /// Likewise, AlarmType below is not the ALARM_TYPE those interfaces use.
    /// </summary>
    public enum AlarmStatus
    {
        Inactive = 0,
        Active = 1,
        Finished = 2,
        FinishedAndAck = 3,
    }
    public enum AlarmType
    {
        Analog = 0,
        Logical = 1,
        Combination = 2,
    }
    /// <summary>
    /// Matches AnalogicalUnit member for member up to bar = 11, then adds CustomUnit = 12 and None
    /// = 13, whereas AnalogicalUnit has None = 12. Casting AnalogicalUnit.None through int into
    /// this enum therefore yields CustomUnit.
    /// </summary>
    public enum AnalogicalIOUnit
    {
        A = 0,
        V = 1,
        W = 2,
        KW = 3,
        VAR = 4,
        KVAR = 5,
        VA = 6,
        KVA = 7,
        C = 8,
        F = 9,
        mbar = 10,
        bar = 11,
        CustomUnit = 12,
        None = 13,
    }
    /// <summary>
    /// Disabled takes 0 and the two ranges take 1 and 2, while AnalogicalOutputType starts with
    /// Zero20mA = 0, so the two do not line up by integer value.
    /// </summary>
    public enum AnalogicalMode
    {
        Disabled = 0,
        mA0_20 = 1,
        mA4_20 = 2
    }
    public enum AnalogicalOutputType
    {
        Zero20mA = 0,
        Four20mA = 1,
        PowerSupply = 2,
    }
    public enum AnalogicalSynchroType
    {
        RTC = 0,
        external = 1
    }
    public enum AnalogicalUnit
    {
        A = 0,
        V = 1,
        W = 2,
        KW = 3,
        VAR = 4,
        KVAR = 5,
        VA = 6,
        KVA = 7,
        C = 8,
        F = 9,
        mbar = 10,
        bar = 11,
        None = 12,
    }
    public enum B30ComputeMethodPower
    {
        Arithmetic = 0,
        Vector = 1,
    }
    /// <summary>
    /// Uses the same 0 to 2 numbering as CriticalityTHD and the implicit ALARM_SEVERITY values,
    /// with Information at 0 and Critical at 2.
    /// </summary>
    public enum B30Criticality
    {
        Information = 0,
        NotCritical = 1,
        Critical = 2,
    }
    public enum B30EnergyLED
    {
        PositiveActiveEnergy = 0,
        NegativeActiveEnergy = 1,
        PositiveReactiveEnergy = 2,
        NegativeReactiveEnergy = 3,
        ApparentEnergy = 4,
    }
    /// <summary>
    /// Each load's value is one less than its number, so Load1 is 0 and Load4 is 3. SumOfAllLoad
    /// then jumps to 254, and values 4 to 253 name nothing.
    /// </summary>
    public enum B30LoadLED
    {
        Load1 = 0,
        Load2 = 1,
        Load3 = 2,
        Load4 = 3,
        SumOfAllLoad = 254

    }
    /// <summary>
    /// The value is the position, not the rank: (int)Rank63 is 1, not 63.
    /// </summary>
    public enum B30RankNumber
    {
        Rank40 = 0,
        Rank63 = 1,
    }
    public enum B30StateStatus
    {
        Deactivated = 0,
        Activated = 1,
    }
    public enum B30SynchroSource
    {
        InternalRTC = 0,
        ExternalInput = 1,
        ExternalCOmmunication = 2,
        TopSynchroMaster = 3,
    }
    /// <summary>
    /// Each value equals the count in the name, stepping by 6 from CT12 = 12 to CT72 = 72, with
    /// CTNone at 0; for example, (int)CT36 is 36.
    /// </summary>
    public enum BCMSCTNumber
    {
        CTNone = 0,
        CT12 = 12,
        CT18 = 18,
        CT24 = 24,
        CT30 = 30,
        CT36 = 36,
        CT42 = 42,
        CT48 = 48,
        CT54 = 54,
        CT60 = 60,
        CT66 = 66,
        CT72 = 72,
    }
    /// <summary>
    /// The value equals the count spelled in the name, from NoSetMainOption = 0 to TwoSetMainOption
    /// = 2.
    /// </summary>
    public enum BCMSCTOption
    {
        NoSetMainOption = 0,
        OneSetMainOption = 1,
        TwoSetMainOption = 2,
    }
    public enum BCMSCTType
    {
        SolidCoreCT = 0,
        SplitCoreCT = 1,
    }
    /// <summary>
    /// The values are the numbers in the names, so (int)Freq60 is 60. Because 0 is not a member, a
    /// default-initialized field holds an unnamed value.
    /// </summary>
    public enum BCMSFrequencyOption
    {
        Freq50 = 50,
        Freq60 = 60,
    }
    /// <summary>
    /// One is 0 and Two is 1, so each integer is one less than the number named.
    /// </summary>
    public enum BCMSNoPanelBoard
    {
        One = 0,
        Two = 1,
    }
    public enum BCMSVoltageOption
    {
        Basic = 0,
        OneVoltageToBothPanels = 1,
        TwoVoltageForEachPanel = 2,
        TwoSwitchedVoltageForEachPanel = 3,
    }
    /// <summary>
    /// Each value is the rate in its name, so a cast gives the number directly, and 0 is not a
    /// member. Baud76800 is declared last, but Enum.GetValues sorts by value and places it between
    /// Baud57600 and Baud115200.
    /// </summary>
    public enum BaudRate
    {
        Baud1200 = 1200,
        Baud2400 = 2400,
        Baud4800 = 4800,
        Baud9600 = 9600,
        Baud19200 = 19200,
        Baud38400 = 38400,
        Baud57600 = 57600,
        Baud115200 = 115200,
        Baud76800 = 76800
    }
    public enum COMModuleProfile
    {
        Metering = 0,
        Monitoring = 1,
    }
    /// <summary>
    /// Empty is 0, so an unset profile type reads as Empty; values run 0 to 5 without gaps.
    /// </summary>
    public enum COMModuleProfileType
    {
        Empty = 0,
        Default = 1,
        ProfileNumberSelection = 2,
        CustomProfile = 3,
        SpecialFrame = 4,
        DirectAccess = 5,
    }
    public enum COMModuleProtocolType
    {
        None = 0,
        BacnetIP = 1,
        BacnetMSTP = 2,
        Profibus = 3,
        Modbus = 4,
    }
    public enum CTDirection
    {
        CTWayPositive = 0,
        CTWayNegative = 1,
    }
    /// <summary>
    /// The values are the numbers in the names, OneA = 1 and FiveA = 5. Because 0 names nothing, a
    /// default-initialized field matches no member.
    /// </summary>
    public enum CTSecondary
    {
        OneA = 1,
        FiveA = 5,
    }
    /// <summary>
    /// LineI1 to LineI6 take 1 to 6, so the number in each name equals its value, and Undefined
    /// holds 0.
    /// </summary>
    public enum CTUsed
    {
        Undefined = 0,
        LineI1 = 1,
        LineI2 = 2,
        LineI3 = 3,
        LineI4 = 4,
        LineI5 = 5,
        LineI6 = 6,
    }
    public enum CTUsedComputed
    {
        NotUsed = 0,
        Used = 1,
    }
    /// <summary>
    /// SourceAnd is 0 and the two alarm sources take 1 and 2. Compare EventCombinationMode, where
    /// OR rather than AND is 0.
    /// </summary>
    public enum CombinationAlarmSource
    {
        SourceAnd = 0,
        SourceAlarm1 = 1,
        SourceAlarm2 = 2,
    }
    public enum CommunicationType
    {
        RS = 0,
        RF = 1
    }
    /// <summary>
    /// Every value equals the number in its name, rising from CT10 = 10 to CT6000 = 6000. Because 0
    /// is not a member, a default-initialized field matches none.
    /// </summary>
    public enum CountisE43CTPrimary
    {
        CT10 = 10,
        CT25 = 25,
        CT30 = 30,
        CT40 = 40,
        CT50 = 50,
        CT60 = 60,
        CT75 = 75,
        CT100 = 100,
        CT125 = 125,
        CT150 = 150,
        CT160 = 160,
        CT200 = 200,
        CT250 = 250,
        CT300 = 300,
        CT400 = 400,
        CT500 = 500,
        CT600 = 600,
        CT700 = 700,
        CT750 = 750,
        CT800 = 800,
        CT1000 = 1000,
        CT1200 = 1200,
        CT1250 = 1250,
        CT1500 = 1500,
        CT1600 = 1600,
        CT2000 = 2000,
        CT2500 = 2500,
        CT3000 = 3000,
        CT4000 = 4000,
        CT5000 = 5000,
        CT6000 = 6000,

    }
    public enum CriticalityTHD
    {
        Information = 0,
        NotCritical = 1,
        Critical = 2,
    }
    /// <summary>
    /// The values are list positions, not offsets. UTC is 14, but the half-hour zones and
    /// UTCPlus5And45 each take their own slot, so UTCPlus4 is 19 rather than 14 + 4 = 18. Getting
    /// an offset therefore needs a lookup, not arithmetic. The default, 0, is UTCMinus12.
    /// </summary>
    public enum DateTimeZone
    {
        UTCMinus12 = 0,
        UTCMinus11 = 1,
        UTCMinus10 = 2,
        UTCMinus9 = 3,
        UTCMinus8 = 4,
        UTCMinus7 = 5, 
        UTCMinus6 = 6,
        UTCMinus5 =7,
        UTCMinus4AndHalf = 8,
        UTCMinus4 = 9,
        UTCMinus3AndHalf =10,
        UTCMinus3 =11,
        UTCMinus2 = 12,
        UTCMinus1 =13,
        UTC = 14 ,
        UTCPlus1 = 15,
        UTCPlus2 = 16,
        UTCPlus3 = 17,
        UTCPlus3AndHalf = 18 ,
        UTCPlus4 = 19,
        UTCPlus4AndHalf = 20,
        UTCPlus5 =21,
        UTCPlus5AndHalf = 22,
        UTCPlus5And45 = 23,
        UTCPlus6 =24,
        UTCPlus6AndHalf = 25,
        UTCPlus7 =26,
        UTCPlus8 =27,
        UTCPlus9 =28,
        UTCPlus9AndHalf =29,
        UTCPlus10 =30,
        UTCPlus11 = 31,
        UTCPlus12 = 32,
        UTCPlus13 = 33
    }
    /// <summary>
    /// Another position index, 0 to 97, ordered by the hour figure in each name, and several zones
    /// share one figure; for example, GMTPlus01Belgrade through GMTPlus01West take 34 to 39. GMTUTC
    /// is 33 here while DateTimeZone.UTC is 14, so the two enums do not convert by value.
    /// </summary>
    public enum DateTimeZoneGMT
    { 
        GMTMinus10Hawaii = 0,
        GMTMinus09Alaska = 1,
        GMTMinus08Tijuana = 2,    
        GMTMinus08PacificTimeUSandCanada = 3,
        GMTMinus07MountainTimeUSandCanada = 4,    
        GMTMinus07Chihuahua = 5,
        GMTMinus07Arizona = 6,
        GMTMinus06CentralTimeUSandCanada = 7,
        GMTMinus06Saskatchewan = 8,
        GMTMinus06Guadalajara = 9,
        GMTMinus06CentralAmerica = 10,
        GMTMinus05EasternTimeUSandCanada = 11,
        GMTMinus05IndianaEast = 12,
        GMTMinus05Bogota = 13,
        GMTMinus04Caracas = 14,
        GMTMinus04Asuncion = 15,
        GMTMinus04Cuiaba = 16,
        GMTMinus04AtlanticTimeCanada = 17,
        GMTMinus04LaPaz = 18, 
        GMTMinus04Santiago= 19,
        GMTMinus03Newfoundland = 20,
        GMTMinus03Brasilia = 21,
        GMTMinus03Buenos = 22,
        GMTMinus03Cayenne = 23,
        GMTMinus03Greenland = 24,
        GMTMinus03Montevideo = 25,
        GMTMinus03Salvador = 26,
        GMTMinus02MidAtlantic = 27,
        GMTMinus01Azores = 28,
        GMTMinus01Cape = 29,
        GMTGreenwich = 30,
        GMTCasablanca = 31,
        GMTMonrovia = 32,
        GMTUTC = 33, 
        GMTPlus01Belgrade = 34,
        GMTPlus01Sarajevo = 35,
        GMTPlus01Brussels = 36,
        GMTPlus01Amsterdam = 37,    
        GMTPlus01Windhoek = 38, 
        GMTPlus01West = 39,
        GMTPlus02Bucharest = 40,
        GMTPlus02Cairo = 41,
        GMTPlus02Helsinki = 42,
        GMTPlus02Istanbul = 43,
        GMTPlus02Jerusalem = 44, 
        GMTPlus02Harare = 45,
        GMTPlus02EastEurope = 46, 
        GMTPlus02Beirut = 47,
        GMTPlus02Damascus = 48, 
        GMTPlus02Tripoli = 49,
        GMTPlus02Kaliningrad = 50, 
        GMTPlus03Moscow = 51,
        GMTPlus03Kuwait = 52, 
        GMTPlus03Nairobi = 53,
        GMTPlus03Baghdad = 54,  
        GMTPlus03Amman = 55, 
        GMTPlus03Tehran = 56,
        GMTPlus04Abu = 57,
        GMTPlus04Baku = 58, 
        GMTPlus04Tbilisi = 59,
        GMTPlus04Yerevan = 60,
        GMTPlus04Port = 61,
        GMTPlus04Kabul = 62,
        GMTPlus05Yekaterinburg = 63,
        GMTPlus05Karachi = 64,
        GMTPlus05Ashgabat = 65,
        GMTPlus05Chennai = 66,
        GMTPlus05Sri = 67, 
        GMTPlus05Kathmandu = 68,
        GMTPlus06Dhaka = 69,
        GMTPlus06Almaty = 70, 
        GMTPlus06Novosibirsk = 71,
        GMTPlus06Yangon = 72, 
        GMTPlus07Bangkok = 73,
        GMTPlus07Krasnoyarsk = 74,    
        GMTPlus08Beijing = 75,
        GMTPlus08Kuala = 76,
        GMTPlus08Taipei = 77,
        GMTPlus08Perth = 78,
        GMTPlus08Irkutsk = 79,
        GMTPlus08Ulaanbaatar = 80, 
        GMTPlus09Seoul = 81,
        GMTPlus09Osaka = 82, 
        GMTPlus09Yakutsk = 83,
        GMTPlus09Darwin = 84,
        GMTPlus09Adelaide = 85,
        GMTPlus10Canberra = 86,
        GMTPlus10Brisbane = 87, 
        GMTPlus10Hobart = 88,
        GMTPlus10Vladivostok = 89, 
        GMTPlus10Guam = 90,
        GMTPlus11Srednekolymsk = 91,
        GMTPlus11Solomon = 92,
        GMTPlus12Kamchatka = 93,
        GMTPlus12Fiji = 94,
        GMTPlus12Auckland = 95,
        GMTPlus13Samoa = 96,
        GMTPlus13Nukualofa = 97
    }
    /// <summary>
    /// Sparse ids grouped in blocks. Each second-source event equals its first-source counterpart
    /// plus 256, e.g. Source1Lost = 1 and Source2Lost = 257. The blocks starting at 1, 513, 769,
    /// 1025 and so on up to 4353 each begin one above a multiple of 256.
    /// </summary>
    public enum DiagnosticEventId
    {
       /// <summary>
       /// This block starts exactly on 32768, and the largest id, SoftwareVersionChanged = 65280,
       /// still fits in 16 bits. Because any int casts to the enum, Enum.IsDefined is what
       /// separates listed ids from unlisted ones.
       /// </summary>
       PowerOn = 32768 ,
       PowerOff =32769,
       PowerOffPrevent =32770,
       PowerMainOvervoltage =32771,
       PowerMainUndervoltage =32772,
       PowerAuxOvervoltage =32773,
       PowerAuxUndervoltage =32774,
       ConfigurationChanged =33024 ,
       ConfigurationSaveFailed =33025,
       ConfigurationLoadFailed =33026,
       ConfigurationDateSaved =33029,
       ConfigurationDateSaveFailed =33030,
       ConfigurationDateReadFailed =33031,
       ConfigurationCalibrationReadFailed =33040,
       UserReset =33536 ,
       WatchdogReset =33537,
       DateResynchronized =33538,
       SoftwareVersionChanged =65280,
       Source1Lost =1 ,
       Source1ComesBack =2,
       Source1NotStarted1St2St =3,
       Source1Undervoltage =4,
       Source1Overvoltage =5,
       Source1Unbalanced =6,
       Source1Underfrequency =7,
       Source1Overfrequency =8,
       Source1RotationFault =9,
       Source1NeutralFault =10,
       ExternalFaultWithZeroReturnSource1 =11,
       ExternalFaultWithoutZeroReturnSource1 =12,
       Source1Overload =13,
       Source2Lost =257 ,
       Source2ComesBack =258,
       Source2NotStarted1St2St =259,
       Source2Undervoltage =260,
       Source2Overvoltage =261,
       Source2Unbalanced =262,
       Source2Underfrequency =263,
       Source2Overfrequency =264,
       Source2RotationFault =265,
       Source2NeutralFault =266,
       ExternalFaultWithZeroReturnSource2 =267,
       ExternalFaultWithoutZeroReturnSource2 =268,
       Source2Overload =269,
       TestOnLoadStart =513 ,
       TestOnLoadEnd =514,
       TestOnLoadFailed =515,
       TestOffLoadStart =516,
       TestOffLoadEnd =517,
       TestOffLoadFailed =518,
       ExternalOrderOnLoadStart =519,
       ExternalOrderOnLoadEnd =520,
       ExternalOrderOnLoadFailed =521,
       ExternalOrderOffLoadStart =522,
       ExternalOrderOffLoadEnd =523,
       ExternalOrderOffLoadFailed =524,
       BatteryChargerStart =525,
       BatteryChargerEnd =526,
       UnlimitedTOFTOLStoppedBecauseOfCommunicationTimeout =527,
       AutomaticSwitchToPosition0 =769 ,
       AutomaticSwitchToPosition1 =770,
       AutomaticSwitchToPosition2 =771,
       ManualSwitchToPosition0 =772,
       ManualSwitchToPosition1 =773,
       ManualSwitchToPosition2 =774,
       RemoteControlledSwitchToPosition0 =775,
       RemoteControlledSwitchToPosition1 =776,
       RemoteControlledSwitchToPosition2 =777,
       OperatingFactorFault =778,
       Position0NotReached =779,
       Position1NotReached =780,
       Position2NotReached =781,
       UnexpectedSwitchToPos0WhenInAutoMode =782,
       UnexpectedSwitchToPos1WhenInAutoMode =783,
       UnexpectedSwitchToPos2WhenInAutoMode =784,
       UnexpectedSwitchToPos0WhenInLockedMode =785,
       UnexpectedSwitchToPos1WhenInLockedMode =786,
       UnexpectedSwitchToPos2WhenInLockedMode =787,
       InputOutputConfigurationChanged =1025 ,
       ApplicationTimersConfigurationChanged =1026,
       SourcesThresholdsConfigurationChanged =1027,
       CommunicationConfigurationChanged =1028,
       HmiConfigurationChanged =1029,
       NetworkConfigurationChanged =1030,
       OptionModulesConfigurationChanged =1031,
       DateTimeConfigurationChanged =1032,
       DefaultConfigurationLoaded =1033,
       UserBackupConfigurationLoaded =1034,
       UserBackupConfigurationSaved =1035,
       ProductAutoconfigurationRequested =1036,
       ProductAutoconfigurationDone =1037,
       ProductAutoconfigurationFailed =1038,
       /// <summary>
       /// Timer ids run 1281 to 1308 without gaps. Each second-source timer is seven above its
       /// first-source counterpart; for example, SFT1PrimarySourceFailTimer is 1281 and
       /// SFT2SecondarySourceFailTimer is 1288.
       /// </summary>
       SFT1PrimarySourceFailTimer =1281 ,
       SAT1PrimarySourceAvailabilityStabilizationTimer =1282,
       LAT1PrimarySourceMaintainRequestTimerCooldownTimer =1283,
       ZeroRT1PrimarySourceReturnTo0Timer =1284,
       FST1PrimarySourceWaitForStartTimer =1285,
       EET1PrimarySourceBatteryChargerTimeout =1286,
       EDT1PrimarySourceBatteryChargerDuration =1287,
       SFT2SecondarySourceFailTimer =1288,
       SAT2SecondarySourceAvailabilityStabilizationTimer =1289,
       LAT2SecondarySourceMaintainRequestTimerCooldownTimer =1290,
       ZeroRT2SecondarySourceReturnTo0Timer =1291,
       FST2SecondarySourceWaitForStartTimer =1292,
       EET2SecondarySourceBatteryChargerTimeout =1293,
       EDT2SecondarySourceBatteryChargerDuration =1294,
       DBTDeadBandTimer =1295,
       TOLTestOnLoadDurationTimer =1296,
       T3TTestOnLoadEndTimer =1297,
       TOFTestOffLoadDurationTimer =1298,
       STOLTTimeBeforeExternalOrderOnLoad =1299,
       ETOLTTimeAfterExternalOrderOnLoad =1300,
       EOLTOTExternalOrderOnLoadDuration =1301,
       STOFTTimeBeforeExternalOrderOffLoad =1302,
       ETOFTTimeAfterExternalOrderOffLoad =1303,
       EOFTOFExternalOrderOffLoadDuration =1304,
       LSOnLoadsheddingOnTimer =1305,
       LSOffLoadsheddingOffTimer =1306,
       LSBBetween100MsAnd9999Ms =1307,
       StartgenIdleTimer =1308,
       SwitchedToAutoMode =1537 ,
       SwitchedToManualMode =1538,
       SwitchedToLockedMode =1539,
       SwitchedToControlMode =1540,
       RetransferValidated =1541,
       TestOffLoadValidated =1542,
       AlarmsFaultsReset =1543,
       ProductBecomesAvailable =1544,
       ProductBecomesUnavailable =1545,
       ProductBecomesInhibited =1546,
       ProductNoMoreInhibited =1547,
       /// <summary>
       /// Counter resets run 1793 to 1807 without gaps, and the six resets from 1799 to 1804 sit
       /// six above the first six.
       /// </summary>
       Source1EAPLUSCounterReset =1793 ,
       Source1EAMINUSCounterReset =1794,
       Source1EQPLUSCounterReset =1795,
       Source1EQMINUSCounterReset =1796,
       Source1ESCounterReset =1797,
       Source1TimeMeterReset =1798,
       Source2EAPLUSCounterReset =1799,
       Source2EAMINUSCounterReset =1800,
       Source2EQPLUSCounterReset =1801,
       SourceEQMINUSCounterReset =1802,
       Source2ESCounterReset =1803,
       Source2TimeMeterReset =1804,
       StartOrderCountReset =1805,
       StartOrderActiveDurationReset =1806,
       SecondarySourceDurationReset =1807,
       LoadSheddingRequestActivated =2049 ,
       LoadSheddingRequestDeactivated =2050,
       TimeRange1Active =2305 ,
       TimeRange1Validated =2306,
       TimeRange2Active =2307,
       TimeRange2Validated =2308,
       TimeRange3Active =2309,
       TimeRange3Validated =2310,
       TimeRange4Active =2311,
       TimeRange4Validated =2312,
       ReadIndusAreaFailure =4097 ,
       WriteIndusAreaFailure =4098,
       ReadSerialNumberFailure =4099,
       WriteSerialNumberFailure =4100,
       CustomizationLoadError =4353 ,
       BETInDefault =4354,
       BETNotPresent =4355,
       LoadContextFailure =4356,
       StartgenRelayFault =4357,
       RTCFault =4358,
       InternalDisplayBoardDetectionError =4359,
       ExternalDisplayBoardDetectionError =4360,
       TWOIn2OutOptionModule1NoMoreDetected =4361,
       TWOIn2OutOptionModule2NoMoreDetected =4362,
       TWOIn2OutOptionModule3NoMoreDetected =4363,
       TWOIn2OutOptionModule4NoMoreDetected =4364,
       ExternalDisplayDetectionError =4365,
       I2CFault =4366
    }
    /// <summary>
    /// Consecutive from 0 to 8. CSectionContentHMI.AssignAvailableLanguages lists each member by
    /// hand, so a member added here must also be added there before it is offered.
    /// </summary>
    public enum DisplayLanguage
    {
        English = 0,
        French = 1,
        German = 2,
        Italian = 3,
        Polish = 4,
        Spanish = 5,
        Turkish = 6,
        Flemish = 7,
        Chinese = 8
    }
    /// <summary>
    /// This is the only enum here without explicit values, so Unknown is 0 and Trip is 5. EventType
    /// numbers Swell, Dip and Unknown as 0, 1 and 3 instead, so the two enums must not be converted
    /// by integer.
    /// </summary>
    public enum EN50160EventLogData
    {
        Unknown,
        Swell,
        Dip,
        Interruption,
        InrushCurrent,
        Trip
    }
    /// <summary>
    /// The states take 0 to 3, and every member from 4 to 8 is named as an error, so a value of 4
    /// or more picks out the error cases.
    /// </summary>
    public enum EmailStateOrErrorType
    {
        Unknown = 0,
        NotActive = 1,
        Ready = 2,
        Active = 3,
        NoTemplateError = 4,
        ConnectionError = 5,
        MessageError = 6,
        SendError = 7,
        DisconnectionError = 8,
    }
    public enum EventAnalogicalValueComparisonType
    {
        LowAndHighComparison = 0,
        OnlyHigh = 1,
        OnlyLow = 2,
        MatchWithHighLevelOnRising = 3,
        MatchWithLowLevelOnFalling = 4,
    }
    /// <summary>
    /// OR is 0, so a default combination mode is OR.
    /// </summary>
    public enum EventCombinationMode
    {
        OR = 0,
        AND = 1,
    }
    /// <summary>
    /// LowState and HighState take 0 and 1; the falling and rising modes follow at 2 to 4.
    /// </summary>
    public enum EventLogicalMode
    {
        LowState = 0,
        HighState = 1,
        FallingState = 2,
        RisingState = 3,
        BothFallingAndRisingState = 4,
    }
    /// Event mode type.
    public enum EventMode
    {
        /// <summary>
        /// Disable is 0, so an unset EventMode reads as Disable.
        /// </summary>
        Disable = 0,
        LogicalState = 1,
        AnalogicalValue = 2,
        Combination = 3,
    }
    /// <summary>
    /// The groups follow fixed formulas. LogicalInputN_state is N, CustomEventN_status is 16 + N
    /// and CustomPulseMeterN_status is 32 + N. From 256 come six runs of seven meters, so meter N
    /// of run k (Daily 0 to Partial 5) is 256 + 7k + N - 1; for example, MonthlyPulseMeter3 = 256 +
    /// 14 + 2 = 272. The analog input values follow at 512 to 515.
    /// </summary>
    public enum EventOperand
    {
        None = 0,
        LogicalInput1_state = 1,
        LogicalInput2_state = 2,
        LogicalInput3_state = 3,
        LogicalInput4_state = 4,
        LogicalInput5_state = 5,
        LogicalInput6_state = 6,
        LogicalInput7_state = 7,
        CustomEvent1_status = 17,
        CustomEvent2_status = 18,
        CustomEvent3_status = 19,
        CustomEvent4_status = 20,
        CustomEvent5_status = 21,
        CustomEvent6_status = 22,
        CustomEvent7_status = 23,
        CustomEvent8_status = 24,
        CustomEvent9_status = 25,
        CustomEvent10_status = 26,
        CustomPulseMeter1_status = 33,
        CustomPulseMeter2_status = 34,
        CustomPulseMeter3_status = 35,
        CustomPulseMeter4_status = 36,
        CustomPulseMeter5_status = 37,
        CustomPulseMeter6_status = 38,
        CustomPulseMeter7_status = 39,
        DailyPulseMeter1 = 256,
        DailyPulseMeter2 = 257,
        DailyPulseMeter3 = 258,
        DailyPulseMeter4 = 259,
        DailyPulseMeter5 = 260,
        DailyPulseMeter6 = 261,
        DailyPulseMeter7 = 262,
        WeeklyPulseMeter1 = 263,
        WeeklyPulseMeter2 = 264,
        WeeklyPulseMeter3 = 265,
        WeeklyPulseMeter4 = 266,
        WeeklyPulseMeter5 = 267,
        WeeklyPulseMeter6 = 268,
        WeeklyPulseMeter7 = 269,
        MonthlyPulseMeter1 = 270,
        MonthlyPulseMeter2 = 271,
        MonthlyPulseMeter3 = 272,
        MonthlyPulseMeter4 = 273,
        MonthlyPulseMeter5 = 274,
        MonthlyPulseMeter6 = 275,
        MonthlyPulseMeter7 = 276,
        CustomPulseMeter1 = 277,
        CustomPulseMeter2 = 278,
        CustomPulseMeter3 = 279,
        CustomPulseMeter4 = 280,
        CustomPulseMeter5 = 281,
        CustomPulseMeter6 = 282,
        CustomPulseMeter7 = 283,
        LastCompleteTopPulseMeter1 = 284,
        LastCompleteTopPulseMeter2 = 285,
        LastCompleteTopPulseMeter3 = 286,
        LastCompleteTopPulseMeter4 = 287,
        LastCompleteTopPulseMeter5 = 288,
        LastCompleteTopPulseMeter6 = 289,
        LastCompleteTopPulseMeter7 = 290,
        PartialPulseMeter1 = 291,
        PartialPulseMeter2 = 292,
        PartialPulseMeter3 = 293,
        PartialPulseMeter4 = 294,
        PartialPulseMeter5 = 295,
        PartialPulseMeter6 = 296,
        PartialPulseMeter7 = 297,
        RelativeValueAnalogInput1 = 512,
        RelativeValueAnalogInput2 = 513,
        AbsoluteValueAnalogInput1 = 514,
        AbsoluteValueAnalogInput2 = 515
    }
    public enum EventPositionIndex
    {
        First = 0,
        Next = 1
    }
    public enum EventSeverity
    {
        None = 0,
        Information = 1,
        Warning = 2,
        Default = 3
    }
    public enum EventType
    {
        Swell = 0,
        Dip = 1,
        Inter = 2,
        Unknown = 3
    }
    /// <summary>
    /// Values 0 to 4 follow declaration order, and PulseMeters, at 0, is the default.
    /// </summary>
    public enum HMIDefaultMenu
    {
        PulseMeters = 0,
        LogicalState = 1,
        AnalogValues = 2,
        Alarms = 3,
        System = 4
    }
}
