using System;
using System.Linq;

namespace Rennetix.Services
{   


    /// <summary>
    /// None is 0, so a default-initialised field reads as no position rather than as the zero
    /// position.
    /// </summary>
    public enum SwitchPosition
    {
        None = 0,
        PositionInZero = 1,
        PositionIn1 = 2,
        PositionIn2 = 3,
        Auto,
        BlockA,
        BlockAB,
        BlockB,
    }

    /// <summary>
    /// Network is 0 and therefore the default value of a field of this type.
    /// </summary>
    public enum SwitchPriority
    {
        Network = 0,
        Source1 = 1,
        Source2 = 2,
        ATSMode0,
        ATSMode1,
        ATSMode2,
        SOURCE_ALTERNANCE,
        SOURCE_AUTO,
        SOURCE_N_PRIORITY,
    }

    /// <summary>
    /// None (0) is kept apart from NotAvailable (1), so an unset value is never read as a reported
    /// state.
    /// </summary>
    public enum SwitchProductAvailability
    {
        None   = 0x00,
        NotAvailable = 0x01,
        Available = 0x02,
        AVAILABLE,
        Asynchronized,
        NOT_AVAILABLE,
        Synchronized,
    }

    public enum SwitchSourceApplication
    {
        Main_Main = 0,
        Main_Gen = 1,
        MAINS_OPERATION,
        MAN_OPERATION,
    }

    /// <summary>
    /// Unavailable, OnStandBy and Availabale share the indeterminate-motor-position state and each
    /// adds to the one before; values 4 to 6 apply to a generator only.
    /// </summary>
    public enum SwitchSourceRealTimeState
    {
        None  = 0x00,
        Unavailable =  0x01,           // Realtime State with motor position indeterminate
        OnStandBy = 0x02,              // Idem + Selected in Standby Mode (Generator only) 
        Availabale = 0x03,             // Idem + Available 
        Cranking = 0x04,               // Cranking (Generator only)
        ExercisingTestOnLoad = 0x05,   // ExercisingTest OnLoad (Generator only)
        ExercisingTestOffLoad = 0x06,  // ExercisingTest OffLoad (Generator only)
        ABSENT,
        CLOSING_1_SEC,
        INHIBITED,
        PRESENT,
        TESTING,
        TEST_NEUTRAL,
        connected,
        twopositionopenpriority,
    }

    /// <summary>
    /// Values rise from 0 to 3, and Available is the highest state.
    /// </summary>
    public enum SwitchSourceState
    {
        None           = 0x00,
        UnderThresholdBusBar      = 0x01, 
        Present        = 0x02,
        Available      = 0x03,
        ABSENT,
        INHIBITED,
        PRESENT,
        UNKNOWN,
        connected,
        disconnected,
        switchTiming,
    }


    public enum SwitchTestOnLoadPriority
    {
        No = 0, 
        Yes = 1,
        NO_PRIORITY,
        PRIORITY,
    }

    public enum SwitchTimerLimit
    {
        Unlimited = 0,
        Limited = 1,
        Timer,
        Timer_Voltage_Reduction_by_80percent,
    }

    #region Added on 29-04-2015

    /// <summary>
    /// Disabled is 0, so an unset value means no synchronization.
    /// </summary>
    public enum SynchroSource
    {
        Disabled   = 0x00,        // No Synchronization
        RTC   = 0x01,             // Real Time Clock
        Input    = 0x02,          // input
        Comm    = 0x03,            // Comm
        BUS,
        CLOCK,
        Communication,
        External_Clock,
        GATEWAY,
        IN1,
        INPUT_I1,
        INPUT_I2,
        INTERNAL,
        IRIG_B00X,
        Internal_Clock,
        MO,
        NONE,
        NTP,
        SNTP,
        USE_LOCAL_RTC,
    }


    #endregion

    #region Added on 05-05-2015
    
    public enum THDMethod
    {
        Total = 0,  
        Spectrum = 1  
    }

    public enum THDType
    {
        Fundamental = 0,
        RMS = 1,
        THDF,
        THDU,
    }

