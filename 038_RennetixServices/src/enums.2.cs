#pragma warning disable 1591
namespace Rennetix.Services
{
    /// <summary>
    /// Stored as integers from zero, so reordering members changes what a saved setting means.
    /// </summary>
    public enum InputCfg
    {
        NotUsed = 0,
        Pulse,
        Info,
        Alarm
    }
    public enum InputCurrencyConversionEnabled
    {
        Disabled = 0,
        Enabled
    }

    public enum InputCustomMeterFrequency
    {
        Daily = 0,
        Weekly,
        Monthly,
        Yearly,
        NonCyclic
    }

    public enum InputCustomMeterMode
    {
        NonActive = 0,
        RTC,
        COM,
        Input1Active,
        Input2Active,
        Input3Active,
        Input4Active,
        Input5Active,
        Input6Active,
        Input7Active
    }

    public enum InputCustomMeterWeekDay
    {
        Sunday = 0,
        Monday,
        Tuesday,
        Wednesday,
        Thursday, 
        Friday,
        Saturday
    }

    public enum InputExtendedUnit
    {
        /// <summary>
        /// Members are grouped by decade of prefix: plain units from 0, k from 10, M from 20, G
        /// from 30. For example kWh is 10 and MWh is 20. Gaps in each decade are not valid values.
        /// </summary>
        Wh = 0,
        varh,
        VAh,
        m3,
        Nm3,
        J,
        Imp,
        L,
        CustomUnit,
        None,
        /// <summary>
        /// kWh is set explicitly to 10 because None stops at 9; the next decade must start here
        /// whatever comes before it.
        /// </summary>
        kWh=10,
        kvarh,
        kVAh,
        km3,
        kNm3,
        kJ,
        kImp,
        MWh=20,
        Mvarh,
        MVAh,
        Mm3,
        MNm3,
        MJ,
        MImp,
        GWh=30,
        Gvarh,
        GVAh,
        Gm3,
        GNm3,
        GJ
    }

    public enum InputLabel
    {
        BreakerOff = 0,
        SystemReady,
        SystemOff,
        ContacterOff,
        BreakerTrip,
        MoltenFuse,
        GenericAlarm
    }

    public enum InputMode
    {
        Disable = 0,
        PulseMeter,
        LogicalInput,
        SynchroInput
    }

    public enum InputOutputFunction
    {
        /// <summary>
        /// Undefined is -1 so it can never clash with a real function code counted from zero.
        /// </summary>
        Undefined = -1,
        None = 0,
		/// <summary>
		/// The trailing notes name the matching LogicalIOFunction member for each value.
		/// </summary>
		AnaIn,	                        // == LogIn_Analog
        AnaOut,	                        // == LogOut_Analog
        LogInPulseMeter,                // == PulseMeter 
        LogInAlm,                       // == InputAlarm 
        LogInAlmAck,                    // == InputAlarmAck 
        OutAlmReport,                    // == OutputAlarmReport 
        OutImdInjection,
        OutLciInjection,
        Breaker,
        ExtTop,
        LogInTariff,
        LoadShedding, 
        OutEnergyPulse,
        OutTopSynchroReport,
        LogInProductTest,
        LogInImdInjection,
        LogInLciInjection,
        LogInForceOff,
        LogInTokenDgw,
        LogInTokenEth,
        /// <summary>
        /// Count marks the end of the dense range and is not a function. New functions go before
        /// it, and that moves Count up.
        /// </summary>
        Count,
        /// <summary>
        /// Codes from 255 sit outside the dense range, so Count does not include them.
        /// </summary>
        Multiple = 255,
        Multifluid = 256,
        Unbalasting = 257,
        Trip = 258
    }
    
    public enum InputSynchronizationType
    {
        RTC = 0,
        external
    }


    public enum InputType
    {
        NO = 0,
        NC
    }
    /// <summary>
    /// Unlike InputExtendedUnit, None is 0 here and the k units follow on directly, so the same
    /// unit has a different number in each enum.
    /// </summary>
    public enum InputUnit
    {
        None = 0,
        Wh,
        varh,
        VAh,
        m3,
        Nm3,
        J,
        Imp,
        kWh,
        kvarh,
        kVAh,
        km3,
        kNm3,
        kJ,
        kImp,
        L,
        CustomUnit
    }
    public enum Inputs
    {
        Input1 = 0,
        Input2,
        Input3,
        Input4,
        Input5,
        Input6,
        Input7,
        Input8,
        Input9,
        Input10,
        /// <summary>
        /// 255 marks no input, kept apart from the inputs counted from zero.
        /// </summary>
        NotUsed = 255
    }
    public enum InsulationAlarmType
    {
        None = 0,
        RfAlarm1,
        RfAlarm2,
        RfOrCurrentLeakageAlarm
    }
    public enum InsulationMode
    {
        Full = 0,
        Degraded
    }
    public enum InsulationProfile
    {
        Custom = 0,
        Distribution,
        ControlCircuit,
        PhotoVoltaic,
        Medical
    }

