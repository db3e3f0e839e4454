namespace Rennetix.Services.Counters
{
    /// <summary>
    /// Service type TotalDutyCycle1SwitchCounter (type marker)
    /// </summary>
    public interface ITotalDutyCycle1SwitchCounter
    {
    }
}
