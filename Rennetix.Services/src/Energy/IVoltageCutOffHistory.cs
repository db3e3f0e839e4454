namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type VoltageCutOffHistory (type marker)
    /// </summary>
    public interface IVoltageCutOffHistory
    {
    }
}
