namespace Rennetix.Services.Setup
{
    /// <summary>
    /// Data service of the load type
    /// </summary>
    [AttrIsLeaf]
    public interface ILoadType : IValue
    {
        /// <summary>
        /// Load type
        /// </summary>
        LoadType LoadType { get; }
    }
}
