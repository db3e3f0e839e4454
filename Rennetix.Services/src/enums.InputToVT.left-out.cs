
/*
 * Named integer constants for configuration and status fields: inputs and outputs, pulse meters
 * and their units, integration periods, alarm thresholds and their causes, network layouts, RCM
 * settings and source-switch behaviour. A member with no value of its own is one above the member
 * before it, and a first member with no value is 0. So position decides the number, and inserting
 * a member before the end renumbers every member after it. Explicit values mark the exceptions,
 * such as 255 for Inputs.NotUsed and OUT_ALARM.Not_Used and the jumps in THRESHOLD_ALARMID and
 * UNIT_TYPE_DEVICE_SIDE. No enum here is tied to another, and several give the same name different
 * numbers, so a numeric cast between them can change the meaning.
 */
namespace Rennetix.Services
{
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
        /// <summary>
        /// Each InputNActive value is N + 2 because RTC and COM take 1 and 2: Input1Active is 3 and
        /// Input7Active is 9.
        /// </summary>
        Input1Active,
        Input2Active,
        Input3Active,
        Input4Active,
        Input5Active,
        Input6Active,
        Input7Active
    }
    /// <summary>
    /// Sunday = 0 through Saturday = 6 matches System.DayOfWeek, so a cast between the two keeps
    /// the day.
    /// </summary>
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
    /// None is 0 and each k unit comes after all the plain ones, so Wh is 1 and kWh is 8; L (15)
    /// and CustomUnit (16) come last with no k form, and PulseUnit orders the same names
    /// differently.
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
        /// <summary>
        /// Input1 is 0, so an input's number is its value plus one, up to Input10 at 9; NotUsed is
        /// set to 255, leaving 10 to 254 without a name.
        /// </summary>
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
        NotUsed = 255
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
		/// ThreeMinutes, FourMinutes, SixMinutes and TwelveMinutes take 11 to 14 after SixtyMinutes
		/// at 10, so the values are not sorted by length: comparing two members with &lt; or &gt;
		/// does not compare their durations.
		/// </summary>
		ThreeMinutes,
        FourMinutes,
        SixMinutes,
        TwelveMinutes
    }
    public enum LogicalIOMode
    {
        BinStateAndPulseMeter = 0,
        TopSynchro,
        TripBreaker,
        Tariff1to2,
        Tariff3to4,
        Tariff5to8,
        /// <summary>
        /// PulseMeter is 6 here but 1 in InputMode, so a cast between the two enums does not carry
        /// even this shared name across.
        /// </summary>
        PulseMeter
    }
    public enum ModbusParity
    {
        None = 0,
        Odd,
        Even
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
        /// TwoNBL is 6, placed after FourNBL at 5: values follow declaration order, not the count
        /// in the name.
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
        Not_Used = 255
    }
    public enum OptionModuleType
    {
        ComOption = 0,
        DigitalOptionIO,
        AnalogOptionIO,
        TempOption, 
        /// <summary>
        /// None is 4 and comes last, so a zero-initialized field of this type reads ComOption
        /// rather than None.
        /// </summary>
        None
    }
    public enum OutputAllocationType
    {
        Command = 0,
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
        /// ImpulseCounter1 is 40 and the next five are 41 to 45; TanPhi follows at 46, and UnbI
        /// ends the enum at 48.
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
        /// Unknown is set to 1, so default(OutputStatusType) or a zero-initialized field holds 0,
        /// which matches no member; Cycling ends the list at 6.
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
        /// NotUsed is 8 here, whereas OUT_ALARM.Not_Used is 255. A numeric cast turns
        /// OUT_ALARM.Not_Used into an unnamed Outputs value and Outputs.NotUsed into an unnamed
        /// OUT_ALARM value.
        /// </summary>
        NotUsed
    }
    public enum PhaseRotation
    {
        V1V2V3 = 0,
        V1V3V2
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
        /// <summary>
        /// The names step by 100 ms, so a member's value is one less than its count of hundreds:
        /// FourHundredMiliSecond is 3 and NineHundredMiliSecond is 8.
        /// </summary>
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
        /// <summary>
        /// Each name is ten times the one before, from 0.1 at value 0 to 10000 at value 5.
        /// </summary>
        ZeroPointOneKWhKvarh = 0,  
        OneKWhKvarh,
        TenKWhKvarh,
        HundredKWhKvarh,
        ThousandKWhKvarh,
        TenThousandKWhKvarh   
    }
    public enum PulseUnit
    {
        /// <summary>
        /// Units without a prefix run from 0 to 8, the k group from 9 to 16 and the M group from 17
        /// to 23, so kWh is 9 here but 8 in InputUnit.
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
        /// <summary>
        /// None is 24 here, not 0 as in InputUnit, so a zero-initialized PulseUnit reads Wh;
        /// KCustomUnit, ML and MCustomUnit then take 25 to 27.
        /// </summary>
        None,
        KCustomUnit,
        ML,
        MCustomUnit,
        /// <summary>
        /// The G group is complete and in one run, from GWh at 28 to GCustomUnit at 36.
        /// </summary>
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
        /// <summary>
        /// All is 3, the same number as AlarmOnIdnORIpe (1) ORed with SignificantVariationEvent
        /// (2).
        /// </summary>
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
    public enum RelayState
    {
        Open = 0,
        Close
    }
    public enum Sensitivity
    {
        /// <summary>
        /// No value is set, so One is 0, Two is 1 and Three is 2: the number in a name is one more
        /// than its value.
        /// </summary>
        One,
        Two,
        Three
    }
    public enum SpecificSettingsTI
    {
        NotSpecific = 0, 
        Specific
    }
    public enum SwitchBacklight
    {
        /// <summary>
        /// On is 0, so a zero-initialized field reads On.
        /// </summary>
        On = 0,
        Off,
        Int
    }
    public enum SwitchCustomFrequency
    {
        /// <summary>
        /// This enum shares Daily and Weekly with InputCustomMeterFrequency but puts BiWeekly at 2,
        /// so Monthly is 3 here and 2 there; casting Monthly from this enum to that one gives
        /// Yearly.
        /// </summary>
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
    public enum SwitchFaultSummary
    {
        None = 0,
        Alarm,
        Fault
    };
    public enum SwitchInputFunction
    {
        /// <summary>
        /// Values count up from None at 0 to FT0 at 27, which fits the five binary digits in the
        /// comment; Source1Available is 8, TimeRange1Validate is 19, and PS0 is 25, after PS1 (23)
        /// and PS2 (24).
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
    public enum SwitchPosition
    {
        /// <summary>
        /// Each PositionIn value is one more than the number in its name: PositionInZero is 1 and
        /// PositionIn2 is 3, while 0 is None.
        /// </summary>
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
        /// <summary>
        /// No value is set, so None is 0 and NotAvailable is 1, and a zero-initialized field reads
        /// None rather than NotAvailable.
        /// </summary>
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
       Availabale,          
       Cranking,          
       ExercisingTestOnLoad,          
       ExercisingTestOffLoad
    }
    public enum SwitchSourceState
    {
        /// <summary>
        /// No value is set: None is 0, and Available is 3, one above Present.
        /// </summary>
        None,
        UnderThresholdBusBar,
        Present,
        Available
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
    public enum SynchroSource
    {
        /// <summary>
        /// The values set here equal the ones declaration order would give, but they keep Disabled
        /// through Comm at 0 to 3 even if the members are reordered.
        /// </summary>
        Disabled = 0,
        RTC = 1,
        Input = 2,
        Comm = 3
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
            /// PowerFactorL is 12 and THDI1 is set to 15, so 13 and 14 have no name. Casting either
            /// number gives a value that Enum.IsDefined returns false for, and every member from
            /// THDI1 on is two above the value it would have without the jump.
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
            /// <summary>
            /// TanPhi is 39 when counted on from THDI1 at 15; along the way Hour is 21, PNeg is 29
            /// and TDegCinternal is 35.
            /// </summary>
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
            /// <summary>
            /// PF1 is 63, PSum is 82 and SSumAvg is 102, counting on without further jumps.
            /// </summary>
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
            /// <summary>
            /// USysAvgNetwork ends the list at 138, with USysAvg at 127 and VunbAvgNetwork at 128.
            /// </summary>
            USysAvgNetwork
    }
    public enum THRESHOLD_TYPE
    {
        Upper_Threshold = 0,
        Lower_Threshold,
        Cause_Unknown
    }
    [System.Serializable]
    public enum UNIT_TYPE
    {
        /// <summary>
        /// none is 0, and each k unit sits one after its plain form: w is 1, kw is 2, wh is 7 and
        /// kwh is 8; kPulse ends the list at 18.
        /// </summary>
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
        /// The same names carry other numbers than in UNIT_TYPE: kw is 20 here and 2 there, so
        /// casting UNIT_TYPE.kw to this enum gives var, which is 2 here.
        /// </summary>
        w=0,
        w_bis,
        var,
        var_bis,
        VA,
        /// <summary>
        /// none is set to 5, the value it would get anyway after VA at 4; J through Nm3 then run
        /// from 6 to 9.
        /// </summary>
        none = 5,
        J,
        Pulse,
        m3,
        Nm3,
        /// <summary>
        /// The k units jump to 20 and above, and 10 to 19, 21, 23 and 25 have no name, so casting
        /// any of those numbers gives an unnamed value.
        /// </summary>
        kw = 20,
        kvar = 22,
        kVA = 24,
        kJ = 26,
        kPulse = 27,
    }
    public enum VTPresent
    {
        No = 0,
        Yes
    }
}
