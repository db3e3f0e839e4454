namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Load (wiring) type register value of the meter modules.
    /// </summary>
    public enum DirisLoadType
    {
        Single3Wire = 0,
        Single4Wire = 1,
        Single3Wire_2MetN = 2,
        Single4Wire3MetN = 3,
        Single3Wire_2MetN_1Wye = 4,
        Single4Wire_2MetN_1Wye = 5,
        Single4Wire3MetN_1Wye = 6,
        Single2Wire = 7,
        Single2Wire_1MetN = 8
    }
}