    public enum IntegrationPeriod
    {
        TwoSeconds = 0,
        TenSeconds,
        OneMinute,
        TwoMinutes,
        FiveMinutes,
        EightMinutes,
        TenMinutes,
        FifteenMinutes,
        TwentyMinutes,
        ThirtyMinutes,
        SixtyMinutes,
		/// <summary>
		/// ThreeMinutes and the values after it are not in time order. Their numbers follow
		/// SixtyMinutes, so sorting by value does not sort by length of period.
		/// </summary>
		ThreeMinutes,
        FourMinutes,
        SixMinutes,
        TwelveMinutes
    }

    public enum IntegrationTop
    {
        Internal = 0,
        External = 1
    }
   
    public enum IsomSystemErrorType
    {
        SystemIsomAlarmCauseUnknown = 0,
        SystemIsomAlarmCauseNoAlarm,
        SystemIsomAlarmCauseIFLDeviceBlindedNoValues,
        SystemIsomAlarmCauseIFLDeviceBlindedCfTooHigh,
        SystemIsomAlarmCauseIFLDeviceBlindedIDeltaNTooHigh,
        SystemIsomAlarmCauseIFLToreDisconnected,
        SystemIsomAlarmCauseIMDEarthConnNotPresent,
        SystemIsomAlarmCauseIMDDeviceBlindedNoValues,
        SystemIsomAlarmCauseIMDDeviceBlindedCfTooHigh,
        SystemIsomAlarmCauseIMDInjectionError,
        SystemIsomAlarmCauseIMDNetConnNotPresent,
        SystemIsomAlarmCauseIMDInjVoltageLevel,
        SystemIsomAlarmCauseLCIDeviceBlindedNoValues,
        SystemIsomAlarmCauseLCIDeviceBlindedCfTooHigh,
        SystemIsomAlarmCauseLCICurrentLimitTooHigh,
        SystemIsomAlarmCauseLCINetConnNotPresent,
        SystemIsomAlarmCauseLCIEarthConnNotPresent
    }

    public enum LCICartographyActivation
    {
        Disable = 0,
        Enable
    }

    public enum LCICurrentLimitation
    {
        /// <summary>
        /// Current limits in milliamps; mA3dot5 stands for 3.5 mA. 255 means no limit and sits
        /// outside the counted range.
        /// </summary>
        mA1 = 0,
        mA3dot5,
        mA10,
        mA25,
        none = 255
    }

    public enum LCIInjectionPeriod
    {
        /// <summary>
        /// 255 means no injection period and sits outside the counted range.
        /// </summary>
        normal = 0,
        slow,
        fast,
        none = 255
    }

    public enum LedConfiguration
    {
        VoltageDetection = 0,
        Metrological
    }

    public enum LoadNumber 
    {
        Load1 = 0,
        Load2,
        Load3,
        Load4,
        Unknown
    }

    public enum LoadType
    {
        Undefined = 0,
        OneBL1CT, 
        TwoBL1CT, 
        TwoNBL2CT, 
        ThreeBL1CT, 
        ThreeNBL2CT, 
        ThreeNBL3CT,
        FourBL1CT, 
        FourNBL3CT, 
        FourNBL4CT,
        Multifluid,
        DC,
        current1CT,
        current3CT, 
        RCM
    }

    /// <summary>
    /// These numbers match the InputOutputFunction codes for the same function. For example
    /// PulseMeter is 3 in both, so a value can be cast between the two enums.
    /// </summary>
    public enum LogicalIOFunction
    {
        None = 0,
        PulseMeter = 3,
        InputAlarm = 4,
        InputAlarmAck = 5,
        OutputAlarmReport = 6,	
        Breaker		=9,	
        ExternalTop	=10,	
        InputTariff	=11,	
        Multiple = 255
    };

    public enum LogicalIOMode
    {
        BinStateAndPulseMeter = 0,
        TopSynchro,
        TripBreaker,
        Tariff1to2,
        Tariff3to4,
        Tariff5to8,
        PulseMeter
    }

    public enum LogicalOutputMode
    {
        State = 0,
        Pulse,
        TopSynchroReport,
        EnergyPulse
    }

    public enum ManualTestRelayState
    {
        active,
        inhibited
    }

    public enum MeasuringPointType
    {
        NONE = 0,
        LOAD,
        MULTI_FLUID,
        FEEDER
    }

    public enum ModbusParity
    {
        None = 0,
        Odd,
        Even
    }

