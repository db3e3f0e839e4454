namespace Rennetix.Services.Counters
{
    /// <summary>
    /// Service type EngineRunTimeOnLoad (type marker)
    /// </summary>
    public interface IEngineRunTimeOnLoad
    {
    }
}
