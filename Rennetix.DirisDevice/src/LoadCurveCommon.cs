namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Load number of a free load curve slot.
    /// </summary>
    public enum LoadCurveCommon
    {
        NULL = 0xFF
    }
}