    public enum NetworkB30Type
    {
        NotDefined = 0,
        OnePN,
        TwoP,
        TwoPN,
        ThreeP,
        ThreePN,
        DC
    }


    //ATTENTION DOIT CORRESPONDRE AUX NOUVEAUX TYPES DEFINIS DANS DX.DH
    public enum NetworkType
    {
        OneBL = 0,
        TwoBL,
        ThreeBL,
        ThreeNBL,
        FourBL,
        FourNBL,
        /// <summary>
        /// TwoNBL comes after FourNBL, so the value order does not follow the number of wires.
        /// </summary>
        TwoNBL,
        FourOneNBL,
        FourTwoNBL
    }

    public enum NominalB30Frequency
    {
        Freq50 = 0,
        Freq60
    }

    public enum OUT_ALARM
    {
        Output1 = 0,
        Output2,
        Output3,
        Output4,
        Output5,
        Output6,
        Output7,
        Output8,
        /// <summary>
        /// 255 marks no output.
        /// </summary>
        Not_Used = 255
    }

    public enum OldDirisLoadType
    {
        OneBL_1CT = 0,
        TwoBL_1CT ,
        ThreeBL_1CT ,
        ThreeNBL_2CT ,
        FourBL_1CT ,
        FourNBL_3CT_4TC ,
        TwoNBL_2CT          
    }

    public enum OptionModuleType
    {
        ComOption = 0,
        DigitalOptionIO,
        AnalogOptionIO,
        TempOption, 
        None
    }

    public enum OutputAllocationType
    {
        Command = 0,
        /// <summary>
        /// The order is a fixed numbering: each name's value is its place in the list, so inserting
        /// a member shifts every later one.
        /// </summary>
        I1,	I2,	I3,	In,	I,
        U12, U23, U31, U, 
        SumP, SumQ, SumS,
        SumPPositive, SumQPositive, 
        F,
        SumPFL, 
        Thd3I,
        Thd3U,
        Hour,
        V1, V2, V3, V,
        ISys, USys, VSys,
        ThdIn, Thd3V,
        SumPNegative, SumQNegative, SumPFC,
        Cd_t,
        T1, T2, T3,
        TInternal,
        SumPPredicted, SumQPredicted, SumSPredicted,
        /// <summary>
        /// The three misspelled names are part of the contract and can be renamed only together
        /// with every caller.
        /// </summary>
        ImpulseCounter1, ImpluseCounter2, ImpluseCounter3, ImpluseCounter4, ImpluseCounter5, ImpluseCounter6,
        TanPhi,
        UnbU,
        UnbI
    }

    public enum OutputSource
    {
        None = 0,
        Event1,
        Event2,
        Event3,
        Event4,
        Event5,
        Event6,
        Event7,
        Event8,
        Event9,
        Event10
    }

    public enum OutputStatusType
    {
        /// <summary>
        /// Numbering starts at 1, so a zero value is not a named state.
        /// </summary>
        Unknown = 1,
        Off,
        On,
        OffToOn,
        OnToOff,
        Cycling 
    }

    public enum OutputType
    {
        NO = 0,
        NC
    }
    public enum Outputs
    {
        Output1 = 0,
        Output2,
        Output3,
        Output4,
        Output5,
        Output6,
        Output7,
        Output8,
        /// <summary>
        /// NotUsed follows Output8 as 8, unlike the 255 used by OUT_ALARM.
        /// </summary>
        NotUsed
    }

    public enum ParamType
    {
        NONE = 0,
        LOAD,
        INPUT,
        OUTPUT,
        FEEDER
    }

    public enum PhaseRotation
    {
        V1V2V3 = 0,
        V1V3V2
    }


    public enum PowerFactorConvention
    {
        IEC = 0,
        IEEE
    }

    public enum PowerSign
    {
        Consumer = 0,
        Producer
    }

    public enum ProfibusExtNoYesValue
    {
        No = 0,
        Yes
    }

    public enum PulseAlarmType
    {
        I = 0,     
        In,
        U,
        V,          
        SumPPlus,
        SumQPlus,
        SumS,   
        SumPFC,
        SumPFL,
        P,              
        Q,
        S,
        CPF,        
        LPF,
        THDU,
        THDV,
        THDI,
        HOUR,
        F,             
        InternalTemperature,
        Cd        
    }

    public enum PulseOutputAllocation
    {
        KWhPositive = 0,          
        KvarhPositive,          
        KVah,          
        KWhNegative,         
        KvarhNegative,        
        Alarm,        
        Command                
    }

    public enum PulseOutputDuration
    {                     
        HundredMiliSecond = 0,     
        TwoHundredMiliSecond,
        ThreeHundredMiliSecond,
        FourHundredMiliSecond,
        FiveHundredMiliSecond,
        SixHundredMiliSecond,
        SevenHundredMiliSecond,
        EightHundredMiliSecond,
        NineHundredMiliSecond     
    }