    /// <summary>
    /// Values count on implicitly from the last explicit one; THDI1 is pinned at 15, which leaves
    /// 13 and 14 unused, and every later member numbers from there, so inserting a member before
    /// the end shifts all the ones after it.
    /// </summary>
    public enum THRESHOLD_ALARMID
    {
        No_Alarm = 0,  /* (for not possible event from measurement, but INTELLIGENT_ALARMID can contain this value when there is no intelligent alarm on queue at this time)*/
        I1,
        I2,
        I3,
        IN,
        U12,
        U23,
        U31,
        PPos,
        QPos,
        S,
        F,
        PowerFactorL,
        /// <summary>
        /// Pinned to 15, so PowerFactorL (12) and THDI1 have no members between them.
        /// </summary>
        THDI1 = 15,
        THDI2,
        THDI3,
        THDU12,
        THDU23,
        THDU31,
        Hour,     /* Chrono */
        V1,
        V2,
        V3,
        THDIN,
        THDV1,
        THDV2,
        THDV3,
        PNeg,
        QNeg,
        PowerFactorC,
        TDegC1,  /* Temperature channel 1 */
        TDegC2,  /* Temperature channel 2 */
        TDegC3,  /* Temperature channel 3 */
        TDegCinternal, /* internal temperature of the metering board */
        PPredicted,   /* (reserved for not use at this time) power predicted */
        QPredicted,  /* (reserved for not use at this time) Reactive power predicted */
        SPredicted,  /* (reserved for not use at this time) Apparent Power predicted */
        TanPhi,
        ISys,
        Iunb,
        I1Avg,  /* average value computed calling the metering server */
        I2Avg,  /* average value computed calling the metering server */
        I3Avg,  /* average value computed calling the metering server */
        InAvg,  /* average value computed calling the metering server */
        ISysAvg,  /* average value computed calling the metering server */
        IunbAvg,  /* average value computed calling the metering server */
        I1H1CosPhi,
        I2H1CosPhi,
        I3H1CosPhi,
        EaPPartial,
        EaNPartial,
        ErPPartial,
        ErNPartial,
        EsPartial,
        FrequencyNetwork,  /* After synchronization calculation */
        FrequencyAvgNetwork,  /* average value After synchronization */
        AnalogInputAbsVal,
        Temperature,
        AnalogInputAbsValAvg,
        TemperatureAvg,
        PartialMeter,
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
        V1Avg,   /* average value computed calling the metering server */
        V2Avg,   /* average value computed calling the metering server */
        V3Avg,   /* average value computed calling the metering server */
        VnAvg,   /* average value computed calling the metering server */
        VSysAvg,   /* average value computed calling the metering server */
        U12Avg,   /* average value computed calling the metering server */
        U23Avg,   /* average value computed calling the metering server */
        U31Avg,   /* average value computed calling the metering server */
        USysAvg,   /* average value computed calling the metering server */
        VunbAvgNetwork,   /* average value computed calling the metering server */
        UunbAvgNetwork,   /* average value computed calling the metering server */
        V1AvgNetwork,   /* After synchronization, average value computed calling the metering server */
        V2AvgNetwork,   /* After synchronization, average value computed calling the metering server */
        V3AvgNetwork,   /* After synchronization, average value computed calling the metering server */
        VnAvgNetwork,   /* After synchronization, average value computed calling the metering server */
        VSysAvgNetwork,   /* After synchronization, average value computed calling the metering server */
        U12AvgNetwork,   /* After synchronization, average value computed calling the metering server */
        U23AvgNetwork,   /* After synchronization, average value computed calling the metering server */
        U31AvgNetwork,   /* After synchronization, average value computed calling the metering server */
        USysAvgNetwork,   /* After synchronization, average value computed calling the metering server */
        ACTIVE_POWER_PER_PHASE_1,
        ACTIVE_POWER_PER_PHASE_2,
        ACTIVE_POWER_PER_PHASE_3,
        ACTIVE_POWER_PER_PHASE_SYSTEM,
        ALARMTIMER,
        AOUT1,
        AOUT2,
        AOUT3,
        AOUT4,
        APPARENT_POWER_PER_PHASE_1,
        APPARENT_POWER_PER_PHASE_2,
        APPARENT_POWER_PER_PHASE_3,
        BUS_INTERNAL_ERROR,
        CARD_FAULT_RELAY_INT,
        CONSUMED_ACTIVE_POWER,
        CONSUMED_REACTIVE_POWER,
        CURRENT_1PH_0A,
        CURRENT_2PH_0A,
        CURRENT_ND_0A,
        CURRENT_NEUTRAL_0A,
        CURRENT_REF_0A,
        Celsius,
        CosPhi1,
        CosPhi2,
        CosPhi2_LDLG,
        CosPhi3,
        CosPhi3_LDLG,
        Current_Crest_Factor_Reference,
        DI1,
        DI2,
        DI3,
        DI4,
        DI5,
        DI6,
        DI7,
        DI8,
        DO1,
        DO2,
        DO3,
        DO4,
        DP1,
        DP2,
        DP3,
        DQ1,
        DQ2,
        DVA_PPart,
        DVA_Pd,
        DVA_QPart,
        DVA_Qd,
        DVA_SPart,
        DWatt_PPart,
        DWatt_Pd,
        DWatt_QPart,
        EARTH_FAULT_CURRENT,
        ENR_ACTIVE_POWER_KWh,
        ENR_REACTIVE_POWER_KvarH,
        Ea_PPart,
        Ea_Pd,
        Ea_QPart,
        Ea_Qd,
        Ea_SPart,
        Ea_Sd,
        FIRST_WARNING_BATTERY,
        FIRST_WARNING_REAL_TIME_CLOCK,
        FREQUENCY_BAND,
        FREQUENCY_EME,
        Farenheit,
        GENERATED_ACTIVE_POWER,
        GENERATED_REACTIVE_POWER,
        HPF_I_COORD_CALCULATION_ERROR,
        HPF_V_COORD_CALCULATION_ERROR,
        INV_VAR_OUI,
        ITI1,
        ITI3,
        ITU1,
        ITU1P,
        ITU3,
        ITU3P,
        MF,
        MFA,
        MFD,
        MI,
        MIADM,
        MIMX,
        MINN,
        MP,
        MPA,
        MPD,
        MQ,
        MQA,
        MQD,
        MS,
        MSD,
        MU,
        MUMN,
        MUMX,
        MUT,
        MUT_H,
        MUT_L,
        NEG_AKTIV_POWER_ARITHMETIC_ERROR,
        N_I1,
        N_PHASE_LOW,
        N_V1,
        N_V2,
        N_V3,
        N_V4,
        N_V5,
        N_V6,
        OUT_OF_SERVICE,
        OVER_CURRENT,
        OVER_PHASE_VOLTAGE,
        OVER_VOLTAGE,
        PERCENT_I_UNBALACE_OVER,
        PERCENT_I_UNBALACE_UNDER,
        POWER_APPARENT,
        POWER_DISPACEMENT,
        POWER_DISTORTION,
        PPart,
        QPart,
        RATE_SWITCH_ERROR,
        REACTIVE_POWER_PER_PHASE_1,
        REACTIVE_POWER_PER_PHASE_2,
        REACTIVE_POWER_PER_PHASE_3,
        REACTIVE_POWER_PER_PHASE_SYSTEM,
        RI,
        RS,
        SECOND_V_OS,
        SECOND_WARNING_BATTERY,
        SECOND_WARNING_REAL_TIME_CLOCK,
        SECONFD_A_OS,
        SIGNED_ACTIVE_POWER,
        SIGNED_REACTIVE_POWER,
        SPart,
        Sd,
        T1,
        T2,
        T3,
        TARIF_EXTENSION_CARD_DEFECTIVE,
        TDDI,
        THDI1_1,
        TIP,
        TanPhi1_System,
        TanPhi2_LDLG,
        TanPhi3_LDLG,
        UNDER_CURRENT,
        UNDER_PHASE_VOLTAGE,
        UNDER_VOLTAGE,
        VOLT_1PH_0V,
        VOLT_2PH_0V,
        VOLT_NEUTRAL_0V,
        VOLT_REF_0V,
        VTI1,
        VTI3,
        VTI3P,
        VTU1,
        VTU1P,
        VTU3,
        Volt_ND_0V,
    }


