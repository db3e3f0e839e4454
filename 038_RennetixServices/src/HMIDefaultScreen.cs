namespace Rennetix.Services
{
    public enum HMIDefaultScreen : int
    {
        /// <summary>
        /// Each input has five screens: value = 5·(input − 1) + slot, with slots from TotalPartial
        /// 0 to Cost 4. For example, Input3Cost = 10 + 4 = 14.
        /// </summary>
        Input1TotalPartial = 0,
        Input1DayWeek = 1,
        Input1MonthYear = 2,
        Input1LastCustom = 3,
        Input1Cost = 4,
        
        Input2TotalPartial = 5,
        Input2DayWeek = 6,
        Input2MonthYear = 7,
        Input2LastCustom = 8,
        Input2Cost = 9,

        Input3TotalPartial = 10,
        Input3DayWeek = 11,
        Input3MonthYear = 12,
        Input3LastCustom = 13,
        Input3Cost = 14,

        Input4TotalPartial = 15,
        Input4DayWeek = 16,
        Input4MonthYear = 17,
        Input4LastCustom = 18,
        Input4Cost = 19,

        Input5TotalPartial = 20,
        Input5DayWeek = 21,
        Input5MonthYear = 22,
        Input5LastCustom = 23,
        Input5Cost = 24,

        Input6TotalPartial = 25,
        Input6DayWeek = 26,
        Input6MonthYear = 27,
        Input6LastCustom = 28,
        Input6Cost = 29,

        Input7TotalPartial = 30,
        Input7DayWeek = 31,
        Input7MonthYear = 32,
        Input7LastCustom = 33,
        Input7Cost = 34,

        AllInputsLogicalState = 35, 

        /// <summary>
        /// The logical state of input n is 35 + n; the single output follows at 43.
        /// </summary>
        Input1logicalState = 36,
        Input2logicalState = 37,
        Input3logicalState = 38,
        Input4logicalState = 39,
        Input5logicalState = 40,
        Input6logicalState = 41,
        Input7logicalState = 42,
        Output1logicalState = 43,

        Input1AnalogValues = 44,
        Input2AnalogValues = 45,

        /// <summary>
        /// Event n uses SeverityStatus = 46 + 2·(n − 1), with DateTime one higher; event 4 gives 52
        /// and 53.
        /// </summary>
        Event1SeverityStatus = 46,
        Event1DateTime = 47,

        Event2SeverityStatus = 48,
        Event2DateTime = 49,

        Event3SeverityStatus = 50,
        Event3DateTime = 51,

        Event4SeverityStatus = 52,
        Event4DateTime = 53,

        Event5SeverityStatus = 54,
        Event5DateTime = 55,

        DateTime = 56,

        LastTopSynchroDateTime = 57,
        Information = 58
    }
}
