
namespace Rennetix.Services.Ident
{
    /// <summary>
    /// Data service product serial number
    /// </summary>
    [AttrIsLeaf]
    public interface IProductSerialNum : IProductIdentification
    {
        /// <summary>
        /// Product serial number
        /// </summary>
        string SerialNumber { get; }
    }
}
