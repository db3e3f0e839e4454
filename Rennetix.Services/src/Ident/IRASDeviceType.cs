namespace Rennetix.Services.Ident
{
    /// <summary>
    /// Data service device type of RAS 
    /// </summary>
    [AttrIsLeaf]
    public interface IRASDeviceType : IValue
    {
        /// <summary>
        /// Device type of RAS 
        /// </summary>
        string RASDeviceType { get; set; }
    }
}
