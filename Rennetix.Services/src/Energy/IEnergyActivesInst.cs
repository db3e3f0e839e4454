namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type EnergyActivesInst (type marker)
    /// </summary>
    public interface IEnergyActivesInst
    {
    }
}
