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
        InPt = 9        
    }
}
