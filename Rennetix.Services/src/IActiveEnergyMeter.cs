namespace Rennetix.Services
{
    /// <summary>
    /// Active energy meter
    /// </summary>
    public interface IActiveEnergyMeter
    {
        /// <summary>
        /// Both members are read-only, so this contract cannot set or reset either energy.
        /// </summary>
        CEa TotalActiveEnergy { get; }

        CEa ActiveEnergy { get; }
    }
}
