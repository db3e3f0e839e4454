/*
 * Gives IO modes explicit codes 0 to 6 and numbers the rest from 7 in listing order.
 */
namespace Rennetix.Services
{
    /// <summary>
    /// This enum corresponds to the different operating modes which are available for each of IO
    /// </summary>
    public enum LogicalIOMode
    {
        BinStateAndPulseMeter = 0,
        TopSynchro = 1,
        TripBreaker = 2,
        Tariff1to2 = 3,
        Tariff3to4 = 4,
        Tariff5to8 = 5,
        PulseMeter = 6,
        /// <summary>
        /// ALARM = 7, Alarm = 9, DISABLED = 13 and Disabled = 15 are separate members despite
        /// matching names, and TARIFF_COMMAND ends the run at 33.
        /// </summary>
        ALARM,
        ALL_TARIFF_COMMAND,
        Alarm,
        COM_DRIVEN,
        CONTROL_IN,
        CONTROL_IN_INVERTED,
        DISABLED,
        DRIVER_MODE,
        Disabled,
        Flux,
        IMPULSION_COUNTER,
        IN,
        INPUT_STATUS,
        IndicationInput,
        Input_Meter,
        Input_Meter_IR,
        MULTI_FLUID,
        Meter,
        NOT_USED,
        OFF,
        OUT,
        PULSE_COUNT_IN,
        PeriodEndSynchronizationTime,
        SET_DATE,
        T1SynchronizationTime,
        T2SynchronizationTime,
        TARIFF_COMMAND,
    }    
}
