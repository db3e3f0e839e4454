namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Bits of the source 2 energy reset register (one bit per counter).
    /// </summary>
    public enum EnergySource2ResetsMappings
    {
        Source2ActiveEnergyPP = 0x0001,
        Source2ReactiveEnergyPP = 0x0002,
        Source2ApparentEnergyPP = 0x0004,
        Source2ActiveEnergyNP = 0x0008,
        Source2ReactiveEnergyNP = 0x0010,
        Source2WorkTimeCounter = 0x0020
    }
}
