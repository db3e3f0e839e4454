namespace Rennetix.Services.Counters
{
    /// <summary>
    /// Service type TotalDutyCycle2SwitchCounter (type marker)
    /// </summary>
    public interface ITotalDutyCycle2SwitchCounter
    {
    }
}
