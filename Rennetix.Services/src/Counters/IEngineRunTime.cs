namespace Rennetix.Services.Counters
{
    /// <summary>
    /// Service type EngineRunTime (type marker)
    /// </summary>
    public interface IEngineRunTime
    {
    }
}
