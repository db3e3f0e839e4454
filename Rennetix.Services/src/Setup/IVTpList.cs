namespace Rennetix.Services.Setup
{
    /// <summary>
    /// Data service of the voltage adaptor DC list
    /// </summary>
    [AttrIsLeaf]
    public interface IVTpList : IValue
    {
        /// <summary>
        /// Voltage adaptor DC
        /// </summary>
        VoltageAdaptorDC VoltageAdaptor { get; }
    }
}
