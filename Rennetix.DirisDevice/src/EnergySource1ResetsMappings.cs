namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Bits of the source 1 energy reset register (one bit per counter).
    /// </summary>
    public enum EnergySource1ResetsMappings
    {
        Source1ActiveEnergyPP = 0x0001,
        Source1ReactiveEnergyPP = 0x0002,
        Source1ApparentEnergyPP = 0x0004,
        Source1ActiveEnergyNP = 0x0008,
        Source1ReactiveEnergyNP = 0x0010,
        Source1WorkTimeCounter = 0x0020
    }
}