    public enum PulseOutputValue
    {                    
        ZeroPointOneKWhKvarh = 0,  
        OneKWhKvarh,
        TenKWhKvarh,
        HundredKWhKvarh,
        ThousandKWhKvarh,
        TenThousandKWhKvarh   
    }

    /// <summary>
    /// Scale groups are not uniform: None and the k, M and G custom units come after the M group,
    /// so the value order does not follow the prefix.
    /// </summary>
    public enum PulseUnit
    {
        Wh = 0,
        varh,
        VAh,
        m3,
        Nm3,
        J,
        Imp,
        L,
        CustomUnit,
        kWh,
        kvarh,
        kVAh,
        km3,
        kNm3,
        kJ,
        kImp,
        kL,
        MWh,
        Mvarh,
        MVAh,
        Mm3,
        MNm3,
        MJ,
        MImp,
        None,
        KCustomUnit,
        ML,
        MCustomUnit,
        GWh,
        Gvarh,
        GVAh,
        Gm3,
        GNm3,
        GJ,
        GImp,
        GL,
        GCustomUnit
    }

    public enum RCMAverageRMSCurvesStreamPeriod
    {
        TwoHundredMilliSecond = 0,
        OneSecond,
        TenSecond
    }

    public enum RCMAverageRMSCurvesTriggeringEvent
    {
        NoAverageRMScurve = 0,
        AlarmOnIdnORIpe,
        SignificantVariationEvent,
        All
    }

    public enum RCMAverageStreamPeriod
    {
        TenMilliSecond = 0,
        TwoHundredMilliSecond
    }

    public enum RCMInputType
    {
        NoInputManagement = 0,
        ExternalEventValidation,
        SensorTest,
        HalfPeriodRMSCurveStart,
        AverageRMSCurveStart
    }

    public enum RCMIpeMeasureActivation
    {
        MeasureDisable = 0,
        MeasureEnable
    }

    public enum RCMOutputType
    {
        NoOutputManagement = 0,
        AlarmOnIdn,
        AlarmOnIpe,
        AlarmOnIdnORIpe,
        DefaultOnSensorIdn,
        DefaultOnSensorIpe,
        DefaultOnSensorIdnORSensorIpe
    }

    public enum RCMSensorConfiguration
    {
        NoSensor = 0,
        Sensor1IdnAndSensor2Ipe,
        Sensor1IpeAndSensor2Idn
    }

    public enum RCMSignificantVariationEventActivation
    {
        Inactive = 0,
        Active
    }

    public enum RCMTriggerSynchronization
    {
        No = 0,
        Yes
    }

    public enum RCMValidationType
    {
        FullValidationDirisInRCMModbus = 0,
        AutomaticValidation,
        ExternalValidationInRCMModbus
    }

    public enum RFMode
    {
        Slave = 0,
        Master,
    }

    public enum ReferenceVoltage
    {
        Fixed = 0,
        Sliding 
    }

    public enum RelayActivationMode
    {
        InsulationAlarmsOnly = 0,
        InsulationAndSystemAlarms
    }

    public enum RelayState
    {
        Open = 0,
        Close
    }

    public enum RelayType
    {
        NO = 0,
        NC
    }

    public enum ResysSystemStatus
    {
        NotInitialized = 0,
        Initialized = 1,
        CANInitializing = 2,
        CANAdressed = 3,
        Running = 4,
        ArcDetected = 5,
        ArcReset = 6,
        ArcTestOK = 7,
        ArcTestNOK = 8,
        ArcOnSystem = 9,
        SystemDefect = 10,
    }

    public enum RetrofitCTPrimary
    {
        /// <summary>
        /// Each value is the current transformer primary rating in amps, so the number can be used
        /// directly.
        /// </summary>
        CT100 = 100,
        CT250 = 250,
        CT400 = 400,
        CT600 = 600
    }

    public enum SNMPActivation
    {
        Disabled = 0,
        /// <summary>
        /// The values act as bit sets: 3 covers two protocol bits and 7 adds a third. The zero bit
        /// pattern means disabled.
        /// </summary>
        SNMPV1AndV2 = 3,
        SNMPV1AndV2AndV3 = 7
    }

    public enum SNMPAuthenticationProtocol
    {
        None,
        MD5,
        SHA1
    }

    public enum SNMPPrivacyProtocol
    {
        None,
        DES,
        AES
    }

    public enum SNMPTrapConfiguration
    {
        AlarmsDisabled,
        AlarmsBroadCast,
        AlarmsHosts
    }

    public enum Sensitivity
    {
        One,
        Two,
        Three
    }

