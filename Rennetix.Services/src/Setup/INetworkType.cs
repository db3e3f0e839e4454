namespace Rennetix.Services.Setup
{
    /// <summary>
    /// Data service network type of the product
    /// </summary>
    [AttrIsLeaf]
    public interface INetworkType : IValue
    {
        /// <summary>
        /// Network type of the product
        /// </summary>
        NetworkB30Type NetworkType { get; }
    }
}