    #endregion

    #region Added on 07-05-2015


    #endregion

    #region Added on 11-05-2015

    /// <summary>
    /// Each prefixed unit directly follows its base unit, for example kw (2) after w (1); m3 and
    /// Nm3 have no k variant.
    /// </summary>
    public enum UNIT_TYPE
    {
        /*
        * unit without unit
        */
        none    = 0,   // none": = 0"
        /*
        * active power
        */
        w       = 1,   // "w": = 10001"
        kw  = 2,       // "kW",

        /*
        * reactive power
        */
        var     = 3,   // "var"
        kvar    = 4,   // "kvar"

        /*
        * apparent power
        */
        VA      = 5,   // "VA"
        kVA     = 6,   // "kVA"

        /*
        * active energy
        */
        wh      = 7,   // "wh"
        kwh     = 8,   // "kwh"
        /*
        * reactive energy
        */
        varh    = 9,   // "varh"
        kvarh   = 10,  // "kvarh"

        /*
        * apparent energy
        */
        VAh     = 11,  // "VAh"
        kVAh    = 12,  // "kVAh"

        /*
        * volume in m3
        */
        m3      = 13,  // "m3"  

        /*
        * volume in normalized m3
        */
        Nm3     = 14,  // "Nm3"
        
        /*
        * heat consumption in Joule
        */
        J       = 15,  // "J"
        kJ      = 16,  // "kJ"

