namespace Rennetix.Services.Setup
{
    /// <summary>
    /// Data service of the tariffs list
    /// </summary>
    [AttrIsLeaf]
    public interface ITariffInProgress : ICfg, IValue
    {
        /// <summary>
        /// Number of tariffs available
        /// </summary>
        int TariffCount { get; }

        /// <summary>
        /// Number of tariff apply in current mode
        /// </summary>
        int CurrentTariffNumber { get; set; }
    }
}