    /// <summary>
    /// Service identifiers given as strings, matched by name. Each value is the interface name of
    /// the service and is not tied to the constant's name.
    /// </summary>
    public static class ServiceName
    {
        public const string InstExternalTemperature = "IInstExternalTemperature";
        public const string InstInternalTemperature = "IInstInternalTemperature";
        public const string ProductAlarm = "IProductAlarm";
        public const string InputState = "IInputState";
        /// <summary>
        /// This constant name differs from its string, so look it up by the value.
        /// </summary>
        public const string DynamicComplexService = "IDynamicService";
        public const string AnalogOutputValue = "IAnalogOutputAbsVal";
        public const string AnalogOutputServiceName = "IAnalogOutputServiceName";
        public const string AnalogOutputVarIndex = "IAnalogOutputVarIndex";
    }
    
    public enum ServiceValueType
    {
        Number = 0,
        String,
        Date,
        Bool
    }

    public enum SpecificSettingsTI
    {
        NotSpecific = 0, 
        Specific
    }

    public enum StatusBreakerState
    {
        Opened = 0,
        Closed = 1,
    }

    public enum StatusTripState
    {
        Notrip = 0,
        Trip = 1
    }

    public enum SwitchBacklight
    {
        On = 0,
        Off,
        Int
    }
    public enum SwitchCommandAlarm
    {
        /// <summary>
        /// Values are fixed command codes from 0 to 12 and must stay as shown.
        /// </summary>
        SetRTE = 0,      /* Remote Emergency State Switch Command */
                         /* Alarm related to specific switch commands */
        ClearTOF = 1,      /* Clear Test Off-Load alarm */
        SetTOF = 2,      /* Set Test Off-Load alarm */
        SetTOL = 3,      /* Set Test On-Load alarm */
        SetEOF = 4,
        SetEOL = 5,
        ClearEOF = 6,      /* Clear External Emergency Off-Load alarm*/
        ClearEOL = 7,      /* Clear External Emergency On-Load alarm*/
        ClearAlarmsFaults = 8,    /* Clear all the TABS Alarms, Faults and X button Function Status managed by the switch*/
        SetExternalFault1 = 9,  /* External Fault1: external cause that may cause the go back to priority source or an open of switch */
        SetExternalFault2 = 10, /* External Fault2: external cause that may cause the go back to priority source or an open of switch*/  
        SetExternalAlarm1 = 11, /* External Alarm1: external cause that may cause an alarm to be displayed*/
        SetExternalAlarm2 = 12  /* External Alarm2: external cause that may cause an alarm to be displayed*/
    }
    public enum SwitchCustomFrequency
    {
        Daily = 0,
        Weekly,
        BiWeekly,           
        Monthly,          
        Yearly,           
        NonCyclic
    }
    public enum SwitchCustomMode
    {
        NotUsed = 0,
        ForTOL,
        ForTOF
    }

    public enum SwitchCustomValidationType
    {
        ByJbus = 0,
        ByInput,
        Auto
    }

    public enum SwitchExternalOnLoadPriority
    {
        No = 0,
        Yes
    };

    public enum SwitchFNom
    {
        Hz50 = 0,
        Hz60 = 1,
    }

    public enum SwitchFaultSummary
    {
        None = 0,
        Alarm,
        Fault
    };

    public enum SwitchInputFunction
    {
        /// <summary>
        /// The commented bit pattern suggests the function code is packed into a small bit field.
        /// </summary>
        None, /*    0b00000,     No function    */
        Inhibition,
        TestOnLoad,
        TestOffLoad,
        ExternalOrderOnLoad,
        ExternalOrderOffLoad,
        RTC,
        PRI,
        Source1Available,
        Source2Available,
        Alarm1,
        Alarm2,
        Fault1,
        Fault2,
        MSR,
        OA1,
        OA2,
        RST,
        LoadShedding,
        TimeRange1Validate,
        TimeRange2Validate,
        TimeRange3Validate,
        TimeRange4Validate,
        PS1,
        PS2,
        PS0,
        CHP, 
        FT0
    }

    public enum SwitchInvertSource
    {
        NotInverted = 0,
        Inverted
    };

    public enum SwitchManualRetransfer
    {
        No = 0,           
        Yes              
    }

    public enum SwitchNeutral
    {
       Left = 0,       /* Left side: the switch neutral bar debonds on the left */
       Right,      /* Right side: the switch neutral bar debonds on the right */
       Auto
    }

    public enum SwitchOperatingMode
    {
        None = 0,      /* No operational mode: Watch Mode*/
        Auto = 1,      /* Automatic operational mode */
        Inhibit = 2,      /* Inhibition mode */
        RemoteControl = 3,      /* Remote control mode */
        Manual = 4,      /* on Manual Operational Mode */
        Locked = 5       /* on Lock Operational mode*/
    }

