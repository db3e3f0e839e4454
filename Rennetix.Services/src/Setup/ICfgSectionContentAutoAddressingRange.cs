namespace Rennetix.Services.Setup
{
    /// <summary>
    /// Data service of the configuration auto detection range
    /// </summary>
    [AttrIsLeaf]
    public interface ICfgSectionContentAutoAddressingRange : ICfgSectionAutoDetection
    {
        /// <summary>
        /// First address of the auto-addressing scan range; a byte limits it to 0-255, and no
        /// ordering against EndAddress is enforced here.
        /// </summary>
        byte StartAddress { get; set; }

        /// <summary>
        /// Last address of the scan range, also limited to 0-255 by its byte type.
        /// </summary>
        byte EndAddress { get; set; }
    }
}
