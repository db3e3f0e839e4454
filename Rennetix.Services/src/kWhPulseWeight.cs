namespace Rennetix.Services
{
    /// <summary>
    /// List of counter increment weigths
    /// </summary>
    public enum kWhPulseWeight
    {
        /// <summary>
        /// 0.01 kWh
        /// </summary>
        hundredthkWh,
        /// <summary>
        /// 0.1 kWh
        /// </summary>
        tenthkWh,
        /// <summary>
        /// 1 kWh
        /// </summary>
        kWh,
        /// <summary>
        /// 10 kWh
        /// </summary>
        tenkWh,
        /// <summary>
        /// 100 kWh
        /// </summary>
        hundredkWh,
    }
}