        /*
        * pulse unit
        */
        Pulse   = 17,  // "Pulse"
        kPulse  = 18,  // "kPulse"
        ENERGIE_WH,
        NONE,
    }

    /// <summary>
    /// This numbering differs from UNIT_TYPE, so converting by cast gives the wrong unit; for
    /// example w is 0 here but 1 there. Values 0x00 to 0x09 are base units and 0x14 upward are
    /// k-prefixed.
    /// </summary>
    public enum UNIT_TYPE_DEVICE_SIDE
    {
        /// <summary>
        /// w and w_bis are two values that name the same unit, as are var and var_bis.
        /// </summary>
        w       = 0x00,     // "w": = 10001"
        w_bis   = 0x01,     // "w": = 10001"
        var     = 0x02,     // "var"
        var_bis = 0x03,     // "var"
        VA      = 0x04,     // "VA"
        none    = 0x05,     // none": = 0"
        J       = 0x06,     // "J"
        Pulse   = 0x07,     // "Pulse"
        m3      = 0x08,     // "m3"  
        Nm3     = 0x09,     // "Nm3"

        /// <summary>
        /// The gaps between the k values (0x15, 0x17, 0x19) have no member.
        /// </summary>
        kw      = 0x14,     // "kW",
        kvar    = 0x16,     // "kvar"
        kVA     = 0x18,     // "kVA"
        kJ      = 0x1A,     // "kJ"
        kPulse  = 0x1B     // "kPulse"
    }


    #endregion

    #region VTPresent
    public enum VTPresent	//! Dans le port à 5 Contact, présence des TP dans l’installation
    {
        No  = 0,  // "Non",
        Yes = 1, // "Oui",
        NO,
        Off,
        YES,
    }

    #endregion

    #region VTSecondary
    #endregion

    #region VariableDataAccess

    /// <summary>
    /// Single is 0 and so is the default.
    /// </summary>
    public enum VariableDataAccess
	{
        Single = 0,
        And    = 1,
        Or     = 2,
        AVARAGE_VALUE,
        Avg,
        EQU,
        GEQ,
        INSTANTENNOUS_VALUE,
        Instantaneous,
        LEQ,
        MAXIMUM_VALUE,
        Max,
        MeasureAverage,
        Min,
        None,
        Overload,
        SetPointLower,
        SetPointUpper,
        averageValue,
        maximumValue,
        minimumValue,
    }
    #endregion

    #region VoltageAssociation
    #endregion

    #region YesNoStatus
    #endregion    
}
