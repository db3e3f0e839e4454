namespace Rennetix.Services.Counters
{
    /// <summary>
    /// Service type EngineStartSignals (type marker)
    /// </summary>
    public interface IEngineStartSignals
    {
    }
}
