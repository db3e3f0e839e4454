/*
 * Declares the numeric enumerations shared by the service layer for device settings and alarms:
 * breaker inputs, analog input and output modes, units, ATS network types, alarm types, statuses
 * and log causes, CT settings, currency and synchronisation sources. Most types give their first
 * members explicit values and then list further members without values. C# numbers those members
 * one past the previous member, so their values depend on their position. Inserting or reordering
 * a member therefore changes the numbers of every implicit member after it.
 */
using System;

namespace Rennetix.Services
{
    /*----------------------------------*/
    /* Enumeration declarations For FG  */
    /*----------------------------------*/

    public enum BreakerFunctions
    {
        PositionInput = 0,
        TripInput = 1,
        DrawerInput = 2,
        /// <summary>
        /// Close, None and Open take 3, 4 and 5 after DrawerInput.
        /// </summary>
        Close,
        None,
        Open,
    }

    public enum AnalogicalMode
    {
        Disabled = 0,
        mA0_20 = 1,
        mA4_20 = 2,
        /// <summary>
        /// ContAvg continues at 3, so INPUT_0_20 is 4 and InstantValue is 6.
        /// </summary>
        ContAvg,
        INPUT_0_20,
        INPUT_4_20,
        InstantValue,
    }

    public enum AnalogicalOutputType
    {
        Zero20mA = 0,
        Four20mA = 1,
        PowerSupply = 2,
        /// <summary>
        /// AnalogicalOutputTypeInconsistant takes 3 after PowerSupply, and Voltage ends at 9.
        /// </summary>
        AnalogicalOutputTypeInconsistant,
        CurrentOutput,
        Intensity,
        NC,
        Pulse,
        Variable,
        Voltage,
    }

    public enum AnalogicalSynchroType
    {
        RTC = 0,
        external = 1,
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
        /// <summary>
        /// Every unit has an explicit value, ending with None at 12, so reordering these lines does
        /// not change any stored number.
        /// </summary>
        mbar =10,
        bar = 11,
        None = 12,
    }


    public enum AnalogicalCurveFittingType
    {
        NoInterpolation = 0,
        LinearRegression = 1,
        QuadraticRegression = 2,
        /// <summary>
        /// The formula-named members follow QuadraticRegression as 3, 4 and 5.
        /// </summary>
        aXh2,
        aXh2_bXh_c,
        bXh_c,
    }

    /* ATS Property*/
    public enum AtsNetworkType
    {
		FourNBL = 0,
		OneBL = 1,
		FourOneNBL = 2,
		FourTwoNBL = 3,
		ThreeNBL = 4,
		FourBL = 5,
		ThreeBL = 6,
		TwoNBL = 7,
		TwoBL = 8,
		FourTwoBL = 9,
		/// <summary>
		/// NotAvailable is the only negative code, so a field left at its default reads as FourNBL
		/// rather than NotAvailable.
		/// </summary>
		NotAvailable = -1,
    }
    
	public enum Acknowledgment
    {
        None = 0,
        ModbusOnly = 1,
        LogicalInput = 2,
        /// <summary>
        /// From ACKNOWLEDGE onward the members count up from 3. Names that differ only by case are
        /// separate members with different values, for example MANUAL 13, Manual 14 and manual 26.
        /// </summary>
        ACKNOWLEDGE,
        Automatic,
        AutomaticDisappearCondition,
        ByDigitalInput,
        ByNonLatching,
        CLOSE_AND_ACKNOWDEMENT,
        DIO,
        EVENT,
        HAND,
        Latch,
        MANUAL,
        Manual,
        NONE,
        NoInput,
        NonModifiable,
        OPEN_AND_ACKNOWDEMENT,
        RESET,
        TypeKHW_KVarh,
        TypeMWh,
        WithInput,
        WriteCommand,
        automatic,
        by_input,
        manual,
    }
    
	public enum State
    {
        /// <summary>
        /// These four members have the same names and values 0 to 3 as the first four AlarmStatus
        /// members, so a cast between the two types keeps the meaning.
        /// </summary>
        Inactive = 0,
        Active = 1,
        Finished = 2,
        FinishedAndAck = 3
    }
   
	public enum ActiveState
    {
        Open = 0,
        Close = 1,
        RisingEdge = 2,
        FailingEdge = 3,
        /// <summary>
        /// The contact and pulse members follow at 4 to 7.
        /// </summary>
        CloseContact,
        HighPulse,
        LowPulse,
        OpenContact,
    }
	
	public enum AlarmType
    {
        Analog = 0, 
        Logical = 1,
        Combination = 2,
        EN50160 = 3,
        Inrush = 4,
        Boolean = 5,
        /// <summary>
        /// AlarmRecorder starts at 6 after Boolean. NONE (27) and None (28) are different values,
        /// and neither is 0, so the default is Analog.
        /// </summary>
        AlarmRecorder,
        AlarmType_ALS,
        AlarmType_ANC,
        AlarmType_Undefined,
        CalculatedAlarm,
        Delayed_Latching,
        Delayed_Recovery,
        Extended,
        ExtendedAlarm,
        ExtendedData,
        ExtendedFundamental,
        High,
        IN,
        LOGICOR,
        Latching,
        Low,
        MOrLess,
        MOrMore,
        Max,
        Min,
        Modbus,
        NONE,
        None,
        Off_on,
        On,
        On_off,
        Outer,
        PRESET,
        ProcessAlarm,
        SET_RESET_All_Thresholds,
        Sequence,
        Setpoint,
        SingleAlarm,
        Standard,
        Status,
        TRMS,
        Unused,
        Virtual,
        Wiring,
    }

