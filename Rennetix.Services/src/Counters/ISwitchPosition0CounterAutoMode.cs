namespace Rennetix.Services.Counters
{
    /// <summary>
    /// Service type SwitchPosition0CounterAutoMode (type marker)
    /// </summary>
    public interface ISwitchPosition0CounterAutoMode
    {
    }
}
