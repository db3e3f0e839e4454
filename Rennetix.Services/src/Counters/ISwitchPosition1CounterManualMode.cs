namespace Rennetix.Services.Counters
{
    /// <summary>
    /// Service type SwitchPosition1CounterManualMode (type marker)
    /// </summary>
    public interface ISwitchPosition1CounterManualMode
    {
    }
}
