namespace Rennetix.Services
{
    /// <summary>
    /// Event type definition
    /// </summary>
    public enum EventOperand : int
    {
        /// <summary>
        /// Operands fall into ranges: logical inputs 1–7, custom events 17–26, custom pulse meter
        /// status 33–39, pulse meters from 256 and analog inputs from 512. Values between the
        /// ranges are unassigned.
        /// </summary>
        None = 0x0000,

        #region Logic State
        LogicalInput1_state = 1,
        LogicalInput2_state = 2,
        LogicalInput3_state = 3,
        LogicalInput4_state = 4,
        LogicalInput5_state = 5,
        LogicalInput6_state = 6,
        LogicalInput7_state = 7,
        #endregion

        #region Custom event
        /// <summary>
        /// CustomEventN_status = 16 + N, e.g. CustomEvent10_status = 26.
        /// </summary>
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
        #endregion

        #region Custom pulse meter
        /// <summary>
        /// These status operands (33–39) are distinct from the CustomPulseMeterN operands 277–283
        /// further down; keep them apart.
        /// </summary>
        CustomPulseMeter1_status = 33,
        CustomPulseMeter2_status = 34,
        CustomPulseMeter3_status = 35,
        CustomPulseMeter4_status = 36,
        CustomPulseMeter5_status = 37,
        CustomPulseMeter6_status = 38,
        CustomPulseMeter7_status = 39,
        #endregion

        #region Pulse meters
        /// <summary>
        /// There are six groups of seven: value = 256 + 7·group + (meter − 1), with groups Daily 0
        /// through Partial 5. For example, WeeklyPulseMeter3 = 256 + 7 + 2 = 265.
        /// </summary>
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
        #endregion

        #region Basic analog
        /// <summary>
        /// The absolute value of input n is its relative value plus 2, e.g. input 2 gives 513 and
        /// 515.
        /// </summary>
        RelativeValueAnalogInput1 = 512,
        RelativeValueAnalogInput2 = 513,
        AbsoluteValueAnalogInput1 = 514,
        AbsoluteValueAnalogInput2 = 515
        #endregion
    }

    /// <summary>
    /// How to make a combination
    /// </summary>
    public enum EventCombinationMode : int
    {
        /// <summary>
        /// At least one of all conditions is true
        /// </summary>
        OR = 0x0000,

        /// <summary>
        /// All conditions are true
        /// </summary>
        AND = 0x0001,
        And,
        EventCombinationMode_AND,
        EventCombinationMode_OR,
        Or,
    }

    /// <summary>
    /// How to compare analogical input with levels
    /// </summary>
    public enum EventAnalogicalValueComparisonType : int
    {
        /// <summary>
        /// Default type, analog value must be lower than LowThreshold and higher than HighThreshold to activate the event
        /// </summary>
        LowAndHighComparison = 0x0000,
        /// <summary>
        /// Activate event if analog value higher than HighThreshold, deactivate if lower than LowThreshold
        /// </summary>
        OnlyHigh = 0x0001,
        /// <summary>
        /// Activate event if analog value lower than HighThreshold, deactivate if higher than LowThreshold
        /// </summary>
        OnlyLow = 0x0002,
        /// <summary>
        /// Activate event when front matches with high level
        /// </summary>
        MatchWithHighLevelOnRising = 0x0003,
        /// <summary>
        /// Activate event when front matches with low level
        /// </summary>
        MatchWithLowLevelOnFalling = 0x0004
    }

    /// <summary>
    /// Logical state that activates the event
    /// </summary>
    public enum EventLogicalMode : int
    {
        /// <summary>
        /// Low and High select a level; Falling, Rising and Both select a transition.
        /// </summary>
        LowState = 0x0000,
        HighState = 0x0001,
        FallingState = 0x0002,
        RisingState = 0x0003,
        BothFallingAndRisingState = 0x0004
    }

    /// <summary>
    /// Position of the target
    /// </summary>
    public enum EventPositionIndex : int
    {
        /// <summary>
        /// 0 Becomes 1
        /// </summary>
        First = 0x0000,
        /// <summary>
        /// 1 Becomes 2
        /// </summary>
        Next = 0x0001,
        FirstEvent,
    }

}
