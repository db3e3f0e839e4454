namespace Rennetix.Services.Counters
{
    /// <summary>
    /// Service type SwitchPosition1CounterAutoMode (type marker)
    /// </summary>
    public interface ISwitchPosition1CounterAutoMode
    {
    }
}
