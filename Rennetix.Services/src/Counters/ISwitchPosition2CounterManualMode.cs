namespace Rennetix.Services.Counters
{
    /// <summary>
    /// Service type SwitchPosition2CounterManualMode (type marker)
    /// </summary>
    public interface ISwitchPosition2CounterManualMode
    {
    }
}