    /* For DX to upper layers */
    public enum SwitchOutputFunction
    {
        None = 0,
        /// <summary>
        /// The order is a fixed numbering shared with lower layers; the notes give each code's
        /// meaning.
        /// </summary>
        S1A, /*  *  : Source 1 AVAILABLE Status */
        S2A, /* *  : Source 2 AVAILABLE Status */
        SCA, /*  * : SOURCES AVAILABLE Status */
        CA1, /*   IL1 : SWITCHING in position I/1 */
        CA2, /*   IL2 : SWITCHING in position I/2 */
        CA0, /*   I/0 : SWITCHING in position I/O */
        LO1, /*   INHIB  SI1 : Inhibit/Source 1 Switch Open */
             /* INHIB  SI2 : Inhibit/Source 2 Switch Open */
             /* INHIB    I : Inhibit/In position I */
             /* Authorized to supply Load and Switching in position I */
        LO2, /*   INHIB  SF1 : Inhibit/Source 1 Fuse Open */
             /* INHIB  SF2 : Inhibit/Source 2 Fuse Open */
             /* INHIB    0 : Inhibit/In position 0 */
             /* Authorized to supply Load and Switching in position 0 */
        LSC, /*  LSC : Load Shed Controller for DX,  for upper layers it corresponds to SWITCH_OUT_FUNC_LSC_LOAD_SHEDDING_CTRL */
        FLT, /*  FLT :  FLT : Red/Orange SWITCH Flashing */
        POP, /*  POP : Green POP up */
        C01, /* - CONTAC01: SOURCE 1 PART III.2 */
        C02, /* - CONTAC02: SOURCE 2 PART III.2 */
        C03, /* - CONTAC03: NETWOK  PART III.2 */
        C04, /* - CONTAC04: INHIB SOURCE 1 PART III.2 */
        C05, /* - CONTAC05: INHIB SOURCE 2 PART III.2 */
        C06, /* - CONTAC06: INHIB SOURCE 1 Manual Fonctioning PART III.2 */
        C07, /* - CONTAC07: INHIB SOURCE 2 Manual Fonctioning PART III.2 */
        C08, /* - CONTAC08: SOURCE 1 SWITCH CLOSED PART III.2 */
        C09, /* - CONTAC09: SOURCE 2 SWITCH CLOSED PART III.2 */
        C10, /* - CONTAC10: SOURCE 1 CLOSING ORDER PART III.2 */
        C11, /* - CONTAC11: SOURCE 1 OPENING ORDER PART III.2 */
        C12, /* - CONTAC12: SOURCE 2 CLOSING ORDER PART III.2 */
        C13, /* - CONTAC13: SOURCE 2 OPENING ORDER PART III.2*/
        C14, /* -CONTAC14  : SHEDDING  */
        LCK, /* - LCK : Shows the switch opened in lock mode */
        PTS, /* - PTS : Switch in Manual Mode */
        EES, /* - EES : Normal and Emergency Stop is enabled */
        COM, /* - COM : On Load Test (TOL) Or Exercising On Load ongoing*/
        CP1, /* - CP1 : Flashing( BackLight Phase1 )  */
        CP2, /* - CP2 : Flashing( BackLight Phase2 ) */
        CP3, /* - CP3 : Flashing( BackLight Phase3 )*/
        TOS, /* - TOS :  Off Load Test (TOF) Ongoing */
        EOS, /* - EOS : Emergency OFF Load Test (EOF) Ongoing */
        ROS, /* - ROS :  Remote Emergency ongoing*/
        COP, /* - COP :  Pop up available*/
        MAN,  // Manual Backlight Control
        LSC0 /* - LSC0 : Load Shedding Triggered (Trigger only) */
    }

    /// <summary>
    /// Indicates the admissible rotations for electric power quality measuremnets.
    /// </summary>
    /// <remarks>
    /// This enumeration should be presented considering "natural" rotations.
    /// </remarks>
    public enum SwitchPhaseRotation
    {
        /// <summary>
        /// The switch verifies all compatible phase rotations. As a special case its easy to check "ABC" and "BCA" are technically the same rotation (see reference for more informations)
        /// </summary>
        VerifyCompatible = 0,

        /// <summary>
        /// The switch only verifies ABC phase rotation.
        /// </summary>
        VerifyABC = 1,

        /// <summary>
        /// The switch only verifies ACB phase rotation.
        /// </summary>
        VerifyACB = 2
    }

    public enum SwitchPosition
    {
        None = 0, 
        PositionInZero, 
        PositionIn1, 
        PositionIn2         
    }

    public enum SwitchPriority
    {
        Network = 0,  /* No switch on source 1 or 2  */
        Source1,      /* Switch in position 1 on power restoration (Source 2 absent) */
        Source2       /* Switch in position 2 on power restoration (Source 1 absent) */
    }

