namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type InputMeterValuesHistory (type marker)
    /// </summary>
    public interface IInputMeterValuesHistory
    {
    }
}
