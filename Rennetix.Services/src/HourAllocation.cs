/*
 * Numbers the hour allocation sources: codes 0–9 are explicit, and every member from ACTIVE_LOAD
 * on takes the next number in declaration order.
 */
namespace Rennetix.Services
{
    public enum HourAllocation : int
    {
        /// <summary>
        /// E1–E6 take 3–8, so En = n + 2.
        /// </summary>
        AuxiliaryPowerSupply = 0,
        Currents = 1,
        PhaseToPhaseVoltage = 2,
        E1 = 3,
        E2 = 4,
        E3 = 5,
        E4 = 6,
        E5 = 7,
        E6 = 8,
        InPt = 9,
        /// <summary>
        /// ACTIVE_LOAD is 10 and SimulationAccess is 34; None is 24, not 0, so an unset field reads
        /// as AuxiliaryPowerSupply.
        /// </summary>
        ACTIVE_LOAD,
        Alarm_1,
        Alarm_2,
        AllPhasesRunningHourMeter,
        Analog_1,
        Analog_2,
        Analog_3,
        Analog_4,
        Analog_5,
        Analog_6,
        AtLeast1PhaseRunningHourMeter,
        CONNECTION_DURATION,
        HourMeterTriggeredByCurrentThreshold,
        HourMeterTriggeredByThreshold,
        None,
        Off,
        OperatingHourMeter,
        PowerOnHourMeter,
        REACTIVE_LOAD,
        RunningHourMeter,
        RunningHourMeterWhenAutosollerOn,
        RunningHours,
        RunningLoaded,
        RunningSignalStatus,
        SimulationAccess,        
    }
}