    public enum SwitchProductAvailability
    {
        None,
        NotAvailable,
        Available
    };

    public enum SwitchSourceApplication
    {
          Main_Main = 0, /* Main Main */
          Main_Gen     /* Main Generator */
    }

    public enum SwitchSourceRealTimeState
    {
       None = 0,          
       Unavailable,          
       OnStandBy,          
       /// <summary>
       /// The member name's spelling is part of the contract.
       /// </summary>
       Availabale,          
       Cranking,          
       ExercisingTestOnLoad,          
       ExercisingTestOffLoad
    }

    public enum SwitchSourceState
    {
        None,
        UnderThresholdBusBar,
        Present,
        Available
    }

    /* For DX to upper layers */
    public enum SwitchTestInProgress
    {
        None = 0,
        TOF, /* Test Off-Load in progress. */
        EOF, /* External Emergency Off-Load in progress. */
        TOL, /* Test On-Load in progress. */
        EOL /* External Emergency On-Load in progress. */
    }

    public enum SwitchTestOnLoadPriority
    {
        No = 0,
        Yes
    };

    public enum SwitchTimerLimit
    {
        Unlimited,
        Limited
    }

    public enum SwitchingKind
    {
        None = 0, 
        Breaker, 
        /// <summary>
        /// Switch is set to 3, which leaves 2 unnamed. SwitchFuse and Fuse follow as 4 and 5.
        /// </summary>
        Switch = 3, 
        SwitchFuse, 
        Fuse
    }

    public enum SynchroSource
    {
        Disabled = 0,
        RTC = 1,
        Input = 2,
        Comm = 3
    }

    public enum SystemAlarmType
    {
        None = 0, 
        NetRotation, 
        VIAssociation, 
        CTDisconnected, 
        MailSending, 
        SNTPSynchro, 
        ModbusSlaveTimeout, 
        ModbusAddressConflict, 
        IndusAreaInvalid, 
        RTCBackupBatteryVoltageTooLow, 
        BadCTPrim, 
        FTP, 
        DCSaturation,
        /* ALARM DE NIVEAU SYSTEM REGROUPANT les sous défauts ci-dessous unknown permet aussi d'être aligné sur la structure des CARD AIN*/
        ISOMSystem,
        /* ces defauts ne sont pas notifiés par la meme structure de données que les autres, ils empruntent la notification du Port_Sys pour linstant */
        NetworkVoltageOutOfSpecificRange, 
        ProductTemperatureTooHigh, 
        DxxCommunicationLoss, 
        IsomInjectedCurrentOutOfRange, // ALARM DIPC_ERROR_ISOM_INJECTED_CURRENT_OUT_OF_RANGE inutilisée, mais laissée pour compatibilité avec DX
        CtWayDiagErr, 
        BusDgwOutOfRange, 
        /// <summary>
        /// SysNb is the count of alarm types and must stay last.
        /// </summary>
        SysNb
    }

    public enum THDMethod
    {
        Total = 0,
        Spectrum
    }

    public enum THDType
    {
        Fundamental = 0,
        RMS
    }

