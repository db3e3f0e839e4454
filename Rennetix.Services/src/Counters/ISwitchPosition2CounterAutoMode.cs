namespace Rennetix.Services.Counters
{
    /// <summary>
    /// Service type SwitchPosition2CounterAutoMode (type marker)
    /// </summary>
    public interface ISwitchPosition2CounterAutoMode
    {
    }
}
