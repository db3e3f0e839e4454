namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Value of the factory reset register.
    /// </summary>
    public enum FactoryReset
    {
        FactoryResetValue = 0x0001
    }
}
