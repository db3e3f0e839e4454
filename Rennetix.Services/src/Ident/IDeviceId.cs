
namespace Rennetix.Services.Ident
{
    /// <summary>
    /// Data service Device ID
    /// </summary>
    [AttrIsLeaf]
    public interface IDeviceId : IValue
    {
        /// <summary>
        /// Device id
        /// </summary>
        string DeviceId { get; }
    }
}
