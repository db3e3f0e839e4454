namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Power recorded by a load curve slot; NULL marks a free slot.
    /// </summary>
    public enum LoadCurveParams
    {
        KWPositive = 0,
        KWNegative = 1,
        KvarPositive = 2,
        KvarNegative = 3,
        KVA = 4,
        NULL = 5
    }
}
