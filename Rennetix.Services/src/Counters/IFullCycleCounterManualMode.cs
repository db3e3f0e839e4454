namespace Rennetix.Services.Counters
{
    /// <summary>
    /// Service type FullCycleCounterManualMode (type marker)
    /// </summary>
    public interface IFullCycleCounterManualMode
    {
    }
}
