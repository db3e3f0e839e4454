
namespace Rennetix.Services.Ident
{
    /// <summary>
    /// Data service product information
    /// </summary>
    [AttrIsLeaf]
    public interface IProductInfo : IProductIdentification
    {
        /// <summary>
        /// Product name
        /// </summary>
        string ProductName { get; }

        /// <summary>
        /// Product ID
        /// </summary>
        int? ProductID { get; }
    }
}
