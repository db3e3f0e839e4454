namespace Rennetix.Services.Counters
{
    /// <summary>
    /// Service type FullCycleCounterAutoMode (type marker)
    /// </summary>
    public interface IFullCycleCounterAutoMode
    {
    }
}
