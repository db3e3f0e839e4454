#pragma warning disable 1591
namespace Rennetix.Services
{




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
        BreakerCommand,
        CircuitBreakerStatus,
        TripCircuitSupervision,
        ErrorCircuitBreaker,
        MaintenanceRequired,
        FireAlarm,
        CloseCommand,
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
        Trip = 258,
        InvalidValue = 259,
        GENERAL_PURPOSE,
        NOTUSED,
    }
    


    public enum InsulationAlarmType
    {
        None = 0,
        RfAlarm1,
        RfAlarm2,
        RfOrCurrentLeakageAlarm,
        NONE,
        MeasuringCircuitDisconnected,
        SupplyVoltage,
        VIAlarm,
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


    public enum IntegrationTop
    {
        Internal = 0,
        External = 1,
        EXT,
        I2xIn,
        Imax,
        NA,
        NotSupported,
        Rising,
        TOP_EXTERNAL,
        TOP_INTERNAL,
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
        SystemIsomAlarmCauseLCIEarthConnNotPresent,
        NO_ERROR,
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
        Metrological,
        LIGHTSOFF,
        LIGHTSON,
    }

    public enum LoadNumber 
    {
        Load1 = 0,
        Load2,
        Load3,
        Load4,
        Unknown,
        Max,
        No_1,
        No_2,
        No_3,
        No_4,
        None,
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
        RCM,
        AIR_COND,
        BREAKER,
        Bi2ph,
        Bi3ph,
        Bi4ph,
        CARBON_NEUTRAL,
        COGENERATION,
        COMMODITY_IMPORT,
        COOLING_TOWER,
        DOUBLE_PHASE,
        DOUBLE_PHASE_N,
        DUAL_PHASE_N,
        EFFICIENT_POWER,
        ELEVATOR,
        FANS,
        FORWARD,
        FOUR_PHASE,
        HEATING,
        LIGHTNING,
        LOAD_1P2W,
        LOAD_1P3W,
        LOAD_1P3W_IN,
        LOAD_2P3W,
        LOAD_3P2W,
        LOAD_3P3W_B,
        LOAD_3P3W_NB,
        LOAD_3P3W_NB_2CT,
        LOAD_3P4W_B,
        LOAD_3P4W_NB,
        LT_Balanced,
        LT_Balanced_LineLine,
        LT_Balanced_LineNeutral,
        LT_PartiallyBalanced_LineLine,
        LT_PartiallyBalanced_LineNeutral,
        LT_Single,
        LT_Single_LineLine,
        LT_Single_LineNeutral,
        LT_Unbalanced,
        LT_Undefined,
        MCCB,
        MICRO_RELAY,
        MONO,
        MOTOR,
        OTHER,
        OTHER_GENERATION,
        OTHER_IMPORT,
        PACKAGED_UNIT,
        PUMP,
        PURCHASED_POWER,
        Quad,
        REVERSE,
        SINGLE_DUAL_PHASE,
        SINGLE_PHASE,
        SINGLE_PHASE_SPLIT,
        SOLAR,
        Single1ph,
        Single2ph,
        T1P,
        T1P1N,
        T1P1N2P,
        T2P,
        T3P,
        T3P1N,
        T3P2N,
        T3P3N,
        T4P,
        THREE_PHASE,
        THREE_PHASE_N,
        TRIPHASED_3WIRES,
        TRIPHASED_4WIRES_G,
        TRIPHASED_4WIRES_N,
        Tri3ph,
        Tri4ph,
        UNKNOW,
        UNKNOWN,
        WIND_POWER,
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
        Multiple = 255,
        BreakerStatus,
        COUNTER,
        Disable,
        HourFraction,
        MF_Select,
        Manual,
        Meter,
        MeterControl,
        NoFunction,
        Pulse,
        SliddingWindow,
        TariffSynchro,
    };


    public enum LogicalOutputMode
    {
        State = 0,
        Pulse,
        TopSynchroReport,
        EnergyPulse,
        Energy,
        Level,
        Normal,
        TopSync,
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
        FEEDER,
        Fluid,
        ALARM,
        DIGITAL_INPUT,
        Feeder,
        INPUT,
        Impulse,
        Input,
        Load,
        SOURCE,
        CT_7_125MA,
        CT_25MA,
        CT_250MA,
    }


    public enum NetworkB30Type
    {
        NotDefined = 0,
        OnePN,
        TwoP,
        TwoPN,
        ThreeP,
        ThreePN,
        DC,
        DOUBLE_PHASE_3W,
        NET_3LV,
        SINGLE_PHASE_2W,
        SINGLE_PHASE_3W,
        THREE_PHASE_3W,
        THREE_PHASE_4W,
        THREE_PHASE_4W_2CT,
        THREE_PHASE_4W_3CT,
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






    public enum ParamType
    {
        NONE = 0,
        LOAD,
        INPUT,
        OUTPUT,
        FEEDER,
        Feeder,
        Input,
        LOADS_TYPES,
        Load,
        LoadsIndex,
        LogicalInput,
        LogicalOutput,
        MEASURINGPOINT_INPUT_KWH,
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


















    public enum RelayActivationMode
    {
        InsulationAlarmsOnly = 0,
        InsulationAndSystemAlarms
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
        CT600 = 600,
        CT_100A,
        CT_250A,
        CT_400A,
        CT_600A,
    }

    public enum SNMPActivation
    {
        Disabled = 0,
        /// <summary>
        /// The values act as bit sets: 3 covers two protocol bits and 7 adds a third. The zero bit
        /// pattern means disabled.
        /// </summary>
        SNMPV1AndV2 = 3,
        SNMPV1AndV2AndV3 = 7,
        SNMPV12,
        SNMPV1_SNMPV2C_SNMPV3,
        SNMPV3_Only,
    }

    public enum SNMPAuthenticationProtocol
    {
        None,
        MD5,
        SHA1,
        SHA,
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
        AlarmsHosts,
        None,
        V1,
        V2C,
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
        Bool,
        DownloadType,
        List,
        TEXT,
        Numeric,
        AG,
    }


    public enum StatusBreakerState
    {
        Opened = 0,
        Closed = 1,
        Open,
    }

    public enum StatusTripState
    {
        Notrip = 0,
        Trip = 1,
        Triggered,
        Untriggered,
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
        SetExternalAlarm2 = 12,  /* External Alarm2: external cause that may cause an alarm to be displayed*/
        CommandAutoMode,
        CommandBlockingAlarmReset,
        CommandClearAlarm,
        CommandConnect0,
        CommandConnect1,
        CommandConnect2,
        CommandInitiateTestWithFailSafeBypass,
        CommandManualMode,
        CommandReset,
        CommandRestartDelayTimersAndInitiateTest,
        CommandSetNextReadyPosition,
        CommandStopTest,
        CommandTELECOMMAND,
    }



    public enum SwitchFNom
    {
        Hz50 = 0,
        Hz60 = 1,
        F50_Hz,
        F60_Hz,
        F_50Hz,
        F_60Hz,
    }






    public enum SwitchOperatingMode
    {
        None = 0,      /* No operational mode: Watch Mode*/
        Auto = 1,      /* Automatic operational mode */
        Inhibit = 2,      /* Inhibition mode */
        RemoteControl = 3,      /* Remote control mode */
        Manual = 4,      /* on Manual Operational Mode */
        Locked = 5,       /* on Lock Operational mode*/
        Load,
        OFF,
        TestThreePhasesNoLoad,
        TestThreePhasesOnLoad1,
        TestThreePhasesOnLoad2,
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
        LSC0, /* - LSC0 : Load Shedding Triggered (Trigger only) */
        ALM1,
        ALM2,
        ALM3,
        ALM4,
        ALM5,
        ALWAYS_OFF,
        AlwaysActive,
        AlwaysInactive,
        BREAK,
        DIRECT_IMPROPRE,
        FAULT,
        FREQ_VIOLATION,
        History,
        INVERSE_CURRENTS,
        INVERSE_CURRENT_A,
        INVERSE_CURRENT_B,
        INVERSE_CURRENT_C,
        INVERSE_IMPROPRE,
        INVERSE_PHASES,
        INVERSE_PHASE_A,
        INVERSE_PHASE_B,
        INVERSE_PHASE_C,
        INVERSE_POWER_FACTOR_VIOLATION,
        MOBILE,
        NO_VOLTAGE,
        N_EARTH,
        N_OVERLOAD,
        OVERLOAD,
        PHASES_MISSING,
        PHASE_A_MISSING,
        PHASE_B_MISSING,
        PHASE_C_MISSING,
        PulseSet,
        RETC,
        RETF,
        Reactive_Q1,
        Reactive_Q2,
        RemoteControl,
        RouterChannel,
        SetPoint2Setup,
        SetPoint3Setup,
        SetPoint4Setup,
        SetPoint5Setup,
        SetPointSetup,
        TEST_1,
        TEST_2,
        TEST_ON_LOAD,
        THDI_VIOLATION,
        THDU_VIOLATION,
        TnetGroup,
        VOLTAGE_VIOLATION,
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
        VerifyACB = 2,
        L123,
        L132,
        L321,
    }







    /* For DX to upper layers */
    public enum SwitchTestInProgress
    {
        None = 0,
        TOF, /* Test Off-Load in progress. */
        EOF, /* External Emergency Off-Load in progress. */
        TOL, /* Test On-Load in progress. */
        EOL, /* External Emergency On-Load in progress. */
        Extended,
        LSBT,
        OffLoad,
        OnLoad,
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
        Fuse,
        Buffered,
        Direct,
        FootPedal,
        HeavyLoad,
        PalmPlate,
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
        SysNb,
        AssociationVIAlarm,
        AutoDetectA,
        CTInversionAlarm,
        CUMULATED_AMPHOUR_OUTRANGE,
        CUMULATED_KVAHOUR_OUTRANGE,
        CUMULATED_KVARHOUR_OUTRANGE,
        CUMULATED_KWHOUR_OUTRANGE,
        CURRENT_FAULT,
        CURRENT_IMAX_OUTRANGE,
        ConflictDetected,
        CutOff,
        DEVICE_FAILURE,
        Dip,
        Disable,
        ErrorOnEmailSending,
        FREQUENCY_FAULT,
        FTPServerLog,
        IM5WSATROutOfRange,
        ISOMSystemAlarm,
        InjectedIMOutOfRange,
        KWHOUR_COUNTER_OUTRANGE,
        LowVoltage,
        MACAddressNotSet,
        NONE,
        NetRotationAlarm,
        OUTPUT_GENERIC_ALARM,
        OUTPUT_TH_EMPIRIC,
        OUTPUT_TH_REAL,
        OverVoltage,
        PHASE_ROTATION_SEQUENCE_FAULT,
        POWER_FAULT,
        PrimarySettingsAlarm,
        ProductTemperatureOutOfRange,
        RTCBackupBatteryFailureAlarm,
        Reset,
        SlaveNotResponding,
        Swell,
        THD_FAULT,
        THD_I_MAX_OUTRANGE,
        UDCSaturationAlarm,
        VNetOutOfRange,
        VOLTAGE_FAULT,
        VOLTAGE_UNBALANCE,
        inputStatusTransition,
        noSystemAlarm,
        phaseFailure,
        phaseInversion,
        phaseOverloadL1,
        phaseOverloadL2,
        phaseOverloadL3,
        reversePowerFlow,
        thermalCapacityExceeded,
        unbalancedVoltage,
        IISomConfigurationBackLoad,
        IISomFTPAlarm,
        IISomFirstSlaveResynchro,
        IISomLeakageAlarm,
        IISomMailError,
        IISomMeasurementInconsistent,
        IISomModbusConflict,
        IISomProtocolError,
        IISomRTCError,
        IISomSlaveNotResponding,
        IISomStatusWarning,
        IISomSystemError,
        IISomSystemReset,
        IISomSystemWarning,
        IISomTemperatureTooHighWarning,
        IISomTestAborted,
        IISomTestAlreadyInProgress,
        IISomTestFailed,
        IISomTestFinished,
        IISomValidationTestDone,
        SystemAlarmInjection,
    }





    public enum TariffSource
    {
        NotUsed = 0,
        COM = 1,
        Inputs = 2,
        TimeSlot = 3,
        CalendarAndDigitalInput,
        Clock,
        Comm,
        Communication,
        DIO2,
        DIRIS_CLOCK,
        DRY_CONTACT,
        DynamicProfile,
        InternalClock,
        MANUAL,
        None,
        Signal1,
        Signal2,
        Signal3,
        TariffInput,
        Timeout,
        Timer,
        _Auto,
    }



    public enum UnitThreshold
    {
        Blank = 0,
        k = 1,
        M = 2,
        Ko,
        Mo,
        None,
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
        V190 = 190,
        VTSecondary_100,
        VTSecondary_110,
        VTSecondary_115,
        VTSecondary_120,
        VTSecondary_173,
        VTSecondary_190,
        VTSecondary_60,
    }
}
#pragma warning restore 1591
