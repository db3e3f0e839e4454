namespace Rennetix.Services.Counters
{
    /// <summary>
    /// Service type SwitchPosition0CounterManualMode (type marker)
    /// </summary>
    public interface ISwitchPosition0CounterManualMode
    {
    }
}
