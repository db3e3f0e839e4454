namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Input function codes of the logical input register that have no LogicalIOFunction of their own.
    /// </summary>
    public enum B40_A40_LogicalIOFunction
    {
        MF_SELECT = 1,
        NOT_REPORTED = 0xFF
    }
}
