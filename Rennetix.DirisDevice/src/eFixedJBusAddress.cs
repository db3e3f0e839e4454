namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Register addresses that are the same on every model of the family.
    /// </summary>
    public enum eFixedJBusAddress
    {
        TransformersRatioNetwork = 0x3000
    }
}