	public enum AlarmStatus
    {
        Inactive = 0,
        Active = 1,
        Finished = 2,
        FinishedAndAck = 3,
        /// <summary>
        /// The extra statuses start at 4, after FinishedAndAck.
        /// </summary>
        Acknowledge,
        Gone,
        NotAcknowledge,
        NotAcknowledgeInactive,
        AlarmAcquitted,
        AlarmOut,
        MemoryAlarm,
    }

	public enum CTDirection
    {
        CTWayPositive = 0,
        CTWayNegative = 1,
        /// <summary>
        /// The direction words continue at 2, so DIRECT equals 2 and send equals 12.
        /// </summary>
        DIRECT,
        INDIRECT,
        Input,
        Inverted,
        Northbound,
        NotInverted,
        Output,
        Southbound,
        charge_bus,
        receive,
        send,
        source_bus,
    }
    
	public enum CTSecondary
    {
        /// <summary>
        /// The values are the secondary current in amperes, so casting to int gives 1 or 5.
        /// </summary>
        OneA = 1,
        FiveA = 5,
        /// <summary>
        /// CT_1A through _5A continue at 6 to 14, so casting them to int does not give the ampere
        /// count. No member is 0, so an unset field holds a value with no name.
        /// </summary>
        CT_1A,
        CT_5A,
        FIve,
        One,
        OneAmpere,
        VT5,
        Value_5_A,
        _1A,
        _5A,
    }

    /// <summary>
    /// Define which line is configured for the average power
    /// </summary>
    public enum CTUsed
    {
        Undefined = 0,
        LineI1 = 1,
        LineI2 = 2,
        LineI3 = 3,
        LineI4 = 4,
        /// <summary>
        /// Values match the line number, so LineI3 casts to 3; 0 means no line chosen.
        /// </summary>
        LineI5 = 5,
        LineI6 = 6,
        /// <summary>
        /// CT1 continues at 7 after LineI6, so it does not equal LineI1.
        /// </summary>
        CT1,
        CT11,
        CT110,
        CT12,
        CT12k25,
        CT13,
        CT14,
        CT16,
        CT2,
        CT3,
        NONE,
        NOT_USED,
        NotUsed,
        ct1,
        ct2,
        ct3,
        none,
    }
    
    /// <summary>
    /// Define if the line is used or not
    /// </summary>
	public enum CTUsedComputed
    {
        NotUsed = 0,
        Used = 1,
        /// <summary>
        /// CalculatedLineReturn and the later members count on from 2.
        /// </summary>
        CalculatedLineReturn,
        CalculatedNeutral,
        ENABLED,
        NOT_ENABLED,
        NOT_USED,
        USED,
        disabled,
        enabled,
    }
    
	public enum CombinationAlarmSource
    {
        SourceAnd = 0,
        SourceAlarm1 = 1,
        SourceAlarm2 = 2,
        /// <summary>
        /// ALARM is 3, PRE_ALARM 4 and Rest 5.
        /// </summary>
        ALARM,
        PRE_ALARM,
        Rest,
    }
    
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
        IsomActive = 13,
        CustomActive = 14,
        ProtectionEquality = 15,
        ProtectionNonEquality = 16,
        RCMIdnActive = 17,
        RCMIpeActive = 18,
        /// <summary>
        /// Codes 0 to 18 are explicit. From Active (19) onward the values come from position,
        /// including the AlarmIsa group.
        /// </summary>
        Active,
        CompletionLogicActive,
        CompletionLogicInactive,
        Custom,
        EN50160,
        HighCurrent,
        HighFrequency,
        HighVoltage,
        Inrush,
        Insulation,
        Logic,
        LowCurrent,
        LowFrequency,
        LowVoltage,
        Pulse,
        RemanentActive,
        System,
        Threshold,
        Unknown,
        AlarmIsaAMax,
        AlarmIsaAMin,
        AlarmIsaFMax,
        AlarmIsaFMin,
        AlarmIsaHardware,
        AlarmIsaIsom,
        AlarmIsaLogical,
        AlarmIsaN50160Event,
        AlarmIsaOverload,
        AlarmIsaRCM,
        AlarmIsaRcmRf,
        AlarmIsaStartup,
        AlarmIsaThrust,
        AlarmIsaTotA,
        AlarmIsaTotV,
        AlarmIsaTransformerTemperature,
        AlarmIsaUnknow,
        AlarmIsaVMax,
        AlarmIsaVMin,
        Device,
        RVCInformation,
        Transient,

    }
    
	public enum AlarmBasedON
    {
        None = 0,
        /// <summary>
        /// Values are fixed codes, not a sequence; keep them unchanged because they are stored and
        /// compared as numbers.
        /// </summary>
        SwitchingDeviceOpen = 90007,
        BreakerTrip = 90008,
        SwitchingDeviceOnFault  = 136012,
        /// <summary>
        /// OnChanges and ThreePhaseUnbalance count on from the last fixed code, becoming 136013 and
        /// 136014.
        /// </summary>
        OnChanges,
        ThreePhaseUnbalance,
    }


    public enum AdvInputCurrencyUnit

    {
        /// <summary>
        /// Serialized as numbers; appending is fine, but reordering changes existing settings.
        /// </summary>
        Euro = 0,
        US_Doller = 1,
        GB_Pound = 2,
        Yuan = 3,
        Other = 4,
    }

    public enum AdvInputExternalSynchroType

    {
        Disable = 0,
        Input = 1,
        Com = 2,
    }

    public enum BooleanAlarmOperand
    {
        /// <summary>
        /// With no explicit values, Equality is 0 and therefore the default, and NonEquality is 1.
        /// </summary>
        Equality,
        NonEquality,
    }

    public enum AverageMinMaxMode
    {
        /// <summary>
        /// Normal is 0, so it is the mode of any unset field.
        /// </summary>
        Normal = 0,
        Envelope = 1,
    }

}
