namespace Rennetix.Services.Common
{
    /// <summary>
    /// Access mask of a service configuration (bit 1 read, bit 2 write).
    /// </summary>
    public enum AccessMode
    {
        READONLY = 1,
    }
}
