/*
 * Assigns a number to each default screen. Explicit codes 0–58 cover the per-input pulse-meter
 * screens, the logical states, the analog values, the event pairs, and the date and information
 * screens. Every member after Information takes the next number in declaration order, so
 * inserting, removing or reordering any later member shifts the stored value of every member that
 * follows it.
 */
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

        /// <summary>
        /// Sits between the last cost screen (Input7Cost = 34) and the per-input logical states,
        /// which start at 36.
        /// </summary>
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
        /// <summary>
        /// The single output screen takes 43, directly after Input7logicalState (42) and just below
        /// the analog screens that start at 44.
        /// </summary>
        Output1logicalState = 43,

        /// <summary>
        /// Analog input n uses 43 + n, so only inputs 1 and 2 have a screen here.
        /// </summary>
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

        /// <summary>
        /// DateTime, LastTopSynchroDateTime and Information close the explicit range at 56–58,
        /// right after Event5DateTime (55).
        /// </summary>
        DateTime = 56,

        LastTopSynchroDateTime = 57,
        Information = 58,
        /// <summary>
        /// Takes 59 implicitly, and each following member adds one; for example, Power_Par_phases_P
        /// is 81 and Power_Par_phases_Q is 82.
        /// </summary>
        Energy_Act_Energy,
        Energy_App_Energy,
        Energy_Partial_Energy_N,
        Energy_Partial_Energy_P,
        Energy_Partial_Energy_Q,
        Energy_Rcp_Energy,
        Energy_Rct_Energy,
        Energy_Tot_Sum_of_phases_N,
        Energy_Tot_Sum_of_phases_P,
        Energy_Tot_Sum_of_phases_Q,
        Fundamental_Power_P1_Q1_N1,
        Fundamental_Power_PF1_PF1_Angles,
        Fundamental_Voltage_Ua1_Fundamental,
        PQSummary_I1_I2_I3,
        PQSummary_PF_THDUa_THDUb,
        PQSummary_P_Q_S,
        PQSummary_THDUc_THDVa1_THDVb1,
        PQSummary_UIIHnNP,
        PQSummary_Ua_Va_Vb_Vc_,
        PQSummary_Va1_Pa_PFa,
        PQSummary_Vb1_Pb_PFb,
        PQSummary_Vc1_Pc_PFc,
        Power_Par_phases_P,
        Power_Par_phases_Q,
        /// <summary>
        /// The additional views are listed in name order, so their numbers do not follow the view
        /// numbers: AdditionalView_1 is 83, AdditionalView_10 is 84 and AdditionalView_2 is 94.
        /// Find a view's code by its position in this list, not by arithmetic on its number.
        /// </summary>
        ssMyscreens_AdditionalView_1,
        ssMyscreens_AdditionalView_10,
        ssMyscreens_AdditionalView_11,
        ssMyscreens_AdditionalView_12,
        ssMyscreens_AdditionalView_13,
        ssMyscreens_AdditionalView_14,
        ssMyscreens_AdditionalView_15,
        ssMyscreens_AdditionalView_16,
        ssMyscreens_AdditionalView_17,
        ssMyscreens_AdditionalView_18,
        ssMyscreens_AdditionalView_19,
        ssMyscreens_AdditionalView_2,
        ssMyscreens_AdditionalView_20,
        ssMyscreens_AdditionalView_21,
        ssMyscreens_AdditionalView_22,
        ssMyscreens_AdditionalView_23,
        ssMyscreens_AdditionalView_24,
        ssMyscreens_AdditionalView_25,
        ssMyscreens_AdditionalView_26,
        ssMyscreens_AdditionalView_27,
        ssMyscreens_AdditionalView_28,
        ssMyscreens_AdditionalView_29,
        ssMyscreens_AdditionalView_3,
        ssMyscreens_AdditionalView_30,
        ssMyscreens_AdditionalView_31,
        ssMyscreens_AdditionalView_32,
        ssMyscreens_AdditionalView_33,
        ssMyscreens_AdditionalView_34,
        ssMyscreens_AdditionalView_4,
        ssMyscreens_AdditionalView_5,
        ssMyscreens_AdditionalView_6,
        ssMyscreens_AdditionalView_7,
        ssMyscreens_AdditionalView_8,
        ssMyscreens_AdditionalView_9,
        /// <summary>
        /// MainView is the last member and takes 117, the highest screen value.
        /// </summary>
        ssMyscreens_MainView,
    }
}