    public enum THRESHOLD_ALARMID
    {
            No_Alarm = 0,
            I1,                         // Channel Amp 1
            I2,                         // Channel Amp 2
            I3,                         // Channel Amp 3
            IN,                         // Channel Amp
            U12,                        // Channel Volt
            U23,                        // Channel Volt
            U31,                        // Channel Volt
            PPos,                       // Channel Active Pwr
            QPos,                       // Channel Reactive Pwr
            S,                          // Channel Apparent Pwr
            F,                          // Channel Frequency
            PowerFactorL,               // Channel P.F.
            /// <summary>
            /// Values 13 and 14 are left unused, so THDI1 starts at 15.
            /// </summary>
            THDI1 = 15,                 // Channel TDH
            THDI2,                      // Channel TDH
            THDI3,                      // Channel TDH
            THDU12,                     // Channel TDH
            THDU23,                     // Channel TDH
            THDU31,                     // Channel TDH
            Hour,                        // Channel Phasor Diagram
            V1,                         // Channel
            V2,                         // Channel
            V3,                         // Channel
            THDIN,                      // Channel TDH
            THDV1,                      // Channel TDH
            THDV2,                      // Channel TDH
            THDV3,                      // Channel TDH
            PNeg,                       // Channel Active Pwr
            QNeg,                       // Channel Reactive Pwr
            PowerFactorC,               // Channel PFC
            TDegC1,                     // Channel Ambient Temperature
            TDegC2,                     // Channel Ambient Temperature
            TDegC3,                     // Channel Ambient Temperature
            TDegCinternal,              // Channel Ambient Temperature
            PPredicted,                // added for Predictive Thresholds
            QPredicted,                // added for Predictive Thresholds
            SPredicted,                // added for Predictive Thresholds
            TanPhi,
            ISys,                       // Channel
            Iunb,                       // Channel
            I1Avg,                      // Channel
            I2Avg,                      // Channel
            I3Avg,                      // Channel
            InAvg,                      // Channel
            ISysAvg,                    // Channel
            IunbAvg,                    // Channel
            I1H1CosPhi,                 // Channel
            I2H1CosPhi,                 // Channel
            I3H1CosPhi,                 // Channel
            EaPPartial,                 // Channel
            EaNPartial,                 // Channel
            ErPPartial,                 // Channel
            ErNPartial,                 // Channel
            EsPartial,                  // Channel
            FrequencyNetwork,           // Channel
            FrequencyAvgNetwork,        // Channel
            AnalogInputAbsVal,          // Channel
            Temperature,                // Channel
            AnalogInputAbsValAvg,       // Channel
            TemperatureAvg,             // Channel
            PartialMeter,               // Channel Partial counter of kWh or kvarh (kilo)
            PF1,
            PF2,
            PF3,
            PFSum,
            PF1Type,
            PF2Type,
            PF3Type,
            PFTypeSum,
            PF1Avg,
            PF2Avg,
            PF3Avg,
            PFSumAvg,
            PF1TypeAvg,
            PF2TypeAvg,
            PF3TypeAvg,
            PFSumTypeAvg,
            P1,
            P2,
            P3,
            PSum,
            Q1,
            Q2,
            Q3,
            QSum,
            S1,
            S2,
            S3,
            SSum,
            P1Avg,
            P2Avg,
            P3Avg,
            PSumAvg,
            Q1Avg,
            Q2Avg,
            Q3Avg,
            QSumAvg,
            S1Avg,
            S2Avg,
            S3Avg,
            SSumAvg,
            PNegativePredicted,
            QNegativePredicted,
            VN,
            VSys,
            USys,
            VunbNetwork,
            UunbNetwork,
            V1Network,
            V2Network,
            V3Network,
            VnNetwork,
            VSysNetwork,
            U12Network,
            U23Network,
            U31Network,
            USysNetwork,
            V1Avg,
            V2Avg,
            V3Avg,
            VnAvg,
            VSysAvg,
            U12Avg,
            U23Avg,
            U31Avg,
            USysAvg,
            VunbAvgNetwork,
            UunbAvgNetwork,
            V1AvgNetwork,
            V2AvgNetwork,
            V3AvgNetwork,
            VnAvgNetwork,
            VSysAvgNetwork,
            U12AvgNetwork,
            U23AvgNetwork,
            U31AvgNetwork,
            USysAvgNetwork
    }

    public enum THRESHOLD_TYPE
    {
        Upper_Threshold = 0,
        Lower_Threshold,
        Cause_Unknown
    }

    public enum TariffSource
    {
        NotUsed = 0,
        COM = 1,
        Inputs = 2,
        TimeSlot = 3
    }

    /// <summary>
    /// Marked serializable so the enum can be written out by the framework.
    /// </summary>
    [System.Serializable]
    public enum UNIT_TYPE
    {
        none = 0,
        w,
        kw,
        var,
        kvar,
        VA,
        kVA,
        wh,
        kwh,
        varh,
        kvarh,
        VAh,
        kVAh,
        m3,
        Nm3,
        J,
        kJ,
        Pulse,
        kPulse
    }

    [System.Serializable]
    public enum UNIT_TYPE_DEVICE_SIDE
    {
        /// <summary>
        /// Device-side numbering. The _bis entries fill slots 1 and 3, and the k units sit from 20,
        /// so values are not those of UNIT_TYPE. Map by name, not by casting.
        /// </summary>
        w=0,
        w_bis,
        var,
        var_bis,
        VA,
        none = 5,
        J,
        Pulse,
        m3,
        Nm3,
        /// <summary>
        /// kw is 20 and kvar is 22, leaving 21 and 23 unnamed; cast values there are not defined.
        /// </summary>
        kw = 20,
        kvar = 22,
        kVA = 24,
        kJ = 26,
        kPulse = 27,
    }

    public enum UnitThreshold
    {
        Blank = 0,
        k = 1,
        M = 2
    }

    public enum VTPresent
    {
        No = 0,
        Yes
    }

    public enum VTSecondary
    {
        /// <summary>
        /// Each value is the secondary voltage in volts.
        /// </summary>
        V60 = 60,
        V100 = 100,
        V110 = 110,
        V115 = 115,
        V120 = 120,
        V173 = 173,
        V190 = 190
    }
}
#pragma warning restore 1591
