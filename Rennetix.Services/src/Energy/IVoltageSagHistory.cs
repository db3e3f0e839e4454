namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type VoltageSagHistory (type marker)
    /// </summary>
    public interface IVoltageSagHistory
    {
    }
}
